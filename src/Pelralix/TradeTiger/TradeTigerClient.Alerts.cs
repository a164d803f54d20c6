using Pelralix.TradeTiger.AlertToTrade;

// ReSharper disable once CheckNamespace
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's alert list and alert group views, which TradeTigerClient.InitializeAlertList creates and wires and
    /// TradeTigerClient.CloseOwnedWindows cleans up.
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
