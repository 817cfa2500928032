/// <summary>
/// Holds the name of the default sorting layer as a string constant.
/// </summary>
public static class SortingLayerName
{
	public const string DEFAULT = "Default";
}
