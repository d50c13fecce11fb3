using UnityEngine;

/// <summary>
/// Generates a random item which will then be equipped to the specified equipment receiver.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Equipment receiver. If none is specified, nothing is equipped.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Does nothing without a receiver or when the first database has no items. InvDatabase.list
	/// must hold at least one database.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null) return;

		// Item database that we're choosing the items from
		var itemList = InvDatabase.list[0].items;

		// Don't proceed if there are no items
		if (itemList.Count == 0) return;

		const int qualityCount = 12;

		// Create a random item
		int itemIndex = Random.Range(0, itemList.Count);
		var item = itemList[itemIndex];

		// The index within the first database is passed to InvGameItem as the item ID.
		var itemInstance = new InvGameItem(itemIndex, item);
		// Integer Random.Range excludes the upper bound, giving quality 0 to 11.
		itemInstance.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		itemInstance.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

		equipment.Equip(itemInstance);
	}
}
