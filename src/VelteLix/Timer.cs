using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// 每 delay 毫秒（引擎时间 Time.time）派发一次 Events.TIMER，start 后一直重复。
	/// 由 BatchManager 每帧驱动。
	/// </summary>
	public class Timer : EventDispatcher
	{
		public int delay;
		public bool running;
		private float _next;

		public Timer(int delay)
		{
			this.delay = delay;
		}

		public void start()
		{
			if (running)
			{
				return;
			}
			reset();
		}

		/// <summary>
		/// 从现在起重新计时（运行中调用就把下一次推后）。
		/// </summary>
		public void reset()
		{
			running = true;
			_next = Time.time + delay / 1000f;
			BatchManager.instance.addTimer(this);
		}

		internal void tick()
		{
			if (!running || Time.time < _next)
			{
				return;
			}
			_next = Time.time + delay / 1000f;
			dispatchEvent(new Events(Events.TIMER));
		}
	}
}
