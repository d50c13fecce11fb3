using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity can store and edit these fields on components.
/// </summary>
[Serializable]
public class AssetBundleData
{
	public string assetBundleName;
	public string viewName;
	public bool isDownload;
	public string url;
}
