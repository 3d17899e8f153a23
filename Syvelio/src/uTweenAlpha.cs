/*
 * Fades the Graphic components of the object and of its children by lerping their alpha between
 * from and to each time the uTweener base calls OnUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the alpha of every Graphic on the object and its children.
/// </summary>
public class uTweenAlpha : uTweener
{
	public float from = 1f;
	public float to = 1f;

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			// The graphics are looked up on every set, inactive children included. Only alpha is
			// written, so each colour keeps its RGB.
			Graphic[] graphics = GetComponentsInChildren<Graphic>(true);
			for (int i = 0; i < graphics.Length; i++)
			{
				Color c = graphics[i].color;
				c.a = value;
				graphics[i].color = c;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.LerpUnclamped(from, to, factor);
	}

	public static uTweenAlpha Begin(GameObject go, float from, float to, float duration, float delay)
	{
		uTweenAlpha comp = Begin<uTweenAlpha>(go, duration);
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
