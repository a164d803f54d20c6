namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class TradeExchange
    {
        /// <summary>
        /// Ends the link at log-off: its work and parser threads leave their loops and its queues are
        /// closed, as ClearQueuAfterLogOff does.
        /// </summary>
        public void CleanUp()
        {
            Stop();
            ClearQueuAfterLogOff();
        }
    }
}
