/// <summary>
/// インスペクタでいじりたくないもののデファイン
/// </summary>
public static class Define
{
    /// <summary>得点数の単位</summary>
    public const string SCORE_UNIT = "";

	/// <summary>画面のフェードアウトにかかる時間[s]</summary>
	public const float FADE_TIME = 0f;

    /// <summary>
    /// Unlike the documented constants above, this value has no summary describing its use.
    /// </summary>
    public const float ACTIVE_TIME = 0.50f;

    /// <summary>表示されるのが見にくくなるスコアを指定（未使用)</summary>
    public const int FADE_SCORE = 20;


    /// <summary> 基本のステージ数 </summary>
    public const int BASE_PLATFORM_NUMBER = 6;
    /// <summary>　所持できるキャラクターの数 </summary>
    public const int MAX_CHARACTER = 8;
    /// <summary> ガチャを回すのに掛かるコスト </summary>
    public const int GACHA_COST = 100;

    /// <summary>インストール日</summary>
    public const string KEY_INSTALL_DATE = "InstallDateKey";
    /// <summary>リテンショントラッキング用足あとカウンター</summary>
    public const string KEY_RETENTION_COUNT = "RetentionCountKey";
}
