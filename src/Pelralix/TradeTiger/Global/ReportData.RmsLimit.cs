using System.Data;

namespace Pelralix.TradeTiger.Global
{
    public partial class ReportData
    {
        /// <summary>
        /// Whether the whole RMS limit statement is in: no report request is left waiting for its
        /// reply (the report services' ReportsUtility.IsContainsAnyReq, as their limit statements test it).
        /// </summary>
        public static bool RMSLimitStatementDownloaded()
        {
            return !ReportServices.ReportsUtility.IsContainsAnyReq();
        }

        /// <summary>The user's RMS figures that the commodity limit statement reads (call margin, payout).</summary>
        public static UserRmsData Userrms = new UserRmsData();

        /// <summary>The user's RMS figures: dtMXLimit holds the commodity ones (CallMargin_Mcx, PayoutAmount_Mcx).</summary>
        public class UserRmsData
        {
            public DataTable dtMXLimit = new DataTable();
        }
    }
}
