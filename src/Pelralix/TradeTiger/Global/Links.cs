namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The logged-in user's type, account ids and DP ids as the DPSR view's DP list (DPSRVM.GetDpList) reads them,
    /// handed on to what UserInfo and UserSettings keep. The equity, commodity and back-office account ids are kept by
    /// nothing: they are empty, so the list leaves them out.
    /// </summary>
    public static class Links
    {
        /// <summary>The user's type.</summary>
        public static Constants.User GetUserType { get { return UserInfo.UserId; } }

        /// <summary>The user's log-in id.</summary>
        public static string GetUserID { get { return UserInfo.LoginID; } }

        public static string GetEquityClientID { get { return string.Empty; } }
        public static string GetCommodityUserID { get { return string.Empty; } }
        public static string GetEquityBackOffID { get { return string.Empty; } }
        public static string GetCommodityBackOffID { get { return string.Empty; } }

        /// <summary>The user's DP client ids, in the order UserInfo keeps them.</summary>
        public static string BaseDP { get { return UserInfo.DPClientID; } }
        public static string BaseCommodityDP { get { return UserInfo.DPClientID1; } }
        public static string BaseEquityDP { get { return UserInfo.DPClientID2; } }
        public static string BaseCommodityDPEquity { get { return UserInfo.DPClientID3; } }
        public static string DPEquityBackOffice { get { return UserInfo.DPClientID4; } }

        /// <summary>The user's settings.</summary>
        public static UserSettings Settings { get { return UserSettings.GetInstance(); } }

        /// <summary>The id itself, empty for none, for the comparisons with "0".</summary>
        public static string Value(this string id)
        {
            return id ?? string.Empty;
        }
    }
}
