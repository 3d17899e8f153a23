// Stand-in for FingerGestures' DragGesture (Asset Store gesture library). IsDraging and DisEnable are
// members of the game's modified copy; their source is not known, so the stand-in keeps them as
// plain flags that stay false unless someone sets them.
using UnityEngine;

public class DragGesture
{
	public Vector2 StartPosition;
	public Vector2 Position;
	public Vector2 DeltaMove;
	public Vector2 TotalMove;
	public ContinuousGesturePhase Phase;
	public bool IsDraging;
	public bool DisEnable;
}
