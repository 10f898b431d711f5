using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ScrollRect zoomable : garde les bornes du zoom et met son contenu à l'échelle du zoom.
/// </summary>
public class PinchableScrollRect : ScrollRect
{
    public float MinZoom { get; private set; }
    public float MaxZoom { get; private set; }

    public void setinitialZoom(float pMin, float pMax, float pInitial)
    {
        MinZoom = pMin;
        MaxZoom = pMax;
        content.localScale = Vector3.one * pInitial;
    }
}
