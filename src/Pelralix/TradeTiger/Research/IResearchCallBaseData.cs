/*
 * Declares the data contract for a research call: identifiers, prices, targets, stop losses,
 * status and update details. Every member is a string, so any parsing or numeric work falls to
 * implementers or callers. All members but two are read-write.
 */
namespace Pelralix.TradeTiger.Research
{
    public interface IResearchCallBaseData
    {
        #region Research UPdate Data
        /// <summary>
        /// No format or uniqueness rule is enforced by this contract; the string is accepted as
        /// given.
        /// </summary>
        string ResearchUniqueID { get; set; }
        string Exchange { get; set; }
        string Instrument { get; set; }
        string ScripCode { get; set; }
        string ScripName { get; set; }
        string OrderTradeType { get; set; }
        string CMP { get; set; }
        string BuySellRange { get; set; }
        string BuySellRate1 { get; set; }
        string BuySellRate2 { get; set; }
        string Quantity { get; set; }
        string Corpus { get; set; }
        string Value { get; set; }
        string Weights { get; set; }
        string Target1 { get; set; }
        string Target2 { get; set; }
        string StopLoss1 { get; set; }
        string StopLoss2 { get; set; }
        string Resistance1 { get; set; }
        string Resistance2 { get; set; }
        string Support1 { get; set; }
        string Support2 { get; set; }
        string TimeFrame { get; set; }
        string CloseCallType { get; set; }
        string PreviousCMP { get; set; }
        string CallStatus { get; set; }
        string Sector { get; set; }
        string RiskReward { get; set; }
        /// <summary>
        /// Getter only, so code holding just this interface can read Returns but never assign it.
        /// </summary>
        string Returns { get; }
        string ProfitLoss { get; set; }
        /// <summary>
        /// Also getter only, like Returns, unlike the settable ProfitLoss above.
        /// </summary>
        string ProfitLossAvg { get; }

        string UpdatedBy { get; set; }
        string UpdDate { get; set; }
        string ExitPrice { get; set; }
        string BPPQty { get; set; }
        string TSLFlag { get; set; }
        string BPPPrice { get; set; }
        #endregion Research UPdate Data
    }
}
