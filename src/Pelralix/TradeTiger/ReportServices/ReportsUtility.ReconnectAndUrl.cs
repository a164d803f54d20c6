using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The symbol check, the primary port reconnect and the report address that the cash report
    /// window's options (CashReportWindow's option handlers) ask for.
    /// </summary>
    public partial class ReportsUtility
    {
        /// <summary>The client's reconnect of the primary port, attached by the client.</summary>
        public static Action OnReconnectPrimaryPort;

        /// <summary>
        /// Whether the option may be taken for the symbol. Nothing keeps the symbols that are
        /// allowed, so the check refuses.
        /// </summary>
        public static bool IsSymbolAllowed(string symbol, ReportOptions option)
        {
            return false;
        }

        /// <summary>Asks the client to reconnect the primary port.</summary>
        public static void ReconnectPrimaryPort()
        {
            OnReconnectPrimaryPort?.Invoke();
        }

        /// <summary>The address of a web report: the secure site followed by the given path parts.</summary>
        public static string GetReportUrl(string[] parts)
        {
            return Constants.SecureUrl + string.Join("/", parts);
        }
    }
}
