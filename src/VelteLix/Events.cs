namespace VelteLix
{
	/// <summary>
	/// 事件：type 是下面的常量之一，data 带附加数据（点击时 "go" 为被点的物体，弹框时 "button" 为 "Y"/"N"）。
	/// </summary>
	public class Events
	{
		public const string MOUSE_CLICK = "mouseClick";
		public const string TOUCH_CLICK = "touchClick";
		public const string TIMER = "timer";
		public const string ALERT_EVENT = "alertEvent";

		public string type;
		public HashMap data;

		public Events(string type = null, HashMap data = null)
		{
			this.type = type;
			this.data = data ?? new HashMap();
		}
	}
}
