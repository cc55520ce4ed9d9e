/*
 * Button that loads the "Gacha" scene when clicked, and on start shows an icon only when the
 * player's total coins exceed the gacha cost.
 */
using UnityEngine;

public class GachaButtonAssistant : ButtonAssistant
{
    public GameObject _icon;

    private void Start()
    {
        CheckCoin();
    }

    private void CheckCoin()
    {
        // Strictly greater: with exactly GACHA_COST coins the icon stays hidden, and it is never
        // hidden again here once shown.
        if (UserData.GetTotalCoin() > Define.GACHA_COST)
        {
            _icon.SetActive(true);
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene("Gacha");
    }
}
