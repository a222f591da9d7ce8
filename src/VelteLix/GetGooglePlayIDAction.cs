/*
 * Handles the server reply that carries a Google Play id. When the reply is marked "Y" and the id
 * is non-empty, it passes the id to the Android activity's initGooglePlay method. Any exception,
 * including one from a reply of another bean type, is only logged, and execute still returns true.
 */
using UnityEngine;
namespace VelteLix
{
	public class GetGooglePlayIDAction : ServerOrderProcess {
			
		public override bool execute (OrderBeanInterface orderBean)
		{
			try{
				base.execute(orderBean);
				GooglePlayIDRecvBean recvBean = orderBean as GooglePlayIDRecvBean;
                Debug.Log("1:" + recvBean.googlePlayID);               
				if(recvBean.success.ToString()=="Y" && recvBean.googlePlayID != string.Empty)
                {
                    Debug.Log(recvBean.googlePlayID);
					using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							jo.Call("initGooglePlay", recvBean.googlePlayID);
						}
					}
                }
            }
			catch(System.Exception e){
                Debug.Log(e.StackTrace);
			}
			return true;	
		}
	}
}
