/*
 * Lets the camera background take part in colour changes: ObjColor reads and writes the background
 * colour, and enabling or disabling has no effect.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraColorObj : ColorObject
{
    protected override Color ObjColor
    {
        get
        {
            return Cam.backgroundColor;
        }

        set
        {
            Cam.backgroundColor = value;
        }
    }

    Camera Cam;

    void Awake()
    {
        Cam = GetComponent<Camera>();
    }

    protected override void SetEnabled(bool value)
    {
        
    }
}
