/*
 * Broadcasts TOUCH_CLICK on each frame the primary mouse button goes down. instance is the
 * component on the BatchManager object, so listeners register there.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 屏幕被点一下（触摸或鼠标左键按下）时派发 Events.TOUCH_CLICK。挂在 BatchManager 的常驻物体上。
	/// </summary>
	public class TouchControl : MonoBehaviour
	{
		private EventDispatcher _dispatcher = new EventDispatcher();

		public static TouchControl instance
		{
			get
			{
				return BatchManager.instance.GetComponent<TouchControl>();
			}
		}

		public void addEventListener(string type, Dispatcher.Method method)
		{
			_dispatcher.addEventListener(type, method);
		}

		public void removeEventListener(string type, Dispatcher.Method method)
		{
			_dispatcher.removeEventListener(type, method);
		}

		void Update()
		{
			// By default Unity reports a single touch as mouse button 0.
			if (Input.GetMouseButtonDown(0))
			{
				_dispatcher.dispatchEvent(new Events(Events.TOUCH_CLICK));
			}
		}
	}
}
