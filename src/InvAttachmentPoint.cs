using UnityEngine;

/// <summary>
/// Slot used to equip eqipment items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this item.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the current child and does not re-instantiate it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Passing null destroys the current child and attaches nothing.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform trans = transform;
				mChild = Instantiate(mPrefab, trans.position, trans.rotation) as GameObject;

				Transform t = mChild.transform;
				// Resetting the local transform after parenting snaps the child onto this point at
				// unit scale.
				t.parent = trans;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
