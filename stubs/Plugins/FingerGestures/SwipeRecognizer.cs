// Stand-in for FingerGestures' SwipeRecognizer (Asset Store gesture library): on release of the
// primary finger (engine Input), a move of at least MinDistance pixels within MaxDuration seconds is
// a swipe in the direction of its larger axis.
using UnityEngine;

public class SwipeRecognizer : MonoBehaviour
{
	public delegate void GestureEventHandler(SwipeGesture gesture);

	public event GestureEventHandler OnGesture;

	public float MinDistance = 50f;
	public float MaxDuration = 1f;

	bool mDown;
	Vector2 mStart;
	Vector2 mLast;
	float mStartTime;

	void Update()
	{
		Vector2 pos;
		bool down = FingerGestures.GetPrimaryFinger(out pos);
		if (down && !mDown)
		{
			mStart = pos;
			mStartTime = Time.unscaledTime;
		}
		if (down)
		{
			mLast = pos;
		}
		else if (mDown)
		{
			Vector2 move = mLast - mStart;
			float elapsed = Time.unscaledTime - mStartTime;
			if (move.magnitude >= MinDistance && elapsed <= MaxDuration)
			{
				SwipeGesture gesture = new SwipeGesture { StartPosition = mStart, Position = mLast, Move = move };
				gesture.Velocity = elapsed > 0f ? move.magnitude / elapsed : 0f;
				if (Mathf.Abs(move.x) >= Mathf.Abs(move.y))
					gesture.Direction = move.x > 0 ? FingerGestures.SwipeDirection.Right : FingerGestures.SwipeDirection.Left;
				else
					gesture.Direction = move.y > 0 ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down;
				if (OnGesture != null) OnGesture(gesture);
			}
		}
		mDown = down;
	}
}
