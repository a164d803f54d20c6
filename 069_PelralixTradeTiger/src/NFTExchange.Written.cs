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

        /// <summary>
        /// Reports an error reply (such as the "no data" code NSECM037) to the listeners of
        /// OnReportError, as the ErrorResponse reply does with its text.
        /// </summary>
        private void ReportError(string errorMessage)
        {
            if (OnReportError != null)
            {
                OnReportError(errorMessage);
            }
        }
    }
}
