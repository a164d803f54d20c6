using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;

namespace A
{
    // The proxy through which CashReportWindow.ApplyCashColumnLayout reads the window's report type (it stands
    // apart from Proxies.cs because it is compiled with the window).
    internal sealed class YFIB { internal static ReportsName A(CashReportWindow window) { return window.ReportType; } }
}
