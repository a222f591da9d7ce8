/*
 * Buys the recommended gun mid-battle for 100 diamonds, equips it on the selected character,
 * saves, and switches the weapon in play.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 关卡任务中推荐的武器(GameData.tuijianGunId)，付款后用钻石买下并在战斗中换上
    /// </summary>
    public class LevelTaskMission1Module
    {
        private static LevelTaskMission1Module _instance = null;
        public static LevelTaskMission1Module instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LevelTaskMission1Module();
                }
                return _instance;
            }
        }

        private const int gunPrice = 100;

        public void LevelTaskBuyItem()
        {
            int gunId = GameData.tuijianGunId;
            // Both cases return without a charge, so calling again after a purchase cannot charge
            // twice.
            if (PlayerStoreData.Instance.HasGun(gunId) || PlayerStoreData.Instance.Diamond < gunPrice)
            {
                Debug.Log("推荐武器不用买或钻石不足:" + gunId);
                return;
            }
            // Example: 120 diamonds become 20, while 90 would have returned above.
            PlayerStoreData.Instance.setDiamond(-gunPrice, PlayerStoreData.ConsumptionType.BuySenceWeapon, "关卡推荐武器" + gunId);
            PlayerStoreData.Instance.BuyGun(gunId);
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = gunId;
            // Saving comes before changeWeapon, so the stored purchase does not depend on the
            // weapon switch.
            PlayerStoreData.Instance.SaveData();
            CommonFunction.changeWeapon(gunId);
        }
    }
}
