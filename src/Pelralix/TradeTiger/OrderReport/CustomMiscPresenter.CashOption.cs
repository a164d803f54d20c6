using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report requests and separate report windows that the cash report window's refresh
    /// (CashReportWindow.ProcessReportOption) asks for. A request goes out through the
    /// report service as the other reports' requests do (RequestUtilityNew.RequestReport); the
    /// request's own texts (window name, dates) are not part of that request.
    /// </summary>
    public static class CustomMiscPresenter
    {
        /// <summary>Raised to show (true) the separate net position window; the host attaches to it.</summary>
        public static event Action<bool> OnShowNetPositionWindow;

        /// <summary>Raised to show (true) the separate F&amp;O order status window; the host attaches to it.</summary>
        public static event Action<bool> OnShowOrderStatusFOWindow;

        /// <summary>Requests a report by date range (window name, from date, to date).</summary>
        public static void RequestReportByDate(ReportsName reportName, string[] parameters)
        {
            SendReportRequest(reportName, parameters);
        }

        /// <summary>Requests a report.</summary>
        public static void RequestReport(ReportsName reportName, string[] parameters)
        {
            SendReportRequest(reportName, parameters);
        }

        /// <summary>Sends the report's request through the report service.</summary>
        public static void SendReportRequest(ReportsName reportName, string[] parameters)
        {
            RequestUtilityNew.ObjRequestUtilityNew.RequestReport(reportName);
        }

        /// <summary>Shows or hides the separate net position window.</summary>
        public static void ShowNetPositionWindow(bool show)
        {
            OnShowNetPositionWindow?.Invoke(show);
        }

        /// <summary>Shows or hides the separate F&amp;O order status window.</summary>
        public static void ShowOrderStatusFOWindow(bool show)
        {
            OnShowOrderStatusFOWindow?.Invoke(show);
        }
    }
}
