namespace VelteLix
{
	/// <summary>
	/// ModuleInterfaceNGUI（非 MonoBehaviour 模块）的界面基类，层次和点击事件同 MonoUIInterface。
	/// </summary>
	public class NUIInterface : MonoUIInterface
	{
	}
}
