/*
 * Header holding level and strength labels, which are cleared on Start. When hidden it slides left
 * until x -500, and ShowUserInfo puts it back at x 0 without refilling the labels.
 */
using UnityEngine;

public class BattleHeader : MonoBehaviour {
	private const int MaxPosX = -500;
	
	public UILabel userLevelLB;
	public UILabel strengthLB;
	
	private bool isHideAnimation;
	private float speed;
	
	// Use this for initialization
	void Start () {
		isHideAnimation = false;
		Init();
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
	
	public void Init()
	{
		userLevelLB.text = string.Empty;
		strengthLB.text = string.Empty;
	}
	
	public void HideAnimation(float speed)
	{
		isHideAnimation = true;
		this.speed = speed;
	}
	
	public void ShowUserInfo()
	{
		Vector3 pos = transform.localPosition;
		// Resets only x, so the vertical layout is kept.
		pos.x = 0;
		transform.localPosition = pos;
	}
}
