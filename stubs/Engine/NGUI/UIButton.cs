// Stand-in for NGUI's UIButton and UIImageButton: the state sprite names; the normal one is shown on the sprite.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    [SerializeField] string mNormalSprite;
    public string pressedSprite, hoverSprite, disabledSprite;
    public bool selected;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}

public class UIImageButton : MonoBehaviour
{
}
