/// <summary>
/// Serializable entry that links a score to a speed value and a duration value.
/// </summary>
[System.Serializable]
public struct SpeedBalance
{
	public int score;
	public float speed;
	public float duration;
}
