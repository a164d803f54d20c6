using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>The password the client signed in with, as the XltOption login request sends it.</summary>
        public static string ClientPassword = string.Empty;

        /// <summary>The first IPv4 address of this machine, or empty where it has none.</summary>
        public static string GetLocalAddress()
        {
            IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return address == null ? string.Empty : address.ToString();
        }

        /// <summary>The address this machine is reached at; the client knows only its own.</summary>
        public static string GetRemoteAddress()
        {
            return GetLocalAddress();
        }
    }
}
