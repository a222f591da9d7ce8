namespace VelteLix
{
	/// <summary>
	/// Base of every message to and from the game server: cmd names the order, the public fields
	/// are its content (one JSON line on the wire).
	/// </summary>
	public class OrderBeanInterface
	{
		public string cmd;
	}
}
