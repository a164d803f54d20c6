/*
 * Subscription modes: UNSUB 0, SUB 1, ONETIME 2.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum SubscriptionType
    {
        UNSUB = 0,
        SUB = 1,
        ONETIME = 2
    }
}
