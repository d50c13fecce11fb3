/*
 * Shared tuning values: server paths, the database file name, result messages, and the numbers
 * that drive level-ups and strength.
 */
using UnityEngine;

public class GameConstant{
	
	public const float CurrentVersion = 1f;
	public const int CurrentVersionCache = 1;
	public const int CurrentDatabaseVersion = 1;
	
	public const string BaseURL = "http://203.0.113.10:8080/unity-shared/ragna/android/";
	
	public const string ReleaseURL = "http://203.0.113.10:8080/unity-shared/ragna/android/";
	public const string DatabaseFileName = "LangunaData.db";
	public const int HomeCardWidth = 200;
	public const int HomeCardHeight = 240;
	
	/// <summary>
	/// Multiplier applied per level-up, so 1.1 turns 100 attack into 110.
	/// </summary>
	public const double GoUpAttackByLV = 1.1;
	public const double GoUpDefenceByLV = 1.1;
	
	public const string LoseBattle = "我方卡牌的等级上升了！";
	
	 public static string WinBattle(string cardName)
	{
		// The win text puts the card name inside a fixed message, followed on a new line by the
		// same text as LoseBattle.
		return "获得了 "+ cardName + " 卡牌！！"+"\n"+"我方卡牌的等级上升了！";
	}
	
	/// <summary>
	/// Static field rather than const, so it can be changed at run time.
	/// </summary>
	public static Vector3 CardStartPos = new Vector3(-200,180,0);
	
	public const int NumberLevelUpForAddMaxStrength = 5;
	public const int StartStrength = 30;
	public const int MaxExp = 100;
	
	public const int ReduceStrengByQuest = 1;
	public const int AddMaxStrengthByLevelUP = 5;
	public const int AddExpByGetQuest = 10;
	/// <summary>
	/// Seconds needed to regain one strength point in UserData.UserStrength.
	/// </summary>
	public const int CountDownTime = 180; //Second
	
	public const int RateDropCard = 1;
	
	public const int RateGoToBattle = 1;
	public const int MaxDropCard = 4;
}
