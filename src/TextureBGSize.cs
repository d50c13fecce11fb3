/*
 * Sizes this object's UITexture once at Start from the screen's proportions, and also does so in
 * the editor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class TextureBGSize : MonoBehaviour {

    private UITexture bgTexture;
    public Vector2 fixSize;

    void Start()
    {
        bgTexture = GetComponent<UITexture>();
        ResizeTexture();
    }
	// Update is called once per frame
	void Update () {
	}

    void Enabled()
    {
    }

    private void ResizeTexture()
    {
        if (bgTexture != null)
        {
            float width = Screen.width;
            float height = Screen.height;
            // Example: on a 720x1280 screen, scale = 1280 - 1080 = 200. With fixSize (640, 960)
            // this gives a height of 1160 and a width of 773.
            float scale = height - 960 * width / 640;
            bgTexture.height = Mathf.FloorToInt(fixSize.y + scale);
            bgTexture.width = Mathf.FloorToInt(bgTexture.height * fixSize.x / fixSize.y);
        }
    }
}
