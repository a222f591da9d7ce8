/*
 * Buys the recommended gun for 100 diamonds on the level select screen, equipping it only when
 * asked and switching nothing in play.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 选关界面的推荐枪(GameData.tuijianGunId)，付款后用钻石买下
    /// </summary>
    public class LevelTaskStartModule
    {
        private static LevelTaskStartModule _instance = null;
        public static LevelTaskStartModule instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LevelTaskStartModule();
                }
                return _instance;
            }
        }

        private const int gunPrice = 100;

        /// <param name="equip">买下后是否装备</param>
        public void buyXuanGuanTuiJianGun(bool equip)
        {
            int gunId = GameData.tuijianGunId;
            // An owned gun or fewer than 100 diamonds returns without a charge, so repeated calls
            // never buy twice.
            if (PlayerStoreData.Instance.HasGun(gunId) || PlayerStoreData.Instance.Diamond < gunPrice)
            {
                Debug.Log("选关推荐枪不用买或钻石不足:" + gunId);
                return;
            }
            PlayerStoreData.Instance.setDiamond(-gunPrice, PlayerStoreData.ConsumptionType.BuySelectLevelWeapon, "选关推荐枪" + gunId);
            PlayerStoreData.Instance.BuyGun(gunId);
            if (equip)
            {
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunId;
            }
            // Saved whether or not the gun was equipped, so the diamond charge and the new gun are
            // stored together.
            PlayerStoreData.Instance.SaveData();
        }
    }
}
