// Stand-in for the Domob ad plug-in: no ad service here; each call only logs what would show.
using UnityEngine;

public class DomobController : MonoBehaviour
{
	public static DomobController instance;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void InitBanner()
	{
		Debug.Log("Domob: banner ad shown");
	}

	public void ShowInterstitialAd()
	{
		Debug.Log("Domob: interstitial ad shown");
	}

	public void DestroyBannerAd()
	{
		Debug.Log("Domob: banner ad removed");
	}
}
