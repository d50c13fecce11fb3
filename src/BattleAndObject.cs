/*
 * Slides this object left at a given speed per second until its local x reaches -800, then stops.
 * HideAnimation starts the slide and Update moves the object.
 */
using UnityEngine;

public class BattleAndObject : MonoBehaviour {
	
	private const int MaxPosX = -800;
	
	private bool isHideAnimation;
	private float speed;

	// Use this for initialization
	void Start () {
		isHideAnimation = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isHideAnimation)
		{
			float distance = Time.deltaTime*speed;
			transform.localPosition += Vector3.left*distance;
			if(transform.localPosition.x <= MaxPosX)
			{
				isHideAnimation = false;
			}
		}
	}
	
	public void HideAnimation(float speed)
	{
		isHideAnimation = true;
		this.speed = speed;
	}
}
