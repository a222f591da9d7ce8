/*
 * Keeps one listener list per event type: adding skips a delegate already present, removing
 * ignores unknown types, and dispatching calls listeners in the order they were added.
 */
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 按事件类型保存监听函数，dispatchEvent 时依次调用这个类型的每个监听函数。
	/// 同一个函数对同一类型只登记一次。
	/// </summary>
	public class EventDispatcher
	{
		private Dictionary<string, List<Dispatcher.Method>> _listeners = new Dictionary<string, List<Dispatcher.Method>>();

		public void addEventListener(string type, Dispatcher.Method method)
		{
			List<Dispatcher.Method> list;
			if (!_listeners.TryGetValue(type, out list))
			{
				list = new List<Dispatcher.Method>();
				_listeners[type] = list;
			}
			// Contains uses delegate equality, so a new delegate to the same method on the same
			// target counts as a duplicate.
			if (!list.Contains(method))
			{
				list.Add(method);
			}
		}

		public void removeEventListener(string type, Dispatcher.Method method)
		{
			List<Dispatcher.Method> list;
			if (_listeners.TryGetValue(type, out list))
			{
				list.Remove(method);
			}
		}

		public void dispatchEvent(Events evt)
		{
			List<Dispatcher.Method> list;
			if (!_listeners.TryGetValue(evt.type, out list))
			{
				return;
			}
			// 监听函数里可能增删监听，按副本调用
			foreach (Dispatcher.Method method in list.ToArray())
			{
				method(evt);
			}
		}
	}
}
