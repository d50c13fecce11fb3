// Stand-in for NGUI's UIRect: the common base of widgets and panels, holding only an alpha a tween can fade.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	// Opacity from 0 to 1; nothing is drawn here, the value is only kept.
	public float alpha = 1f;
}
