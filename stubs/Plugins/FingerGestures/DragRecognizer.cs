// Stand-in for FingerGestures' DragRecognizer (Asset Store gesture library): reads the primary finger
// from the engine's Input each frame; once it moved MinDistance pixels it raises OnGesture with
// Started, then Updated while it moves, then Ended on release.
using UnityEngine;

public class DragRecognizer : MonoBehaviour
{
	public delegate void GestureEventHandler(DragGesture gesture);

	public event GestureEventHandler OnGesture;

	public float MinDistance = 5f;

	bool mDown;
	bool mActive;
	DragGesture mGesture;

	void Update()
	{
		Vector2 pos;
		bool down = FingerGestures.GetPrimaryFinger(out pos);
		if (down && !mDown)
		{
			mGesture = new DragGesture { StartPosition = pos, Position = pos, Phase = ContinuousGesturePhase.None };
			mActive = false;
		}
		else if (down && mGesture != null)
		{
			Vector2 delta = pos - mGesture.Position;
			mGesture.Position = pos;
			mGesture.DeltaMove = delta;
			mGesture.TotalMove = pos - mGesture.StartPosition;
			if (!mActive && mGesture.TotalMove.magnitude >= MinDistance)
			{
				mActive = true;
				Raise(ContinuousGesturePhase.Started);
			}
			else if (mActive && delta != Vector2.zero)
			{
				Raise(ContinuousGesturePhase.Updated);
			}
		}
		else if (!down && mDown && mGesture != null)
		{
			if (mActive)
			{
				mGesture.DeltaMove = Vector2.zero;
				Raise(ContinuousGesturePhase.Ended);
			}
			mGesture = null;
			mActive = false;
		}
		mDown = down;
	}

	void Raise(ContinuousGesturePhase phase)
	{
		mGesture.Phase = phase;
		if (OnGesture != null) OnGesture(mGesture);
	}
}
