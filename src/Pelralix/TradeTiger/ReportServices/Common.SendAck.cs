using System.Configuration;

namespace Pelralix.TradeTiger.ReportServices
{
    public static partial class Common
    {
        /// <summary>
        /// Whether a back-office setup acknowledges each derivative details report message it reads
        /// (DerOrderDetails/DerTradeDetails): appSettings "SendAckToServer" set to true (false when unset).
        /// </summary>
        public static bool SendAckToServer()
        {
            return ConfigurationManager.AppSettings["SendAckToServer"] == "true";
        }
    }
}
