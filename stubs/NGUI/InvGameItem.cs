// Stand-in for NGUI's inventory example InvGameItem: one copy of a base item, with its own quality and level.

public class InvGameItem
{
	// Callers cast numbers from 0 to 11 into this.
	public enum Quality
	{
		Lowest = 0,
		Highest = 11,
	}

	public Quality quality = Quality.Lowest;
	public int itemLevel = 1;

	InvBaseItem mBaseItem;

	// The id is the caller's own number; the base item keeps its id16, so it is not stored.
	public InvGameItem (int id, InvBaseItem baseItem)
	{
		mBaseItem = baseItem;
	}

	public InvBaseItem baseItem { get { return mBaseItem; } }

	// Name of the base item, or null when there is none.
	public string name { get { return (mBaseItem != null) ? mBaseItem.name : null; } }
}
