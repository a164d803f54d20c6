/*
 * Carries one customer's request: the constructor parses the id string into a long, throwing on
 * non-numeric text, and fixes req and digits.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTEMFConsentRequest
    {
        public long req;
        public int digits;
        public long CustomerId;
        public short ChannelCode = 1001;
        public DFTEMFConsentRequest(string customerId)
        {
            CustomerId = Convert.ToInt64(customerId);
            req = 3;
            digits = 2;
        }
    }
}
