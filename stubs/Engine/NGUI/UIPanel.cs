// Stand-in for NGUI's UIPanel, UIScrollView and UISlider.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    public int depth;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

public class UIScrollView : MonoBehaviour
{
    // Moves the content and shifts the panel's clipping the other way, so the view scrolls.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
