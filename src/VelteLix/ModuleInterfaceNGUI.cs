/*
 * Window holder for modules that are plain objects rather than components. initWindow must run
 * before show or hide, because both use view, and view stays null when the prefab is missing.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 用 new 创建的界面模块（单例跟着整个游戏），initWindow 实例化预设 UI/界面名 并绑定它的 NUIInterface。
	/// 界面常驻（DontDestroyOnLoad），先隐藏，show 才显示；send 把请求发给服务器，发不出时只记日志。
	/// </summary>
	public class ModuleInterfaceNGUI
	{
		public NUIInterface view;
		public bool animationShow = false;

		public void initWindow(string viewName)
		{
			GameObject prefab = SceneTools.LoadResources("UI/" + viewName) as GameObject;
			if (prefab == null)
			{
				Debug.LogError("initWindow: no prefab UI/" + viewName);
				return;
			}
			GameObject go = (GameObject)Object.Instantiate(prefab);
			go.name = viewName;
			Object.DontDestroyOnLoad(go);
			// show and hide need an NUIInterface on the prefab root, since they reach the object
			// through view.
			view = go.GetComponent<NUIInterface>();
			// The window starts hidden until show. DontDestroyOnLoad above keeps it alive across
			// scene loads.
			go.SetActive(false);
		}

		public virtual void show()
		{
			view.gameObject.SetActive(true);
		}

		public virtual void hide()
		{
			view.gameObject.SetActive(false);
		}

		public void send(OrderBeanInterface bean)
		{
			try
			{
				GameData.socket.send(bean);
			}
			catch (System.Exception e)
			{
				Debug.Log(e.Message + "\n" + e.StackTrace);
			}
		}
	}
}
