/// <summary>
/// PlayerSettingsの値
/// </summary>
public static class PlayerSettingsValue
{

    /// <summary> PlayerSettings.productName の値。 </summary>
    public const string PRODUCT_NAME = "LadderCat";

    /// <summary> PlayerSettings.bundleVersion の値。 </summary>
    public const string BUNDLE_VERSION = "1.0.0";

    /// <summary> PlayerSettings.applicationIdentifier の値。 </summary>
    public const string BUNDLE_IDENTIFIER = "jp.example.LadderCat";
}
