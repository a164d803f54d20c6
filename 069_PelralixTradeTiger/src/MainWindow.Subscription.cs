using Pelralix.TradeTiger.Global.Subcription;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The subscription pop-up the client last opened over the main window (set by TradeTigerClient when a
        /// subscription message or the reconnect limit shows one); the general trade link's subscription-closed
        /// event closes it.
        /// </summary>
        internal SubscriptionPopUp objSubscription;
    }
}
