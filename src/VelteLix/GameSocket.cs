/*
 * Sends requests to the game server and routes its answers back into the game. send serializes a
 * bean and opens the TCP connection lazily under a lock. A background reader thread per connection
 * queues each received line. update, driven every frame by the GameSocketUpdate component that
 * send creates, parses each line's cmd and calls the registered action. The queue is the only
 * hand-off between the two threads, and the lost flag tells send to reconnect after the reader
 * stops.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Connection to the game server (GameData.socket). Each bean goes out as one JSON line; answer
	/// lines are read on a background thread and handed, each frame on the main thread, to the
	/// action registered for their cmd. Connects on the first send; send throws when the server
	/// can't be reached (the callers log it).
	/// </summary>
	public class GameSocket
	{
		/// <summary>
		/// Fields must be included because the beans use public fields, not properties. The relaxed
		/// encoder leaves non-ASCII text unescaped in the line.
		/// </summary>
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private Dictionary<string, Type> recvTypes = new Dictionary<string, Type>();
		private Dictionary<string, ServerOrderProcess> actions = new Dictionary<string, ServerOrderProcess>();
		private ConcurrentQueue<string> answers = new ConcurrentQueue<string>();
		private TcpClient client;
		private StreamWriter writer;
		private GameSocketUpdate pump;
		private volatile bool lost;

		public GameSocket()
		{
			register("moreGame", typeof(MoreGameRecvBean), new MoreGameAction());
			register("getGooglePlayID", typeof(GooglePlayIDRecvBean), new GetGooglePlayIDAction());
			register("getIDForPackage", typeof(GooglePlayIDRecvBean), new GetGooglePlayIDAction());
			register("verifyGooglePlayPurchase", typeof(GooglePlayVerifyRecvBean), new GooglePlayVerifyAction());
			register("iosPayVerifyInfo", typeof(IOSPayVerifyRecvBean), new IOSPayVerifyAction());
			register("queryRank", typeof(QueryRankRecvBean), new QueryRankAction());
			register("getRankGift", typeof(GetRankGiftRecvBean), new GetRankGiftAction());
			register("rankHandler", typeof(RankRecvBean), new RankAction());
			register("getUserNickName", typeof(NickNameGetRecvBean), new GetUserNickNameAction());
		}

		private void register(string cmd, Type recvType, ServerOrderProcess action)
		{
			recvTypes[cmd] = recvType;
			actions[cmd] = action;
		}

		public void send(OrderBeanInterface bean)
		{
			// A Unity object converts to false when it is missing or destroyed, so the pump is
			// recreated if it was destroyed.
			if (!pump)
			{
				GameObject go = new GameObject("GameSocket");
				UnityEngine.Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<GameSocketUpdate>();
				pump.socket = this;
			}
			string line = JsonSerializer.Serialize(bean, bean.GetType(), options);
			lock (this)
			{
				// Reconnects when there was never a client or when the reader saw the stream end.
				if (client == null || lost)
					connect();
				try
				{
					writer.WriteLine(line);
				}
				catch
				{
					// Dropping the client here makes the next send open a new connection instead
					// of reusing a broken writer.
					close();
					throw;
				}
			}
			Debug.Log("send to server:" + line);
		}

		private void connect()
		{
			close();
			TcpClient c = new TcpClient();
			IAsyncResult ar = c.BeginConnect(GameConstants.ServerHost, GameConstants.ServerPort, null, null);
			// Waits at most 3000 ms for the connect, then gives up with a TimeoutException.
			if (!ar.AsyncWaitHandle.WaitOne(3000))
			{
				c.Close();
				throw new TimeoutException("game server " + GameConstants.ServerHost + ":" + GameConstants.ServerPort + " not answering");
			}
			try
			{
				c.EndConnect(ar);
			}
			catch
			{
				c.Close();
				throw;
			}
			client = c;
			lost = false;
			NetworkStream stream = c.GetStream();
			writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
			// The thread keeps its own client c so it can later tell whether it still belongs to
			// the current connection.
			Thread reader = new Thread(() => read(c, new StreamReader(stream)));
			reader.IsBackground = true;
			reader.Start();
		}

		private void read(TcpClient c, StreamReader input)
		{
			try
			{
				string line;
				while ((line = input.ReadLine()) != null)
					answers.Enqueue(line);
			}
			catch (Exception)
			{
			}
			// A reader of an older, replaced connection ends without marking the new one lost.
			if (c == client)
				lost = true;
		}

		private void close()
		{
			if (client != null)
				client.Close();
			client = null;
			writer = null;
		}

		/// <summary>
		/// Main thread: runs the action of each answer received since the last frame.
		/// </summary>
		public void update()
		{
			string line;
			while (answers.TryDequeue(out line))
			{
				try
				{
					string cmd;
					using (JsonDocument doc = JsonDocument.Parse(line))
						cmd = doc.RootElement.GetProperty("cmd").GetString();
					Type recvType;
					// Unknown cmds are logged and skipped. A line without cmd throws, and the
					// catch below logs it, so later lines in the queue are still handled.
					if (cmd == null || !recvTypes.TryGetValue(cmd, out recvType))
					{
						Debug.Log("server answer without action:" + line);
						continue;
					}
					Debug.Log("server answer:" + line);
					actions[cmd].execute((OrderBeanInterface)JsonSerializer.Deserialize(line, recvType, options));
				}
				catch (Exception e)
				{
					Debug.Log(e.Message + "\n" + e.StackTrace);
				}
			}
		}
	}
}
