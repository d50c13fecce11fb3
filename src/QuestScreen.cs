/*
 * Runs the quest loop. InitScreen loads every quest message and shows the user's current quest.
 * Each ContinueQuest spends strength, advances the quest index, adds achievement and experience,
 * and saves UserData. On the third step it swaps the background through QuestInfo's tween chain;
 * otherwise it plays a short background animation. Both paths end in RandomEffect, which picks a
 * level-up, a battle, or a possible card drop followed by a strength check. deactivateObj is
 * switched on when a step starts and off in CheckIsContinueQuest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestScreen : GameScene {
	
	public QuestHeader questHeader;
	public QuestInfo questInfo;
	public QuestCardList dropCardList;
	public GameObject deactivateObj;
	public int numberQuest;
	public List<QuestMessageData> questData = new List<QuestMessageData>();
	public int currentBg;
	public float currentAchievement;
	public static QuestScreen instance;
	private bool isLevelUp;
	public GameObject loadingPanel;
	public GameObject loadingBattle;
	
	private void Awake()
	{
		loadingPanel.SetActive(false);
		loadingBattle.SetActive(false);
		// The first instance wins, so QuestInfo's callbacks reach this screen through the static.
		if(instance == null)
		{
			instance = this;
		}
		isLevelUp = false;
	}
	// Use this for initialization
	protected override void Start () {
		base.Start();
		deactivateObj.SetActive(true);
		CheckIsContinueQuest();
	}
	
	// Update is called once per frame
	protected override void Update () {
	}
	
	public override void InitScreen ()
	{
		base.InitScreen();
		numberQuest = 0;
		currentAchievement = 0;
		// Integer Random.Range excludes its maximum, so backgrounds run from 1 to 10. The "00"
		// format gives names such as story_07.
		currentBg = Random.Range(1,11);
		GetAllListMessage();
		InitQuestInfo();
		questHeader.InitQuestHeader(currentAchievement,false);
	}
	
	public void GetAllListMessage()
	{
		questData = new List<QuestMessageData>();
		string get_message ="select * from quest_message";
		SQLiteQuery query = new SQLiteQuery(DatabaseManager.Instance.GetDB(),get_message);
		while(query.Step())
		{
			int id = query.GetInteger("message_id");
			string message = query.GetString("quest_message");
			QuestMessageData data = new QuestMessageData(id,message);
			questData.Add(data);
		}
		query.Release();
	}
	
	//init new quest
	public void InitQuestInfo()
	{
		// An index beyond the loaded messages wraps to the first quest.
		if(Singleton<UserData>.Instance.currentQuest >= questData.Count )
		{
			Singleton<UserData>.Instance.currentQuest = 0;
		}
		
		string questMessage = questData[Singleton<UserData>.Instance.currentQuest].quest_message;
		string questBgName = "story_" + currentBg.ToString("00");
		questInfo.InitQuestInfo(Singleton<UserData>.Instance.currentQuest,questMessage,questBgName);
	}
	
	public void ContinueQuest()
	{
		//check strength for active object
		deactivateObj.SetActive(true);
		// The cost is computed before numberGetQuest increments, so it reflects the quests done
		// before this one: 5 costs 1, 6 costs 2.
		int costStrength = 1 + (Singleton<UserData>.Instance.numberGetQuest - 1) / 5;
		
		numberQuest++;
		Singleton<UserData>.Instance.currentQuest++;
		Singleton<UserData>.Instance.numberGetQuest++;
		// Wraps to the first message after the last one.
		if(Singleton<UserData>.Instance.currentQuest >= questData.Count )
		{
			Singleton<UserData>.Instance.currentQuest = 0;
		}
		
		//update user info
		Singleton<UserData>.Instance.UserStrength -= costStrength;
		// Three steps reach 0.99 and clamp to 1, matching the background change on the third step.
		currentAchievement += 0.33f;
		if(currentAchievement >= 0.99f)
		{
			currentAchievement = 1;
		}
		Singleton<UserData>.Instance.userExper += GameConstant.AddExpByGetQuest;
		// Only sets a flag; the level-up itself is applied later through RandomEffect.
		if(Singleton<UserData>.Instance.userExper >= GameConstant.MaxExp)
		{
			isLevelUp = true;
		}
		Singleton<UserData>.Instance.UpdateUserData();
		
		//tween user info bar
		questHeader.InitQuestHeader(currentAchievement,true);
		if(numberQuest == 3)
		{
			int bg;
			// Redraws until the number differs from the current background, so two sets in a row
			// never share an image.
			for(bg = UnityEngine.Random.Range(1,11);bg == currentBg;bg = Random.Range(1,11));
			currentBg = bg;
			string backgroudName = "story_" + currentBg.ToString("00");
			RunChangeImageEffect(backgroudName);
		}
		else
		{
			// Passes the message's message_id and keeps the current background texture.
			questInfo.InitQuestInfo(questData[Singleton<UserData>.Instance.currentQuest].message_id,questData[Singleton<UserData>.Instance.currentQuest].quest_message);
			questInfo.RunBGQuest();
			// The 1.5-second wait matches the header bar tweens.
			StartCoroutine(FinishChangeNormalQuest());
		}
	}
	
	public IEnumerator FinishChangeNormalQuest()
	{
		yield return new WaitForSeconds(1.5f);
		RandomEffect();
	}
	
	public void RunChangeImageEffect(string questName)
	{
		questInfo.RunBackgroundQuestAnimation(questName);
	}
	
	public void FinishChangeImageEffect()
	{
		// Achievement restarts after the third step, and the bar is set straight to 0.
		ResetQuest();
		questInfo.InitQuestInfo(questData[Singleton<UserData>.Instance.currentQuest].message_id,questData[Singleton<UserData>.Instance.currentQuest].quest_message);
		RandomEffect();
	}
	
	public void RandomEffect()
	{
		// A level-up takes precedence: this step rolls no battle or drop, and the path leads to
		// Home rather than CheckIsContinueQuest.
		if(isLevelUp)
		{
			ShowLevelupAnimation();
		}
		else
		{
			// Range(0,10) gives 0–9, so with a rate of 3, rolls 0–2 start a battle: a 3 in 10
			// chance.
			int random = UnityEngine.Random.Range(0,10);
			if(random < GameConstant.RateGoToBattle)
			{
				//effect battle
				StartCoroutine(GoToBattle());
			}
			else
			{
				int dropCard = UnityEngine.Random.Range(0,10);
				// A drop needs its own roll and a free slot in dropCardList.
				if(dropCard < GameConstant.RateDropCard && dropCardList.currentTexture < GameConstant.MaxDropCard)
				{
					CardData data = GetDropCard();
					if(data != null)
					{
						CheckIsHaveCard(data);

						dropCardList.UpdateCurrentTexture(data);
					}
				}
				// Reached after the drop roll whether or not a card dropped.
				CheckIsContinueQuest();
			}
		}
	}
	
	public void ShowLevelupAnimation()
	{
		
		questInfo.RunLevelUpAnimation();
		//userlevel++
		isLevelUp = false;
		// Excess experience carries over: 110 with MaxExp 100 leaves 10. At most one level is
		// gained per step.
		Singleton<UserData>.Instance.userExper = Singleton<UserData>.Instance.userExper - GameConstant.MaxExp;
		Singleton<UserData>.Instance.userLevel ++;
		Debug.LogError(Singleton<UserData>.Instance.userLevel);
	}
	
	public IEnumerator FinishLevelupAnimation()
	{
		// The 2-second pause gives the strength bar tween time to finish.
		yield return new WaitForSeconds(2);
		int numberViewHome = PlayerPrefs.GetInt("QuestToHome");
		numberViewHome ++;
		PlayerPrefs.SetInt("QuestToHome",numberViewHome);
		Application.LoadLevel("Home");
	}
	
	public CardData GetDropCard()
	{
		// RANDOM() with LIMIT 1 picks one card from the master table; an empty table yields null.
		string get_card = "select * from m_card order by RANDOM() Limit 1";
		SQLiteQuery querycard = new SQLiteQuery(DatabaseManager.Instance.GetDB(),get_card);
		while(querycard.Step())
		{
			int card_id = querycard.GetInteger("card_id");
			string card_name = querycard.GetString("card_name");
			// A fresh drop is level 1, with the master stats serving as both base and levelled
			// values.
			int level = 1;
			double cardAttack = querycard.GetDouble("attack");
			double cardDefence = querycard.GetDouble("defence");
			double attackbyLv = cardAttack;
			double defencebyLv = cardDefence;
			CardData cdata = new CardData(card_id,card_name,level,cardAttack,cardDefence,attackbyLv,defencebyLv);
			// The method returns from inside the loop, so the statement is released first.
			querycard.Release();
			return cdata;
		}
		querycard.Release();
		return null;
	}
	
	//find drop card is in ownedcard or not,if yes let it increase level,else save it to own card
	public void CheckIsHaveCard(CardData data)
	{
		string find_card = "select * from user_card where card_id =" + data.cardID.ToString();
		SQLiteQuery query = new SQLiteQuery(DatabaseManager.Instance.GetDB(),find_card);
		bool isHave = false;
		int cardLv = 1;
		double attack = data.cardAttack;
		double defence = data.cardDefence;
		// If several rows match, the last row's values win.
		while(query.Step())
		{
			isHave = true;
			cardLv = query.GetInteger("level");
			attack = query.GetDouble("attack");
			defence = query.GetDouble("defence");
		}
		query.Release();
		string sql = string.Empty;
		// Invariant culture keeps a '.' decimal point in the SQL, even on devices that write
		// decimals with ','.
		System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
		if(isHave)
		{
			// An owned card goes up one level and its stats are multiplied: attack 100 with a
			// factor of 1.1 becomes 110.
			cardLv ++;
			attack *= GameConstant.GoUpAttackByLV;
			defence *= GameConstant.GoUpDefenceByLV;
			sql = "update user_card set level = " + cardLv.ToString() + ",attack = " + attack.ToString(invariant) + ",defence = " + defence.ToString(invariant)
				+ " where card_id = " + data.cardID.ToString();
		}
		else
		{
			sql = "insert into user_card(card_id,level,attack,defence) values(" + data.cardID.ToString() + "," + cardLv.ToString() + "," + attack.ToString(invariant) + "," + defence.ToString(invariant) + ")";
		}
		Debug.LogError(sql);
		query = new SQLiteQuery(DatabaseManager.Instance.GetDB(),sql);
		query.Step();
		query.Release();
	}
	
	public void CheckIsContinueQuest()
	{
		int costStrength = 1 + (Singleton<UserData>.Instance.numberGetQuest - 1) / 5;
		// Same cost formula as ContinueQuest, but numberGetQuest has already been incremented, so
		// this checks the cost of the next step.
		if(Singleton<UserData>.Instance.userStrength < costStrength)
		{
			//close quest to home
			StartCoroutine(GoToHome());
		}
		// Runs in both cases, including when GoToHome has just been started.
		deactivateObj.gameObject.SetActive(false);
	}
	
	//call when finish tween change backgroud
	public void ResetQuest()
	{
		numberQuest = 0;
		currentAchievement = 0;
		questHeader.SetAchievementBar(currentAchievement,false);
	}
	
	public IEnumerator GoToHome()
	{
		loadingPanel.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		// HomeScreen reads this counter for its every-third-visit interstitial.
		int numberViewHome = PlayerPrefs.GetInt("QuestToHome");
		numberViewHome ++;
		PlayerPrefs.SetInt("QuestToHome",numberViewHome);
		Application.LoadLevel("Home");
	}
	
	public IEnumerator GoToBattle()
	{
		// The loading panel shows during the one-second pause before the scene load.
		loadingBattle.SetActive(true);
		yield return new WaitForSeconds(1);
		Application.LoadLevel("Battle");
	}
}
