/*
 * Runs queued asset downloads one at a time. Components register through AddAssetDownload, and
 * each frame Update hands every finished download to its owner's DownloadAssetFinish, drops it
 * from the queue, and starts the next unstarted one when nothing is pending.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetDownloadManager : Singleton<AssetDownloadManager> {

    public List<LoadDataFromAsset> listDownloadAsset = new List<LoadDataFromAsset>();

    private bool isDownloaded = true;

    private void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if (listDownloadAsset.Count > 0)
        {
            // Starts true and drops to false if any listed download has begun. A completed one
            // sets it back to true below, which is what lets the next download start.
            isDownloaded = true;
            foreach(LoadDataFromAsset asset in listDownloadAsset)
            {
                if (asset != null)
                {
                    if (asset.thisAsset.HasDownloadStarted)
                    {
                        isDownloaded = false;
                    }
                }
            }
            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // visited. Null entries, such as destroyed components, are removed as well.
            for (int i = listDownloadAsset.Count - 1; i >= 0; i--)
            {
                LoadDataFromAsset loadAsset = listDownloadAsset[i];
                if(loadAsset != null)
                {
                    if (loadAsset.thisAsset.IsDownloadDone)
                    {
                        loadAsset.DownloadAssetFinish();
                        listDownloadAsset.RemoveAt(i);
                        isDownloaded = true;
                    }
                    else
                    {
                    }
                }
                else
                {
                    listDownloadAsset.RemoveAt(i);
                }
            }
            if (isDownloaded)
            {
                // Example: three entries are queued and none has started, so only the first gets
                // DownloadAsset. The second starts on the frame the first is found done.
                foreach (LoadDataFromAsset asset in listDownloadAsset)
                {
                    if (!asset.thisAsset.HasDownloadStarted)
                    {
                        asset.thisAsset.DownloadAsset();
                        isDownloaded = false;
                        break;
                    }
                }
            }
        }
	}

    public void AddAssetDownload(LoadDataFromAsset asset)
    {
        listDownloadAsset.Add(asset);
    }
}
