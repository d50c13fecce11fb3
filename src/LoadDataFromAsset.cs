using UnityEngine;

public class LoadDataFromAsset : MonoBehaviour {

    public LoadAssetFromBundle thisAsset;

    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    /// <summary>
    /// Called by AssetDownloadManager once thisAsset reports its download done.
    /// </summary>
    public virtual void DownloadAssetFinish()
    {
    }
}
