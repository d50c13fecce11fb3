/*
 * Footer bar for the battle scene: it slides left out of view when the battle starts and snaps
 * back with a different set of buttons for the result. ShowBattle, called from Start, shows only
 * the start button; ShowResult shows the quest and home buttons and hides start.
 */
using UnityEngine;

public class BattleFooter : MonoBehaviour {
	
	private const int MaxPosX = -800;
	
	public Transform questBtn;
	public Transform homeBtn;
	public Transform startBtn;
	
	private bool isHideAnimation;
	private float speed;

	// Use this for initialization
	void Start () {
		isHideAnimation = false;
		ShowBattle();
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
	
	public void ShowResult()
	{
		Vector3 pos = transform.localPosition;
		// Only x is reset, which undoes the hide slide; y and z stay as they are.
		pos.x = 0;
		transform.localPosition = pos;
		questBtn.gameObject.SetActive(true);
		homeBtn.gameObject.SetActive(true);
		startBtn.gameObject.SetActive(false);
	}

	public void ShowBattle()
	{
		Vector3 pos = transform.localPosition;
		pos.x = 0;
		transform.localPosition = pos;
		questBtn.gameObject.SetActive(false);
		homeBtn.gameObject.SetActive(false);
		startBtn.gameObject.SetActive(true);
	}
}
