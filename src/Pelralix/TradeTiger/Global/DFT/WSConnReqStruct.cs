using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Connect and disconnect payload.
    /// </summary>
    internal class WSConnReqStruct
    {
        public string loginId { get; set; }
        public long? customerId { get; set; }
        public string macAdd { get; set; }

        public WSConnReqStruct(bool isConnect)
        {
            try
            {
                this.loginId = UserInfo.LoginID;

                // Only a connect sends the customer id and MAC. A disconnect sends a null
                // customerId and no macAdd.
                if (isConnect)
                {
                    // Convert.ToInt64 throws on non-numeric text; the catch then leaves customerId
                    // null.
                    customerId = Convert.ToInt64(UserInfo.CustomerID);
                    macAdd = Utility.MacAddress();
                }
                else
                {
                    customerId = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException("WSConnReqStruct:CTOR", ex);
            }
        }
    }
}
