// Stand-in for NGUI's inventory example UIItemSlot: a clickable place that swaps its item with the one on the cursor.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	// Shows the name of the item in this place.
	public UILabel label;

	// Item carried by the cursor, shared by all slots.
	static InvGameItem held;

	// Item currently in this place.
	protected abstract InvGameItem observedItem { get; }

	// Puts item in this place and returns the one that was there.
	protected abstract InvGameItem Replace (InvGameItem item);

	// Protected rather than private so the engine finds it on the subclasses too.
	protected void Update ()
	{
		UpdateLabel();
	}

	// Swaps the cursor's item with this place's.
	protected void OnClick ()
	{
		held = Replace(held);
		UpdateLabel();
	}

	void UpdateLabel ()
	{
		if (label == null) return;
		InvGameItem item = observedItem;
		string text = (item != null) ? item.name : null;
		label.text = (text != null) ? text : string.Empty;
	}
}
