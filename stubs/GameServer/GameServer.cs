// Stand-in for the game's own server (not rebuilt): a small TCP service on 127.0.0.1 that the
// game's GameSocket talks to, one JSON line a request and one JSON line an answer carrying the same
// "cmd". State lives in memory, seeded from ServerData.json: recommended games, Google Play ids,
// weekly score ranking and prizes, power ranking, nicknames by device id, pay orders.
// Purchase verification (Google Play, iOS) stands in for a billing service and answers "N";
// only the admin request {"cmd":"stubVerifyNext"}, which a test sends itself, makes the next
// verification answer "Y". The game never sends it.
// Start: dotnet run --project stubs/GameServer [port]   (port: argument, else GAME_SERVER_PORT, else 9933)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly object stateLock = new object();

	static JsonArray games;
	static Dictionary<string, string> googlePlayIds;
	static int rankTop;
	static Dictionary<string, string> nickNames;
	static Dictionary<string, int> weekScores;
	static List<string> lastWeek;
	static JsonArray fightRank;
	static HashSet<string> prizeClaimed = new HashSet<string>();
	static Dictionary<string, JsonObject> iosOrders = new Dictionary<string, JsonObject>();
	static Dictionary<string, JsonObject> ybkOrders = new Dictionary<string, JsonObject>();
	static int verifyNext;
	static int week = weekOf(DateTime.Now);

	public static void Main(string[] args)
	{
		string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		int port = string.IsNullOrEmpty(portText) ? 9933 : int.Parse(portText);
		JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData.json"))).AsObject();
		games = data["games"].AsArray();
		googlePlayIds = data["googlePlayIds"].Deserialize<Dictionary<string, string>>();
		rankTop = (int)data["rankTop"];
		nickNames = data["nickNames"].Deserialize<Dictionary<string, string>>();
		weekScores = data["weekScores"].Deserialize<Dictionary<string, int>>();
		lastWeek = data["lastWeek"].Deserialize<List<string>>();
		fightRank = data["fightRank"].AsArray();

		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			Thread t = new Thread(() => serve(client));
			t.IsBackground = true;
			t.Start();
		}
	}

	static void serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				StreamReader input = new StreamReader(stream);
				StreamWriter output = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
				string line;
				while ((line = input.ReadLine()) != null)
				{
					if (line.Trim().Length == 0)
						continue;
					Console.WriteLine("<- " + line);
					string answer;
					try
					{
						JsonObject req = JsonNode.Parse(line).AsObject();
						lock (stateLock)
							answer = handle(req).ToJsonString(options);
					}
					catch (Exception e)
					{
						answer = new JsonObject { ["success"] = "N", ["error"] = e.Message }.ToJsonString(options);
					}
					Console.WriteLine("-> " + answer);
					output.WriteLine(answer);
				}
			}
			catch (IOException)
			{
			}
		}
	}

	static string text(JsonObject req, string key)
	{
		JsonNode n = req[key];
		return n == null ? string.Empty : n.ToString();
	}

	static JsonObject handle(JsonObject req)
	{
		rollWeek();
		string cmd = text(req, "cmd");
		JsonObject ans = new JsonObject { ["cmd"] = cmd, ["success"] = "Y" };
		switch (cmd)
		{
			case "moreGame":
				{
					JsonArray ids = new JsonArray(), descs = new JsonArray(), urls = new JsonArray();
					foreach (JsonNode g in games)
					{
						ids.Add(g["id"].ToString());
						descs.Add(g["desc"].ToString());
						urls.Add(g["url"].ToString());
					}
					ans["gameID"] = ids;
					ans["gameDesc"] = descs;
					ans["gameUrl"] = urls;
					break;
				}
			case "getGooglePlayID":
				ans["googlePlayID"] = googlePlayIds["default"];
				break;
			case "getIDForPackage":
				{
					string id;
					if (!googlePlayIds.TryGetValue(text(req, "googlePackageKey"), out id))
						id = googlePlayIds["default"];
					ans["googlePlayID"] = id;
					break;
				}
			case "verifyGooglePlayPurchase":
				{
					string productId = string.Empty;
					try { productId = text(JsonNode.Parse(text(req, "purchaseData")).AsObject(), "productId"); }
					catch (Exception) { }
					string ok = verified();
					ans["success"] = ok;
					ans["verifyResult"] = ok;
					ans["productId"] = productId;
					break;
				}
			case "iosPaySaveInfo":
				iosOrders[text(req, "Id")] = req;
				break;
			case "iosPayVerifyInfo":
				{
					JsonObject order;
					iosOrders.TryGetValue(text(req, "Id"), out order);
					string ok = order == null ? "N" : verified();
					if (ok == "Y")
					{
						order["IAPState"] = text(req, "IAPState");
						order["ServerState"] = 1;
					}
					ans["success"] = ok;
					ans["GoodsId"] = order == null ? string.Empty : text(order, "GoodsId");
					break;
				}
			case "YBKPayClientInfo":
				ybkOrders[text(req, "customorderno")] = req;
				break;
			case "queryRank":
				{
					string device = text(req, "deviceID");
					string nick = text(req, "nickName");
					if (nick.Length > 0)
					{
						nickNames[device] = nick;
						int score = (int)req["score"];
						int old;
						if (!weekScores.TryGetValue(device, out old) || score > old)
							weekScores[device] = score;
					}
					List<string> ranking = weekRanking();
					JsonArray list = new JsonArray();
					foreach (string d in ranking.Take(rankTop))
						list.Add(new JsonObject { ["nickName"] = nickNames.GetValueOrDefault(d, d), ["score"] = weekScores[d] });
					int place = ranking.IndexOf(device) + 1;
					int lastPlace = lastWeekPlace(device);
					ans["rankList"] = list;
					ans["score"] = weekScores.GetValueOrDefault(device, 0).ToString();
					ans["rank"] = place > 0 ? place.ToString() : "N";
					ans["isGetGift"] = lastPlace > 0 && !prizeClaimed.Contains(device) ? "N" : "Y";
					ans["rankLastWeek"] = lastPlace;
					break;
				}
			case "getRankGift":
				{
					// 上周奖励只能领一次："N" 表示之前未领、本次发放
					string device = text(req, "deviceID");
					int lastPlace = lastWeekPlace(device);
					ans["isGetGift"] = lastPlace > 0 && prizeClaimed.Add(device) ? "N" : "Y";
					ans["rankLastWeek"] = lastPlace;
					break;
				}
			case "rankHandler":
				ans["rankList"] = new JsonArray(fightRank.OrderByDescending(f => (int)f["fighting"]).Select(f => f.DeepClone()).ToArray());
				break;
			case "getUserNickName":
				{
					string nick;
					nickNames.TryGetValue(text(req, "id"), out nick);
					ans["success"] = nick == null ? "N" : "Y";
					ans["nickName"] = nick ?? string.Empty;
					break;
				}
			case "stubVerifyNext":
				verifyNext++;
				ans["pending"] = verifyNext;
				break;
			default:
				ans["success"] = "N";
				break;
		}
		return ans;
	}

	// 计费服务的替身：默认不通过，只有测试发送 stubVerifyNext 后下一次验证通过
	static string verified()
	{
		if (verifyNext == 0)
			return "N";
		verifyNext--;
		return "Y";
	}

	// 上周名次（1 起），不在前 rankTop 名为 0
	static int lastWeekPlace(string device)
	{
		int place = lastWeek.IndexOf(device) + 1;
		return place <= rankTop ? place : 0;
	}

	// 本周排行：分数高的在前，同分按设备id
	static List<string> weekRanking()
	{
		return weekScores.Keys.OrderByDescending(d => weekScores[d]).ThenBy(d => d, StringComparer.Ordinal).ToList();
	}

	static int weekOf(DateTime t)
	{
		return ISOWeek.GetYear(t) * 100 + ISOWeek.GetWeekOfYear(t);
	}

	// 新的一周：本周排行变成上周排行，领奖记录清空
	static void rollWeek()
	{
		int now = weekOf(DateTime.Now);
		if (now == week)
			return;
		List<string> ranking = weekRanking();
		lastWeek = weekOf(DateTime.Now.AddDays(-7)) == week ? ranking : new List<string>();
		weekScores.Clear();
		prizeClaimed.Clear();
		week = now;
	}
}
