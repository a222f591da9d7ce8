using System;

namespace VelteLix
{
	/// <summary>
	/// Answer of "getRankGift": the prize of last week's place goes to RankListModule.giveRankGift,
	/// which grants it only when the server says it was not claimed before ("N").
	/// </summary>
	public class GetRankGiftAction : ServerOrderProcess
	{
		public override bool execute(OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				GetRankGiftRecvBean recvBean = orderBean as GetRankGiftRecvBean;
				if (recvBean == null)
					return false;
				if (recvBean.success == "Y" && recvBean.rankLastWeek > 0)
				{
					int diamond = StaticGameData.RankGiftDatas[recvBean.rankLastWeek - 1].diamond;
					RankListModule.instance.giveRankGift(diamond, recvBean.isGetGift);
				}
			}catch(Exception e){
				UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
			}
			return true;
		}
	}
}
