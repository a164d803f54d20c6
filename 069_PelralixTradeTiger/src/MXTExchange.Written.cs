namespace Pelralix.TradeTiger
{
    public partial class MXTExchange
    {
        private static MXTExchange instance;

        /// <summary>
        /// The one MXTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static MXTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new MXTExchange();
            }
            return instance;
        }
    }
}
