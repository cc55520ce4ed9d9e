/// <summary>ゲームオーバー画面をスキップするボタンの制御を行うクラス</summary>
public class SkipButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// After the base click handling, asks the GameManager singleton to show the game-end screen.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        SingletonMonoBehaviour<GameManager>.Instance.ShowGameEnd();        
    }
}
