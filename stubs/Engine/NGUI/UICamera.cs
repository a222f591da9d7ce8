// Stand-in for NGUI's UICamera (the UI event camera) and NGUITools.FindCameraForLayer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    internal static readonly List<UICamera> list = new List<UICamera>();

    // The first active, enabled UI camera: the one handling events.
    public static UICamera eventHandler { get { list.RemoveAll(c => c == null); return list.FirstOrDefault(c => c.isActiveAndEnabled); } }

    void Awake() { list.Add(this); }
    void OnDestroy() { list.Remove(this); }
}

public static class NGUITools
{
    // A camera drawing that layer, UI cameras first.
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        Camera[] cams = Camera.allCameras.Where(c => (c.cullingMask & mask) != 0).ToArray();
        return cams.FirstOrDefault(c => c.GetComponent<UICamera>() != null) ?? cams.FirstOrDefault();
    }
}
