/*
 * Lazily created singleton that asks the server for the recommended-games list by sending a bean
 * whose cmd is "moreGame" over the shared GameData socket; any exception while building or sending
 * is caught and only logged.
 */
using VelteLix;
using System;
using UnityEngine;

public class MoreGameManager:EventDispatcher
{
	public MoreGameManager ()
	{
	}

	/// <summary>
	/// The _instance.
	/// </summary>
	private static MoreGameManager _instance;
	
	public static MoreGameManager instance
	{
		get
		{
			if(MoreGameManager._instance==null)
			{
				MoreGameManager._instance = new MoreGameManager();
			}
			return MoreGameManager._instance;
		}
	}


	/// <summary>
	/// Requests the recommended games from the server.
	/// </summary>
	public void getMoreGameFromServer()
	{
		try{
			Debug.Log("setNickNameToServer");
			NickNameSaveSendBean o = new NickNameSaveSendBean();
			o.cmd = "moreGame";
			GameData.socket.send(o);
		}catch(Exception e)
		{
			Debug.Log(e.Message + "\n" + e.StackTrace);
		}
	}
}
