using Pelralix.TradeTiger.Global.Subcription;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The subscription pop-up open at the moment (the relative strength's and scanner's offers), kept so that the
        /// trading server's answer (TradingServerExchanges) can close it; null when none
        /// was opened.
        /// </summary>
        public SubscriptionPopUp objSubscription;
    }
}
