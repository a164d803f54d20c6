namespace Pelralix.TradeTiger
{
    public partial class MXCurrTExchange
    {
        private static MXCurrTExchange instance;

        /// <summary>
        /// The one MXCurrTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static MXCurrTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new MXCurrTExchange();
            }
            return instance;
        }
    }
}
