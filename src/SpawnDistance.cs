/// <summary>
/// Serializable so Unity can save it; ties a score to a min-max float range.
/// </summary>
[System.Serializable]
public struct SpawnDistance
{
	public int score;
	public float min;
	public float max;
}
