namespace Pelralix.TradeTiger
{
    public partial class BCTExchange
    {
        private static BCTExchange instance;

        /// <summary>
        /// The one BCTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static BCTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new BCTExchange();
            }
            return instance;
        }
    }
}
