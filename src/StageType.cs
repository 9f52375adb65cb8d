/// <summary>
/// Stage kinds; Normal is the only one.
/// </summary>
public enum StageType
{
	Normal,
}
