/*
 * Keeps the player out of battle until a cooldown has passed since the time stored under the
 * "LastBattle" preference. Start works out the elapsed seconds once. If time remains, Update
 * counts it down every frame and shows mm:ss, then sets isGoToBattle, which HomeScreen checks
 * before loading the battle scene.
 */
using UnityEngine;

public class CountDownGoToBattle : Singleton<CountDownGoToBattle> {
	
	public UILabel countdownLb;
	private bool isCountDown;
	private float startTimeCountDown;
	public bool isGoToBattle;
	
	private void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	void Start () {
		CheckCountDown();
	}
	
	// Update is called once per frame
	void Update () {
		if(isCountDown)
		{
			startTimeCountDown -=  Time.deltaTime;
			if(startTimeCountDown <= 0)
			{
				countdownLb.text = string.Empty;
				isGoToBattle = true;
				isCountDown = false;
			}
			else
			{
				// The remaining time is floored before it is split into minutes and seconds, so
				// 125.7 seconds shows "02:05".
				countdownLb.text = (Mathf.FloorToInt(startTimeCountDown)/ 60).ToString("00") + ":"+ (Mathf.FloorToInt(startTimeCountDown) % 60).ToString("00");
			}
		}
	}
	
	private void CheckCountDown()
	{
		string lastBattleGetTime = PlayerPrefs.GetString("LastBattle");
		System.DateTime currentTime = System.DateTime.Now;
		// With no stored time, battle is open at once.
		if(lastBattleGetTime != string.Empty && lastBattleGetTime != null)
		{
			// The stored string goes through DateTime.Parse, so it must be readable in the current
			// culture. The tick difference gives the elapsed time.
			System.TimeSpan time = System.TimeSpan.FromTicks(currentTime.Ticks - System.DateTime.Parse(lastBattleGetTime).Ticks);
			int passTime = (int)time.TotalSeconds;
			if(passTime >= GameConstant.CountDownTime)
			{
				countdownLb.text = string.Empty;
				isGoToBattle = true;
			}
			else
			{
				isGoToBattle = false;
				// The remaining seconds: a cooldown of 300 with 120 passed leaves 180.
				startTimeCountDown = (GameConstant.CountDownTime - passTime);
				Debug.LogError(passTime);
				isCountDown = true;
			}
		}
		else
		{
			countdownLb.text = string.Empty;
			isGoToBattle = true;
		}
	}
}
