// Stand-in for NGUI's UITweener and TweenAlpha: fades the widget (or panel) on its object over frames.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    protected float factor;

    protected abstract void OnUpdate(float t);

    void Update()
    {
        factor += duration > 0f ? (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration : 1f;
        if (factor >= 1f) factor = 1f;
        OnUpdate(factor);
        if (factor >= 1f) enabled = false;
    }

    internal void Restart() { factor = 0f; enabled = true; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            else { UIPanel p = GetComponent<UIPanel>(); if (p != null) p.alpha = value; }
        }
    }

    protected override void OnUpdate(float t) { value = Mathf.Lerp(from, to, t); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tw = go.GetComponent<TweenAlpha>();
        if (tw == null) tw = go.AddComponent<TweenAlpha>();
        tw.from = tw.value;
        tw.to = alpha;
        tw.duration = duration;
        tw.Restart();
        if (duration <= 0f) { tw.value = alpha; tw.enabled = false; }
        return tw;
    }
}
