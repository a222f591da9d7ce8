/*
 * Base for window modules whose view component shares their GameObject. Showing and hiding toggle
 * that object, and isShow reads activeSelf. init returns true once per instance, so subclasses run
 * their setup a single time. initWindow binds the view and registers the module, and OnDestroy
 * unregisters it.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 界面模块的基类：模块和它的界面（MonoUIInterface）挂在同一个物体上，显示、隐藏就是开关这个物体。
	/// </summary>
	public class MonoModuleInterface : MonoBehaviour
	{
		public MonoUIInterface view;
		private bool _inited = false;

		public bool isShow
		{
			get { return gameObject.activeSelf; }
		}

		/// <summary>
		/// 只有第一次调用返回 true，子类据此只初始化一次。
		/// </summary>
		protected virtual bool init()
		{
			if (_inited)
			{
				return false;
			}
			_inited = true;
			return true;
		}

		/// <summary>
		/// Lets ModuleManager run the protected init from outside the class.
		/// </summary>
		internal bool runInit()
		{
			return init();
		}

		public void initWindow(string viewName)
		{
			view = GetComponent<MonoUIInterface>();
			if (view == null)
			{
				Debug.LogError("initWindow: no view on " + viewName);
			}
			ModuleManager.instance.register(viewName, this);
		}

		public virtual void show()
		{
			gameObject.SetActive(true);
		}

		public virtual void hide()
		{
			gameObject.SetActive(false);
		}

		public virtual void immediatelyShow()
		{
			gameObject.SetActive(true);
		}

		public virtual void immediatelyHide()
		{
			gameObject.SetActive(false);
		}

		protected virtual void OnDestroy()
		{
			ModuleManager.instance.unregister(this);
		}
	}
}
