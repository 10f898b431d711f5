using UnityEngine;

public static class TrackBuilder
{
    /// <summary>Un tracé : un GameObject dont le LineRenderer passe par les positions.</summary>
    public static GameObject CreateTrack(Vector3[] pPositions, Style pStyle)
    {
        LineRenderer lLine = new GameObject("Track").AddComponent<LineRenderer>();
        lLine.positionCount = pPositions.Length;
        lLine.SetPositions(pPositions);
        return lLine.gameObject;
    }
}
