namespace com.obvevex.utils
{
	/// <summary>
	/// 事件处理函数的类型：所有 addEvent / addEventListener / addTask 的回调都是 void X(Events evt)。
	/// </summary>
	public class Dispatcher
	{
		public delegate void Method(VelteLix.Events evt);
	}
}
