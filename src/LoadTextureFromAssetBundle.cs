/*
 * Loads a texture over HTTP. The coroutine downloads one texture bundle from a fixed server path
 * and yields each frame until the download finishes. It then loads the "a_navi_1" texture and sets
 * it on this object's UITexture.
 */
using UnityEngine;
using System.Collections;

public class LoadTextureFromAssetBundle : MonoBehaviour {
	
	#region Private

	// Base url of the bundle path
	private string assetBunledName = "android_texture.unity3d";
	private string baseURL = "http://203.0.113.10:8888/AssetBundlesAndroid/";
	#endregion

	#region Start/Update

	// Use this for initialization
	IEnumerator Start () {
		Debug.LogError(baseURL);
		LoadAssetFromBundle myAssetToLoad = gameObject.AddComponent<LoadAssetFromBundle>();
		
		myAssetToLoad.QueueBundleDownload("a_navi_1",assetBunledName, 1);
		myAssetToLoad.baseURL = baseURL;
		Debug.LogError(baseURL);
		myAssetToLoad.DownloadAsset();
		// Yielding null waits one frame per check, so the scene keeps running during the download.
		while(!(myAssetToLoad.IsDownloadDone))
			yield return null;
		Destroy(this.GetComponent<LoadAssetFromBundle>());
		Debug.LogError(myAssetToLoad.ThisAssetBundle);
		Texture texture = myAssetToLoad.ThisAssetBundle.Load("a_navi_1",typeof(Texture)) as Texture;
		GetComponent<UITexture>().mainTexture = texture;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	#endregion

}
