/*
 * Collection-scene button. On Start it shows its icon if any character status from 2 through 24
 * equals 1, and hides the icon otherwise.
 */
using UnityEngine;

/// <summary>スキン変更ボタンの制御を行うクラス</summary>
public class SkinButtonAssistant : ButtonAssistant
{
	public GameObject _icon;

	private void Start()
	{
		CheckCharacterStatus();
	}

	public void CheckCharacterStatus()
	{
		// The loop breaks at the first status of 1 with the icon on; if no status matches, the
		// last pass leaves the icon off.
		for(int i = 2; i < 25; i += 1)
		{
			if(UserData.GetCharacterStatus(i) == 1)
			{
				_icon.SetActive(true);
				break;
			}
			else
			{
				_icon.SetActive(false);
			}
		}
	}

    protected override void OnClick()
    {
        base.OnClick();

        SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene("Collection");        
    }
}
