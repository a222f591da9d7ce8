/*
 * Shared mutable state for the whole game, kept in static fields so any scene or module can read
 * and set it without passing references. Most fields start empty, zero or false and are filled at
 * run time. The socket and the fight-force map are built by their initializers when the class is
 * first touched.
 */
using System.Collections.Generic;

namespace VelteLix
{
	/// <summary>
	/// 运行时的全局状态和本包的设置。
	/// </summary>
	public static class GameData
	{
		// 正式版才关掉到期检查（GameConstants.GameEndDate），这个包不是正式版
		public static bool isRelease = false;
		// 免费包用 "...1" 的礼包文本，这个包是付费包
		public static bool isFree = false;

		// 包的信息：由 CommonFunction.getMobilePhoneType 从资源 MMChannel、Company、Version 读入
		public static string PTDesc = string.Empty;
		public static string companyName = string.Empty;
		public static string Version = string.Empty;
		public static string DeviceID = string.Empty;
		// 手机卡运营商（1 移动，2 联通，3 电信）和友盟统计的运营商编号
		public static int simiYYS = 0;
		public static int currentOperators = 0;

		/// <summary>
		/// One connection object serves the whole game. Creating it only registers the answer
		/// handlers; the TCP connection opens on the first send.
		/// </summary>
		public static GameSocket socket = new GameSocket();
		/// <summary>
		/// Loaded in the static initializer, so a failure here surfaces as a
		/// TypeInitializationException on the first use of any GameData field.
		/// </summary>
		public static HashMap FightForceXMLMap = FightForceXMLBean.loadMap();
		public static HashMap killZombieXMLLMap = new HashMap();

		// 各场景里登记的处理者，由它们自己设置
		public static EventHandleFunction eventHandleFunction;
		public static StartSenceEventHandle startSenceEventHandle;
		public static BattleSceneManager battleSceneManager;
		public static ShopNGUI shopNgui;
		public static LevelPanelManager levelPanelManager;
		public static HeroRenderToTexture heroRenderToTexture;
		public static AllFunctionBtnClick allFunctionBtnClick;
		public static AddUpChongZhi addUpChongZhi;

		// 存档：SaveData 清零，BatchManager 每帧加一，存档定时器据此延后写文件
		public static int frameCount = 0;
		public static bool saveCheck = false;

		// 充值
		public static BuyType buyTypeGlobal = BuyType.Null;
		public static int alertSDKMoney = 0;
		public static bool isNormalBuyMoney = false;
		public static bool payFlag = false;
		public static string currentCode = string.Empty;
		// 每天充值的上限（元），GameConstants.checkRechargeDaily 时检查
		public static int dailyChargeSX = 200;

		// 登录与引导
		public static bool isNormalLogin = false;
		public static bool isGuid = false;
		public static bool exitGameFlag = false;

		// 主菜单的礼包、活动、推荐游戏
		public static bool haveGameTS = false;
		public static string gameDesc = string.Empty;
		public static string gameUrl = string.Empty;
		public static bool activityGiftPanel = false;
		public static bool recvGiftWin = false;
		public static bool heroGiftPanelFlag = false;
		public static bool isDailyGift = false;
		public static bool showGift = false;

		// 成就（CommonFunction.InitAchieveInfoItem 填写）
		public static List<AchieveData> AllShowAchieveItem = new List<AchieveData>();
		public static List<Achievement> achievements = new List<Achievement>();

		// 关卡、商店、英雄
		public static int CurrentSenceMapID = 0;
		// 关卡 1-1、1-2 推荐的枪：霰弹枪（武器表 12）
		public static int guanQiaTuijianGunID = 12;
		/// <summary>
		/// The gun that LevelTaskStartModule and LevelTaskMission1Module buy for 100 diamonds; it
		/// stays 0 until set.
		/// </summary>
		public static int tuijianGunId = 0;
		public static bool recommendGunPop = false;
		public static ShopCategory categoryGlobal = ShopCategory.Weapon;
		public static int currentUnlockHeroId = -1;
		public static bool isEndLessDownloadScene = false;
		public static int currentDownLoadSceneCount = 0;
		public static bool isEndLessBack = false;
		// 复活倒计时（秒）
		public static int bornCountDownTime = 10;

		// 上周排行的名次（0 为没有上榜）
		public static int rankLaskWeek = 0;
	}
}
