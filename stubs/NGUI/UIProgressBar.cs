// Stand-in for NGUI's UIProgressBar: a widget that keeps a fill value.
using UnityEngine;

public class UIProgressBar : UIWidget
{
	// Fill amount, 0 (empty) to 1 (full).
	public float value;
}
