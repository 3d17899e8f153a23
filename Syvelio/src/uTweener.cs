using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Abstract tween class, meant to be inherited by other more specific tween types.
/// </summary>

public abstract class uTweener : MonoBehaviour
{
	/// <summary>
	/// Set to the tween that is finishing while its onFinished and SendMessage callbacks run, then
	/// put back, so a handler can read which tween ended.
	/// </summary>
	public static uTweener current;

	/// <summary>
	/// Tween method used.
	/// </summary>

	public EaseType method = EaseType.linear;

	/// <summary>
	/// Style of the tween (once, looping, or pingponging).
	/// </summary>

	public Style style = Style.Once;

	/// <summary>
	/// Animation curve used by the tween.
	/// </summary>

	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

	/// <summary>
	/// Whether the tween will ignore the timescale, making it work while the game is paused.
	/// </summary>

	public bool ignoreTimeScale = true;

	/// <summary>
	/// How long is the duration of the tween?
	/// </summary>

	public float duration = 1f;

	/// <summary>
	/// Start delay before the tween takes place.
	/// </summary>

	public float delay = 0f;

	/// <summary>
	/// Amount of steepness in the AnimationCurve (set this to higher number to make sine wave spring curves -- ignored by linear tweener).
	/// </summary>

	[HideInInspector]
	public bool steeperCurves = false;

	/// <summary>
	/// Group value can be used to differentiate between multiple tweeners.
	/// </summary>

	public int tweenGroup = 0;

	/// <summary>
	/// Set this delegate if you want to receive notification when the tween finishes.
	/// </summary>

	public UnityEvent onFinished;

	/// <summary>
	/// Invoked after every Sample, including the final one and manual samples from
	/// ResetToBeginning.
	/// </summary>
	public UnityAction onUpdate;

	/// <summary>
	/// Target object that will receive a message when the tween finishes.
	/// </summary>
	[HideInInspector]
	public GameObject eventReceiver;

	/// <summary>
	/// Method name sent to eventReceiver on finish; both must be set or no message is sent.
	/// </summary>
	[HideInInspector]
	public string callWhenFinished;
	/// <summary>
	/// Used to calculate the normalized tweening factor needed for proper animation.
	/// </summary>

	float mAmountPerDelta = 1000f;

	/// <summary>
	/// How much to advance the tweening factor per second.
	/// </summary>

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				// Recomputed only when duration changes, keeping the current sign so a reversed
				// tween stays reversed. A duration of 0.5 gives 2 per second; zero or negative
				// duration gives 1000, so the tween ends within one frame.
				mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public virtual void SetCurveType(string curveName)
	{
		switch (curveName)
		{
			case "none":
				method = EaseType.none;
				break;
			case "easeInQuad":
				method = EaseType.easeInQuad;
				break;
			case "easeOutQuad":
				method = EaseType.easeOutQuad;
				break;
			case "easeInOutQuad":
				method = EaseType.easeInOutQuad;
				break;
			case "easeInCubic":
				method = EaseType.easeInCubic;
				break;
			case "easeOutCubic":
				method = EaseType.easeOutCubic;
				break;
			case "easeInOutCubic":
				method = EaseType.easeInOutCubic;
				break;
			case "easeInQuart":
				method = EaseType.easeInQuart;
				break;
			case "easeOutQuart":
				method = EaseType.easeOutQuart;
				break;
			case "easeInOutQuart":
				method = EaseType.easeInOutQuart;
				break;
			case "easeInQuint":
				method = EaseType.easeInQuint;
				break;
			case "easeOutQuint":
				method = EaseType.easeOutQuint;
				break;
			case "easeInOutQuint":
				method = EaseType.easeInOutQuint;
				break;
			case "easeInSine":
				method = EaseType.easeInSine;
				break;
			case "easeOutSine":
				method = EaseType.easeOutSine;
				break;
			case "easeInOutSine":
				method = EaseType.easeInOutSine;
				break;
			case "easeInExpo":
				method = EaseType.easeInExpo;
				break;
			case "easeOutExpo":
				method = EaseType.easeOutExpo;
				break;
			case "easeInOutExpo":
				method = EaseType.easeInOutExpo;
				break;
			case "easeInCirc":
				method = EaseType.easeInCirc;
				break;
			case "easeOutCirc":
				method = EaseType.easeOutCirc;
				break;
			case "easeInOutCirc":
				method = EaseType.easeInOutCirc;
				break;
			case "linear":
				method = EaseType.linear;
				break;
			case "spring":
				method = EaseType.spring;
				break;
			case "easeInBounce":
				method = EaseType.easeInBounce;
				break;
			case "easeOutBounce":
				method = EaseType.easeOutBounce;
				break;
			case "easeInOutBounce":
				method = EaseType.easeInOutBounce;
				break;
			case "easeInBack":
				method = EaseType.easeInBack;
				break;
			case "easeOutBack":
				method = EaseType.easeOutBack;
				break;
			case "easeInOutBack":
				method = EaseType.easeInOutBack;
				break;
			case "easeInElastic":
				method = EaseType.easeInElastic;
				break;
			case "easeOutElastic":
				method = EaseType.easeOutElastic;
				break;
			case "easeInOutElastic":
				method = EaseType.easeInOutElastic;
				break;
			case "punch":
				method = EaseType.punch;
				break;
			// Unknown names fall back to linear instead of leaving the previous ease in place.
			default:
				method = EaseType.linear;
				break;
		}
	}

	/// <summary>
	/// Tween factor is the 0-1 range value representing the amount of change applied.
	/// </summary>

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	/// <summary>
	/// Direction that the tweener is currently playing in.
	/// </summary>

	public Direction direction { get { return (amountPerDelta < 0f) ? Direction.Backward : Direction.Forward; } }

	/// <summary>
	/// Ensure that the values are properly reset.
	/// </summary>

	void Reset ()
	{
		// Only captures start and end values before the first update, so resetting a running tween
		// in the editor does not overwrite its values.
		if (!mStarted)
		{
			SetStartToCurrentValue();
			SetEndToCurrentValue();
		}
	}

	/// <summary>
	/// Update as soon as it's started so that there is no delay.
	/// </summary>

	protected virtual void Start () { Update(); }

	float mStartTime = 0f;
	float mDuration = 0f;
	float mFactor = 0f;
    
    /// <summary>
    /// Update the tweening factor and call the virtual update function.
    /// </summary>

    void Update()
	{
		// timefactor scales only scaled time; with ignoreTimeScale the unscaled delta is used as
		// is.
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime * timefactor;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;

		if (!mStarted)
		{
			mStarted = true;
			// The delay is divided by timefactor, so timefactor 2 and delay 1 waits 0.5 seconds. A
			// timefactor of zero would give an infinite start time.
			mStartTime = time + delay/ timefactor;
		}

		if (time < mStartTime) return;

		// Advance the sampling factor
		mFactor += amountPerDelta* delta;

		// Loop style simply resets the play factor after it exceeds 1.
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				// Keeps only the fractional part, so a factor of 1.3 becomes 0.3 and any overshoot
				// carries into the next loop.
				mFactor -= Mathf.Floor(mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			// Ping-pong style reverses the direction
			if (mFactor > 1f)
			{
				// Reflects the overshoot back from 1, so 1.2 becomes 0.8, and then reverses
				// direction.
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				// Reflects an undershoot back from 0, so -0.2 becomes 0.2.
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		// If the factor goes out of range and this is a one-time tweening operation, disable the script
		if ((style == Style.Once) && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			// Disabling triggers OnDisable, which clears mStarted, so a later Play applies the
			// delay again.
			enabled = false;

			// Guards against re-entry when a finish handler ends this same tween again.
			if(current != this)
			{
				uTweener previous = current;
				current = this;

				if (onFinished != null)
				{
					onFinished.Invoke();
				}

				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				{
					eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				}

				current = previous;
			}
		}
		else Sample(mFactor, false);
	}

	public void SetOnFinished(UnityEvent finishedCallBack)
	{
		onFinished = finishedCallBack;
	}

	/// <summary>
	/// Has no body; the callback passed in is not stored.
	/// </summary>
	public void AddOnFinished(UnityEvent finishedCallBack)
	{

	}

	/// <summary>
	/// Has no body; nothing is removed.
	/// </summary>
	public void RemoveOnFinished(UnityEvent finishedCallBack)
	{
	}

	/// <summary>
	/// Stop the tweener.
	/// </summary>

	void OnDisable() { mStarted = false; }
	
	/// <summary>
	/// Manually sample the tween at the specified factor.
	/// </summary>

	public void Sample (float factor, bool isFinished)
	{
		// Calculate the sampling value
		float val = Mathf.Clamp01(factor);

		// With EaseType.none the value comes from animationCurve; otherwise the ease maps 0..1 to
		// 0..1.
		val = method == EaseType.none ? animationCurve.Evaluate(val) : EaseManager.EasingFromType(0,1,val,method);

		// Call the virtual update
		OnUpdate(val, isFinished);

		if (onUpdate != null)
		{
			onUpdate.Invoke();
		}
			
	}

	/// <summary>
	/// Convenience function to start the tweening process forward.
	/// </summary>

	public void PlayForward () { Play(true); }

	/// <summary>
	/// Convenience function to start the tweening process in reverse.
	/// </summary>

	public void PlayReverse () { Play(false); }

	/// <summary>
	/// Manually activate the tweening process, reversing it if necessary.
	/// </summary>

	public void Play (bool forward)
	{
		// Reading amountPerDelta first picks up any change to duration before the sign is set.
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		// Samples right away so the first frame already shows the tween's state.
		Update();
	}

	/// <summary>
	/// Manually reset the tweener's state to the beginning.
	/// If the tween is playing forward, this means the tween's beginning,
	/// and vice versa.
	/// </summary>

	public void ResetToBeginning ()
	{
		mStarted = false;
		// The beginning is 1 when the tween plays backward, so a reversed tween restarts from its
		// end.
		mFactor = ((amountPerDelta < 0f) ? 1f : 0f);
		Sample(mFactor, false);
	}

	/// <summary>
	/// Manually start the tweening process, reversing its direction.
	/// </summary>

	public void Toggle ()
	{
		// Any factor above zero reverses the current direction; at zero the tween always plays
		// forward.
		if (mFactor > 0f)
		{
			mAmountPerDelta = -amountPerDelta;
		}
		else
		{
			mAmountPerDelta = Mathf.Abs(amountPerDelta);
		}
		enabled = true;
	}
	
	/// <summary>
	/// Reuses a group-0 tweener of type T on the object, or adds one, then resets it to a fresh
	/// Once tween with a linear curve.
	/// </summary>
	static public T Begin<T> (GameObject go, float duration) where T : uTweener
	{
		T comp = go.GetComponent<T>();

		// If the tweener is part of a group, find the one that's not part of the group
		// and use that one instead. Group 0 means this tweener can work independently.
		if (comp != null && comp.tweenGroup != 0)
		{
			comp = null;
			T[] list = go.GetComponents<T>();
		    for (int i = 0, imax = list.Length; i < imax; ++i)
		    {
				comp = list[i];
		        // Returns the first component in group 0; a new component is added if every match
		        // belongs to a group.
		        if (comp != null && comp.tweenGroup == 0) break;
				comp = null;
			}
		}

		if (comp == null)
		{
			comp = go.AddComponent<T>();

			if (comp == null)
			{
				Debug.LogError("Unable to add " + typeof(T) + " to " + go);
				return null;
			}
		}

		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		// Taking the absolute value makes the tween always play forward after Begin.
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	[HideInInspector]
	public float timefactor = 1f;

	/// <summary>
	/// Set the initial to-value before Play if the target's based on the current value instead the last set
	/// </summary>
	public virtual void SetStartToCurrentValue() { }

	/// <summary>
	/// Set the last-set value as end val
	/// </summary>
	public virtual void SetEndToCurrentValue() { }

	/// <summary>
	/// Set the current value as start in case it got changed
	/// </summary>
	public virtual void SetCurrentValueToStart() { }

	/// <summary>
	/// Set the current value as end in case it got changed
	/// </summary>
	public virtual void SetCurrentValueToEnd() { }

	/// <summary>
	/// Actual implementation of the tweening process in the derived classes.
	/// </summary>

	protected abstract void OnUpdate(float factor, bool isFinished);
	private bool mStarted = false;

	/// <summary>
	/// Playback style of a tween.
	/// </summary>

	public enum Style
	{
		/// <summary>
		/// The numeric values may be serialized by the inspector, so keep them stable.
		/// </summary>
		Once = 0,
		Loop = 1,
		PingPong = 2,
	}
}
