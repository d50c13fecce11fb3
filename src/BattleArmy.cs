/*
 * Enemy row: it tweens its cards up, waits, then falls with growing speed until it lands at y -75
 * and reports to BattleScreen. The chain is JumpAnimation, then the tween, then FinishJumpToPos
 * called by name, then GoToStartPos, then the fall in Update, then FinishJumpToStartPos.
 */
using UnityEngine;
using System.Collections;

public class BattleArmy : Army {
	private const float AddSpeedByFrame = -35f;
	private const float MinY = -75f;
	private Vector3 JumpPos = new Vector3(0,500,0);
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		if(isGoToStartPos)
		{
			Vector3 pos = parentCard.transform.localPosition;
			// Speed changes by -35 per frame, not per second. Starting at -500 it is -535 after
			// one frame, so the fall keeps accelerating.
			goToPosSpeed += AddSpeedByFrame;
			
			pos.y += goToPosSpeed*Time.deltaTime;
			if(pos.y <= MinY)
			{
				pos.y = MinY;
				isGoToStartPos = false;
				FinishJumpToStartPos();
			}
			parentCard.transform.localPosition = pos;
		}
	}
	
	public override void JumpAnimation ()
	{
		isFinishJump = false;
		JumToPos();
	}
	
	public void JumToPos()
	{
		TweenPosition tp = TweenPosition.Begin(parentCard.gameObject,JumpTime,JumpPos);
		// The tween calls this method by name on eventReceiver, so renaming FinishJumpToPos breaks
		// the chain.
		tp.callWhenFinished = "FinishJumpToPos";
		tp.eventReceiver = this.gameObject;
	}

	public void FinishJumpToPos()
	{	
		StartCoroutine(GoToStartPos());
	}

	public IEnumerator GoToStartPos()
	{
		yield return new WaitForSeconds(JumpTime);
		isGoToStartPos = true;
		goToPosSpeed = -SpeedToStartPos;
	}

	public void FinishJumpToStartPos()
	{
		isFinishJump = true;
		BattleScreen.instance.FinishJump();
	}
	
	public void HideArmy()
	{
		gameObject.SetActive(false);
	}
	
	public void ShowArmyResult()
	{
		// The result layout puts the surviving row at y -180 with no animation.
		parentCard.transform.localPosition = new Vector3(0,-180,0);
		HideFireEffect();
	}
}
