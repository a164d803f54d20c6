namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The one turnover summary dialog, which the summary window shows on each double click (069
    /// FOTurnOverSummaryControl).
    /// </summary>
    public partial class WndFOTurnOverSummary
    {
        private static WndFOTurnOverSummary instance;

        public static WndFOTurnOverSummary Instance()
        {
            return instance ?? (instance = new WndFOTurnOverSummary());
        }
    }
}
