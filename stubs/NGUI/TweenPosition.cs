// Stand-in for NGUI's TweenPosition: moves an object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	// Moves the object from where it is now to pos over duration seconds.
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = tween.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}
