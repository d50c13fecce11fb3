// Stand-in for NGUI's inventory example InvBaseItem: the fixed description of one kind of item.
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	// Where on the character the item is worn.
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Head,
	}

	// Number that identifies the item in its database.
	public int id16;
	public string name;
	public Slot slot;

	// Range of levels a copy of this item can be given.
	public int minItemLevel = 1;
	public int maxItemLevel = 50;

	// Prefab shown on the character while the item is worn.
	public GameObject attachment;
}
