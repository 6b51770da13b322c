/*
 * Fits an orthographic camera and a background to the screen, measured against a reference shape
 * of standartWidth by standartHeight.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour
{
    public static float resize;
    public int standartWidth = 2;
    public int standartHeight = 3;
    public bool monoBackground;

    public GameObject background;

    void Awake()
    {
        float scale = (float)Screen.height / Screen.width;
        // With a 2:3 reference on a 1080x1920 screen, this gives 0.667 × 1.778 ≈ 1.185.
        resize = (float)standartWidth / standartHeight * scale;
        // monoBackground fixes the second factor at 1, so one axis of the background is left
        // unscaled.
        float reBackground = monoBackground ? 1 : resize;

        if (standartHeight < standartWidth)
        {
            float tmp = resize;
            resize = reBackground;
            reBackground = tmp;
        }

        // On a screen taller than the reference, the camera size grows by 1.185, which keeps the
        // reference width visible. On a wider screen such as 1536x2048, the background is divided
        // by 0.889 and the camera keeps its size.
        if (scale > (float)standartHeight / standartWidth)
        {
            background.transform.localScale = new Vector3(background.transform.localScale.x * reBackground, background.transform.localScale.y * resize, background.transform.localScale.z);
        }
        else
        {
            background.transform.localScale = new Vector3(background.transform.localScale.x / resize, background.transform.localScale.y / reBackground, background.transform.localScale.z);
            resize = 1f;
        }

        if (standartHeight < standartWidth)
        {
            float tmp = resize;
            resize = reBackground;
            reBackground = tmp;
        }

        GetComponent<Camera>().orthographicSize *= resize;
    }
}
