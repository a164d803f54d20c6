namespace Pelralix.TradeTiger
{
    public partial class NFTExchange
    {
        private static NFTExchange instance;

        /// <summary>
        /// The one NFTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static NFTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new NFTExchange();
            }
            return instance;
        }
    }
}
