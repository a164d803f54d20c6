using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class WndEMFReport
    {
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            IOrder oc = null;
            try
            {
                // A true result ends the click before any order is built.
                if (CashReportWindow.dcl(true))
                {
                    return;
                }

                if (_reportsName == ReportsName.EMFHoldingReport)
                {
                    EMFHoldingResponseStructure p = gridEMFReportData.SelectedItem as EMFHoldingResponseStructure;

                    // Nothing happens when no row is selected or it is not a holding row.
                    if (p == null) return;

                    oc = OrderFactory.GetOrderObject(Exchange.NSE, AdvOrderType.Nothing, null, ProductType.EDIS);
                    oc.BuySell = BuySellType.Sell;
                    oc.EntryServiceType = EntryServiceType.NSECMS;
                    // Convert.ToInt32 throws on a non-numeric code; the catch below logs it and no
                    // order is sent.
                    oc.Symbol = Convert.ToInt32(p.SCRIP_CODE);
                }
                else if (_reportsName == ReportsName.EMFColateralReport)
                {
                    EMFColateralResponseStructure p = gridEMFReportData.SelectedItem as EMFColateralResponseStructure;

                    if (p == null) return;

                    oc = OrderFactory.GetOrderObject(Exchange.NSE, AdvOrderType.Nothing, null, ProductType.EDIS);
                    oc.BuySell = BuySellType.Sell;
                    oc.EntryServiceType = EntryServiceType.NSECMS;
                    // Collateral rows carry no scrip code, so the sequence number is used as the
                    // symbol.
                    oc.Symbol = Convert.ToInt32(p.SEQNO);
                }

                if (oc != null) OnSell(oc);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise("WndEMFReport.btnSell_Click", ex.Message + ": " + ex.StackTrace);
            }
        }
    }
}
