using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Record of the loaded asset bundles. Unity refuses to load one bundle twice at once, so each is
/// unloaded, keeping its assets, once they are taken.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager> {
	
	public Dictionary<string,GameObject> bundleOwners = new Dictionary<string,GameObject>();
	
	public void AddBundle(string bundleName,AssetBundle bundle,GameObject owner)
	{
		bundleOwners[bundleName] = owner;
		bundle.Unload(false);
	}
}
