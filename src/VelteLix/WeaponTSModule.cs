/*
 * Buys, for a flat 100 diamonds, the gun the selected character currently holds, through one
 * instance created on first access; a purchase takes the diamonds, marks the gun owned and saves,
 * in that order, and isShowView is not read here.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 试玩武器：战斗中正在试用的枪，付款后用钻石买下
    /// </summary>
    public class WeaponTSModule
    {
        private static WeaponTSModule _instance = null;
        public static WeaponTSModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WeaponTSModule();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 试玩武器界面正显示时，支付结束不恢复战斗
        /// </summary>
        public bool isShowView = false;
        private const int gunPrice = 100;

        public void buyGunFromZhiFu()
        {
            int gunId = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
            // An owned gun or fewer than 100 diamonds, say 99, ends the call before anything
            // changes.
            if (PlayerStoreData.Instance.HasGun(gunId) || PlayerStoreData.Instance.Diamond < gunPrice)
            {
                Debug.Log("试玩武器不用买或钻石不足:" + gunId);
                return;
            }
            PlayerStoreData.Instance.setDiamond(-gunPrice, PlayerStoreData.ConsumptionType.BuyTryOutWeapon, "购买试用武器" + gunId);
            PlayerStoreData.Instance.BuyGun(gunId);
            PlayerStoreData.Instance.SaveData();
        }
    }
}
