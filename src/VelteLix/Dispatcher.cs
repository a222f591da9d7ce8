namespace VelteLix
{
	/// <summary>
	/// VelteLix 里不带 using 写的 Dispatcher.Method 就是 com.obvevex.utils.Dispatcher.Method（同一个委托类型）。
	/// </summary>
	public class Dispatcher : com.obvevex.utils.Dispatcher
	{
	}
}
