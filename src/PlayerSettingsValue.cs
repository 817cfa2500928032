/// <summary>
/// Constant bundle identifier, bundle version and product name strings for the app.
/// </summary>
public static class PlayerSettingsValue {
    public const string BUNDLE_IDENTIFIER = "jp.quatadex.Twins";
    public const string BUNDLE_VERSION = "1.0.4";
    public const string PRODUCT_NAME = "Twins";
}
