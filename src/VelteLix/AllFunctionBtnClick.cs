/*
 * Registers itself in GameData while alive. Once called after payment, it unlocks endless mode for
 * endlessUnlockDiamond diamonds: it checks the lock state and balance, deducts the diamonds, marks
 * the mode unlocked, ensures endless tasks exist, saves and closes the limit panel.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 功能按钮的处理，存在时登记在GameData.allFunctionBtnClick。
    /// 钻石解锁无尽模式：付款后CommonFunction.afterBuyMoney调用diamondUnlockEndlessCallBack
    /// </summary>
    public class AllFunctionBtnClick : MonoBehaviour
    {
        /// <summary>
        /// 解锁无尽模式的钻石(5元，每元10钻石)
        /// </summary>
        private const int endlessUnlockDiamond = 50;

        void Awake()
        {
            GameData.allFunctionBtnClick = this;
        }

        void OnDestroy()
        {
            // Clears the global only if it still points here, so a newer instance's registration
            // survives this one being destroyed.
            if (GameData.allFunctionBtnClick == this)
            {
                GameData.allFunctionBtnClick = null;
            }
        }

        public void diamondUnlockEndlessCallBack()
        {
            // The early return keeps a repeated callback from charging twice; with a short balance
            // nothing changes.
            if (PlayerStoreData.Instance.EndlessHasUnlock || PlayerStoreData.Instance.Diamond < endlessUnlockDiamond)
            {
                Debug.Log("无尽模式已解锁或钻石不足");
                return;
            }
            PlayerStoreData.Instance.setDiamond(-endlessUnlockDiamond, PlayerStoreData.ConsumptionType.UnlockMap, "解锁无尽模式");
            PlayerStoreData.Instance.EndlessHasUnlock = true;
            // 没有3个无尽任务时补上无尽任务(同IPayForUnlockAgent)
            int endlessTask = 0;
            foreach (TaskData task in PlayerStoreData.Instance.taskData.taskData)
            {
                if (task.MapId == CsConst.ENDLESS_MAPID)
                {
                    endlessTask++;
                }
            }
            // RandomTaskByMapId adds nothing once three endless tasks exist; this count only skips
            // the call.
            if (endlessTask < TaskModule.TASK_COUNT)
            {
                TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
            }
            // Saves even when no task was added, so the unlock and the diamond deduction persist.
            PlayerStoreData.Instance.SaveData();
            Debug.Log("无尽模式解锁成功");

            GameObject limitPanel = GameObject.Find("EndlessLimitPanel");
            if (limitPanel != null)
            {
                GamePool.despawn(limitPanel);
            }
        }
    }
}
