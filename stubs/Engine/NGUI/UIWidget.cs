// Stand-in for NGUI's UIWidget, UILabel, UISprite and UITexture: they keep what they would draw (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;

    public float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }

    // Sizes the widget to its art; there is no art, so the size stays.
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
