namespace VelteLix
{
	/// <summary>
	/// Sent with "moreGame": the server answers the recommended games not yet shown to this device.
	/// </summary>
	public class NickNameSaveSendBean : OrderBeanInterface
	{
		// 设备id：服务器按设备记录已推荐过的游戏
		public string id = GameData.DeviceID;
	}
}
