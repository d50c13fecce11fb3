// Stand-in for NGUI's inventory example InvDatabase: a list of base items, found by id.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// Databases that have woken up; destroyed ones are dropped when read.
	static List<InvDatabase> mList = new List<InvDatabase>();

	// The databases present in the scene.
	public static InvDatabase[] list
	{
		get
		{
			mList.RemoveAll(db => db == null);
			return mList.ToArray();
		}
	}

	void Awake ()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	// The item whose id16 is id in any database, or null.
	public static InvBaseItem FindByID (int id)
	{
		InvDatabase[] dbs = list;
		for (int i = 0; i < dbs.Length; ++i)
		{
			List<InvBaseItem> dbItems = dbs[i].items;
			if (dbItems == null) continue;

			for (int j = 0; j < dbItems.Count; ++j)
			{
				InvBaseItem item = dbItems[j];
				if (item != null && item.id16 == id) return item;
			}
		}
		return null;
	}
}
