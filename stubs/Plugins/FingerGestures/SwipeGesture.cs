// Stand-in for FingerGestures' SwipeGesture (Asset Store gesture library).
using UnityEngine;

public class SwipeGesture
{
	public Vector2 StartPosition;
	public Vector2 Position;
	public Vector2 Move;
	public float Velocity;
	public FingerGestures.SwipeDirection Direction;
}
