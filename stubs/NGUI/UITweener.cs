// Stand-in for NGUI 2.x tweens: UITweener, TweenPosition, TweenScale, TweenColor, TweenFOV (linear over duration, ends at its target, then callWhenFinished).
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	float mDirection = 1f;
	bool mStarted = false;
	float mDelayLeft = 0f;

	// Runs while enabled, as NGUI's does; Play sets the direction and enables it.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Every style ends after one pass (Loop and PingPong too), so each tween reaches its target.
	protected void Update()
	{
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0f) { mDelayLeft -= Time.deltaTime; return; }
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
		if (mFactor > 0f && mFactor < 1f) { apply(mFactor); return; }
		mFactor = mFactor >= 1f ? 1f : 0f;
		apply(mFactor);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected abstract void apply(float pFactor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void apply(float pFactor) { transform.localPosition = Vector3.Lerp(from, to, pFactor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void apply(float pFactor) { transform.localScale = Vector3.Lerp(from, to, pFactor); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void apply(float pFactor)
	{
		UIWidget tWidget = GetComponent<UIWidget>();
		if (tWidget != null) { tWidget.color = Color.Lerp(from, to, pFactor); }
	}
}

public class TweenFOV : UITweener
{
	public float from = 45f;
	public float to = 45f;

	protected override void apply(float pFactor)
	{
		Camera tCamera = GetComponent<Camera>();
		if (tCamera != null) { tCamera.fieldOfView = Mathf.Lerp(from, to, pFactor); }
	}
}
