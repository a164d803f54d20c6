using System;
using System.Net;
using System.Net.Sockets;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        public static string ClientIP()
        {
            try
            {
                // This takes the first address the host resolves to, which may be an IPv6 address.
                // If the list is empty, the catch returns "".
                string clientListen = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
                return clientListen;
            }
            catch (SocketException ex)
            {
                GeneralEvents.Reference.Error("get ClientIP - exception : " + ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.Error("get ClientIP - exception : " + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error("get ClientIP - exception : " + ex.Message);
            }
            return string.Empty;
        }
    }
}
