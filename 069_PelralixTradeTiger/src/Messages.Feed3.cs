using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public static partial class Messages
    {
        /// <summary>
        /// The KYC message TradeTigerClient.ShowKYCMsg shows: the notice to complete KYC formalities again (MessageInfo.AttentionReKYC).
        /// </summary>
        public static string GetKYCMessage(string customerId)
        {
            return MessageInfo.AttentionReKYC;
        }
    }
}
