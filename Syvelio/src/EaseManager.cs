/*
 * Maps a progress value t onto a value between start and end along a chosen easing curve.
 * EasingFromType dispatches on EaseType to one function per curve. Each function first turns end
 * into the distance end minus start, shapes t, then adds start back, so for most curves t of 0
 * gives start and t of 1 gives end. The InOut variants double t and run each half on half the
 * distance. Only spring and the Lerp fallback clamp t.
 */
using UnityEngine;

/// <summary>
/// Easing equations (Robert Penner's, as iTween has them): value from start to end at t (0..1).
/// </summary>
public static class EaseManager
{
	public static float EasingFromType(float start, float end, float t, EaseType type)
	{
		switch (type)
		{
			case EaseType.easeInQuad: return easeInQuad(start, end, t);
			case EaseType.easeOutQuad: return easeOutQuad(start, end, t);
			case EaseType.easeInOutQuad: return easeInOutQuad(start, end, t);
			case EaseType.easeInCubic: return easeInCubic(start, end, t);
			case EaseType.easeOutCubic: return easeOutCubic(start, end, t);
			case EaseType.easeInOutCubic: return easeInOutCubic(start, end, t);
			case EaseType.easeInQuart: return easeInQuart(start, end, t);
			case EaseType.easeOutQuart: return easeOutQuart(start, end, t);
			case EaseType.easeInOutQuart: return easeInOutQuart(start, end, t);
			case EaseType.easeInQuint: return easeInQuint(start, end, t);
			case EaseType.easeOutQuint: return easeOutQuint(start, end, t);
			case EaseType.easeInOutQuint: return easeInOutQuint(start, end, t);
			case EaseType.easeInSine: return easeInSine(start, end, t);
			case EaseType.easeOutSine: return easeOutSine(start, end, t);
			case EaseType.easeInOutSine: return easeInOutSine(start, end, t);
			case EaseType.easeInExpo: return easeInExpo(start, end, t);
			case EaseType.easeOutExpo: return easeOutExpo(start, end, t);
			case EaseType.easeInOutExpo: return easeInOutExpo(start, end, t);
			case EaseType.easeInCirc: return easeInCirc(start, end, t);
			case EaseType.easeOutCirc: return easeOutCirc(start, end, t);
			case EaseType.easeInOutCirc: return easeInOutCirc(start, end, t);
			case EaseType.spring: return spring(start, end, t);
			case EaseType.easeInBounce: return easeInBounce(start, end, t);
			case EaseType.easeOutBounce: return easeOutBounce(start, end, t);
			case EaseType.easeInOutBounce: return easeInOutBounce(start, end, t);
			case EaseType.easeInBack: return easeInBack(start, end, t);
			case EaseType.easeOutBack: return easeOutBack(start, end, t);
			case EaseType.easeInOutBack: return easeInOutBack(start, end, t);
			case EaseType.easeInElastic: return easeInElastic(start, end, t);
			case EaseType.easeOutElastic: return easeOutElastic(start, end, t);
			case EaseType.easeInOutElastic: return easeInOutElastic(start, end, t);
			// punch yields an offset rather than a position, so start is added here. The result is
			// start at t 0 and t 1 and swings around start in between.
			case EaseType.punch: return start + punch(end - start, t);
			// Mathf.Lerp clamps t to 0..1, so unlisted types give a straight, bounded line.
			default: return Mathf.Lerp(start, end, t);
		}
	}

	static float spring(float start, float end, float value)
	{
		value = Mathf.Clamp01(value);
		// Traced at the ends: t 0 gives sin(0)·1 + 0 = 0, so the result is start. At t 1 the sine
		// term is multiplied by 0 and the last factor is 1, giving exactly 1, so the result is
		// end.
		value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * Mathf.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
		return start + (end - start) * value;
	}

	static float easeInQuad(float start, float end, float value) { end -= start; return end * value * value + start; }

	/// <summary>
	/// Worked example with start 0, end 10, t 0.5: -10·0.5·(0.5−2) = 7.5, ahead of the linear 5.
	/// </summary>
	static float easeOutQuad(float start, float end, float value) { end -= start; return -end * value * (value - 2) + start; }

	static float easeInOutQuad(float start, float end, float value)
	{
		// Dividing by 0.5 doubles t. With start 0, end 10 and t 0.25, value is 0.5, so the first
		// half gives 5·0.25 = 1.25. At t 0.75, value is 1.5, then 0.5, giving −5·(0.5·(−1.5)−1) =
		// 8.75.
		value /= .5f;
		end -= start;
		if (value < 1) return end / 2 * value * value + start;
		value--;
		return -end / 2 * (value * (value - 2) - 1) + start;
	}

	static float easeInCubic(float start, float end, float value) { end -= start; return end * value * value * value + start; }

	/// <summary>
	/// Shifting t by −1 runs the cubic backwards from the end. With t 0.5 and distance 10:
	/// (−0.125+1)·10 = 8.75.
	/// </summary>
	static float easeOutCubic(float start, float end, float value) { value--; end -= start; return end * (value * value * value + 1) + start; }

	static float easeInOutCubic(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1) return end / 2 * value * value * value + start;
		value -= 2;
		return end / 2 * (value * value * value + 2) + start;
	}

	static float easeInQuart(float start, float end, float value) { end -= start; return end * value * value * value * value + start; }

	static float easeOutQuart(float start, float end, float value) { value--; end -= start; return -end * (value * value * value * value - 1) + start; }

	static float easeInOutQuart(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1) return end / 2 * value * value * value * value + start;
		value -= 2;
		return -end / 2 * (value * value * value * value - 2) + start;
	}

	static float easeInQuint(float start, float end, float value) { end -= start; return end * value * value * value * value * value + start; }

	static float easeOutQuint(float start, float end, float value) { value--; end -= start; return end * (value * value * value * value * value + 1) + start; }

	static float easeInOutQuint(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1) return end / 2 * value * value * value * value * value + start;
		value -= 2;
		return end / 2 * (value * value * value * value * value + 2) + start;
	}

	static float easeInSine(float start, float end, float value) { end -= start; return -end * Mathf.Cos(value / 1 * (Mathf.PI / 2)) + end + start; }

	static float easeOutSine(float start, float end, float value) { end -= start; return end * Mathf.Sin(value / 1 * (Mathf.PI / 2)) + start; }

	static float easeInOutSine(float start, float end, float value) { end -= start; return -end / 2 * (Mathf.Cos(Mathf.PI * value / 1) - 1) + start; }

	static float easeInExpo(float start, float end, float value) { end -= start; return end * Mathf.Pow(2, 10 * (value / 1 - 1)) + start; }

	static float easeOutExpo(float start, float end, float value) { end -= start; return end * (-Mathf.Pow(2, -10 * value / 1) + 1) + start; }

	static float easeInOutExpo(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1) return end / 2 * Mathf.Pow(2, 10 * (value - 1)) + start;
		value--;
		return end / 2 * (-Mathf.Pow(2, -10 * value) + 2) + start;
	}

	static float easeInCirc(float start, float end, float value) { end -= start; return -end * (Mathf.Sqrt(1 - value * value) - 1) + start; }

	static float easeOutCirc(float start, float end, float value) { value--; end -= start; return end * Mathf.Sqrt(1 - value * value) + start; }

	static float easeInOutCirc(float start, float end, float value)
	{
		value /= .5f;
		end -= start;
		if (value < 1) return -end / 2 * (Mathf.Sqrt(1 - value * value) - 1) + start;
		value -= 2;
		return end / 2 * (Mathf.Sqrt(1 - value * value) + 1) + start;
	}

	static float easeInBounce(float start, float end, float value)
	{
		end -= start;
		float d = 1f;
		// Mirrors easeOutBounce in time and value: it bounces at the start by running the
		// out-curve on 1−t and subtracting it from the distance.
		return end - easeOutBounce(0, end, d - value) + start;
	}

	static float easeOutBounce(float start, float end, float value)
	{
		value /= 1f;
		end -= start;
		// The curve has four parabola segments split at 1, 2, 2.5 of 2.75. Traced at t 1: the last
		// segment applies, value becomes 1−2.625/2.75 ≈ 0.04545, and 7.5625·0.002066 + 0.984375 =
		// 1.0, giving end.
		if (value < (1 / 2.75f))
		{
			return end * (7.5625f * value * value) + start;
		}
		else if (value < (2 / 2.75f))
		{
			value -= (1.5f / 2.75f);
			return end * (7.5625f * (value) * value + .75f) + start;
		}
		else if (value < (2.5 / 2.75))
		{
			value -= (2.25f / 2.75f);
			return end * (7.5625f * (value) * value + .9375f) + start;
		}
		else
		{
			value -= (2.625f / 2.75f);
			return end * (7.5625f * (value) * value + .984375f) + start;
		}
	}

	static float easeInOutBounce(float start, float end, float value)
	{
		end -= start;
		float d = 1f;
		// The first half is the in-bounce on doubled t scaled to half the distance. The second
		// half is the out-bounce shifted up by that half.
		if (value < d / 2) return easeInBounce(0, end, value * 2) * 0.5f + start;
		else return easeOutBounce(0, end, value * 2 - d) * 0.5f + end * 0.5f + start;
	}

	static float easeInBack(float start, float end, float value)
	{
		end -= start;
		value /= 1;
		// s sets the overshoot. With distance 10 and t 0.5: 10·0.25·(2.70158·0.5−1.70158) ≈ −0.88,
		// so the value first dips below start.
		float s = 1.70158f;
		return end * (value) * value * ((s + 1) * value - s) + start;
	}

	static float easeOutBack(float start, float end, float value)
	{
		float s = 1.70158f;
		end -= start;
		value = (value / 1) - 1;
		return end * ((value) * value * ((s + 1) * value + s) + 1) + start;
	}

	static float easeInOutBack(float start, float end, float value)
	{
		float s = 1.70158f;
		end -= start;
		value /= .5f;
		if ((value) < 1)
		{
			// The in-out variant scales the overshoot by 1.525, to about 2.5949, and applies it to
			// each half.
			s *= (1.525f);
			return end / 2 * (value * value * (((s) + 1) * value - s)) + start;
		}
		value -= 2;
		s *= (1.525f);
		return end / 2 * ((value) * value * (((s) + 1) * value + s) + 2) + start;
	}

	static float punch(float amplitude, float value)
	{
		float s = 9;
		// The exact ends return no offset, so the caller gets start at both ends.
		if (value == 0)
		{
			return 0;
		}
		else if (value == 1)
		{
			return 0;
		}
		float period = 1 * 0.3f;
		s = period / (2 * Mathf.PI) * Mathf.Asin(0);
		// s works out to 0 because Asin(0) is 0. The sine repeats every 0.3 of t while 2^(−10t)
		// damps it. For amplitude 10 at t 0.075: 10·0.5946·sin(π/2) ≈ 5.95.
		return (amplitude * Mathf.Pow(2, -10 * value) * Mathf.Sin((value * 1 - s) * (2 * Mathf.PI) / period));
	}

	static float easeInElastic(float start, float end, float value)
	{
		end -= start;
		float d = 1f;
		float p = d * .3f;
		float s = 0;
		float a = 0;
		// Exact 0 and 1 return the endpoints directly, without going through the exponential.
		if (value == 0) return start;
		if ((value /= d) == 1) return start + end;
		// Since a starts at 0, a becomes the distance and s = 0.3/4 = 0.075, a quarter-period
		// phase shift.
		if (a == 0f || a < Mathf.Abs(end))
		{
			a = end;
			s = p / 4;
		}
		else
		{
			s = p / (2 * Mathf.PI) * Mathf.Asin(end / a);
		}
		// C# evaluates left to right, so the decrement inside Pow happens before Sin reads value.
		// Both factors use t−1.
		return -(a * Mathf.Pow(2, 10 * (value -= 1)) * Mathf.Sin((value * d - s) * (2 * Mathf.PI) / p)) + start;
	}

	static float easeOutElastic(float start, float end, float value)
	{
		end -= start;
		float d = 1f;
		float p = d * .3f;
		float s = 0;
		float a = 0;
		if (value == 0) return start;
		if ((value /= d) == 1) return start + end;
		if (a == 0f || a < Mathf.Abs(end))
		{
			a = end;
			s = p / 4;
		}
		else
		{
			s = p / (2 * Mathf.PI) * Mathf.Asin(end / a);
		}
		return (a * Mathf.Pow(2, -10 * value) * Mathf.Sin((value * d - s) * (2 * Mathf.PI) / p) + end + start);
	}

	static float easeInOutElastic(float start, float end, float value)
	{
		end -= start;
		float d = 1f;
		float p = d * .3f;
		float s = 0;
		float a = 0;
		if (value == 0) return start;
		// Here value is doubled, so a value of 2 means t was 1 and end is returned directly.
		if ((value /= d / 2) == 2) return start + end;
		if (a == 0f || a < Mathf.Abs(end))
		{
			a = end;
			s = p / 4;
		}
		else
		{
			s = p / (2 * Mathf.PI) * Mathf.Asin(end / a);
		}
		// The first half mirrors easeInElastic at half amplitude. The second half below mirrors
		// easeOutElastic at half amplitude, shifted up by the distance.
		if (value < 1) return -0.5f * (a * Mathf.Pow(2, 10 * (value -= 1)) * Mathf.Sin((value * d - s) * (2 * Mathf.PI) / p)) + start;
		return a * Mathf.Pow(2, -10 * (value -= 1)) * Mathf.Sin((value * d - s) * (2 * Mathf.PI) / p) * 0.5f + end + start;
	}
}
