using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Session values the parts read from SessionData.
    /// </summary>
    public partial class SessionData
    {
        public static class BCExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class BFExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class MXExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NCExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NFExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NXExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class RMExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class RNExchange
        {
            public static string Scrips = string.Empty;
        }
    }
}
