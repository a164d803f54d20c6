/*
 * Applies a market watch enable or disable request: the window's enabled state follows the flag,
 * while pu and pv are turned off for the NSDQ and NYSE exchanges and on for any other exchange.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region MarketWatchControl Properties and Events

        /// <summary>
        /// pu and pv depend only on Exchange, not on isEnable, so a disable call for another
        /// exchange still sets them to true.
        /// </summary>
        public void mktWatchControl_OnEnableDisableOnMarketWatch(bool isEnable, string Exchange)
        {
            this.IsEnabled = isEnable;
            // The comparison is exact and case-sensitive, so null, "nyse" or any other value takes
            // the else branch.
            if (Exchange == "NSDQ" || Exchange == "NYSE")
            {
                pu.IsEnabled = false;
                pv.IsEnabled = false;
            }
            else 
            {
                pu.IsEnabled = true;
                pv.IsEnabled = true;
            }
        }
        #endregion
    }
}
