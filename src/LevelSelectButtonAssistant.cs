/*
 * Stage button that shows its number and locks itself while the high score is too low. On click it
 * stores its stage number and fades to the Game scene.
 */
using UnityEngine;

public class LevelSelectButtonAssistant : ButtonAssistant 
{
	[SerializeField]Sprite _lockSprite;
	[SerializeField]UnityEngine.UI.Text _stageNoText;
	
	[SerializeField]int _stageNo = 1;

	protected override void Awake ()
	{
		base.Awake ();

		UpdateUI ();
	}

	public virtual void SetStageNo (int stageNo)
	{
		_stageNo = stageNo;
		// Five-digit padding, such as 00012, keeps alphabetical name order the same as stage
		// order.
		name = _stageNo.ToString ("D5");
		UpdateUI ();
	}
	private void UpdateUI ()
	{
		_stageNoText.text = _stageNo.ToString ();
		// Stage N needs a high score of at least N-1, so stage 5 stays locked while the high score
		// is 3.
		if (UserData.HighScore < _stageNo - 1) {
			GetComponent<UnityEngine.UI.Image>().sprite = _lockSprite;
			GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			GetComponent<UnityEngine.UI.Button>().enabled = false;
			_stageNoText.gameObject.SetActive(false);
		}
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		// ゲームシーンを起動
		CacheData.Entity.StageNo = _stageNo;
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}
}
