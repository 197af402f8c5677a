/*
 * Letterboxes or pillarboxes this camera's viewport so the game keeps a 16:9 picture on any screen
 * shape.
 */
using UnityEngine;

public class CameraScript1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        float targetaspect = 1920.0f / 1080.0f;
        float windowaspect = (float)Screen.width / Screen.height;
        float scaleheight = windowaspect / targetaspect;
        Camera camera = GetComponent<Camera>();

        // On a 4:3 screen scaleheight is 1.333/1.778 = 0.75, so the view fills 75% of the height
        // with 12.5% bars above and below; wider screens get side bars instead.
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
            camera.rect = rect;
        }
        else
        {
            float scalewidth = 1.0f / scaleheight;
            Rect rect = camera.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            camera.rect = rect;
        }
    }
}
