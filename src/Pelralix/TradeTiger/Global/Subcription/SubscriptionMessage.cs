/*
 * Holds subscription-related message texts as static read-only strings. Each one is fetched once
 * from VVD.A with its own numeric key when the class is first used, so callers read these fields
 * instead of calling VVD.A themselves.
 */
using global::A;

namespace Pelralix.TradeTiger.Global.Subcription
{


    public class SubscriptionMessage
    {
        public static readonly string SnapToExcelMsg = VVD.A(110922);
        public static readonly string RSMsg = VVD.A(111260);
        public static readonly string SubscribeContent = VVD.A(111610);
        public static readonly string RenewalContent = VVD.A(111637);
        public static readonly string ExpireMsg = VVD.A(111656);
        public static readonly string DaystoExpireMsg = VVD.A(111715);
        public static readonly string TodayExpireMsg = VVD.A(111812);
        public static readonly string ScannerMsg = VVD.A(111875);
        public static readonly string saveDatatoFile = VVD.A(111978);
        public static readonly string chartdays = VVD.A(112057);

    }
}
