/*
 * Grants cumulative top-up rewards by tier and closes their panel. Both flags are set and saved
 * together, so a claimed tier returns early on any later call.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 累计充值奖励：第index档的道具，每档只领一次
    /// (PrizeHaveOrNo-已得到该档奖励，AddUpGetPrizeStates-已领取)
    /// </summary>
    public class AddUpChongZhi
    {
        private const int prizeItemID = 2007;
        private const int prizeItemNum = 5;

        public void GetAllChongZhiItem(int index)
        {
            PlayerStoreData data = PlayerStoreData.Instance;
            if (data.AddUpGetPrizeStates[index])
            {
                Debug.Log("累计充值奖励已领取:" + index);
                return;
            }
            Debug.Log("领取累计充值奖励:" + index);
            // The amount grows with the tier: index 0 gives 5 of prizeItemID and index 2 gives 5 ×
            // 3 = 15.
            data.BuyItem(prizeItemID, prizeItemNum * (index + 1));
            data.PrizeHaveOrNo[index] = true;
            data.AddUpGetPrizeStates[index] = true;
            data.SaveData();
        }

        /// <summary>
        /// 关闭累计充值(充值返利)界面
        /// </summary>
        public void CloseAddUpChongZhi()
        {
            GameObject panel = GameObject.Find("ChongZhiFanLiView");
            if (panel != null)
            {
                GamePool.despawn(panel);
            }
            // Drops the global reference to this handler before going back to the rotating hero
            // view.
            GameData.addUpChongZhi = null;
            CommonFunction.GoWorkRotateHero();
        }
    }
}
