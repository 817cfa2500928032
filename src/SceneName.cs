/// <summary>
/// Scene names as string constants; the matching integer indices are kept in SceneNo.
/// </summary>
public static class SceneName
{
	public const string BALL = "Ball";
	public const string GAME = "Game";
	public const string IAPDEMO = "IAP Demo";
	public const string RESULT = "Result";
	public const string TITLE = "Title";
	public const string TUTORIAL = "Tutorial";
}
