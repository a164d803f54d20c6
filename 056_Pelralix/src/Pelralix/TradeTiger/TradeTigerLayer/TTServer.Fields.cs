using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    // Fields the pieces read under their obfuscated names that TTServer.cs does not declare, each
    // typed from its uses.
    public partial class TTServer
    {
        /// <summary>Set once the API client's login is accepted; cleared on connect, log-off and disconnect.</summary>
        bool kd;
        /// <summary>Fresh order responses are forwarded to the API client only while set.</summary>
        bool kp;
        /// <summary>IsOkToFlush's last reading of the order-stream option.</summary>
        bool kq;
        /// <summary>Graph keys requested by the API client and not yet answered.</summary>
        List<string> kr = new List<string>();
        /// <summary>Rejections of square-off cancels, kept per order number in preParedClientsPending.</summary>
        Dictionary<int, OrderConfirmationItem> kv;

        // Moved unchanged from TTServer.2.cs (still left out) for TTAPIBulkOrder, which hands its
        // pushed baskets to the host through it.
        internal void OnServerDisconnected(object sender, Constants.Server e, string value)
        {
            if (OnDataRequest != null)
            {
                OnDataRequest(this, e, value);
            }
        }
    }
}
