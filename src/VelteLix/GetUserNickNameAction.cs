using System;

namespace VelteLix
{
	/// <summary>
	/// Answer of "getUserNickName": the nickname the server keeps for this device is saved locally.
	/// </summary>
	public class GetUserNickNameAction : ServerOrderProcess
	{
		public override bool execute(OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				NickNameGetRecvBean recvBean = orderBean as NickNameGetRecvBean;
				if (recvBean == null)
					return false;
				if (recvBean.success == "Y" && !string.IsNullOrEmpty(recvBean.nickName))
				{
					PlayerStoreData.Instance.nickName = recvBean.nickName;
					PlayerStoreData.Instance.SaveData();
				}
			}catch(Exception e){
				UnityEngine.Debug.Log(e.Message + "\n" + e.StackTrace);
			}
			return true;
		}
	}
}
