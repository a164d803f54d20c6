/*
 * Opens market depth for a scrip through InvokeMarketDepth, forwarding the exchange, scrip, isNew
 * flag and module unchanged. Automatic requests depend on the ShowBest5Bid user setting, while
 * manual requests always go through.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void GenerateIgniteSummaryReport(string str, int streamerid, string progressTitle)
        {
        }

        public void InitializeMarketDepth(string exchangeShortName, string scripCode, bool isNew, Constants.TTModules moduleName, bool isAuto)
        {
            // An automatic request only opens depth when ShowBest5Bid is on; otherwise the method
            // returns without invoking anything.
            if (isAuto)
            {
                if (Global.UserSettings.Reference.ShowBest5Bid)
                {
                    this.InvokeMarketDepth(exchangeShortName, scripCode, isNew, null, moduleName);
                }
            }
            else
            {
                // A manual request ignores ShowBest5Bid, so the user can still open depth with
                // that setting off.
                this.InvokeMarketDepth(exchangeShortName, scripCode, isNew, null, moduleName);
            }
        }

        private void OnMessageReceived(object sender, short messageCode)
        {

        }

    }
}
