namespace Pelralix.TradeTiger
{
    public partial class BFTExchange
    {
        private static BFTExchange instance;

        /// <summary>
        /// The one BFTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static BFTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new BFTExchange();
            }
            return instance;
        }
    }
}
