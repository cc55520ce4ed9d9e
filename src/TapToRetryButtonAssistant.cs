/// <summary>リザルト画面と紐づいたリトライボタンの制御を行うクラス</summary>
public class TapToRetryButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();

        // Only stages above 3 may trigger a splash ad; EndGame runs after the base handling in
        // every case.
        if(UserData.CurrentStage > 3)
        {
            SingletonMonoBehaviour<AdManager>.Instance.ShowSplashAdIfNeeded(SceneNo.GAME);        
        }
        
        SingletonMonoBehaviour<GameManager>.Instance.EndGame();        
    }
}
