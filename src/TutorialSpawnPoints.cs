/// <summary>
/// Serializable pair of integer points, one for the left side and one for the right.
/// </summary>
[System.Serializable]
public struct TutorialSpawnPoints
{
	public int LeftPoint;
	public int RightPoint;
}
