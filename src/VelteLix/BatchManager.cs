/*
 * Drives per-frame work. The lazy instance creates a persistent object that carries this component
 * and TouchControl. Each Update increments the frame counter, ticks every registered Timer, then
 * fires each due task with a TIMER event that carries the task's data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 常驻（DontDestroyOnLoad）的帧驱动：每帧累加 GameData.frameCount，驱动 Timer 和延时任务。
	/// 同一物体上还挂着 TouchControl。第一次用到 instance 时创建。
	/// </summary>
	public class BatchManager : MonoBehaviour
	{
		private class Task
		{
			public object data;
			public Dispatcher.Method method;
			public float seconds;
			public bool once;
			public float due;
		}

		private static BatchManager _instance = null;
		/// <summary>
		/// Static, so registered timers outlive a replaced instance; addTimer adds each timer once,
		/// and nothing shown removes timers.
		/// </summary>
		private static List<Timer> _timers = new List<Timer>();
		private List<Task> _tasks = new List<Task>();

		public static BatchManager instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("BatchManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<BatchManager>();
					go.AddComponent<TouchControl>();
				}
				return _instance;
			}
		}

		/// <summary>
		/// seconds 秒后调用 method（evt.data 的 "data" 为 data）；once 为 false 时之后每 seconds 秒再调用。
		/// </summary>
		public void addTask(object data, Dispatcher.Method method, float seconds, bool once)
		{
			Task task = new Task();
			task.data = data;
			task.method = method;
			task.seconds = seconds;
			task.once = once;
			// The due time uses Time.time, so tasks follow scaled game time and do not advance
			// while timeScale is 0.
			task.due = Time.time + seconds;
			_tasks.Add(task);
		}

		/// <summary>
		/// 取消 method 还没到时间的任务。
		/// </summary>
		public void removeTask(Dispatcher.Method method)
		{
			// Removes every task that uses that delegate, whether one-shot or repeating.
			_tasks.RemoveAll(task => task.method == method);
		}

		internal void addTimer(Timer timer)
		{
			if (!_timers.Contains(timer))
			{
				_timers.Add(timer);
			}
		}

		void Update()
		{
			GameData.frameCount++;

			// Iterating over copies lets callbacks add or remove timers and tasks during the loop.
			foreach (Timer timer in _timers.ToArray())
			{
				timer.tick();
			}

			foreach (Task task in _tasks.ToArray())
			{
				if (Time.time < task.due)
				{
					continue;
				}
				if (task.once)
				{
					_tasks.Remove(task);
				}
				else
				{
					// Advancing from the old due time keeps a steady period. After a stall, for
					// example a 1 s period and a 3.5 s frame, the task fires once per frame until
					// it catches up.
					task.due += task.seconds;
				}
				Events evt = new Events(Events.TIMER);
				evt.data.put("data", task.data);
				task.method(evt);
			}
		}
	}
}
