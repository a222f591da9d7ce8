/*
 * Handles the power ranking answer. A bean that is not a RankRecvBean returns false. RankModule is
 * refreshed only on success "Y" with a list. Exceptions are logged and the method still returns
 * true.
 */
using System;

namespace VelteLix
{
	/// <summary>
	/// Answer of "rankHandler": the power ranking goes to RankModule.refreshRankList.
	/// </summary>
	public class RankAction : ServerOrderProcess
	{
		public override bool execute(OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				RankRecvBean recvBean = orderBean as RankRecvBean;
				if (recvBean == null)
					return false;
				if (recvBean.success == "Y" && recvBean.rankList != null)
					RankModule.instance.refreshRankList(recvBean.rankList);
			}catch(Exception e){
				UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
			}
			return true;
		}
	}
}
