/*
 * Groups the module, duration, and login, customer and session identifiers that are passed to
 * SubscriptionManager.Subscribe.
 */
namespace Pelralix.TradeTiger.Global.Subcription
{
    public class SubscribeRequest
    {
        public ModuleID ModuleID;
        public int Duaration;
        public string LoginID;
        public string CustomerID;
        public string SessionID;

    }
}
