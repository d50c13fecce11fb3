using UnityEngine;

/// <summary>
/// Opens the more games page.
/// </summary>
public class MoreGame : MonoBehaviour {
	
	public string url;
	
	public void ShowWebView()
	{
		Application.OpenURL(url);
	}
}
