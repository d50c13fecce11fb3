// Stand-in for NGUI's UILabel: a widget that keeps a text.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text;
}
