#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.Tools;

#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {


        /// <summary>
        /// This handler has no body, so bulk order requests routed here are never sent.
        /// </summary>
        private void OnBulkOrderRequestSend(Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode tranCode, string requestString)
        {
        }









        private void OrderReportControl_Error(object sender, string ErrorMessage)
        {
            CustomMessageBox.CustomMessageBox.Show(ErrorMessage);
        }










    }
}
