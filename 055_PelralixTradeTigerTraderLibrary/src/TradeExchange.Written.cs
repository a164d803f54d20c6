using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class TradeExchange
    {
        /// <summary>
        /// Sets the exchange's code, name and access and makes its queues and threads
        /// (TradingServerExchanges calls it once for each trade link, before it attaches the handlers).
        /// </summary>
        public void SetExCode(Constants.ExCode exCode, string code, string name, bool access, int threadCount)
        {
            Init(exCode, code, name, access, threadCount);
        }

        /// <summary>
        /// Starts the exchange's threads once its handlers are attached, so the replies that
        /// EnQueue puts in its queue are parsed.
        /// </summary>
        public void SetExchange()
        {
            Start();
        }

        /// <summary>
        /// Stops the exchange's threads when its segment is turned off.
        /// </summary>
        public void Disconnect()
        {
            Stop();
        }
    }
}
