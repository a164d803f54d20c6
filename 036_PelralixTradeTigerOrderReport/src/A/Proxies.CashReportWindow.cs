using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;

namespace A
{
    // The proxy through which CashReportWindow.8 reads the window's report type (kept apart from
    // Proxies.cs: it builds with the window).
    internal sealed class YFIB { internal static ReportsName A(CashReportWindow window) { return window.ReportType; } }
}
