/// <summary>
/// Direction a uTweener is playing in.
/// </summary>
public enum Direction
{
	Forward,
	Backward,
}
