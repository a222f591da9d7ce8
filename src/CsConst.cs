using UnityEngine;
using VelteLix;

/// <summary>
/// 关卡、等级和充值档位的常量。充值档位由 CommonFunction.setRechargeMoney 按资源 SDKname 换成充值表
/// config/recharge 的那一行；这里的默认值同表里的 Default 行。各数组一样长（每档一项），
/// 倒数第三、第二档是萝莉、杀手礼包用的档位，最后一档是温妮礼包和默认充值用的。
/// </summary>
public static class CsConst
{
	// 每档的价格（元），钻石档送 价格*10 钻石、金币档送 价格*1000 金币为基本量
	public static int[] PayDiamondForGold = new int[] { 2, 4, 6, 10, 20, 30 };
	public static int[] CommodityDiamondNum = new int[] { 20, 45, 70, 120, 250, 400 };
	public static int[] AddUpDiamondNum = CommodityDiamondNum;
	public static int[] CommodityMoneyCh = new int[] { 2, 4, 6, 10, 20, 30 };
	// 英文版的价格（美元）
	public static int[] CommodityMoneyEn = new int[] { 1, 1, 1, 2, 3, 5 };
	public static int[] CommodityGoldNum = new int[] { 2000, 4500, 7000, 12000, 25000, 40000 };

	// 满级（等级表 config/level 有 1-29 级的经验）
	public static int MaxLevel = 30;
	// 六项属性天赋的编号为 INNATE_BASEID + 1 到 + 6
	public static int INNATE_BASEID = 3000;
	// 选关的场景 1 到 SCENE_COUNT
	public static int SCENE_COUNT = 3;
	// 无尽模式的地图和它用的战斗场景
	public static int ENDLESS_MAPID = 9901;
	public static int EndlessModeMapiD = ENDLESS_MAPID;
	public static string EndlessModeLevel = "scene_3";
	// 进无尽模式前要先下载的场景
	public static string[] downLoadSceneFirst = new string[] { EndlessModeLevel };
	// 复活最少要的钻石
	public static int BASE_RESURRECTION_COST = 10;

	/// <summary>
	/// 请安卓端重新安排本地推送通知（启动和回到前台时）。
	/// </summary>
	public static void RefreshNotificationPush()
	{
		CommonFunction.CallAndroidMethod("refreshNotificationPush");
	}

	/// <summary>
	/// 回到前台时重新固定为横屏。
	/// </summary>
	public static void AdaptScreenOrientation()
	{
		Screen.orientation = ScreenOrientation.Landscape;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}
}
