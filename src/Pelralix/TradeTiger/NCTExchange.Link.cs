namespace Pelralix.TradeTiger
{
    public partial class NCTExchange
    {
        private static NCTExchange instance;

        /// <summary>
        /// The one NCTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static NCTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new NCTExchange();
            }
            return instance;
        }
    }
}
