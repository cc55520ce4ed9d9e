using System;
using System.Collections.Generic;

/// <summary>
/// The player's saved data. Every property reads and writes PlayerPrefs at once, with no cache, so
/// a value survives a restart. Characters: 0 locked, 1 new, 2 seen; character 1 starts seen.
/// </summary>
public static class UserData
{
    /// <summary>A dictionary that saves itself whenever an entry is written through it.</summary>
    public class SavedDictionary : Dictionary<string, int>
    {
        private readonly string _key;

        public SavedDictionary(string key) : base(PlayerPrefsUtility.LoadDict<string, int>(key))
        {
            _key = key;
        }

        public new int this[string key]
        {
            get { return base[key]; }
            set
            {
                base[key] = value;
                // Copied to a plain Dictionary: the serializer expects exactly that type.
                PlayerPrefsUtility.SaveDict(_key, new Dictionary<string, int>(this));
            }
        }
    }

    public static int CurrentStage
    {
        get { return PlayerPrefsUtility.Load("CurrentStage", 1); }
        set { PlayerPrefsUtility.Save("CurrentStage", value); }
    }

    public static int CurrentScore
    {
        get { return PlayerPrefsUtility.Load("CurrentScore", 0); }
        set { PlayerPrefsUtility.Save("CurrentScore", value); }
    }

    public static int HighScore
    {
        get { return PlayerPrefsUtility.Load("HighScore", 0); }
        set { PlayerPrefsUtility.Save("HighScore", value); }
    }

    public static SavedDictionary HighScoreDict
    {
        get { return new SavedDictionary("HighScoreDict"); }
    }

    public static int PlayCount
    {
        get { return PlayerPrefsUtility.Load("PlayCount", 0); }
        set { PlayerPrefsUtility.Save("PlayCount", value); }
    }

    public static int SelectedCharacter
    {
        get { return PlayerPrefsUtility.Load("SelectedCharacter", 1); }
        set { PlayerPrefsUtility.Save("SelectedCharacter", value); }
    }

    public static int GetCharacterStatus(int id)
    {
        return PlayerPrefsUtility.Load("CharacterStatus" + id, id == 1 ? 2 : 0);
    }

    public static void SetCharacterStatus(int id, int status)
    {
        PlayerPrefsUtility.Save("CharacterStatus" + id, status);
    }

    public static int GetTotalCoin()
    {
        return PlayerPrefsUtility.Load("TotalCoin", 0);
    }

    public static void SetTotalCoin(int coin)
    {
        PlayerPrefsUtility.Save("TotalCoin", coin);
    }

    public static bool IsMute
    {
        get { return PlayerPrefsUtility.Load("IsMute", false); }
        set { PlayerPrefsUtility.Save("IsMute", value); }
    }

    public static bool Vibration
    {
        get { return PlayerPrefsUtility.Load("Vibration", true); }
        set { PlayerPrefsUtility.Save("Vibration", value); }
    }

    public static bool WatchedVideo
    {
        get { return PlayerPrefsUtility.Load("WatchedVideo", false); }
        set { PlayerPrefsUtility.Save("WatchedVideo", value); }
    }

    public static DateTime TimeOfPushedHouseAdButton
    {
        get { return PlayerPrefsUtility.Load("TimeOfPushedHouseAdButton", DateTime.MinValue); }
        set { PlayerPrefsUtility.Save("TimeOfPushedHouseAdButton", value); }
    }
}
