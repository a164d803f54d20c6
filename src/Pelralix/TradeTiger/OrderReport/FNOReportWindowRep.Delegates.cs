/*
 * Declares the delegate signatures that the report control uses for order actions, report
 * requests, captions, logging and market-watch additions. It also adds helpers that reset and fill
 * its collections. RefreshGrid clears three collections and the Cache binding list under a lock,
 * then detaches dq's data source. The Set methods append exercise and position-analysis rows. The
 * Show methods bind eh to a derivatives order or trade table, reveal ee and split the height
 * 70/30.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {
        #region Event Handler
          
        public delegate void OnBuySellHandler(object sender, OrderInfo e);
        public delegate void OnPopUpOrderHandler(IOrder order);
        public delegate void OnPopUpOrdHandler(IOrder order, OrderInvoke isSquareOff);
        public delegate void OnProcessAllOrderHandler(List<IOrder> lstOrder, OrderType orderType, OrderInvoke orderInvoke);
        public delegate void OnCancelAllOrderHandler(List<OrderInfo> e);
        public delegate void OnModifyOrderHandler(OrderInfo e, bool fWindow);
        public delegate void OnSquareOffAllOrderHandler(List<OrderInfo> e);
        public delegate void OnShtRepReqHandler(object sender, string rep, string exch);
        public delegate void OnReportCaptionHandler(object sender, string reportName);
        public delegate void OnLoggerHandler(object sender, string s);
        /// <summary>
        /// Unlike the other handlers, this one returns a bool, so whoever raises it gets an answer
        /// back about the message it passes.
        /// </summary>
        public delegate bool OnUnlockProcessHandler(string msg);
        public delegate void OnAddInMarketWatchHanlde(string sender, List<MarketWatchItem> lsMarketWatchItems);
        public delegate void OnAddInPortfoliogreeksWatchHanlde(string sender, List<MarketWatchItem> lsMarketWatchItems, System.Data.DataTable dt);
        public delegate void OnInvokeGraphHandler(object sender, string exchangeName, string scripCode);


        #endregion
        void RefreshGrid()
        {          
           
            // Locking on dq keeps this reset from interleaving with other code that locks the same
            // object.
            lock (dq)
            {
                try
                {
                    // Each collection is null-checked on its own, so one that was never created is
                    // skipped instead of throwing.
                    if (bx != null)
                        bx.Clear();
                    if (bz != null)
                        bz.Clear();
                    if (bv != null)
                        bv.Clear();                    

                    Cache.GetInstance().ClearBindingList();
                    dq.DataSource = null;
                }
                catch (Exception ex)
                {

                    // The exception text and the stack trace are joined with no separator.
                    E("Report Cannot clear | " + ex.Message + ex.StackTrace);
                }
            }

        }

        private void SetExerciseReport(Pelralix.TradeTiger.TS.Derivatives.ExerciseReport e)
        {
            // There is no null check here, unlike in RefreshGrid, so bz must exist before this is
            // called.
            bz.Add(e);
        }

        private void SetPosAnalysisReport(Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport e)
        {
            bx.Add(e);
        }

        private void ShowOrderDetailsReport()
        {
            eh.DataSource = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail;
            eh.RefreshData();
            ee.Visibility = Visibility.Visible;
            // Star sizing splits the height 70:30. If these are the only star rows, 600 pixels
            // gives 420 to dn and 180 to dp.
            dn.Height = new GridLength(70, GridUnitType.Star);
            dp.Height = new GridLength(30, GridUnitType.Star);
        }

        private void ShowTradeDetailsReport()
        {
            // Same layout as the order view; only the bound table differs.
            eh.DataSource = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNewDerTradeDetails.dtNFTradeDetail;
            eh.RefreshData();
            ee.Visibility = Visibility.Visible;
            dn.Height = new GridLength(70, GridUnitType.Star);
            dp.Height = new GridLength(30, GridUnitType.Star);
        }

    }
}
