/*
 * Registers itself as GameData.shopNgui in Awake. refleshShopTop writes the current
 * PlayerStoreData gold and diamond counts into the assigned top-bar labels and skips any label
 * left unset.
 */
using UnityEngine;
using VelteLix;

/// <summary>
/// 商店界面(GameData.shopNgui); 顶栏显示金币和钻石
/// </summary>
public class ShopNGUI : MonoBehaviour
{
    public UILabel goldLabel;
    public UILabel diamondLabel;

    void Awake()
    {
        GameData.shopNgui = this;
    }

    /// <summary>
    /// 刷新顶栏的金币和钻石
    /// </summary>
    public void refleshShopTop()
    {
        if (goldLabel != null)
        {
            goldLabel.text = string.Empty + PlayerStoreData.Instance.Gold;
        }
        if (diamondLabel != null)
        {
            diamondLabel.text = string.Empty + PlayerStoreData.Instance.Diamond;
        }
    }
}
