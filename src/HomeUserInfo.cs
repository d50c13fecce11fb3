/*
 * Fills the home header labels with the player's level and strength from UserData and with the
 * team attack and defence totals passed in by HomeScreen. It then resizes each label to fit its
 * new text.
 */
using UnityEngine;

public class HomeUserInfo : MonoBehaviour {
	
	public UILabel userLevelText;
	public UILabel userStrengthText;
	public UILabel attackText;
	public UILabel defenceText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitUserInfo(double totalAttack,double totalDefence)
	{
		userLevelText.text = "Lv." + Singleton<UserData>.Instance.userLevel.ToString();
		userStrengthText.text = "体力 " + Singleton<UserData>.Instance.UserStrength.ToString();
		// N0 rounds to a whole number with group separators, so 12345.6 shows "12,346" in cultures
		// that use commas.
		attackText.text = "ATK  " + totalAttack.ToString("N0");
		defenceText.text = "DEF  " + totalDefence.ToString("N0");
		userLevelText.MakePixelPerfect();
		userStrengthText.MakePixelPerfect();
		attackText.MakePixelPerfect();
		defenceText.MakePixelPerfect();
	}
}
