/// <summary>リトライ(プレイ)ボタンの制御を行うクラス</summary>
public class RetryButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// After the base click handling, moves to the Game scene with a fade through the
    /// SceneNavigator singleton.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
    }
}
