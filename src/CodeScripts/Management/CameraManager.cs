using UnityEngine;

/// <summary>La caméra de la scène.</summary>
public class CameraManager
{
    Camera mCamera;

    public CameraManager(Camera pCamera)
    {
        mCamera = pCamera;
    }

    public Camera GetCamera()
    {
        return mCamera;
    }
}
