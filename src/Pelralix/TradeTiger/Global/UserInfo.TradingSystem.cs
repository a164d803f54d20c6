namespace Pelralix.TradeTiger.Global
{
    public partial class UserInfo
    {
        /// <summary>
        /// The client's id in the trading system, which the tell-a-friend mail names its sender by;
        /// empty until the program sets it.
        /// </summary>
        public static string TradingSystemClientId = string.Empty;
    }
}
