/*
 * Lenient conversions that never throw on null. Ints default to 0, wide spaces become plain
 * spaces, and booleans accept only "1" or "true".
 */
namespace VelteLix
{
	public static class StringUtil
	{
		/// <summary>
		/// 转成整数，空的或不是整数时为 0。
		/// </summary>
		public static int chgInt(object value)
		{
			int result = 0;
			if (value != null)
			{
				// On failure TryParse leaves result at 0. For example, " 42 " gives 42 and "4.5"
				// gives 0.
				int.TryParse(value.ToString().Trim(), out result);
			}
			return result;
		}

		/// <summary>
		/// null 变为空串，全角空格和不换行空格换成普通空格（长度不变）。
		/// </summary>
		public static string chgSpace(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value.Replace('\u3000', ' ').Replace('\u00A0', ' ');
		}

		/// <summary>
		/// "true" 或 "1"（不分大小写，两端空白不计）为 true。
		/// </summary>
		public static bool chgBool(string value)
		{
			if (value == null)
			{
				return false;
			}
			value = value.Trim();
			return value == "1" || value.ToLower() == "true";
		}
	}
}
