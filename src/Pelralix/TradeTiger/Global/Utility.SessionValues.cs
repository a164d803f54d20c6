using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Values the parts read from Utility; empty or off until the code that owns them sets them.
    /// </summary>
    public static partial class Utility
    {
        public static string AccessToken = string.Empty;
        public static string ClientCode = string.Empty;
        public static string ClientLoginID = string.Empty;
        public static System.Globalization.CultureInfo CultureInfo = System.Globalization.CultureInfo.InvariantCulture;
        public static string CurrentExchg = string.Empty;
        public static System.IFormatProvider DateTimeUKFormat = new System.Globalization.CultureInfo("en-GB");
        public static string GetCurrDateTime = string.Empty;
        public static System.DateTime GetCurrDateTimeOnly;
        public static string HolidayMasterFile = string.Empty;
        public static bool IsEMFConsentGiven = false;
        public static int IsMouseHoveringOnMarketWatch = 0;
        public static bool IsStopEMFActivate = false;
        public static int MappedClientCount = 0;
        public static string SessionId = string.Empty;
        public static string UserId = string.Empty;
    }
}
