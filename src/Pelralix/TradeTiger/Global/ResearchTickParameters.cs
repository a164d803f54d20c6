namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The fields of a research message, in the order ResearchResponse seeds them; each name is
    /// the key the message carries.
    /// </summary>
    public enum ResearchTickParameters
    {
        MasterResearchID, ResearchUniqueID, ProductType, Source, CallName, Instrument, Exchange, Recommendation,
        ScripCode, ScripName, CMP, BuySellRate1, BuySellRate2, Quantity, Target1, Target2,
        StopLoss1, StopLoss2, Resistance1, Resistance2, Support1, Support2, Corpus, Weights,
        Value, TimeFrame, Status, CloseCallType, Message, Sector, Rating, CreatedDateTime,
        UpdatedDateTime, RecommendedBy, UpdatedBy, ReceiverType, ReceiverChannel, ExitPrice, BPPQty, TSLFlag,
        BPPPrice, IsUpdated
    }
}
