/*
 * Base behaviour for the two card rows in a battle: it slides the info panel off to the left, runs
 * shake and fire on every card, and sums the cards' attack and defence. Update moves armyInfo on
 * each frame while a hide is running. Subclasses override Start, Update and JumpAnimation, and
 * they reuse the constants and the public flags isGoToStartPos, goToPosSpeed and isFinishJump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Army : MonoBehaviour
{
	/// <summary>
	/// The hide stops once armyInfo's local x reaches this value. At 2500 units per second from x
	/// 0, that takes about 0.32 s.
	/// </summary>
	protected const int MaxPosX = -800;
	protected const float JumpTime = 0.5f;
	protected const float SpeedToStartPos = 500f;
	public UILabel armyName;
	public UILabel attackLb;
	public UILabel defenceLb;
	public Transform armyInfo;
	public Transform parentCard;
	public List<BattleCardObject> listCard;
	public bool isGoToStartPos;
	public float goToPosSpeed;
	public bool isFinishJump;
	
	private bool isHideAnimation;
	private float speed;
	private bool isJump;

	protected virtual void Start ()
	{
	}

	protected virtual void Update ()
	{
		if(isHideAnimation)
		{
			// Speed is in units per second, so the slide does not depend on frame rate.
			float distance = Time.deltaTime*speed;
			armyInfo.localPosition += Vector3.left*distance;
			if(armyInfo.localPosition.x <= MaxPosX)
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
	
	public virtual void JumpAnimation()
	{
		StartCoroutine(Jump());
	}
	
	public IEnumerator Jump()
	{
		// The base jump only waits for the tween length plus 0.1 s before running the effects.
		// Both subclasses replace it with real movement.
		yield return new WaitForSeconds(JumpTime+0.1f);
		FinishJumpAnimation();
	}

	public void FinishJumpAnimation()
	{
		RunShakeAndFireAnimation();
	}
	
	public void RunShakeAndFireAnimation()
	{
		for(int i =0 ; i < listCard.Count ; i++)
		{
			BattleCardObject data = listCard[i];
			data.RunShakeAnimation();
			data.RunFireAnimation();
		}
	}

	public double GetTotalAttack()
	{
		// Cards whose cardData was never set add nothing, so the total covers only initialized
		// slots.
		double total =0;
		for(int i =0 ;i < listCard.Count ; i++)
		{
			if(listCard[i].cardData != null)
			{
				total += listCard[i].cardData.cardAttack ;
				Debug.LogError(listCard[i].cardData.cardAttack +"|"+listCard[i].cardData.cardBaseAttack+"|"+listCard[i].cardData.cardLevel+"|"+total);
			}
		}
		
		return total;
	}
	
	public double GetTotalDefence()
	{
		double total =0;
		for(int i =0 ;i < listCard.Count ; i++)
		{
			if(listCard[i].cardData != null)
			{
				total += listCard[i].cardData.cardDefence;
			}
		}
		return total;
	}
	
	public void HideFireEffect()
	{
		for(int i =0 ;i < listCard.Count; i ++)
		{
			listCard[i].HideFireObject();
		}
	}
}
