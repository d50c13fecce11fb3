using UnityEngine;

/// <summary>
/// Very simple script that will equip the listed items to the character the script is attached to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	// List of item IDs to equip
	public int[] itemIDs;

	/// <summary>
	/// Equips each listed ID with a random quality and level, then removes this component, so it
	/// runs only once per object.
	/// </summary>
	void Start ()
	{
		// If there is any valid items...
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Get or create an Equipment component
			InvEquipment equip = GetComponent<InvEquipment>();
			// Reuses an existing InvEquipment, so items go to the one the character already has.
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Randomize item levels to get a more realistic result
			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(id);

				if (item != null)
				{
					InvGameItem ig = new InvGameItem(id, item);
					// Integer Random.Range excludes the upper bound, giving quality 0 to 11.
					ig.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					ig.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					equip.Equip(ig);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// This script is no longer needed
		Destroy(this);
	}
}
