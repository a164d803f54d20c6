namespace Pelralix.TradeTiger.OrderReport.Properties
{
    internal static partial class Resources
    {
        // The caption CashReportWindow gives its dynamic report switch (.18 and the NotCalled
        // piece read it); no file gives its text, so it holds its own name.
        public static string Switch_Dynamic_Report = "Switch_Dynamic_Report";
    }
}
