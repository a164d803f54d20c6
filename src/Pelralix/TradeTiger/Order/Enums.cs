using System.ComponentModel;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Member order fixes the underlying values, Limit 0 through SLMarket 3, so a reorder changes
    /// stored or sent values.
    /// </summary>
    public enum PriceType
    {
        /// <summary>
        /// The Description text is the label shown for each price type, so it can differ from the
        /// member name.
        /// </summary>
        [Description("Limit")]Limit,
        [Description("Market")]Market,
        [Description("SL Limit")]SLLimit,
        [Description("SL Market")] SLMarket
    }

    /// <summary>
    /// None is 0, so it is the default value, and member order fixes the values of the rest.
    /// </summary>
    public enum BulkOrderFunctionalities
    {
        None,
        ClearData,
        PushOrder,
        ExportAllOrder,
        ExportCheckedOrder,
        ExportUnCheckedOrder,
        EditOrder,
        ShowOrderInRpt,
        SampleTemplate,
        AddScrip,
        EquityOrder,
        DerivativeOrder,
        AddOrder,
        ClearAllData

    }

    /// <summary>
    /// How building a new order treats the form's time stamp: None and Reset clear it.
    /// </summary>
    public enum TimeStampMode
    {
        None,
        Reset
    }

    /// <summary>
    /// Called back once the orders sent in the background have gone out.
    /// </summary>
    public delegate void GlobalEventHandlers();
}
