using UnityEngine;

/// <summary>
/// Inventory slot specialized in taking items from containers.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Shows nothing when no storage is assigned.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null ? storage.GetItem(slot) : null); } }
	/// <summary>
	/// Without storage, the offered item is returned unchanged.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null ? storage.Replace(slot, item) : item); }
}
