/*
 * Shows a download panel for one asset part. InitDownload activates it and resets it to 0%, then
 * ShowProgress is fed a fraction from 0 to 1.
 */
using UnityEngine;

public class DownloadAssetProgressBar : MonoBehaviour {
	public UILabel partName;
	public UILabel progressDownload;
	public UILabel partNumberLB;
	public UIProgressBar progressBar;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitDownload(string name,string partNumber)
	{
		gameObject.SetActive(true);
		partName.text = name;
		partName.MakePixelPerfect();
		partNumberLB.text = partNumber;
		progressDownload.text = "0%";
		progressBar.value = 0;
	}
	
	public void ShowProgress(float progress)
	{
		progressBar.value = progress;
		// The fraction is scaled to a percent and rounded with no decimals, so 0.456 shows "46%".
		progressDownload.text = (progress*100).ToString("N0") + "%";
	}
}
