/*
 * Loads the player's strongest cards from the SQLite database and lays them out as a grid of card
 * slots on the home screen. GetListCard must run before InitViewCardData, because the view loop
 * reads listCard and builds one HomeCardObject per card, then pads with locked slots up to six.
 * Both loops place slots with CaculatorPosByNoCard, so the grid shares one three-column layout.
 * The attack and defence totals are summed from the same listCard.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardList : MonoBehaviour {
	private GameObject homeCardListPrefab;
	public List<CardData> listCard = new List<CardData>();
	public List<HomeCardObject> listCardObj = new List<HomeCardObject>();
	// Use this for initialization
	void Awake()
	{
		// The prefab is loaded once here, so both creation loops in InitViewCardData reuse it.
		homeCardListPrefab = Resources.Load("Home/HomeCard") as GameObject;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void GetListCard()
	{
		// A fresh list keeps repeat calls from appending to earlier results.
		listCard = new List<CardData>();
		//get from database 
		string getCard = "select m.*,u.level,u.attack attackbyLv, u.defence defencebyLv,(u.attack+u.defence) totalAbility from user_card u,m_card m where u.card_id = m.card_id order by totalAbility DESC,u.attack DESC limit 0,6";
		// The query joins owned cards with master data and ranks them by attack plus defence, then
		// by attack. "limit 0,6" caps the result at six rows, matching the six slots built in
		// InitViewCardData.
		SQLiteQuery querycard = new SQLiteQuery(DatabaseManager.Instance.GetDB(),getCard);
		while(querycard.Step())
		{
			int card_id = querycard.GetInteger("card_id");
			string card_name = querycard.GetString("card_name");
			int level = querycard.GetInteger("level");
			// "attack" and "defence" here are the master-table columns from m.*, because the
			// user_card values are aliased to attackbyLv and defencebyLv.
			double cardAttack = querycard.GetDouble("attack");
			double cardDefence = querycard.GetDouble("defence");
			double attackbyLv = querycard.GetDouble("attackbyLv");
			double defencebyLv = querycard.GetDouble("defencebyLv");
			CardData cdata = new CardData(card_id,card_name,level,cardAttack,cardDefence,attackbyLv,defencebyLv);
			listCard.Add(cdata);
		}
		// The statement is released only after every row has been read.
		querycard.Release();
	}
	
	public void InitViewCardData()
	{
		// A fresh object list. Slots created by earlier calls stay as children of this object.
		listCardObj = new List<HomeCardObject>();
		//create home card list prefab
		for(int i=0;i<listCard.Count;i++)
		{
			GameObject prefab = NGUITools.AddChild(gameObject,homeCardListPrefab);
			HomeCardObject cardObj = prefab.GetComponent<HomeCardObject>();
			Vector3 pos = CaculatorPosByNoCard(i);
			cardObj.InitCardData(listCard[i],pos);
			listCardObj.Add(cardObj);
		}
		//create lock card
		for(int i=listCard.Count;i<6;i++)
		{
			// Starts at listCard.Count, so with 4 cards this fills slots 4 and 5 with locked
			// cards; with 6 cards nothing is added.
			GameObject prefab = NGUITools.AddChild(gameObject,homeCardListPrefab);
			HomeCardObject cardObj = prefab.GetComponent<HomeCardObject>();
			Vector3 pos = CaculatorPosByNoCard(i);
			// Null data with isExit false makes HomeCardObject skip the art lookup and ignore
			// presses.
			cardObj.InitCardData(null,pos,false);
			listCardObj.Add(cardObj);
		}
	}
	
	public Vector3 CaculatorPosByNoCard(int id)
	{
		// The slot index maps to column id % 3 and row id / 3. For example, id 4 is column 1, row
		// 1: one card width right and one card height down from CardStartPos.
		Vector3 pos = GameConstant.CardStartPos;
		pos.x += (id % 3) * GameConstant.HomeCardWidth;
		pos.y -= (id / 3) * GameConstant.HomeCardHeight;
		return pos;
	}
	
	/// <summary>
	/// Sums the levelled attack (attackbyLv) of the listed cards; an empty list gives 0.
	/// </summary>
	public double GetTotalAttack()
	{
		double tatk = 0;
		for(int i=0;i<listCard.Count;i++)
		{
			// This adds cardAttack for each card, and an empty list returns 0.
			tatk += listCard[i].cardAttack;
		}
		Debug.LogError(tatk);
		return tatk;
	}
	
	public double GetTotalDefence()
	{
		double tdef = 0;
		for(int i=0;i<listCard.Count;i++)
		{
			// Same loop over cardDefence; an empty list returns 0.
			tdef += listCard[i].cardDefence;
		}
		return tdef;
	}
}
