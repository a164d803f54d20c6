namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Whether the signed-in customer is an investment (PMS) customer: AddtoMarketWatch keys
        /// such a customer's watch list by customer id when advance orders are on, as
        /// MessageBoardControl pairs UserInfo.IsPMSCustomer with IsAdvanceOrderEnabled.
        /// </summary>
        public static bool CheckIsInvestmentPerson()
        {
            return UserInfo.IsPMSCustomer;
        }
    }
}
