/*
 * Provides a lazily created singleton whose Check coroutine, when started from a MonoBehaviour,
 * waits one frame and quits if Unity reports no reachability.
 */
using System.Collections;
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// 检测网络，如果没有网络自动退出。
    /// </summary>
    public class CheckNetwork
    {
        private static CheckNetwork _instance = null;
        public static CheckNetwork Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CheckNetwork();
                }
                return _instance;
            }
        }

        public IEnumerator Check()
        {
            // 等一帧，启动或回到前台后再查
            yield return null;
            // Application.Quit does nothing in the editor, so this check only ends player builds.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("没有网络，退出游戏");
                Application.Quit();
            }
        }
    }
}
