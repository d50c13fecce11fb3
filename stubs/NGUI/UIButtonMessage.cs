// Stand-in for NGUI's UIButtonMessage: on click, calls a method by name on a target object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	// Object to notify; this object when none is set.
	public GameObject target;

	// Name of the method to call.
	public string functionName;

	void OnClick ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = (target != null) ? target : gameObject;
		receiver.SendMessage(functionName);
	}
}
