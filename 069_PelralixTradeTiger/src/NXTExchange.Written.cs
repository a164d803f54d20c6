namespace Pelralix.TradeTiger
{
    public partial class NXTExchange
    {
        private static NXTExchange instance;

        /// <summary>
        /// The one NXTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static NXTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new NXTExchange();
            }
            return instance;
        }
    }
}
