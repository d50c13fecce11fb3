/*
 * A coroutine Start builds a file URL from the data path and the export folder, then downloads one
 * atlas bundle, checking once a frame until it is done. It then loads the "Fantasy Atlas" UIAtlas
 * from the bundle and assigns it, with a sprite name, to this object's UISprite.
 */
using UnityEngine;
using System.Collections;

public class LoadFromAssetBundle : MonoBehaviour {

	#region Private

	// Base url of the bundle path
	private string baseURL = "file://";

	#endregion

	#region Start/Update

	// Use this for initialization
	IEnumerator Start () {
		baseURL += Application.dataPath + PlayerPrefs.GetString("cws_exportFolder");
		Debug.LogError(baseURL);
		LoadAssetFromBundle myAssetToLoad = gameObject.AddComponent<LoadAssetFromBundle>();
		myAssetToLoad.QueueBundleDownload("Fantasy Atlas", "Atlas01.unity3d", 1);
		myAssetToLoad.baseURL = baseURL;
		myAssetToLoad.DownloadAsset();
		while(!(myAssetToLoad.IsDownloadDone))
			yield return null;
		// Removes the loader component; the myAssetToLoad reference is still read below for its
		// bundle.
		Destroy(this.GetComponent<LoadAssetFromBundle>());
		Debug.LogError(myAssetToLoad.ThisAssetBundle);
		UIAtlas atlas = myAssetToLoad.ThisAssetBundle.Load("Fantasy Atlas",typeof(UIAtlas)) as UIAtlas;
		GetComponent<UISprite>().atlas = atlas; 
		GetComponent<UISprite>().spriteName = "Bright";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	#endregion

}
