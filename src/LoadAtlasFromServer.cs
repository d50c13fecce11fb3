/*
 * Loads asset bundles from the local export folder one at a time. Start queues a single
 * LoadAssetFromBundle. Update instantiates and removes each finished bundle, and starts the next
 * unstarted one only while no download is running.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadAtlasFromServer : MonoBehaviour {
	
	private string baseURL;
	private List<LoadAssetFromBundle> assetsToLoad = new List<LoadAssetFromBundle>();
	
	/// <summary>
	/// True means no download is running, so Update may start the next one; starting a download
	/// sets it to false.
	/// </summary>
	private bool isDownloaded = true;
	private string filePrefix = "file://";
	
	// Use this for initialization
	void Start () {
		baseURL = filePrefix + Application.dataPath + PlayerPrefs.GetString("cws_exportFolder");
		Debug.LogError("baseURL:" + baseURL);
		LoadAssetFromBundle myAssetToLoad =	gameObject.AddComponent<LoadAssetFromBundle>();
		myAssetToLoad.QueueBundleDownload("Fantasy Atlas", "logobundle_01.unity3d", 1);
		myAssetToLoad.baseURL = baseURL;
		
		assetsToLoad.Add(myAssetToLoad);
	}
	
	// Update is called once per frame
	void Update () {
		if(assetsToLoad.Count > 0)
		{
			// Walking backwards keeps the indexes valid while RemoveAt drops finished entries.
			for(int i=assetsToLoad.Count-1;i>=0;i--)
			{
				LoadAssetFromBundle assetbundle = assetsToLoad[i];
				if(assetbundle.IsDownloadDone)
				{
					assetbundle.InstantiateAsset();
					assetsToLoad.RemoveAt(i);
					Destroy(assetbundle);
					isDownloaded = true;
				}
			}
			
			if(isDownloaded)
			{
				foreach(LoadAssetFromBundle assetbundle in assetsToLoad)
				{
					if(!assetbundle.HasDownloadStarted)
					{
						assetbundle.DownloadAsset();
						isDownloaded = false;
						// The break starts at most one download per frame.
						break;
					}
				}
			}
		}
	}
}
