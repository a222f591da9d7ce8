using System;

namespace VelteLix
{
	/// <summary>
	/// Answer of "queryRank": keeps last week's place and fills the weekly ranking window.
	/// </summary>
	public class QueryRankAction : ServerOrderProcess
	{
		public override bool execute(OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				QueryRankRecvBean recvBean = orderBean as QueryRankRecvBean;
				if (recvBean == null)
					return false;
				if (recvBean.success == "Y" && recvBean.rankList != null)
				{
					GameData.rankLaskWeek = recvBean.rankLastWeek;
					RankListModule.instance.InitRankingItem(recvBean.rankList, recvBean.score, recvBean.rank, recvBean.isGetGift);
				}
			}catch(Exception e){
				UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
			}
			return true;
		}
	}
}
