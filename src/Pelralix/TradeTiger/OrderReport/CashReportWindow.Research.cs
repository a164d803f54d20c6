// Members of CashReportWindow that nothing calls, names or wires. This file is not compiled: its members read
// names that nothing declares.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Logger;
using Pelralix.TradeTiger.Tools;
using static Pelralix.TradeTiger.Global.Constants;
using DevExpress.Data;
using System.IO;
using System.Text;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using System.Collections;
using System.Windows.Controls.Primitives;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {

        /// <summary>The focused row handle of the other reports grid; PlaceOrderShortCut reads the row only when it is not negative.</summary>
        private int dbz()
        {
            return gridOtherReports.View.FocusedRowHandle;
        }

        /// <summary>
        /// Order entry gets pre-filled with exchange and scrip from the focused holding row.
        /// Otherwise it opens with only the first configured exchange. isIgnite, advOrdType and
        /// pType are not used here.
        /// </summary>
        public void PlaceOrderShortCut(bool isSAM, BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, Global.ProductType pType, bool isIgnite = false)
        {
            try
            {
                PriceDetails priceDetails = new PriceDetails();
                // The row is read only when dbz() is not negative. If that row is not a
                // DataRowView, exchange and scrip stay unset and the exchange fallback is not
                // applied.
                if (this.ReportType == ReportsName.cHoldingWindow && dbz() >= 0)
                {
                    DataRowView dataRowView = gridOtherReports.CurrentItem as DataRowView;
                    if (dataRowView != null)
                    {
                        priceDetails.Exchange = Convert.ToString(dataRowView[global::A.NEGB.A(20)]);
                        priceDetails.ScripCode = Convert.ToString(dataRowView[global::A.NEGB.A(15337)]);
                    }
                }
                else
                {
                    // This throws if no exchange is configured. The error is logged and order
                    // entry does not open.
                    priceDetails.Exchange = Constants.lstExchange[0].ToString();
                }
                OrderTypeRights.PlaceOrder(priceDetails, buySellType, ignOrdType, isSAM);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, global::A.NEGB.A(64163) + ex.Message + global::A.NEGB.A(54537) + ex.StackTrace);
            }
        }
    }
}
