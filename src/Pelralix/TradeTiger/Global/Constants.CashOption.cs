using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members that the cash report window's options (CashReportWindow.ProcessReportOption) read on Constants.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// The message table read by eMessageCode: each message is its
        /// code's own name (as eMessageCode's values and AppMessages hold theirs).
        /// </summary>
        public static partial class eMessages
        {
            public static string GetMessage(string code)
            {
                return code;
            }
        }

        /// <summary>The report service that keeps the reports' data and request states.</summary>
        public static RequestUtilityNew GetServiceMapping()
        {
            return RequestUtilityNew.ObjRequestUtilityNew;
        }

        /// <summary>The logged-in user's login id (a client's own code).</summary>
        public static string GetUserName()
        {
            return UserInfo.LoginId;
        }

        /// <summary>The logged-in dealer's trading id.</summary>
        public static string GetTradingId()
        {
            return UserInfo.DealerId;
        }
    }
}
