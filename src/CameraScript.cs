/*
 * Forces the main camera to a 16:9 aspect and an orthographic size of 5.4 when the scene starts.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{

    Matrix4x4 matrix;

    float virtualWidth = 1920;
    float virtualHeight = 1080;

    // Use this for initialization
    void Start()

    {
        Camera.main.aspect = virtualWidth / virtualHeight;
        Camera.main.orthographicSize = 5.4f;

    }
}
