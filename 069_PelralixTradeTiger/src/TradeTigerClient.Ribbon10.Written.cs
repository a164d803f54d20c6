using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>Creates the DATR (level break) scanner once; the pane of MainWindow then shows thDatrScanner.</summary>
        internal void DeclareDatrScannerObject()
        {
            if (thDatrScanner == null)
            {
                thDatrScanner = new DATRScanner();
            }
        }
    }
}
