/*
 * Base for view components. layer stores a depth constant and copies it into a UIPanel on the same
 * object. Click handling keeps one EventDispatcher per GameObject. The first addGoEvent for an
 * object hooks a single onClick delegate that dispatches MOUSE_CLICK with the clicked object under
 * "go". Later calls only add listeners to that dispatcher.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 界面的基类：layer 决定界面的层次（有 UIPanel 时即它的 depth），
	/// addEvent 把控件的点击（UIEventListener.onClick）接到处理函数，evt.data 的 "go" 为被点的物体。
	/// </summary>
	public class MonoUIInterface : MonoBehaviour
	{
		/// <summary>
		/// Steps of 10 leave room inside each band; for example AlertLayer + 1 = 31 sits above the
		/// plain alert layer.
		/// </summary>
		public const int BottomLayer = 0;
		public const int MiddleLayer = 10;
		public const int TopLayer = 20;
		public const int AlertLayer = 30;

		private int _layer = BottomLayer;
		private Dictionary<GameObject, EventDispatcher> _clicks = new Dictionary<GameObject, EventDispatcher>();

		public int layer
		{
			get { return _layer; }
			set
			{
				_layer = value;
				UIPanel panel = GetComponent<UIPanel>();
				if (panel != null)
				{
					panel.depth = value;
				}
			}
		}

		public void addEvent(Component widget, string type, Dispatcher.Method method)
		{
			addGoEvent(widget.gameObject, type, method);
		}

		public void addEvent(GameObject go, string type, Dispatcher.Method method)
		{
			addGoEvent(go, type, method);
		}

		public void removeEvent(Component widget, string type, Dispatcher.Method method)
		{
			removeEvent(widget.gameObject, type, method);
		}

		public void removeEvent(GameObject go, string type, Dispatcher.Method method)
		{
			EventDispatcher dispatcher;
			if (_clicks.TryGetValue(go, out dispatcher))
			{
				dispatcher.removeEventListener(type, method);
			}
		}

		/// <summary>
		/// 同一个处理函数对同一物体只接一次。
		/// </summary>
		public void addGoEvent(GameObject go, string type, Dispatcher.Method method)
		{
			EventDispatcher dispatcher;
			if (!_clicks.TryGetValue(go, out dispatcher))
			{
				dispatcher = new EventDispatcher();
				_clicks[go] = dispatcher;
				// Hooked only once per object. The event sent is always MOUSE_CLICK, whatever type
				// the listener was added under.
				UIEventListener.Get(go).onClick += delegate(GameObject clicked)
				{
					Events evt = new Events(Events.MOUSE_CLICK);
					evt.data.put("go", clicked);
					dispatcher.dispatchEvent(evt);
				};
			}
			dispatcher.addEventListener(type, method);
		}
	}
}
