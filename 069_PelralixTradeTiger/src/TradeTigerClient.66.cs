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


        private void OnMessageReceived(object sender, short messageCode)
        {

        }

    }
}
