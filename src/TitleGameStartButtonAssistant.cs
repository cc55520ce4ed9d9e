/// <summary>ミニゲーム時のゲームスタートボタンの制御を行うクラス</summary>
public class TitleGameStartButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();

        // Only the Mini game type moves to the Game scene; for other types a click does just the
        // base handling.
        if(UnityProjectSetting.Entity.GameType == GameType.Mini)
        {
            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
        }
    }
}
