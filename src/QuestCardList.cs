/*
 * Shows dropped cards in order. Each call loads a card's small art into the next slot of
 * listTexture and advances currentTexture; QuestScreen compares that count with MaxDropCard before
 * calling.
 */
using UnityEngine;

public class QuestCardList : MonoBehaviour {
	public Transform[] listTexture;
	public int currentTexture;
	// Use this for initialization
	void Start () {
		currentTexture = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateCurrentTexture(CardData data)
	{
		string assetName = DatabaseManager.Instance.GetAssetNameFromCardID(data.cardID,CardType.SMALL);
		string assetBundleName = DatabaseManager.Instance.GetAssetBundleNameByCardID(data.cardID);
		listTexture[currentTexture].GetComponent<LoadTextureFromAsset>().InitAsset(assetName,assetBundleName);
		// Advancing the index means the next drop fills the following slot.
		currentTexture++;
	}
}
