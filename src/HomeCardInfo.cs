using UnityEngine;

/// <summary>
/// Popup with the full details of one card, filled on each open.
/// </summary>
public class HomeCardInfo : MonoBehaviour {
	
	public UILabel cardNameLB;
	public UILabel levelLB;
	public UILabel defenceLB;
	public UILabel attackLB;
	public LoadTextureFromAsset texture;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseCardInfoPopup()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the levelled attack and defence, with level out of a fixed 100, then loads the large
	/// card art.
	/// </summary>
	public void InitCardInfoPopup(CardData data)
	{
		gameObject.SetActive(true);
		cardNameLB.text = data.cardName;
		levelLB.text = "LV:" + data.cardLevel.ToString() + "/100";
		defenceLB.text = "DEF "+data.cardDefence.ToString("N0");
		attackLB.text = "ATK "+ data.cardAttack.ToString("N0");
		attackLB.MakePixelPerfect();
		defenceLB.MakePixelPerfect();
		levelLB.MakePixelPerfect();
		cardNameLB.MakePixelPerfect();
		string assetName = DatabaseManager.Instance.GetAssetNameFromCardID(data.cardID,CardType.LARGE);
		string assetBundleName = DatabaseManager.Instance.GetAssetBundleNameByCardID(data.cardID);
		texture.InitAsset(assetName,assetBundleName);
	}
}
