namespace Pelralix.TradeTiger.Global
{
    public static partial class UserInfo
    {
        /// <summary>
        /// The dealer's code, which a dealer log-in's square-off orders carry beside UserInfo.DealerId
        /// (RptModifyCancelOrder); empty until the log-in sets it.
        /// </summary>
        public static string DealerCode = string.Empty;
    }
}
