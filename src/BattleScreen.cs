/*
 * Runs one battle. Awake loads the player's top six cards and an enemy row from SQLite, InitScreen
 * fills both rows, and StartBattle plays a fixed chain of animations before the result is decided
 * and saved. The chain runs: hide the UI, wait 1 s, both armies jump, each army calls FinishJump,
 * the white flash fades in, HideLoseArmy decides the winner, levels the cards and stores the win,
 * the flash fades out, then ViewResult. Tween callbacks are wired by method name, so
 * FinishShowWhite and FinishHideWhitePanel must keep those names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleScreen : GameScene
{
	public const int HideSpeed = 2500;
    public CardData recievedCard;
	public static BattleScreen instance;
	public BattleHeader battleHeader;
	public BattleFooter battleFooter;
	
	public BattleMyArmy myArmy;
	public BattleArmy battleArmy;
	
	public BattleResult result;
	
	public BattleAndObject andObject;
	
	public UIPanel whitePanel;
	
	public List<CardData> myCards = new List<CardData>();
	public List<CardData> battleCards =new List<CardData>();
	
	public FireEffect fireEffect;
	
	private bool isStartBattle;
	
	private bool isWin;
	
	private void Awake()
	{
		fireEffect.gameObject.SetActive(false);
		// Only the first screen is stored; any later instance leaves the static unchanged.
		if(instance == null)
		{
			instance = this;
		}
		whitePanel.gameObject.SetActive(false);
		// Cards are read in Awake so both lists are ready before InitScreen runs.
		GetMyCards();
		GetBattleCards();
	}
	
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		result.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	protected override void Update()
	{
	}
	
	public override void InitScreen ()
	{
		base.InitScreen ();
		
		// Each army's listCard needs at least as many slots as its card list, which here is at
		// most six.
		for(int i =0 ; i < myCards.Count ; i++)
		{
			myArmy.listCard[i].InitCardInfo(myCards[i]);
		}
		myArmy.InitViewMyArmy();
		
		for(int i =0 ; i < battleCards.Count; i++)
		{
			battleArmy.listCard[i].InitCardInfo(battleCards[i]);
		}
	}
	
	public void StartBattle()
	{
		// This guard stops repeated start taps from restarting the sequence.
		if(isStartBattle)
			return;
		
		isStartBattle = true;
		
		RunAnimation();
	}
	
	public void RunAnimation()
	{
		HideUserInfoAndBattleInfo();
		
		StartCoroutine(StartCardAnimation());
	}
	
	public void HideUserInfoAndBattleInfo()
	{
		battleHeader.HideAnimation(HideSpeed);
		battleFooter.HideAnimation(HideSpeed);
		myArmy.HideAnimation(HideSpeed);
		battleArmy.HideAnimation(HideSpeed);
		andObject.HideAnimation(HideSpeed);
	}
	
	public IEnumerator StartCardAnimation()
	{
		yield return new WaitForSeconds(1f);
		myArmy.JumpAnimation();
		battleArmy.JumpAnimation();
	}
	
	public void FinishJump()
	{
		// Each army calls this when it lands. The effects run only on a call made after both flags
		// are true.
		if(myArmy.isFinishJump && battleArmy.isFinishJump)
		{
			myArmy.RunShakeAndFireAnimation();
			battleArmy.RunShakeAndFireAnimation();
			fireEffect.gameObject.SetActive(true);
			fireEffect.TweenFireEffect(1.8f);
		}
		
		StartCoroutine(ShowWhiteEffect());
	}
	
	public IEnumerator ShowWhiteEffect()
	{
		// The flash begins 2 s after the call and fades in from 0.1 to full alpha over 1.5 s.
		yield return new WaitForSeconds(2f);
		whitePanel.gameObject.SetActive(true);
		whitePanel.alpha = 0.1f;
		
		TweenAlpha twa = TweenAlpha.Begin(whitePanel.gameObject,1.5f,1f);
		twa.eventReceiver = gameObject;
		twa.callWhenFinished = "FinishShowWhite";
		twa.Play();
	}
	
	public void FinishShowWhite()
	{
		StartCoroutine(HideWhitePanel());
	}
	
	public IEnumerator HideWhitePanel()
	{
		// The result is decided and saved while the screen is fully white, so the losing row
		// vanishes unseen.
		HideLoseArmy();
		fireEffect.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		// After a 1 s hold, the panel fades back to 0.1 over 1.5 s.
		TweenAlpha twa = TweenAlpha.Begin(whitePanel.gameObject,1.5f,0.1f);
		twa.eventReceiver = gameObject;
		twa.callWhenFinished = "FinishHideWhitePanel";
		twa.Play();
	}
	
	public void FinishHideWhitePanel()
	{
		whitePanel.gameObject.SetActive(false);
		string message = string.Empty;
		string rsSpriteName = string.Empty;	
		if(isWin)
		{
			// recievedCard is set by GetCardWhenWin inside HideLoseArmy, which runs before this
			// point.
			message = GameConstant.WinBattle(recievedCard.cardName);
			rsSpriteName = "battle_win";
		}
		else
		{
			message = GameConstant.LoseBattle;
			rsSpriteName = "battle_lose";
		}
		
		ViewResult(message,rsSpriteName);
	}
	
	public void HideLoseArmy()
	{
		// Order matters: isWin must be set before the branch below reads it.
		CheckBattleResult();
		// Every player card levels up, whether the battle is won or lost.
		SetCardLevel();
		if(isWin)
		{
			myArmy.ShowArmyResult();
			battleArmy.HideArmy();
			

			GetCardWhenWin();
			
			// The counter selects the next opponent, because GetBattleCards picks the enemy card
			// by currentBattle.
			Singleton<UserData>.Instance.currentBattle ++;
			Singleton<UserData>.Instance.UpdateUserData();
		}
		else
		{
			myArmy.HideArmy();
			battleArmy.ShowArmyResult();
		}
	}
	
	public void ViewResult(string message,string rsSpriteName)
	{
		battleHeader.ShowUserInfo();
		battleFooter.ShowResult();
		result.InitResult(message,rsSpriteName);
		// GetInt returns 0 when the key is missing, so the first view counts as 1. The
		// interstitial shows on views 3, 6, 9 and so on.
		int viewCount = PlayerPrefs.GetInt("ViewResult");
		viewCount ++;
		PlayerPrefs.SetInt("ViewResult",viewCount);
		if(viewCount % 3 == 0)
		{
			DomobController.instance.ShowInterstitialAd();
		}
	}
	
	public void CheckBattleResult()
	{
		// Ties go to the player: if both sides total 180, the result is a win. Only a strictly
		// lower sum loses.
		if(myArmy.GetTotalAttack()+myArmy.GetTotalDefence() <  battleArmy.GetTotalAttack()+battleArmy.GetTotalDefence())
		{
			isWin = false;
		}
		else
		{
			isWin = true;
		}
	}
	
	public void SetCardLevel()
	{
		for(int i =0 ;i < myCards.Count ; i++)
		{
			int lv = myCards[i].cardLevel +1;
			// Stats grow by a factor of 1.1, so attack 200 becomes 220 and level 3 becomes 4. Only
			// the database rows change, not myCards.
			double attack = myCards[i].cardAttack*GameConstant.GoUpAttackByLV;
			double defence = myCards[i].cardDefence*GameConstant.GoUpDefenceByLV;
			string qr = "update user_card set level = ?,attack = ?,defence = ? where card_id = ?";
			SQLiteQuery query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),qr);
			query.Bind(lv);
			query.Bind(attack);
			query.Bind(defence);
			query.Bind(myCards[i].cardID);
			query.Step();
			query.Release();
		}
	}

	public void GetCardWhenWin()
	{
		// All six enemy slots hold the same card, so the first one is the prize.
		recievedCard = battleCards[0];
		string q = "select * from user_card where card_id = ?";
		SQLiteQuery query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),q);
		query.Bind(recievedCard.cardID);
		bool exist = false;
		int lv = 1;
		double attack  = recievedCard.cardAttack;
		double defence = recievedCard.cardDefence;
		// If a row exists, its stored level and stats replace the defaults.
		while(query.Step())
		{
			exist = true;
			lv = query.GetInteger("level");
			attack = query.GetDouble("attack");
			defence = query.GetDouble("defence");
		}
		query.Release();
		
		string qr = string.Empty;
		// An owned card levels up as in SetCardLevel, for example level 2 with attack 110 becomes
		// level 3 with attack 121. A new card is inserted at level 1 with the enemy's base stats.
		if(exist)
		{
			lv ++;
			attack *= GameConstant.GoUpAttackByLV;
			defence *= GameConstant.GoUpDefenceByLV;
			qr = "update user_card set level = ?,attack = ?,defence = ? where card_id = ?";
		}
		else
		{
			qr = "insert into user_card(level,attack,defence,card_id) values(?,?,?,?)";
		}
		Debug.LogError(qr);
		query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),qr);
		query.Bind(lv);
		query.Bind(attack);
		query.Bind(defence);
		query.Bind(recievedCard.cardID);
		query.Step();
		query.Release();
	}
	
	public void GoToQuest()
	{
		Singleton<DatabaseManager>.Instance.GetUserData();
		Application.LoadLevel("Quest");
	}
	
	public void GoToHome()
	{
		Application.LoadLevel("Home");
	}
	
	public void GetMyCards()
	{
		myCards = new List<CardData>();
		// m.attack and m.defence are the base stats, while the user_card values arrive as
		// attackbyLv and defencebyLv. Rows are ranked by their sum, then by attack, and at most
		// six are taken.
		string qr = "select m.*,u.level,u.attack attackbyLv, u.defence defencebyLv,(u.attack+u.defence) totalAbility from user_card u,m_card m where u.card_id = m.card_id order by totalAbility DESC,u.attack DESC limit 0,6";
		SQLiteQuery query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),qr);

		while(query.Step())
		{
			int id = query.GetInteger("card_id");
			string name = query.GetString("card_name");
			int lv = query.GetInteger("level");
			double bAttack = query.GetDouble("attack");
			double bDefence = query.GetDouble("defence");
			double attack = query.GetDouble("attackbyLv");
			double defence = query.GetDouble("defencebyLv");
			
			CardData card = new CardData(id,name,lv,bAttack,bDefence,attack,defence);
			myCards.Add(card);
		}
		query.Release();
	}
	
	public void GetBattleCards()
	{
		battleCards = new List<CardData>();
		// Picks the highest card_id not above currentBattle; if none matches, battleCards stays
		// empty.
		string qr = "select m.* from m_card m where card_id <= ? order by m.card_id DESC limit 1 ";
		SQLiteQuery query = new SQLiteQuery(Singleton<DatabaseManager>.Instance.GetDB(),qr);
		query.Bind(Singleton<UserData>.Instance.currentBattle);

		while(query.Step())
		{
			int id = query.GetInteger("card_id");
			string name = query.GetString("card_name");
			int lv = 1;
			double bAttack = query.GetDouble("attack");
			double bDefence = query.GetDouble("defence");
			double attack = bAttack;
			double defence = bDefence;
			
			CardData card = new CardData(id,name,lv,bAttack,bDefence,attack,defence);
			// The same CardData instance fills all six enemy slots.
			for(int i =0 ; i < 6 ; i++)
			{
				battleCards.Add(card);
			}
			break;
		}
		query.Release();
	}
}
