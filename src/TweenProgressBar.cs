/*
 * Animates a UIProgressBar linearly from one value to another over a given time.
 * InitTweenProgressBar sets the range and the duration, and Update advances the elapsed time each
 * frame until it reaches the duration.
 */
using UnityEngine;

public class TweenProgressBar : MonoBehaviour {
	
	private bool isTween;
	private float fromValue;
	private float toValue;
	private float tweenTime;
	private UIProgressBar progressBar;
	private float startTime;
	// Use this for initialization
	void Start () {
		// InitTweenProgressBar writes through this reference, so Start must have run first.
		progressBar = GetComponent<UIProgressBar>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isTween)
		{
			startTime += Time.deltaTime;
			if(startTime >= tweenTime)
			{
				isTween = false;
				// Clamping lands the last frame exactly on toValue. For example, a tween from 0.2
				// to 0.8 over 1.5 seconds shows 0.5 at 0.75 seconds.
				startTime = tweenTime;
			}
			float value = fromValue + ((toValue - fromValue) * startTime/tweenTime);
			progressBar.value = value;
		}
	}
	
	public void InitTweenProgressBar(float from,float to,float time)
	{
		startTime  = 0;
		isTween = true;
		fromValue = from;
		toValue = to;
		tweenTime = time;
		// The bar jumps to the start value at once, before the first Update.
		progressBar.value = from;
	}
}
