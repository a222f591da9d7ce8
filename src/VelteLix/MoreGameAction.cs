/*
 * Handles the recommended-games reply: when success is "Y" and gameID is non-empty, the first ID
 * not already in morGameIDList is added, and its description and URL are published through
 * GameData with haveGameTS set. A wrong bean type returns false; parse or index errors are logged
 * and still return true.
 */
using System;

namespace VelteLix
{
	public class MoreGameAction:ServerOrderProcess
	{
		public MoreGameAction ()
		{
		}
		
		public override bool execute(OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				MoreGameRecvBean recvOrderBean = orderBean as MoreGameRecvBean;

				if (recvOrderBean == null)
					return false;

				//如果游戏推荐开关开启，并且有推荐的游戏
				if (recvOrderBean.success.ToString () == "Y"&&recvOrderBean.gameID!=null&&recvOrderBean.gameID.Count>0) {
					for(int i=0;i<recvOrderBean.gameID.Count;i++)
					{
						// gameDesc and gameUrl are read at the same index as gameID, and a
						// non-numeric ID throws into the catch.
						if(!PlayerStoreData.Instance.morGameIDList.Contains(int.Parse(recvOrderBean.gameID[i].Trim())))
						{
							PlayerStoreData.Instance.morGameIDList.Add(int.Parse(recvOrderBean.gameID[i].Trim()));
							UnityEngine.Debug.Log("~~~~~~~~~~gameDesc:"+recvOrderBean.gameDesc[i]+"     "+recvOrderBean.gameUrl[i]);
							GameData.haveGameTS=true;
							GameData.gameDesc=recvOrderBean.gameDesc[i];
							GameData.gameUrl=recvOrderBean.gameUrl[i];
							break;
						}
					}
				}
			}catch(Exception e){
				UnityEngine.Debug.Log(e.StackTrace);
			}
			return true;
		}
	}
}
