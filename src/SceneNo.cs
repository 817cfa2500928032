/// <summary>
/// Integer scene indices under the same names as SceneName, with TITLE at 0.
/// </summary>
public static class SceneNo
{
	public const int BALL = 4;
	public const int GAME = 1;
	public const int IAPDEMO = 5;
	public const int RESULT = 2;
	public const int TITLE = 0;
	public const int TUTORIAL = 3;
}
