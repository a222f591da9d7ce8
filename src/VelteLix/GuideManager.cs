/*
 * Ties the resurrection lesson to two game events. OnPlayerDeath arms it while the guide is still
 * pending, and OnResurrection then marks it done through RunGuide.
 */
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 新手引导中的复活教学：主角第一次死亡时开始，复活后完成（从 remainGuides 移除）。
    /// </summary>
    public class GuideManager
    {
        // 复活教学的引导编号（新存档的 remainGuides 为 0 到 11）
        public const int RESURRECTION_GUIDE = 5;

        private static GuideManager _instance = null;
        public static GuideManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GuideManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Kept only in memory, so a resurrection without an armed death in this run leaves the
        /// guide untouched.
        /// </summary>
        private bool resurrectionGuiding = false;

        public void OnPlayerDeath()
        {
            if (PlayerStoreData.Instance.HasGuide(RESURRECTION_GUIDE))
            {
                Debug.Log("复活教学开始");
                // Further deaths before a resurrection only set the flag again.
                resurrectionGuiding = true;
            }
        }

        public void OnResurrection()
        {
            if (!resurrectionGuiding)
            {
                return;
            }
            Debug.Log("复活教学完成");
            resurrectionGuiding = false;
            PlayerStoreData.Instance.RunGuide(RESURRECTION_GUIDE);
        }
    }
}
