using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The KYC fields read for the logged-in user, an advisor's client or an admin's client.
    /// </summary>
    public struct SwitchToFetchUserInfo
    {
        public Constants.KYCIndicator KYCIndicator;
        public string KYCLink;
        public string KYCStatus;
        public DateTime? DueDate;
        public string KYCUniqueId;
    }
}
