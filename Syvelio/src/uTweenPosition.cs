/*
 * Moves an object between two positions: each update writes a Vector3 interpolated from from to
 * to, as anchoredPosition3D on a RectTransform or as localPosition otherwise.
 */
using UnityEngine;

/// <summary>
/// Tween a UI object's anchored position (a plain transform's local position when it has no RectTransform).
/// </summary>
public class uTweenPosition : uTweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get
		{
			RectTransform rt = transform as RectTransform;
			return rt != null ? rt.anchoredPosition3D : transform.localPosition;
		}
		set
		{
			RectTransform rt = transform as RectTransform;
			if (rt != null) rt.anchoredPosition3D = value;
			else transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// Unclamped, so factors outside 0..1 overshoot: from 0 to 10 at factor 1.2 gives 12.
		value = Vector3.LerpUnclamped(from, to, factor);
	}

	public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
	{
		uTweenPosition comp = Begin<uTweenPosition>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.delay = delay;
		// A zero or negative duration samples factor 1 at once and disables the component.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
