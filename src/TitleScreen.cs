/*
 * Runs the title screen. On the first run it downloads each listed asset bundle in turn and then
 * the database, and on later runs it goes straight to the tap-to-start prompt. Each download is a
 * coroutine whose WWW request Update mirrors on the progress bar. On failure a download waits
 * three seconds and retries, and on success it starts the next step, so the chain ends in
 * ViewTapToStart. A PlayerPrefs flag written only after the database is saved marks the download
 * as done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleScreen : GameScene
{
    public GameObject tapToStart;
    public DownloadAssetProgressBar progressBar;
    private int currentDownload;
    private WWW requestDownload;
    private string baseURL = string.Empty;
    private List<AssetBundleData> listAssetBundle = new List<AssetBundleData>();
    public List<AssetBundleData> listAssetBundleAndroid = new List<AssetBundleData>();
    public List<AssetBundleData> listAssetBundleIphone = new List<AssetBundleData>();
    private bool isDownloading = true;
    public string databasePath;

    protected override void Start()
    {
        this.databasePath = Application.persistentDataPath;

        // Only the Android list is used, so the iPhone list is never read here.
        listAssetBundle = listAssetBundleAndroid;

        progressBar.gameObject.SetActive(false);
        tapToStart.gameObject.SetActive(false);

        if (CheckDownloadResources())
        {
            LoadAllAssetFromServer();
        }
        else
        {
            ViewTapToStart();
        }

        DomobController.instance.InitBanner();

        // A missing key reads as 0, so the first view counts as 1. Example: a stored 2 becomes 3,
        // and since 3 % 3 == 0 the interstitial is shown.
        int num = PlayerPrefs.GetInt("ViewTitle");
        num++;
        PlayerPrefs.SetInt("ViewTitle", num);
        if (num % 3 == 0)
        {
            StartCoroutine(ShowInterstitial());
        }
    }

    public IEnumerator ShowInterstitial()
    {
        yield return new WaitForSeconds(0.5f);
        DomobController.instance.ShowInterstitialAd();
    }

    protected override void Update()
    {
        base.Update();
        // requestDownload is null between downloads, so the bar only updates while a request is
        // active.
        if (requestDownload != null)
        {
            progressBar.ShowProgress(requestDownload.progress);
        }
    }

    public override void InitScreen()
    {

    }

    public bool CheckDownloadResources()
    {
        // Returns true while the flag is absent or 0. DownloadDatabase sets it to 1 after a
        // successful save.
        int download = PlayerPrefs.GetInt("IsDownloadResources");

        if (download == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Starts only the first bundle not yet marked as downloaded, then breaks. FinishDownload calls
    /// back here for the next one. Example: at index 1 of 3 the label reads "2/3". An empty list
    /// goes straight to the database.
    /// </summary>
    public void LoadAllAssetFromServer()
    {
        for (int i = 0; i < listAssetBundle.Count; i++)
        {
            AssetBundleData data = listAssetBundle[i];
            if (!data.isDownload)
            {
                currentDownload = i;
                if (DatabaseManager.Instance.isLocal)
                {
                    StartCoroutine(DownloadAssetBundle(data.assetBundleName, 1));
                }
                else
                {
                    StartCoroutine(DownloadAssetBundle(data.assetBundleName, 1, data.url));
                }
                progressBar.InitDownload(data.viewName, (i + 1) + "/" + listAssetBundle.Count);
                break;
            }
        }

        if (listAssetBundle.Count == 0)
        {
            CheckDownloadDatabase();
        }
    }

    /// <summary>
    /// Builds its own URL, local or remote. LoadFromCacheOrDownload with a fixed version reuses a
    /// cached copy.
    /// </summary>
    private IEnumerator DownloadAssetBundle(string bundleName, int version)
    {
        isDownloading = true;
        while (!Caching.ready)
            yield return null;

        string url = "http://203.0.113.10:8080/unity-shared/ragna/android/" + bundleName;
        if (DatabaseManager.Instance.isLocal)
        {
            url = "file://" + Application.streamingAssetsPath + "/AssetBundlesAndroid/" + bundleName;
        }
        using (requestDownload = WWW.LoadFromCacheOrDownload(url, version))
        {
            Debug.LogError(url);
            yield return requestDownload;

            Debug.LogError("Download Success");
            if (requestDownload.error != null)
            {
                // On error, the retry through LoadAllAssetFromServer picks the same bundle,
                // because its isDownload flag is still false.
                isDownloading = false;
                Debug.LogError("AssetBundle - WWW download:" + requestDownload.error);
                requestDownload = null;
                yield return new WaitForSeconds(3f);
                LoadAllAssetFromServer();
                yield break;
            }
            else
            {
                Debug.LogError(requestDownload.bytesDownloaded);
                Debug.LogError(requestDownload.assetBundle);
            }

            AssetBundle thisAssetBundle = requestDownload.assetBundle;

            // The bundle is kept under AssetBundleManager's own GameObject instead of this scene
            // object.
            AssetBundleManager.Instance.AddBundle(bundleName, thisAssetBundle, AssetBundleManager.Instance.gameObject);
            requestDownload.Dispose();
            requestDownload = null;
            // currentDownload was set by LoadAllAssetFromServer before this coroutine started.
            listAssetBundle[currentDownload].isDownload = true;
            isDownloading = false;
            FinishDownload();
        }
    }

    /// <summary>
    /// Same flow as the overload above, but it downloads from the URL stored in the bundle's data.
    /// </summary>
    private IEnumerator DownloadAssetBundle(string bundleName, int version, string url)
    {
        isDownloading = true;
        while (!Caching.ready)
            yield return null;
        using (requestDownload = WWW.LoadFromCacheOrDownload(url, version))
        {
            Debug.LogError(url);
            yield return requestDownload;

            Debug.LogError("Download Success");
            if (requestDownload.error != null)
            {
                isDownloading = false;
                Debug.LogError("AssetBundle - WWW download:" + requestDownload.error);
                requestDownload = null;
                yield return new WaitForSeconds(3f);
                LoadAllAssetFromServer();
                yield break;
            }
            else
            {
                Debug.LogError(requestDownload.bytesDownloaded);
                Debug.LogError(requestDownload.assetBundle);
            }

            AssetBundle thisAssetBundle = requestDownload.assetBundle;

            AssetBundleManager.Instance.AddBundle(bundleName, thisAssetBundle, AssetBundleManager.Instance.gameObject);
            requestDownload.Dispose();
            listAssetBundle[currentDownload].isDownload = true;
            isDownloading = false;
            requestDownload = null;

            FinishDownload();
        }
    }
    /// <summary>
    /// Example: with three bundles, indices 0 and 1 continue the chain, and index 2 equals Count -
    /// 1, so the database download begins.
    /// </summary>
    private void FinishDownload()
    {
        if (currentDownload < listAssetBundle.Count - 1)
        {
            LoadAllAssetFromServer();
        }
        else
        {
            CheckDownloadDatabase();
        }
    }

    private void CheckDownloadDatabase()
    {
        // Deleting an existing file first lets DownloadDatabase's write-if-absent check store a
        // fresh copy.
        string filepath = Application.persistentDataPath + @"/LangunaData.db";
        Debug.LogError(filepath);
        if (System.IO.File.Exists(filepath))
        {
            System.IO.File.Delete(filepath);
        }
        else
        {
        }
        progressBar.InitDownload("Database", "1/1");
        StartCoroutine(DownloadDatabase());
    }

    /// <summary>
    /// Both the first-run chain and later launches end here, opening the database and loading user
    /// data before showing the prompt.
    /// </summary>
    private void ViewTapToStart()
    {
        DatabaseManager.Instance.OpenDatabase();
        DatabaseManager.Instance.GetUserData();
        progressBar.gameObject.SetActive(false);
        tapToStart.gameObject.SetActive(true);
    }

    private void ViewDownloadBar()
    {
    }

    public void GoToHome()
    {
        Application.LoadLevel("Home");
    }

    public IEnumerator DownloadDatabase()
    {
        string url = "http://203.0.113.10:8080/unity-shared/ragna/android/LangunaData.db";
        if (DatabaseManager.Instance.isLocal)
        {
            url = "file://" + Application.streamingAssetsPath + "/LangunaDataBackup.db";
        }
        Debug.LogError(url);
        using (requestDownload = new WWW(url))
        {
            yield return requestDownload;

            // On error it waits three seconds and retries through CheckDownloadDatabase, which
            // deletes any file again before the next attempt.
            if (requestDownload.error != null)
            {
                isDownloading = false;
                Debug.LogError("AssetBundle - WWW download:" + requestDownload.error);
                requestDownload = null;
                yield return new WaitForSeconds(3f);
                CheckDownloadDatabase();
                yield break;
            }
            else
            {
                string filepath = Application.persistentDataPath + @"/LangunaData.db";
                Debug.LogError(filepath);
                if (!System.IO.File.Exists(filepath))
                {
                    System.IO.File.WriteAllBytes(filepath, requestDownload.bytes);
                }
                else
                {
                    Debug.LogError("Database exits!");
                }
                // Set only after a successful download, so an interrupted run downloads everything
                // again at the next Start.
                PlayerPrefs.SetInt("IsDownloadResources", 1);
            }
            requestDownload.Dispose();
            requestDownload = null;
            ViewTapToStart();
        }
    }
}
