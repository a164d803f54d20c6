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

        /// <summary>
        /// The right to open a chart of the level watch's zone (exchange code and name); it is never given, so it is
        /// refused and the level watch opens no chart.
        /// </summary>
        private bool IsOpenCharts(decimal exchangeCode, string exchange)
        {
            return false;
        }
    }
}
