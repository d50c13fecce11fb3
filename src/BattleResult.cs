using UnityEngine;

public class BattleResult : MonoBehaviour {
	public UISprite rsSprite;
	public UILabel rsLb;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the result text and sprite, then resizes the label to its pixel size.
	/// </summary>
	public void InitResult(string message ,string rsSpriteName)
	{
		gameObject.SetActive(true);
		rsLb.text = message;
		rsSprite.spriteName = rsSpriteName;
		gameObject.SetActive(true);
		rsLb.MakePixelPerfect();
	}
}
