/*
 * Ramps a group of particle systems from sparse and short-lived to dense and long-lived over a set
 * time. TweenFireEffect starts the countdown, and Update interpolates linearly and writes both
 * values to every system on each frame.
 */
using UnityEngine;

public class FireEffect : MonoBehaviour {
	
	public ParticleSystem[] particleSystem;
	public bool isRunFireEffect;
	public float timeAnimation;
	private float countDownTime;

	private int startEmisionRate = 10;
	private int endEmisionRate = 80;
	
	private float limitVelocity = 0.5f;
	private float endLimitVelocity = 1.5f;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isRunFireEffect)
		{
			countDownTime -= Time.deltaTime;
			if(countDownTime <= 0 )
			{
				// The clamp makes the last frame apply the end values, 80 and 1.5, before
				// stopping.
				countDownTime = 0;
				isRunFireEffect = false;
			}
			
			// Both values are linear in the elapsed fraction. With a time of 1.8 and 0.9 s left,
			// the rate is 10 + floor(70 × 0.5) = 45 and the lifetime is 0.5 + 1.0 × 0.5 = 1.0.
			int numberRate =startEmisionRate+Mathf.FloorToInt((endEmisionRate - startEmisionRate)*(timeAnimation-countDownTime)/timeAnimation);
			float velocity = limitVelocity + (endLimitVelocity-limitVelocity)*(timeAnimation-countDownTime)/timeAnimation;
			UpdateEmisionRate(numberRate);
			UpdateLimitVelocity(velocity);
		}
	}
	
	public void TweenFireEffect(float time)
	{
		isRunFireEffect = true;
		timeAnimation = time ;
		countDownTime = time;
	}
	
	public void UpdateEmisionRate(int rate)
	{
		for(int i =0 ; i < particleSystem.Length ; i++)
		{
			particleSystem[i].emissionRate = rate;
		}
	}
	
	public void UpdateLimitVelocity(float velocity)
	{
		for(int i =0 ; i < particleSystem.Length; i ++)
		{
			// The velocity value is written as the particles' start lifetime.
			particleSystem[i].startLifetime = velocity;
		}
	}
}
