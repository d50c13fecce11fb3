// Stand-in for NGUI's inventory example InvEquipment: the items worn by a character, one per slot.
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	// Wears the item in its own slot; returns the item it took off.
	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	// Puts item (or nothing) in the slot and returns the previous one.
	// An item made for another slot does not fit and is returned unchanged.
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;

		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;

		// Show the new item's prefab on the matching attachment points.
		GameObject prefab = (item != null) ? item.baseItem.attachment : null;
		InvAttachmentPoint[] points = GetComponentsInChildren<InvAttachmentPoint>();
		for (int i = 0; i < points.Length; ++i)
		{
			if (points[i].slot == slot) points[i].Attach(prefab);
		}
		return prev;
	}

	// The item worn in the slot, or null.
	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}
