/*
 * Holds fixed settings read across the game: dates, screen size, prices, IDs and the game server
 * endpoint. Each value is a static field set by its initializer. Only the server host and port
 * depend on the environment, and they are read once, when the class is first used.
 */
using System;

namespace VelteLix
{
	/// <summary>
	/// 本包的常量设置。
	/// </summary>
	public static class GameConstants
	{
		// 游戏的到期日：过了这一天（且不是正式版）就提示升级，不能开始游戏
		public static string GameEndDate = "2015-12-31";
		// 活动的结束日，之前进主菜单弹活动礼包，之后弹登录奖励
		public static string ActivityEndDate = "2015-06-30";

		// 安卓包：CommonFunction.CallAndroidMethod 和各支付代理会调用安卓端
		public static bool StartAndroid = true;
		/// <summary>
		/// Also the folder prefix that GamePool.spawnLanguageItem tries first, giving paths such as
		/// "Chinese/name".
		/// </summary>
		public static ScriptLanguage language = ScriptLanguage.Chinese;

		// UI 的设计分辨率（横屏）
		public static float normalScreenW = 960f;
		public static float normalScreenH = 640f;

		// 新手第一场战斗的时长（秒）
		public static int FirstPlayBattleTime = 45;
		// 跳过场景解锁地图时每个场景要的钻石
		public static int UnLockMapBaseDiamond = 50;
		// 萝莉礼包在充值封顶时的钻石价格
		public static int maxDiamond = 300;
		// 新存档带的枪（武器表 11，手枪）
		public static int DefaultGunID = 11;
		// 有救人任务的地图（地图表里没有这种地图）
		public static int[] HelpDeadExistMapID = new int[0];
		// 是否检查每天的充值上限（GameData.dailyChargeSX）
		public static bool checkRechargeDaily = true;
		// 战力排行每半小时更新一次
		public static long halfHourMills = 30L * 60 * 1000;

		// 友盟统计的运营商编号，和 GameData.simiYYS 的编码一致
		public static int UMGamePayMobileID = 1;
		public static int UMGamePayUnicomID = 2;
		public static int UMGamePayEgameID = 3;

		// 游戏服务器，环境变量 GAME_SERVER_HOST / GAME_SERVER_PORT 可以改
		public static string ServerHost = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1";
		/// <summary>
		/// An unset or non-numeric GAME_SERVER_PORT falls back to the default inside ReadPort.
		/// </summary>
		public static int ServerPort = ReadPort(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"));

		private static int ReadPort(string value)
		{
			int port;
			// TryParse fails on null, so an unset variable and text like "abc" both give 9933,
			// while "8000" gives 8000.
			return int.TryParse(value, out port) ? port : 9933;
		}
	}
}
