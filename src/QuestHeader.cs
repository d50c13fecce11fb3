/*
 * Drives the three quest header bars: achievement, strength and experience. InitQuestHeader sets
 * all three. Each bar is either set directly or tweened by its TweenProgressBar over 1.5 seconds,
 * starting from the bar's current value.
 */
using UnityEngine;

public class QuestHeader : MonoBehaviour {
	
	public UIProgressBar achievementBar;
	public UIProgressBar strengthBar;
	public UIProgressBar expBar;
	
	public TweenProgressBar tweenStrength;
	public TweenProgressBar tweenAchievement;
	public TweenProgressBar tweenExp;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitQuestHeader(float currentAchievement,bool isTween)
	{
		SetAchievementBar(currentAchievement,isTween);
		SetStrengthBar(isTween);
		SetExpBar(isTween);
	}
	
	public void SetStrengthBar(bool isTween)
	{
		int userLevel = Singleton<UserData>.Instance.userLevel;
		int currentStrength = Singleton<UserData>.Instance.userStrength;
		// Maximum strength grows linearly with level: StartStrength at level 1, plus
		// AddMaxStrengthByLevelUP for each level after that.
		int maxStrength = GameConstant.StartStrength + ((userLevel-1)*GameConstant.AddMaxStrengthByLevelUP);
		if(isTween)
		{
			// The float cast keeps the fraction from truncating to 0; 3 of 12 strength gives 0.25.
			tweenStrength.InitTweenProgressBar(strengthBar.value, (float)currentStrength/maxStrength,1.5f);
		}
		else
		{
			strengthBar.value = (float)currentStrength/maxStrength;
		}
	}
	
	public void SetExpBar(bool isTween)
	{
		int currentExp = Singleton<UserData>.Instance.userExper;
		if(isTween)
		{
			// The fill is experience over MaxExp. QuestScreen subtracts MaxExp on level-up, which
			// brings the value back below one bar.
			tweenExp.InitTweenProgressBar(expBar.value, (float)currentExp/GameConstant.MaxExp,1.5f);
		}
		else
		{
			expBar.value = (float)currentExp/GameConstant.MaxExp;
		}
	}
	
	public void SetAchievementBar(float currentAchievement,bool isTween)
	{
		if(isTween)
		{
			// Achievement is already a 0–1 fraction, so it is passed through unscaled.
			tweenAchievement.InitTweenProgressBar(achievementBar.value, currentAchievement,1.5f);
		}
		else
		{
			achievementBar.value = currentAchievement;
		}
		
	}
	
}
