using UnityEngine;

/// <summary>
/// Loads a texture by name from an asset bundle and shows it on this object's UITexture. The actual
/// download runs through AssetDownloadManager's queue.
/// </summary>
public class LoadTextureFromAsset : LoadDataFromAsset
{
    private string assetBunledName;

    private string assetBundleName;

    private string assetName;

    private string baseURL = "http://203.0.113.10:8080/unity-shared/ragna/android/";

    /// <summary>
    /// Both names must be set before LoadTexture runs, because it queues the download with them.
    /// </summary>
    public void InitAsset(string name, string bundleName)
    {
        assetBundleName = bundleName;
        assetName = name;
        LoadTexture();
    }

    public void LoadTexture()
    {
        // In local mode the stored base URL is replaced with the streaming-assets folder before it
        // is given to the loader.
        if (DatabaseManager.Instance.isLocal)
        {
            baseURL = "file://" + Application.streamingAssetsPath + "/AssetBundlesAndroid/";
        }
        thisAsset = gameObject.AddComponent<LoadAssetFromBundle>();
        thisAsset.QueueBundleDownload(assetName, assetBundleName, 1);
        thisAsset.baseURL = baseURL;
        AssetDownloadManager.Instance.AddAssetDownload(this);
    }

    /// <summary>
    /// Called by AssetDownloadManager once the bundle is done. It loads the texture and registers
    /// the bundle under its name, owned by this GameObject.
    /// </summary>
    override public void DownloadAssetFinish()
    {  
        Texture icon = thisAsset.ThisAssetBundle.Load(assetName, typeof(Texture)) as Texture;
        UITexture uiTexture = GetComponent<UITexture>();
        uiTexture.mainTexture = icon;
        AssetBundleManager.Instance.AddBundle(assetBundleName, thisAsset.ThisAssetBundle, gameObject);
    }
}
