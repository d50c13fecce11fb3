// Stand-in for NGUI's inventory example UIItemStorage: a numbered row of item places.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	List<InvGameItem> mItems = new List<InvGameItem>();

	// The item in the place, or null when empty or past the end.
	public InvGameItem GetItem (int slot)
	{
		return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null;
	}

	// Puts item in the place and returns the previous one; a negative place takes nothing.
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0) return item;
		while (mItems.Count <= slot) mItems.Add(null);

		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
