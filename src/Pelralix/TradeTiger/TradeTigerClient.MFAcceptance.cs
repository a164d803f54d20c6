using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using System.IO.Compression;
using System.Security.Cryptography;
using System.ServiceModel;
using WinForms = System.Windows.Forms;
using System.Security.Principal;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The scrip master for the given exchange is saved with its size and header, and the
        /// add-scrip list is then refreshed. Exchange codes not listed do nothing. Failures are
        /// logged by message only.
        /// </summary>
        private void UpdateAddScrip(Constants.ExCode eExCode)
        {
            try
            {
                long iSize = 0;
                switch (eExCode)
                {
                    // The BSE futures branch saves the BF dictionary but takes its size from
                    // NFExchange, unlike every other branch, which reads the size from its own
                    // exchange.
                    case Constants.ExCode.BSE_FUTURE:
                        Dictionary<string, DerScripMaster> dicBFScrip = FeedServerExchanges.BFExchange.DicScripMaster;
                        iSize = FeedServerExchanges.NFExchange.ScripMasterSize;
                        bool isBFSaved = RTTL.SaveScripMaster(dicBFScrip, iSize.ToString(), Constants.BSEAllScripHeader, null);
                        AddScripWindow.UpdateScrip(FeedServerExchanges.BFExchange.ExchangeName, FeedServerExchanges.BFExchange.ScripMaster);
                        break;

                    case Constants.ExCode.NSE_FUTURE:
                        Dictionary<string, DerScripMaster> dicNFScrip = FeedServerExchanges.NFExchange.DicScripMaster;
                        iSize = FeedServerExchanges.NFExchange.ScripMasterSize;
                        bool isNFSaved = RTTL.SaveScripMaster(dicNFScrip, iSize.ToString(), Constants.AllScripHeader, null);
                        AddScripWindow.UpdateScrip(FeedServerExchanges.NFExchange.ExchangeName, FeedServerExchanges.NFExchange.ScripMaster);
                        break;

                    // NBFO and MCX_SX both refresh the currency master held by RNExchange.
                    case Constants.ExCode.NBFO:
                    case Constants.ExCode.MCX_SX:
                        Dictionary<string, CurrencyScripMaster> dicRNScrip = FeedServerExchanges.RNExchange.DicScripMaster;
                        iSize = FeedServerExchanges.RNExchange.ScripMasterSize;
                        bool isRNSaved = RTTL.SaveCurrencyScripMaster(dicRNScrip, iSize.ToString(), Constants.CurrAllScripHeader, null);
                        AddScripWindow.UpdateScrip(FeedServerExchanges.RNExchange.ExchangeName, FeedServerExchanges.RNExchange.ScripMaster);
                        break;

                    case Constants.ExCode.BCD:
                        Dictionary<string, CurrencyScripMaster> dicRMScrip = FeedServerExchanges.RMExchange.DicScripMaster;
                        iSize = FeedServerExchanges.RMExchange.ScripMasterSize;
                        bool isRMSaved = RTTL.SaveCurrencyScripMaster(dicRMScrip, iSize.ToString(), Constants.BSECurrAllScripHeader, null);
                        AddScripWindow.UpdateScrip(FeedServerExchanges.RMExchange.ExchangeName, FeedServerExchanges.RMExchange.ScripMaster);
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex.Message);
            }
        }

        #region MF Acceptance

        public void ProcessMFAcceptance(string CustomerId)
        {
            try
            {
                // The indexer throws KeyNotFoundException for a customer with no entry in the auth
                // holder map, which the catch logs. The caller must register the holder first.
                var authHolder = ApplicationSetting.dicMFAuthHolder[CustomerId];

                // A null message means no acceptance data exists yet, so the cache is built first.
                // If building it sets a message, the check below shows that message and stops.
                if (authHolder.AuthErrorMessage == null)
                {
                    CreateAcceptanceCache(CustomerId);
                }
                // An empty message means success, while null means not yet loaded; both continue
                // past this check.
                if (!String.IsNullOrEmpty(authHolder.AuthErrorMessage))
                {
                    CustomMessageBox.CustomMessageBox.Show(Constants.True + " " + authHolder.AuthErrorMessage,
                                Constants.Invest, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                                CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                if (authHolder.AuthAccepted == MFAuthAccepted.True)
                {
                    MFAccessInvoke strAccessMessageType = authHolder.MFAccessMessageType;

                    switch (strAccessMessageType)
                    {
                        case MFAccessInvoke.OrderMFItem:
                            // The terms dialog and report window are WPF UI and must run on the
                            // main window's dispatcher. Invoke blocks the caller until it
                            // finishes, while the pending case below queues with BeginInvoke and
                            // does not wait.
                            if (MainWindow.Reference.Dispatcher.CheckAccess() == false)
                            {
                                MainWindow.Reference.Dispatcher.Invoke(
                                    DispatcherPriority.Normal,
                                    new ThreadStart(delegate()
                                    {
                                        ShowMFTermsnCondition(authHolder.AuthMessageHeader, authHolder.AuthMessage, CustomerId);
                                    }));
                            }
                            else
                            {
                                ShowMFTermsnCondition(authHolder.AuthMessageHeader, authHolder.AuthMessage, CustomerId);
                            }
                            break;

                        case MFAccessInvoke.MFReports:
                            // The report window is only opened when no control exists yet, so a
                            // repeated request does not reopen or move it.
                            if (oMFOrderReportControl == null)
                            {
                                if (MainWindow.Reference.Dispatcher.CheckAccess() == false)
                                {
                                    MainWindow.Reference.Dispatcher.Invoke(
                                        DispatcherPriority.Normal,
                                        new ThreadStart(OpenMFOrderReportControl));
                                }
                                else
                                {
                                    MainWindow.Reference.ShowToolWindow(Constants.STR_Exe_MFOrderReport);
                                    // The window floats at 850 by 375, offset from the primary
                                    // screen centre. On a 1920 by 1080 screen its top-left corner
                                    // lands at (760, 315).
                                    MainWindow.Reference.ToolWndMFReport.Float(
                                        new Point(SystemParameters.PrimaryScreenWidth / 2d - 200d, SystemParameters.PrimaryScreenHeight / 2d - 225d),
                                        new Size(850d, 375d));
                                }
                            }
                            break;
                    }
                }
                else if (authHolder.AuthAccepted == MFAuthAccepted.PendingTurn)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new ThreadStart(OpenPendingMFAcceptancePage));
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(Constants.STR_EventType_ME + ex.Message + ex.StackTrace);
            }
        }

        public void MFAcceptanceRequest(string CustomerId)
        {
            try
            {
                // A null or empty customer id sends nothing.
                if (String.IsNullOrEmpty(CustomerId))
                    return;

                TermsnCondition terms = new TermsnCondition();
                OrderReportHeader header = new OrderReportHeader();
                header.ExCode = Constants.SessionID.ToString();
                header.Exchange = 1627.ToString();
                header.RequestType = (short)Constants.DataRequestType.SelectRecord;
                header.SchemeName = "ALL";
                header.SyncronizeDate = string.Empty;
                header.TradeType = string.Empty;
                header.UserId = string.Empty;
                header.CustomerID = Constants.STR_MF_AllCustomer;
                terms.header = header;
                terms.CustomerID = CustomerId;
                terms.MessageHeader = string.Empty;
                terms.Message = string.Empty;
                // The request is serialized through ToString and sent over the market watch
                // channel. The reply is expected asynchronously.
                RTTLInstance.UpdateMarketWatch(terms.ToString(), false);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(Constants.STR_EventType_ME + ex.Message + ex.StackTrace);
            }
        }

        #endregion MF Acceptance

        #region MF Order

        internal void OpenOrderMFItem()
        {
            oNormalOrderWindow.UpdateScripList(FeedServerExchanges.MFExchange.DicScripMaster);
        }
        #endregion MF Order

        #region Normal Order

        internal void CallNormalOrder()
        {
            // The order window is created on first use only; later calls just show it again.
            if (oNormalOrderWindow == null)
            {
                NormalOrder();
            }
            MainWindow.Reference.ShowOrderWindow();
        }
        #endregion Normal Order


        #region BulkOrder
        internal void SetBulkorderWarehouse()
        {
            try
            {
                // Nothing is loaded until the bulk order control exists.
                if (BulkOrderControl == null)
                    return;

                // Exchanges loaded depend on the application id. NSEFUTURES loads all eight,
                // NSESLBSELB leaves out MCX and NCX, and RollOver loads only MCX and NCX. Empty
                // reverse masters are skipped.
                switch (Constants.AppID)
                {
                    case Constants.AppIDs.NSEFUTURES:

                        if (FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.NSEF,
                                                            FeedServerExchanges.NFExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.BCExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.BSEC,
                                                            FeedServerExchanges.BCExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.NCExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.NSEC,
                                                            FeedServerExchanges.NCExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.BSEF,
                                                            FeedServerExchanges.BFExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.RNExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.MCXSX,
                                                            FeedServerExchanges.RNExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.RMExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.BCD,
                                                            FeedServerExchanges.RMExchange.ReverseScripMaster
                                                           );
                        }
                        if (FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(Constants.MCX,
                                                            FeedServerExchanges.MXExchange.ReverseScripMaster);
                        }

                        if (FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                           Constants.NCX,
                                                           FeedServerExchanges.NXExchange.ReverseScripMaster
                                                          );

                            // The NCX order entry check only runs after NCX scrips have been
                            // added.
                            BulkOrderControl.CheckNCXOrderEntry();
                        }
                        break;

                    case Constants.AppIDs.NSESLBSELB:
                        if (FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.NSEF,
                                                            FeedServerExchanges.NFExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.BCExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.BSEC,
                                                            FeedServerExchanges.BCExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.NCExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.NSEC,
                                                            FeedServerExchanges.NCExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.BSEF,
                                                            FeedServerExchanges.BFExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.RNExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.MCXSX,
                                                            FeedServerExchanges.RNExchange.ReverseScripMaster
                                                           );
                        }

                        if (FeedServerExchanges.RMExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                            Constants.BCD,
                                                            FeedServerExchanges.RMExchange.ReverseScripMaster
                                                           );
                        }

                        break;

                    case Constants.AppIDs.RollOver://only MCX & NCX
                        if (FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(Constants.MCX,
                                                            FeedServerExchanges.MXExchange.ReverseScripMaster);
                        }

                        if (FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
                        {
                            BulkOrderControl.AddToWareHouse(
                                                           Constants.NCX,
                                                           FeedServerExchanges.NXExchange.ReverseScripMaster
                                                          );

                            BulkOrderControl.CheckNCXOrderEntry();
                        }
                        break;
                }
                // The UI load runs for every application id, including ids with no matching case.
                BulkOrderControl.LoadDataInUi();
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }
        #endregion Bulk Order

        #region Admin Report
        private void AdminReport()
        {
            // The bulk order window is created on demand. If creation fails, the warehouse loading
            // is skipped but the admin report still opens.
            if (BulkOrderControl == null)
            {
                BulkOrderCon();
            }

            if (BulkOrderControl != null)
            {
                switch (Constants.AppID)
                {
                    // Unlike SetBulkorderWarehouse, these calls add reverse masters even when they
                    // are empty.
                    case Constants.AppIDs.NSEFUTURES:
                        BulkOrderControl.AddToWareHouse(
                                                        Constants.NSEF,
                                                        FeedServerExchanges.NFExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.NSEC,
                                                        FeedServerExchanges.NCExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.BSEC,
                                                        FeedServerExchanges.BCExchange.ReverseScripMaster
                                                       );
                        BulkOrderControl.AddToWareHouse(Constants.MCX,
                                                       FeedServerExchanges.MXExchange.ReverseScripMaster);
                        BulkOrderControl.AddToWareHouse(
                                                       Constants.NCX,
                                                       FeedServerExchanges.NXExchange.ReverseScripMaster
                                                      );
                        BulkOrderControl.AddToWareHouse(
                                                        Constants.BSEF,
                                                        FeedServerExchanges.BFExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.MCXSX,
                                                        FeedServerExchanges.RNExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.BCD,
                                                        FeedServerExchanges.RMExchange.ReverseScripMaster
                                                       );

                        break;

                    case Constants.AppIDs.NSESLBSELB:
                        BulkOrderControl.AddToWareHouse(
                                                        Constants.NSEF,
                                                        FeedServerExchanges.NFExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.NSEC,
                                                        FeedServerExchanges.NCExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.BSEC,
                                                        FeedServerExchanges.BCExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.BSEF,
                                                        FeedServerExchanges.BFExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.MCXSX,
                                                        FeedServerExchanges.RNExchange.ReverseScripMaster
                                                       );

                        BulkOrderControl.AddToWareHouse(
                                                        Constants.BCD,
                                                        FeedServerExchanges.RMExchange.ReverseScripMaster
                                                       );

                        break;

                    case Constants.AppIDs.RollOver:
                        BulkOrderControl.AddToWareHouse(Constants.MCX,
                                                        FeedServerExchanges.MXExchange.ReverseScripMaster);

                        BulkOrderControl.AddToWareHouse(
                                                       Constants.NCX,
                                                       FeedServerExchanges.NXExchange.ReverseScripMaster
                                                      );

                        break;
                }
            }

            // The bulk order control is loaded again and the admin window is shown before its
            // dashboard is filled, so AdminReportWindow must exist by the time
            // OpenAdminReportWindow runs.
            SetBulkorderWarehouse();
            MainWindow.Reference.ShowAdminReportWindow();
            OpenAdminReportWindow();
        }

        /// <summary>
        /// this function loads data into adminReportWindows
        /// </summary>
        private void OpenAdminReportWindow()
        {
            try
            {
                // Every exchange dashboard is reset with null data before Configure runs.
                if (AdminReportWindow != null)
                {
                    AdminReportWindow.UpdateDashBord(null, Constants.NSEC);
                    AdminReportWindow.UpdateDashBord(null, Constants.BSEC);
                    AdminReportWindow.UpdateDashBord(null, Constants.NBFO);
                    AdminReportWindow.UpdateDashBord(null, Constants.NSEF);
                    AdminReportWindow.UpdateDashBord(null, Constants.BSEF);
                    AdminReportWindow.UpdateDashBord(null, Constants.MCXFO);
                    AdminReportWindow.UpdateDashBord(null, Constants.NCXFO);
                    AdminReportWindow.UpdateDashBord(null, Constants.MCXSX);
                    AdminReportWindow.UpdateDashBord(null, Constants.BCD);
                    AdminReportWindow.Configure();
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError("0: " + ex.ToString());
            }
        }
        #endregion Admin Report

        #region Order Report Rep

        public static void MXOrderConfirmation(string[] data)
        {
            try
            {
                string sScripName = string.Empty;
                string sLockInPeriod = string.Empty;
                string sFundName = string.Empty;
                // data[3] is the key into the order history. A confirmation for an order not held
                // there is dropped without a log entry. The array must hold at least 11 entries,
                // and 14 or 15 for the exchanges handled below, or the catch logs the resulting
                // exception.
                if (!Constants.DicOrderHistory.ContainsKey(data[3]))
                {
                    return;
                }
                OrderInfo oInfo = Constants.DicOrderHistory[data[3]];

                // Update Order History 
                UpdateOrderHistory(data[3], oInfo);

                // The confirmation fields sit at different positions by exchange. Cash and futures
                // on NSE and BSE carry scrip name, lock-in period and fund at indexes 12 to 14,
                // while MCX and NCX carry them at 11 to 13. For any other exchange code the three
                // stay empty.
                switch (Constants.GetExCode(oInfo.ExCode))
                {
                    case Constants.ExCode.NSE_CASH:
                    case Constants.ExCode.NSE_FUTURE:
                    case Constants.ExCode.BSE_CASH:
                    case Constants.ExCode.BSE_FUTURE:
                        sScripName = data[12];
                        sLockInPeriod = data[13];
                        sFundName = data[14];
                        break;
                    case Constants.ExCode.MCX:
                    case Constants.ExCode.NCX:
                        sScripName = data[11];
                        sLockInPeriod = data[12];
                        sFundName = data[13];
                        break;
                }

                OrderConfirmationMessage objOrderConf = new OrderConfirmationMessage();
                objOrderConf.ScripName = sScripName;
                objOrderConf.LockinPeriod = sLockInPeriod;
                objOrderConf.Fund = sFundName;
                objOrderConf.ExchangeName = oInfo.ExCode;
                objOrderConf.OrderID = data[9];
                objOrderConf.StatusDesc = data[10];
                // The order number from data[9] is recorded on the stored OrderInfo before its
                // status fields are copied. The copied DetailStatus and StatusType therefore
                // reflect whatever SetOrderConfirmDetails changes.
                oInfo.SetOrderConfirmDetails(objOrderConf.OrderID);

                objOrderConf.DetailStatus = oInfo.DetailStatus;
                objOrderConf.RecordType = oInfo.RecordType;
                objOrderConf.OrderTradeType = oInfo.TradeType;
                objOrderConf.RequestType = oInfo.RequestType;
                objOrderConf.StatusType = oInfo.StatusType.ToString();
                objOrderConf.SyncronizedDate = oInfo.SyncronizedDate;
                objOrderConf.TotalQty = oInfo.Quantity;
                objOrderConf.CustomerID = oInfo.CustomerID;
                objOrderConf.CustomerID = oInfo.CustomerID;
                objOrderConf.CustomerName = oInfo.ClientName;

                // Only sub-dealer users forward the confirmation to the advisory windows, and here
                // it happens before the record window is published.
                if (Constants.UserClientType == Constants.User.SubDealer)
                {
                    Constants.AdvisoryWindows.ordConfirmation(objOrderConf.OrderID);
                }

                PublishOrderConfirmationToRecordInfroWindow(objOrderConf.ToString(), objOrderConf.ExchangeName);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }

        }

        public static void CashOrderConfirmation(string[] data)
        {
            try
            {
                string sScripName = string.Empty;
                string sLockInPeriod = string.Empty;
                string sFundName = string.Empty;
                // Confirmations whose key in data[3] is not in the order history are ignored. The
                // array length rules of MXOrderConfirmation apply here as well.
                if (!Constants.DicOrderHistory.ContainsKey(data[3]))
                {
                    return;
                }
                OrderInfo oInfo = Constants.DicOrderHistory[data[3]];

                // Update Order History 
                UpdateOrderHistory(data[3], oInfo);

                // The field positions follow the same layout as MXOrderConfirmation: NSE and BSE
                // cash and futures use indexes 12 to 14, MCX and NCX use 11 to 13, and other codes
                // leave the three fields empty.
                switch (Constants.GetExCode(oInfo.ExCode))
                {
                    case Constants.ExCode.NSE_CASH:
                    case Constants.ExCode.NSE_FUTURE:
                    case Constants.ExCode.BSE_CASH:
                    case Constants.ExCode.BSE_FUTURE:
                        sScripName = data[12];
                        sLockInPeriod = data[13];
                        sFundName = data[14];
                        break;
                    case Constants.ExCode.MCX:
                    case Constants.ExCode.NCX:
                        sScripName = data[11];
                        sLockInPeriod = data[12];
                        sFundName = data[13];
                        break;
                }

                var objOrderConf = new OrderConfirmationMessage();
                objOrderConf.ScripName = sScripName;
                objOrderConf.LockinPeriod = sLockInPeriod;
                objOrderConf.Fund = sFundName;
                objOrderConf.ExchangeName = oInfo.ExCode;
                objOrderConf.OrderID = data[9];
                objOrderConf.StatusDesc = data[10];
                // This runs before the copy of DetailStatus and the other status fields, so the
                // message carries the state after the order number is applied.
                oInfo.SetOrderConfirmDetails(objOrderConf.OrderID);

                objOrderConf.DetailStatus = oInfo.DetailStatus;
                objOrderConf.RecordType = oInfo.RecordType;
                objOrderConf.OrderTradeType = oInfo.TradeType;
                objOrderConf.RequestType = oInfo.RequestType;
                objOrderConf.StatusType = oInfo.StatusType.ToString();
                objOrderConf.SyncronizedDate = oInfo.SyncronizedDate;
                objOrderConf.TotalQty = oInfo.Quantity;
                objOrderConf.CustomerID = oInfo.CustomerID;
                objOrderConf.CustomerID = oInfo.CustomerID;
                objOrderConf.CustomerName = oInfo.ClientName;
                objOrderConf.ProductType = oInfo.ProductType;

                // Qty is only set when some quantity remains; with RemainingQty zero the message
                // carries no Qty. For Buy or Cover it is TotalQty minus RemainingQty, so TotalQty
                // 100 with RemainingQty 40 gives 60. For any other trade type the two are added,
                // so the same numbers give 140.
                if (oInfo.RemainingQty.ToDecimal() != decimal.Zero)
                {
                    if (oInfo.TradeType == Constants.OrderTradeType.Buy || oInfo.TradeType == Constants.OrderTradeType.Cover)
                    {
                        objOrderConf.Qty = Convert.ToString(oInfo.Quantity.ToDecimal() - oInfo.RemainingQty.ToDecimal());
                    }
                    else
                        objOrderConf.Qty = Convert.ToString(oInfo.Quantity.ToDecimal() + oInfo.RemainingQty.ToDecimal());

                    objOrderConf.UserType = oInfo.UserType;
                }

                // Buy, sell and stop-loss prices are only filled in when a non-zero stop-loss
                // price exists. For Buy or Cover the order price is the buy side and the target is
                // the sell side; for other trade types the two are swapped.
                if (oInfo.StopLossPrice.ToDecimal() != decimal.Zero)
                {
                    if (oInfo.TradeType == Constants.OrderTradeType.Buy || oInfo.TradeType == Constants.OrderTradeType.Cover)
                    {
                        objOrderConf.BuyPrice = oInfo.OrderPrice;
                        objOrderConf.SellPrice = oInfo.TargetPrice;
                    }
                    else
                    {
                        objOrderConf.BuyPrice = oInfo.TargetPrice;
                        objOrderConf.SellPrice = oInfo.OrderPrice;
                    }
                    objOrderConf.StopLossPrice = oInfo.StopLossPrice;
                }

                PublishOrderConfirmationToRecordInfroWindow(objOrderConf.ToString(), objOrderConf.ExchangeName);
                // The status description from data[10] is passed to the advisory report after the
                // record window has been updated.
                UpdateAdvisoryOrderReport(data[10], oInfo);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }

        }

        #endregion Order Report Rep
    }
}
