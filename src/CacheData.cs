/// <summary>
/// Values handed from one scene to the next during the app's run; never saved.
/// </summary>
public class CacheData
{
    public static CacheData Entity = new CacheData();

    public int StageNo = 1;
    public bool IsClear;
    public bool IsNewRecored;
    public int CurrentScore;
    public float ClearWaitingTime;
}
