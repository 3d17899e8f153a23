/*
 * Fades the object as a whole through the alpha of its CanvasGroup, lerping between from and to on
 * each update from the base.
 */
using UnityEngine;

/// <summary>
/// Tween the alpha of the object's CanvasGroup (added when missing).
/// </summary>
public class uTweenCanvasAlpha : uTweener
{
	public float from = 1f;
	public float to = 1f;

	CanvasGroup mCanvasGroup;

	public CanvasGroup canvasGroup
	{
		get
		{
			// The CanvasGroup is cached after first use. If the object has none, one is added, so
			// even reading value can change the object.
			if (mCanvasGroup == null)
			{
				mCanvasGroup = GetComponent<CanvasGroup>();
				if (mCanvasGroup == null) mCanvasGroup = gameObject.AddComponent<CanvasGroup>();
			}
			return mCanvasGroup;
		}
	}

	public float value
	{
		get { return canvasGroup.alpha; }
		set { canvasGroup.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.LerpUnclamped(from, to, factor);
	}

	public static uTweenCanvasAlpha Begin(GameObject go, float from, float to, float duration, float delay)
	{
		uTweenCanvasAlpha comp = Begin<uTweenCanvasAlpha>(go, duration);
		comp.from = from;
		comp.to = to;
		comp.delay = delay;
		// A duration of 0 or less skips the animation. Sample(1, true) sets the end alpha now, and
		// disabling the component stops any later updates.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
