using System;

namespace VelteLix
{
	public static class TimeUtil
	{
		/// <summary>
		/// 本机时间，1970-01-01 UTC 起的毫秒数。
		/// </summary>
		public static long currentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// 网络时间（NTP），1970-01-01 UTC 起的毫秒数。
		/// </summary>
		public static long serverTimeMillis()
		{
			return new DateTimeOffset(NetTime.NTPTimeClient.GetInternetTime().ToUniversalTime()).ToUnixTimeMilliseconds();
		}
	}
}
