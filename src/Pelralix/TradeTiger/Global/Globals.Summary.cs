namespace Pelralix.TradeTiger.Global
{
    public static partial class Globals
    {
        /// <summary>
        /// The feed exchange of an exchange as the market summary names it (NSECH, BSECH, NSEFO, MCXFO, NCDEXFO: the
        /// names the client's summary request takes); a feed code (NC, BC …) is given back as it is.
        /// </summary>
        public static string GetExchange(string exchange)
        {
            switch (exchange)
            {
                case "NSECH": return "NC";
                case "BSECH": return "BC";
                case "NSEFO": return "NF";
                case "BSEFO": return "BF";
                case "MCXFO": return "MX";
                case "NCDEXFO": return "NX";
                default: return exchange;
            }
        }

        /// <summary>
        /// The trading state the screens' menus read: NotLoggedIn before a granted log-in, Disconnected while the
        /// trading session is down, else Online.
        /// </summary>
        public static Constants.TradeStatus TS
        {
            get
            {
                if (!Constants.IsLoggedIn)
                    return Constants.TradeStatus.NotLoggedIn;
                return Constants.IsTSSessionConnected ? Constants.TradeStatus.Online : Constants.TradeStatus.Disconnected;
            }
        }
    }
}
