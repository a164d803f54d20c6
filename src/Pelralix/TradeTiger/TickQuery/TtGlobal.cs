using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TickQuery
{
    /// <summary>
    /// The tick query's names for the program's settings and trade link: Settings is GeneralSettings.Instance (the
    /// rows the tick query keeps); tcpIP.Status is the trade status the option chain opens under, Unknown until
    /// the program sets it (as ActionWatch's OptionChainSettings).
    /// </summary>
    internal static class TtGlobal
    {
        internal sealed class TradeLink
        {
            public Constants.TradeStatus Status = Constants.TradeStatus.Unknown;
        }

        public static GeneralSettings Settings { get { return GeneralSettings.Instance; } }
        public static readonly TradeLink tcpIP = new TradeLink();
    }
}
