using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        /// <summary>
        /// This overload is used when no time frame is given. Its time-series field is fixed
        /// literals rather than values from ManageTimeFrameTimeSeriesType.
        /// </summary>
        private void ScannerCondition_OnScanRegisterRequest(string ScanName, string ScanDescription, string ScanQuery, string FilterQuery, Constants.ScanUserType scanuserType)
        {
            StringBuilder objLoginBuilder = new StringBuilder();
            try
            {
                objLoginBuilder.Append(Constants.CustomerLogin);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.SessionID);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(UserInfo.IsIgniteLive || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine) ? 3027 : 3059);
                objLoginBuilder.Append(Constants.COMMA);

                // Here both codes use the same condition, so they always match.
                int tranCode = UserInfo.IsIgniteLive || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine) ? 3027 : 3059;
                objLoginBuilder.Append(tranCode + Constants.ROWSEPERATOR);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append(Constants.NEW_ORDER_ID_LABEL);
                objLoginBuilder.Append(Constants.COMMA);

                objLoginBuilder.Append("9441");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.ClientCode);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(1);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(UserInfo.LoginId);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);

                objLoginBuilder.Append(Constants.ExchangeTime.ToString("26294"));
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(FilterQuery);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanName);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                // The time-series parts are constants, so this request does not depend on the
                // scanner's time-frame setting.
                objLoginBuilder.Append("0");
                objLoginBuilder.Append("1418");
                objLoginBuilder.Append("26672");
                objLoginBuilder.Append("1418");
                objLoginBuilder.Append("0");
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanDescription);
                objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                objLoginBuilder.Append(ScanQuery);
                if (!UserInfo.IsIgniteLive && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGOEngine))
                {
                    objLoginBuilder.Append(Constants.RECORDSEPERATOR);
                    objLoginBuilder.Append((int)scanuserType);
                    objLoginBuilder.Append(Constants.COMMA);
                }
                objLoginBuilder.Append("13993");

                ToolsServer.SendSocketRequest(objLoginBuilder.ToString(), false);
            }
            catch (Exception exp)
            {
                FileLogger.Instance.Error("       ScannerCondition_OnScanRegisterRequest : ", exp);
            }
        }


        /// <summary>
        /// BeginInvoke lets this be called from a non-UI thread. It returns at once, and ShowDialog
        /// blocks only inside the dispatcher callback.
        /// </summary>
        public void OpenOtpPasswordwindow()
        {
            DispatcherOperation async_docking = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                // The window is enabled, made visible and centered before ShowDialog, because
                // ShowDialog does not return until it is closed.
                MainWindow.Reference.OTPWindow.IsEnabled = true;
                MainWindow.Reference.OTPWindow.Visibility = Visibility.Visible;
                MainWindow.Reference.OTPWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                TradeTigerGlobalFunctions.CenterChildWindowOnParentOnOpen(MainWindow.Reference, MainWindow.Reference.OTPWindow);
                MainWindow.Reference.OTPWindow.ShowDialog();
            }));
        }

        public void OpenSmartQ(string question)
        {
            var async_docking = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                MainWindow.Reference.SmartQWindow.IsEnabled = true;
                MainWindow.Reference.SmartQWindow.Visibility = Visibility.Visible;
                MainWindow.Reference.SmartQWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                TradeTigerGlobalFunctions.CenterChildWindowOnParentOnOpen(MainWindow.Reference, MainWindow.Reference.SmartQWindow);
                // The question is set before ShowDialog so that it is already shown when the modal
                // dialog opens.
                MainWindow.Reference.SmartQWindow.SetSmartQQuestion(question);
                MainWindow.Reference.SmartQWindow.ShowDialog();
            }));
        }

        /// <summary>
        /// client request to retrive current day order count to ignite control
        /// </summary>
        public void RequestIgniteControlOrderCount(Constants.TradeRequestTranCode transcode)
        {
            try
            {

                var hdr = new OrderReportHeader();
                hdr.SubreqType = Constants.SessionID.ToString();
                hdr.SubreqMode = ((int)transcode).ToString();
                hdr.MType = (int)transcode + Constants.IgniteControlOrderCountRequest;
                hdr.Exchange = "17351";
                hdr.RequestStatus = "0";
                hdr.StatusCode = "0";
                hdr.FilterTag = string.Empty;
                hdr.MessageExchange = Constants.ROWSEPERATOR;
                MessengerHeader hdr2 = new MessengerHeader()
                {
                    Header = hdr,
                    Mtype = Constants.IgniteControlOrderCountRequest,
                    SubreqMode = ((int)transcode).ToString(),
                    ClientCode = UserInfo.ClientCode,
                    Exchange = "17351",
                    RequestStatus = "0",
                    ErrorCode = "0",
                    MessageExchange = string.Empty,
                    SubreqType = "2704",
                    StatusCode = "2704",
                    TotalRecords = "2704",
                    StatusMessage = "3103",
                    Msg = "3103",
                    FilterTag = string.Empty,
                    FilterTagValue = string.Empty
                };

                IgniteControlOrderRequest req = new IgniteControlOrderRequest();
                req.Header = hdr2;
                req.ClientCode = UserInfo.ClientCode;
                req.LoginId = UserInfo.LoginId;
                // IgniteReq is set only after the send returns. If building or sending throws, the
                // flag is left as it was and the error is only logged.
                ReportServer.SendSocketRequest(req.ToString(), false);
                Constants.IgniteReq = true;
            }
            catch (Exception ex)
            {
                FileLogger.Instance.Error("    RequestIgniteControlOrderCount : " + ex.ToString());
            }
        }
    }
}
