// Stand-in for NGUI's TweenAlpha: fades the widget or panel on an object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	// The widget or panel being faded, found on first use.
	UIRect cachedRect
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			return mRect;
		}
	}

	protected override void OnUpdate (float factor)
	{
		UIRect rect = cachedRect;
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}

	// Fades the object from its current alpha to alpha over duration seconds.
	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIRect rect = tween.cachedRect;
		tween.from = (rect != null) ? rect.alpha : 1f;
		tween.to = alpha;
		return tween;
	}
}
