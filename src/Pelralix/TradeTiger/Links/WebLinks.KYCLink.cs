using System.Configuration;
using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger.Links
{
    public static partial class WebLinks
    {
        /// <summary>
        /// The CKYC/KRA service the KYC link is asked of (TradeTigerClient.CKYCKRAOpenLink; its setting by name, as the other links).
        /// </summary>
        public static string CKYCKRALink => Link();
    }
}
