/*
 * Handles the iOS payment verification reply. It grants the goods when the reply is "Y" with a
 * non-empty GoodsId. It then clears and saves the pending iOS order id whether or not anything was
 * granted. Returns true even after an exception.
 */
using UnityEngine;

namespace VelteLix{
	/// <summary>
	/// IOS pay verify action.
	/// </summary>
	public class IOSPayVerifyAction : ServerOrderProcess {
			
		public override bool execute (OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				IOSPayVerifyRecvBean recvBean = orderBean as IOSPayVerifyRecvBean;
				if(recvBean.success.ToString() =="Y" && recvBean.GoodsId != string.Empty){	
                    Debug.Log("recvBean.GoodsId:" + recvBean.GoodsId);
					BattleConversionModule.instance.giveIosPayItem(recvBean.GoodsId);					
				}
                PlayerStoreData.Instance.iosPayID = string.Empty;
                PlayerStoreData.Instance.SaveData();
			}
			catch(System.Exception e){
                Debug.Log(e.StackTrace);
			}
			return true;
		}
    }
}
