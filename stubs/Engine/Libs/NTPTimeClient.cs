// Stand-in for NetTime.NTPTimeClient: there is no NTP server here, so the internet time is this machine's clock.
using System;

namespace NetTime
{
    public static class NTPTimeClient
    {
        public static DateTime GetInternetTime() { return DateTime.Now; }
    }
}
