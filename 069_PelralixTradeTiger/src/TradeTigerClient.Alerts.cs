using Pelralix.TradeTiger.AlertToTrade;

// ReSharper disable once CheckNamespace
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's alert list and alert group views, which TradeTigerClient.62 creates and wires and TradeTigerClient.8
    /// cleans up (moved unchanged from TradeTigerClient.53.cs, a piece of another version; their fields stand in
    /// TradeTigerClient.Moved.cs).
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        public OpenAlertList AlertList
        {
            get
            {
                return openAlertList;
            }
            set
            {
                openAlertList = value;
            }
        }

        public AlertGroup AlertGroup
        {
            get
            {
                return oAlertGroupControl;
            }
            set
            {
                oAlertGroupControl = value;
            }
        }
    }
}
