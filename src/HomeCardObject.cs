/*
 * One card slot on the home grid. With data, it loads the card's normal-size art through
 * LoadTextureFromAsset, and a press opens the detail popup. Locked slots stay blank and ignore
 * presses.
 */
using UnityEngine;

public class HomeCardObject : MonoBehaviour {
	
	public CardData cardData;
	private LoadTextureFromAsset loadTexture;
	private bool isExit;
	// Use this for initialization
	void Awake()
	{
		// Fetched in Awake so it is ready when CardList calls InitCardData straight after
		// instantiating the prefab.
		loadTexture = GetComponent<LoadTextureFromAsset>();
	}
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitCardData(CardData data,Vector3 pos,bool isExit = true)
	{
		this.isExit = isExit;
		transform.localPosition = pos;
		// A locked slot skips the asset lookups, since its data is null.
		if(this.isExit)
		{
			cardData = data;
			string assetName = DatabaseManager.Instance.GetAssetNameFromCardID(cardData.cardID,CardType.NORMAL);
			string assetBundleName = DatabaseManager.Instance.GetAssetBundleNameByCardID(cardData.cardID);
			loadTexture.InitAsset(assetName,assetBundleName);
		}
	}
	
	//onpress event card object
	public void ShowDetailCard()
	{
		if(isExit)
		{
			HomeScreen.instance.ShowDetailCardInfo(cardData);
		}
	}
}
