// Stand-in for NGUI's UIButtonColor, UIButton and UIImageButton: the state sprite names; the normal one is shown on the sprite.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
}

public class UIButton : UIButtonColor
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
            UISprite sprite = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}

public class UIImageButton : MonoBehaviour
{
}
