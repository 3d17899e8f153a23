/*
 * Moves the object's local position between from and to as the base drives OnUpdate. The lerp is
 * unclamped, so going from (0,0,0) to (10,0,0) at factor 1.1 gives (11,0,0).
 */
using UnityEngine;

/// <summary>
/// Tween the object's local position.
/// </summary>
public class uTweenLocalPosition : uTweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.LerpUnclamped(from, to, factor);
	}

	public static uTweenLocalPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
	{
		uTweenLocalPosition comp = Begin<uTweenLocalPosition>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.delay = delay;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
