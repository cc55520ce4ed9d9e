/// <summary>
/// On click, runs the base button behavior, then opens the Android store address held in a public
/// field.
/// </summary>
public class RateButtonAssistant : ButtonAssistant
{
    public string _storeUrl = "https://itunes.apple.com/app/id1418427713?mt=8";
    public string _storeUrlAndroid = "https://play.google.com/store/apps/details?id=jp.taltavik.LadderCat";

    protected override void OnClick()
    {
        base.OnClick();

        UnityEngine.Application.OpenURL(_storeUrlAndroid);
    }
}
