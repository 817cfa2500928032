/// <summary>
/// Four locations with no explicit values, so they are numbered 0 to 3 in order.
/// </summary>
public enum ShareLocation
{
	Title,
	Result,
	Clear,
	Miss,
}
