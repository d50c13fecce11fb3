// Stand-in for NGUI's TweenScale: changes an object's local scale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	// Scales the object from its current scale to scale over duration seconds.
	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = tween.transform.localScale;
		tween.to = scale;
		return tween;
	}
}
