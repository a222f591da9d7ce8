/*
 * Event names kept as shared string constants, so every caller uses one spelling; the string
 * value, not the constant's name, is what gets reported.
 */
namespace VelteLix
{
	/// <summary>
	/// 统计点的名字，经 CommonFunction.gamePointHandle 报给安卓端。
	/// </summary>
	public static class GamePointState
	{
		public const string CONSUME_RECORD_LIST = "consume_record_list";
		public const string GIFT_COUNT = "gift_count";
		public const string ACHIEVEMENT_COUNT = "achievement_count";
		public const string LUCKY_CHEEL_COUNT = "lucky_wheel_count";
		public const string DAILY_TASK_COUNT = "daily_task_count";
		public const string ENDLESS_MODUL_COUNT = "endless_mode_count";
		public const string ENTER_SHOP_COUNT = "enter_shop_count";
		public const string UNLOCK_HERO = "unlock_hero";
	}
}
