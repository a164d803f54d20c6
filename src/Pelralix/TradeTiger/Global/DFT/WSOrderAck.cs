/*
 * Payload holding only the customer id passed to its constructor.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    internal class WSOrderAck
    {
        public Int64 customerId { get; set; }

        public WSOrderAck(Int64 custId)
        {
            customerId = custId;
        }
    }
}
