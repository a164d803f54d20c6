using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public static partial class UserInfo
    {
        /// <summary>
        /// The segment names of the user's token (MT and portal users) and of the LeT reference
        /// that the advanced order window check (OrderTypeRights.IsShowOrderWindow) reads; null
        /// until the login gives them, and then the window stays closed.
        /// </summary>
        public static string TokenSpecific;
        public static string GenRefV1;

        /// <summary>
        /// The segment ids of the exchange segments the user holds, as the login gives them.
        /// </summary>
        public static List<int> ExchangeSegments = new List<int>();

        public static int CntExchangeSegment(int segmentId)
        {
            return ExchangeSegments.Count(x => x == segmentId);
        }
    }
}
