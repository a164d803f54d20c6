using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// What the report windows share: the client row chosen in their client boxes; the first client of the
    /// list stands in until one is chosen.
    /// </summary>
    internal static class XCoreReportWindow
    {
        public static AdminUserInfo SelectedRow { get; set; }
    }
}
