using System;

namespace VelteLix
{
	/// <summary>
	/// Asks the server for the weekly ranking; QueryRankAction hands the answer to RankListModule.
	/// </summary>
	public class RankListManager
	{
		private static RankListManager _instance;

		public static RankListManager instance
		{
			get
			{
				if (_instance == null)
					_instance = new RankListManager();
				return _instance;
			}
		}

		/// <summary>
		/// Reports the nickname and best endless score, and asks for this week's ranking. Send
		/// failures are only logged, so the ranking window still opens without a server.
		/// </summary>
		public void QureyRankToServer()
		{
			try
			{
				QueryRankSendBean bean = new QueryRankSendBean();
				bean.cmd = "queryRank";
				bean.deviceID = GameData.DeviceID;
				bean.nickName = PlayerStoreData.Instance.nickName;
				bean.score = PlayerStoreData.Instance.SelectedChar.endlessRecord.points;
				GameData.socket.send(bean);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
			}
		}
	}
}
