/*
 * One card slot in a battle row: it loads the card's small texture from its asset bundle and plays
 * a shake on the texture and a fading-in fire sprite. InitCardInfo sets cardData, which Army's
 * totals read, so it must run before any totals are taken.
 */
using UnityEngine;

public class BattleCardObject : MonoBehaviour {
	
	public const float FireAlpha = 0.8f;
	public const float FireAnimationTime = 1f;
	public const float ShakeAmount = 3f;
	public const float DescreaseTime = 1f;
	public const float ShakeTime = 3.5f;

	public CardData data;
	public UITexture cardTexture;
	public UISprite fireAnimation;

	public CardData cardData;
	private Vector3 startPos;
	
	// Use this for initialization
	void Start () {
		// The texture's starting position is saved here and passed to every shake as its rest
		// point.
		startPos = cardTexture.transform.localPosition;
		fireAnimation.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void InitCardInfo(CardData data)
	{
		cardData = data;
		// The asset name and the bundle name both come from DatabaseManager by card ID.
		string cardName = Singleton<DatabaseManager>.Instance.GetAssetNameFromCardID(data.cardID,CardType.SMALL);
		string abName = Singleton<DatabaseManager>.Instance.GetAssetBundleNameByCardID(data.cardID);
		
		cardTexture.GetComponent<LoadTextureFromAsset>().InitAsset(cardName,abName);
		
		fireAnimation.gameObject.SetActive(false);
	}
	
	public void RunShakeAnimation()
	{
		cardTexture.GetComponent<ShakeAnimation>().InitShakeAnimation(ShakeAmount,DescreaseTime,startPos,ShakeTime);
	}
	
	public void RunFireAnimation()
	{
		fireAnimation.gameObject.SetActive(true);
		// The sprite is enabled first, then its alpha tweens to 0.8 over 1 s.
		TweenAlpha.Begin(fireAnimation.gameObject,FireAnimationTime,FireAlpha);
	}
	
	public void HideFireObject()
	{
		fireAnimation.gameObject.SetActive(false);
	}
}
