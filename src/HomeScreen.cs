/*
 * Controls the home scene. InitScreen fills the card grid, then passes its attack and defence
 * totals to the user info panel. Menu handlers move to Quest, Battle or a web view: Quest needs
 * enough strength, Battle needs the cooldown to be over, and both drop the banner ad before
 * loading. Start shows an interstitial ad on every third visit, counted by the "QuestToHome"
 * preference that QuestScreen increments.
 */
using UnityEngine;
using System.Collections;

public class HomeScreen : GameScene {
	
	public static HomeScreen instance;
	public HomeUserInfo userInfo;
	public CardList cardList;
	public HomeCardInfo cardInfo;
	public UILabel notStrengthLb;
	public MoreGame moreGame;
	
	
	public void Awake()
	{
		// The first instance wins; a later one leaves the static pointing at the first.
		if(instance == null)
		{
			instance = this;
		}
		
		notStrengthLb.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
		int numberViewHome = PlayerPrefs.GetInt("QuestToHome");
		Debug.LogError("numberViewHome:" + numberViewHome);
		// A count of 6 shows the ad and resets the count to 0; counts of 0, 4 or 5 do not.
		if(numberViewHome > 0 && (numberViewHome % 3) == 0)
		{
			Debug.LogError("ShowInterstitial");
			DomobController.instance.ShowInterstitialAd();
			PlayerPrefs.SetInt("QuestToHome",0);
		}
		DomobController.instance.InitBanner();
	}
	
	// Update is called once per frame
	protected override void Update () {
	
	}
	
	public override void InitScreen ()
	{
		cardList.GetListCard();
		cardList.InitViewCardData();
		// Must follow GetListCard, since both totals read the list it fills.
		userInfo.InitUserInfo(cardList.GetTotalAttack(),cardList.GetTotalDefence());
	}
	
	public void ShowDetailCardInfo(CardData data)
	{
		cardInfo.InitCardInfoPopup(data);
	}
	
	//onpress event menu
	public void GoToQuest()
	{
		// The cost rises by one every five quests: numberGetQuest 1–5 costs 1 and 6–10 costs 2.
		// QuestScreen uses the same formula.
		int costStrength = 1 + (Singleton<UserData>.Instance.numberGetQuest - 1) / 5;
		if(Singleton<UserData>.Instance.userStrength < costStrength)
		{
			StartCoroutine(ShowNotStrengthMessage());
		}
		else
		{
			DomobController.instance.DestroyBannerAd();
			Application.LoadLevel("Quest");
		}
	}
	
	public IEnumerator ShowNotStrengthMessage()
	{
		notStrengthLb.gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		notStrengthLb.gameObject.SetActive(false);
	}
	
	public void GoToBattle()
	{
		//check count dowm time
		if(CountDownGoToBattle.Instance.isGoToBattle)
		{
			//set playerpref last get card time
			PlayerPrefs.SetString("LastBattle",System.DateTime.Now.ToString());
			// The time just stored restarts the cooldown that CountDownGoToBattle checks on the
			// next home visit.
			DomobController.instance.DestroyBannerAd();
			Application.LoadLevel("Battle");
		}
	}
	
	public void ShowWebView()
	{
		moreGame.gameObject.SetActive(true);
		moreGame.ShowWebView();
	}
}
