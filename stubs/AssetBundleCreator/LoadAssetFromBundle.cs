// Stand-in for the asset bundle creator's LoadAssetFromBundle example script (MIT), written from its
// callers: fetches baseURL + bundle name and loads the queued asset from that bundle.
using System;
using System.Collections;
using UnityEngine;

public class LoadAssetFromBundle : MonoBehaviour
{
	public string baseURL;
	private string assetName;
	private string bundleName;
	private int version;
	private bool started;
	private bool done;
	private AssetBundle bundle;

	public bool HasDownloadStarted { get { return started; } }

	public bool IsDownloadDone { get { return done; } }

	public AssetBundle ThisAssetBundle { get { return bundle; } }

	public void QueueBundleDownload(string assetName, string bundleName, int version)
	{
		this.assetName = assetName;
		this.bundleName = bundleName;
		this.version = version;
	}

	public void DownloadAsset()
	{
		started = true;
		StartCoroutine(Download());
	}

	private IEnumerator Download()
	{
		using (WWW www = WWW.LoadFromCacheOrDownload(baseURL + bundleName, version))
		{
			yield return www;
			if (www.error != null)
				throw new Exception("WWW download:" + www.error);
			bundle = www.assetBundle;
			done = true;
		}
	}

	public GameObject InstantiateAsset()
	{
		return Instantiate(bundle.Load(assetName)) as GameObject;
	}
}
