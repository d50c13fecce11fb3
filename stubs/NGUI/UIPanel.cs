// Stand-in for NGUI's UIPanel: groups widgets; only its alpha is used here.
using UnityEngine;

public class UIPanel : UIRect
{
}
