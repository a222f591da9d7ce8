namespace VelteLix
{
	/// <summary>
	/// Handles one kind of server answer; GameSocket calls execute on the main thread.
	/// </summary>
	public class ServerOrderProcess
	{
		public virtual bool execute(OrderBeanInterface orderBean)
		{
			UnityEngine.Debug.Log("server order:" + (orderBean == null ? "null" : orderBean.cmd));
			return orderBean != null;
		}
	}
}
