// Stand-in for NGUI's UIWidget: a sized element of the interface; it draws nothing here.
using UnityEngine;

public class UIWidget : UIRect
{
	// Size in pixels.
	public int width, height;

	// Nothing is drawn here, so there is no pixel size to snap to: this does nothing.
	public void MakePixelPerfect ()
	{
	}
}
