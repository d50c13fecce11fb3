// Stand-in for NGUI's UITweener: the base of the tweens, moving a value from "from" to "to" over a duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	// Length of the tween in seconds.
	public float duration = 1f;

	// Method called by name on eventReceiver when the tween ends.
	public string callWhenFinished;
	public GameObject eventReceiver;

	// Progress, 0 at the start and 1 at the end.
	float mFactor = 0f;

	// Starts or resumes the tween.
	public void Play ()
	{
		enabled = true;
	}

	// Protected rather than private so the engine finds it on the subclasses too.
	protected void Update ()
	{
		if (duration > 0f) mFactor = Mathf.Clamp01(mFactor + Time.deltaTime / duration);
		else mFactor = 1f;

		OnUpdate(mFactor);

		if (mFactor >= 1f)
		{
			// Disable first: the receiver may restart this same tween.
			enabled = false;
			GameObject receiver = eventReceiver;
			string method = callWhenFinished;
			if (receiver != null && !string.IsNullOrEmpty(method)) receiver.SendMessage(method);
		}
	}

	// Applies the value for this factor (0 = from, 1 = to).
	protected abstract void OnUpdate (float factor);

	// Reuses the tween of type T on the object (or adds one) and restarts it.
	protected static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();

		UITweener tw = tween;
		tw.mFactor = 0f;
		tw.duration = duration;
		tw.enabled = true;
		return tween;
	}
}
