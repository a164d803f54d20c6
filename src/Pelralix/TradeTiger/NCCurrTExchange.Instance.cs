namespace Pelralix.TradeTiger
{
    public partial class NCCurrTExchange
    {
        private static NCCurrTExchange instance;

        /// <summary>
        /// The one NCCurrTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public new static NCCurrTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new NCCurrTExchange();
            }
            return instance;
        }
    }
}
