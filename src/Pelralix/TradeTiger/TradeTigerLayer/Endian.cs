using System;
using System.Net;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Big-endian (network order) packing of the numeric fields of the login, corporate action and
    /// graph records, and fixed-width copies of their text fields.
    /// </summary>
    public static class Endian
    {
        public static byte[] GetBytes(int value) { return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)); }

        public static byte[] GetBytes(short value) { return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)); }

        public static short ToInt16(byte[] data, int index) { return IPAddress.NetworkToHostOrder(BitConverter.ToInt16(data, index)); }

        /// <summary>
        /// The text cut or NUL-padded to exactly length bytes.
        /// </summary>
        public static byte[] TruncatingCopy(string value, int length) { return APIConstants.GetPreciseArrayForString(value, length); }

        public static class BigEndian
        {
            public static int ToInt32(byte[] data, int index) { return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(data, index)); }
        }
    }
}
