using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Handler of the NSE option feed exchange's event that InitializeExchange (FeedServerExchanges.8) wires, written
    /// from the event's delegate (FeedExchange.OnLMasterCompletedHandler) and NCExchange_OnLMasterCompleted.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>The local master load finished: its error numbers are logged.</summary>
        void BFExchange_OnLMasterCompleted(object sender, string errorNos)
        {
            TTLogger.Instance.Info("BFExchange local master completed: " + errorNos);
        }
    }
}
