/// <summary>タイトルへっぷのみOKボタンの制御を行うクラス</summary>
public class TitleHelp : ButtonAssistant
{
    /// <summary>
    /// After the base handling, deactivates this button's own GameObject.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        gameObject.SetActive(false);
    }
}
