/// <summary>
/// 管理されるシーンの名前
/// </summary>
public static class SceneName
{
	/// <summary>野菜図鑑シーン</summary>
	public const string COLLECTION = "Collection";

	/// <summary>ガチャ画面シーン</summary>
	public const string GACHA = "Gacha";

	/// <summary>ゲームシーン</summary>
	public const string GAME = "Game";
}

/// <summary>
/// シーンの番号
/// </summary>
public static class SceneNo
{
    /// <summary>野菜図鑑画面のシーン番号</summary>
    public const int COLLECTION = 1;

    /// <summary>ガチャ画面シーンの番号</summary>
    public const int GACHA = 2;

	/// <summary>ゲームシーンの番号</summary>
	public const int GAME = 0;
}
