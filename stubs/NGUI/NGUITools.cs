// Stand-in for NGUI's NGUITools: the two helpers the game uses.
using UnityEngine;

public static class NGUITools
{
	// Makes a copy of prefab as a child of parent, with a reset local transform.
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		if (parent != null) t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}

	// Random number from min to max, both included.
	public static int RandomRange (int min, int max)
	{
		if (min >= max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}
