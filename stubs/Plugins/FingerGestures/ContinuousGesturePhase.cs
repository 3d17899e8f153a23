// Stand-in for FingerGestures' ContinuousGesturePhase (Asset Store gesture library).
public enum ContinuousGesturePhase
{
	None = 0,
	Started,
	Updated,
	Ended,
}
