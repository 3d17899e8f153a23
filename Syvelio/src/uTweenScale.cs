/*
 * Tweens the object's local scale between from and to on each OnUpdate. When Begin gets a duration
 * of 0 or less, it sets the end scale at once and disables the tween.
 */
using UnityEngine;

/// <summary>
/// Tween the object's local scale.
/// </summary>
public class uTweenScale : uTweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.LerpUnclamped(from, to, factor);
	}

	public static uTweenScale Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
	{
		uTweenScale comp = Begin<uTweenScale>(go, duration);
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
