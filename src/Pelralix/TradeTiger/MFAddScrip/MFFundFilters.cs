using System.Collections;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.MFAddScrip
{
    /// <summary>
    /// Fund houses offered by the add-scheme filter; the text is matched against a scheme's company name.
    /// </summary>
    public static class MFFundCompanyName
    {
        public const string All = "All";
        public const string SBIMutualFund = "SBI Mutual Fund";
        public const string AxisMutualFund = "Axis Mutual Fund";
        public const string ReliganceMutualFund = "Reliance Mutual Fund";
        public const string ICICIPrudentialMutualFund = "ICICI Prudential Mutual Fund";
        public const string DSP_IIFLMutualFund = "DSP IIFL Mutual Fund";
        public const string KotakMahindraMutualFund = "Kotak Mahindra Mutual Fund";
        public const string HDFCMutualFund = "HDFC Mutual Fund";
    }

    /// <summary>
    /// Fund types offered by the add-scheme filter.
    /// </summary>
    public static class MFFundType
    {
        public const string All = "All";
        public const string Equity = "Equity";
        public const string Debt = "Debt";
        public const string Arbitrage = "Arbitrage";
        public const string Balanced = "Balanced";
    }

    /// <summary>
    /// Plan types; the text is matched against the third comma-separated field of a scheme's description.
    /// </summary>
    public static class MFFundPlanType
    {
        public const string Dividend = "Dividend";
        public const string Growth = "Growth";
        public const string MonthlyDividend = "Monthly Dividend";
    }

    public static class ItemsControlExtensions
    {
        /// <summary>
        /// Shows items in the list or combo; null empties it.
        /// </summary>
        public static void BindData(this ItemsControl control, IEnumerable items)
        {
            control.ItemsSource = items;
        }
    }
}
