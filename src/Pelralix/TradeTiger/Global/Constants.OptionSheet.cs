namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The prefixes of the client's option sheet log lines (TradeTigerClient.InitOptionSheet and the sheet's
    /// handlers).
    /// </summary>
    public partial class Constants
    {
        public static string LOG = "TradeTigerClient: ";
        public static string generalErrorLog = "Exception received: ";
        public static string METHOD_NAME = "setOptionChainScript: ";
    }
}
