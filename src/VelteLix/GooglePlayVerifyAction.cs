/*
 * Handles the Google Play purchase verification reply. On "Y" it grants the product through the
 * same giveIosPayItem path that iOS purchases use, then calls talkingDataRecharge on the Android
 * activity with an empty argument. A failed reply grants nothing, exceptions are only logged, and
 * execute returns true in every case.
 */
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Google play verify action.
	/// </summary>
	public class GooglePlayVerifyAction : ServerOrderProcess {
			
		public override bool execute (OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
                GooglePlayVerifyRecvBean recvBean = orderBean as GooglePlayVerifyRecvBean;
                Debug.Log("recvBean.verifyResult:" + recvBean.verifyResult);
				if(recvBean.success.ToString() =="Y")
                {
                    Debug.Log("recvBean.productId:" + recvBean.productId);
                    BattleConversionModule.instance.giveIosPayItem(recvBean.productId);
					
					using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							jo.Call("talkingDataRecharge", "");
						}
					}
				}
			}
			catch(System.Exception e)
			{
                Debug.Log(e.StackTrace);
			}
			return true;
		}
    }
}
