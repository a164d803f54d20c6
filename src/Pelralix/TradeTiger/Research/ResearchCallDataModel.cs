/*
 * Defines two data contracts for research calls, made only of properties with no behaviour.
 * IResearchCallMasterData holds a call's identity, descriptive text, status, flags and timestamps.
 * IResearchCallBaseDataPairTrading holds one research entry's exchange and instrument, plus
 * matched buy and sell legs. Values, including prices and dates, are stored as strings.
 */
namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Only IsUpdated and HasActed are bool; the timestamps are strings with no format fixed here,
    /// so readers and writers must agree on one.
    /// </summary>
    public interface IResearchCallMasterData
    {
        string MasterResearchID { get; set; }
        string ProductType { get; set; }
        string CallName { get; set; }
        string Source { get; set; }
        string Rating { get; set; }
        string Message { get; set; }
        string RecommendedBy { get; set; }
        string Status { get; set; }
        bool IsUpdated { get; set; }
        bool HasActed { get; set; }
        string ReceiverType { get; set; }
        string ReceiverChannel { get; set; }
        string CreatedDateTime { get; set; }
        string UpdatedDateTime { get; set; }
    }

    /// <summary>
    /// Each buy field has a matching sell field, except OrderTradeType; numeric values are strings
    /// and need parsing before arithmetic.
    /// </summary>
    public interface IResearchCallBaseDataPairTrading
    {
        string ResearchUniqueID { get; set; }
        string Exchange { get; set; }
        string Instrument { get; set; }

        string BuyScripCode { get; set; }
        string BuyScripName { get; set; }
        string BuyLTP { get; set; }
        string BuyAtPrice { get; set; }
        string BuyLotsize { get; set; }
        string BuyAdjShares { get; set; }
        string BuyCashLTP { get; set; }
        string BuyAdjSharesPrice { get; set; }
        string BuyMargins { get; set; }
        /// <summary>
        /// No sell counterpart exists; this is the only trade-type member.
        /// </summary>
        string OrderTradeType { get; set; }

        string SellScripCode { get; set; }
        string SellScripName { get; set; }
        string SellLTP { get; set; }
        string SellAtPrice { get; set; }
        string SellLotsize { get; set; }
        string SellAdjShares { get; set; }
        string SellCashLTP { get; set; }
        string SellAdjSharesPrice { get; set; }
        string SellMargins { get; set; }
    }

}
