using System.Collections.Generic;

/// <summary>
/// The project's settings: a one-scene mini game; StageNum is used by the level-select mode.
/// </summary>
public class UnityProjectSetting
{
    public static UnityProjectSetting Entity = new UnityProjectSetting();

    public GameType GameType = GameType.Mini;
    public int StageNum = 24;

    // Clear and Miss take the stage number as {0}.
    public Dictionary<ShareLocation, string> ShareFormatDict = new Dictionary<ShareLocation, string>
    {
        { ShareLocation.Title, "Hold to build a bridge and cross the gap!" },
        { ShareLocation.Result, "Hold to build a bridge and cross the gap!" },
        { ShareLocation.Clear, "I cleared stage {0}!" },
        { ShareLocation.Miss, "I fell at stage {0}..." },
    };

    public string Tag = "#bridgegame";
    // The store page of this app's bundle identifier.
    public string StoreURL = "https://play.google.com/store/apps/details?id=" + PlayerSettingsValue.BUNDLE_IDENTIFIER;
}
