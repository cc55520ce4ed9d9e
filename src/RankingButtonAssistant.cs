/// <summary>ランキングボタンの制御を行うクラス</summary>
public class RankingButtonAssistant : ButtonAssistant
{
    /// <summary>
    /// After the base click handling, opens the leaderboard through the RankingManager singleton.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();

        SingletonMonoBehaviour<RankingManager>.Instance.ShowLeaderBoard();
    }
}
