// Stand-in for NGUI's UIAtlas: a sprite sheet; it holds nothing here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
