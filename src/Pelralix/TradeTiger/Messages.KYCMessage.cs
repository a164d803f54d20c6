using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public static partial class Messages
    {
        /// <summary>The caption of the message a failed CKYC/KRA link request shows (TradeTigerClient.CKYCKRAOpenLink); valued by its name, as its neighbours.</summary>
        public const string OfflineOperationTitle = "OfflineOperationTitle";

        /// <summary>
        /// The KYC message TradeTigerClient.ShowKYCMsg shows: the notice to complete KYC formalities again (MessageInfo.AttentionReKYC).
        /// </summary>
        public static string GetKYCMessage(string customerId)
        {
            return MessageInfo.AttentionReKYC;
        }
    }
}
