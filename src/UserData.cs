/*
 * Singleton holding the player's profile in memory and writing it to the user_info table. Strength
 * regenerates over real time: reading UserStrength adds one point per 180 s since the stored
 * timestamp, caps it at the level maximum, then saves both. The setter clamps strength between 0
 * and that maximum.
 */
using UnityEngine;

public class UserData : Singleton<UserData> {
	public string username;
	public int userLevel;
	public int userStrength;
	public int userExper;
	public int currentQuest;
	public int currentBattle;
	public int numberGetQuest;

	void Awake()
	{
		base.Awake();
	}
	
	public void SetUserData(string name,int lv,int strength,int exper,int quest,int battle,int numberQuest)
	{
		username = name;
		userLevel = lv;
		userStrength = strength;
		userExper = exper;
		currentQuest = quest;
		currentBattle = battle;
		numberGetQuest = numberQuest;
	}

	/// <summary>
	/// Level 1 allows 30 strength, and each further level adds 5.
	/// </summary>
	public int UserStrength{
		get
		{
			string lastUpdateStrength = PlayerPrefs.GetString("LastUpdateStrength");
			System.DateTime time = System.DateTime.Now;
			long timeByTick = time.Ticks;
			
			int maxStrength = GameConstant.StartStrength+((userLevel-1)*GameConstant.AddMaxStrengthByLevelUP);
			Debug.LogError("maxStrength:"+maxStrength);
			Debug.LogError(lastUpdateStrength);
			// With no stored timestamp, or with strength already full, nothing is added and the
			// timestamp is reset to now.
			if(lastUpdateStrength != string.Empty && lastUpdateStrength != null
				&& userStrength < maxStrength)
			{
				System.TimeSpan ts = System.TimeSpan.FromTicks(timeByTick - System.DateTime.Parse(lastUpdateStrength).Ticks);
				
				// Example: stored 400 s ago with strength 10 and maximum 30, 400/180 adds 2,
				// giving 12.
				int totalTime = (int)ts.TotalSeconds;
				Debug.LogError("AddHeart:"+userStrength+"|"+totalTime/GameConstant.CountDownTime+"|"+totalTime%GameConstant.CountDownTime+"|"+totalTime);
				userStrength += totalTime/GameConstant.CountDownTime;
				if(userStrength > maxStrength)
				{
					userStrength = maxStrength;
				}
				
				// In that example, the saved time moves back by the leftover 40 s, so partial
				// progress toward the next point is kept.
				time = time.AddSeconds(-1*totalTime%GameConstant.CountDownTime);
			}
			
			Debug.LogError(time.ToString());
			// Stored with DateTime.ToString and read back with DateTime.Parse, so both use the
			// current culture's format.
			PlayerPrefs.SetString("LastUpdateStrength",time.ToString());
			// Every read writes strength to the database.
			UpdateStrength();
			return userStrength;
		}
		
		set
		{
			Debug.LogError("Set Strength");
			userStrength = value;
			int maxStrength = GameConstant.StartStrength+((userLevel-1)*GameConstant.AddMaxStrengthByLevelUP);
			if(userStrength >= maxStrength)
			{
				userStrength = maxStrength;
			}
			else if(userStrength <= 0)
			{
				userStrength = 0;
			}
		}
	}
	
	public void UpdateUserData()
	{
		// The statement has no WHERE clause, so it sets these values on each row of user_info.
		string qr = "update user_info set level = ?,strength = ?, current_experience = ?"+
			",current_quest = ?, current_battle = ? ,number_get_quest = ?";
		SQLiteQuery query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),qr);
		query.Bind(userLevel);
		query.Bind(userStrength);
		query.Bind(userExper);
		query.Bind(currentQuest);
		query.Bind(currentBattle);
		query.Bind(numberGetQuest);
		query.Step();
		query.Release();
	}
	
	public void UpdateStrength()
	{
		string qr = "update user_info set strength = ?";
		SQLiteQuery query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),qr);
		query.Bind(userStrength);
		query.Step();
		query.Release();
	}
}
