using System;

namespace Pelralix.TradeTiger
{
    public partial class ReKYCPopup
    {
        /// <summary>Whether a CKYC/KRA API reply (validity, link, error text) is valid.</summary>
        public static bool IsValidckycKRAJsonResponce(Tuple<bool, string, string> reply)
        {
            return reply != null && reply.Item1;
        }

        /// <summary>The CKYC/KRA link a reply carries.</summary>
        public static string ckycKRALink(Tuple<bool, string, string> reply)
        {
            return reply == null ? string.Empty : reply.Item2;
        }

        /// <summary>The error text a reply carries.</summary>
        public static string ckycKRALinkResponseError(Tuple<bool, string, string> reply)
        {
            return reply == null ? string.Empty : reply.Item3;
        }
    }
}
