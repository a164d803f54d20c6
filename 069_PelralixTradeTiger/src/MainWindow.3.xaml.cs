using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ExchangeIndices;
using System.ServiceModel;
using System.IO.Compression;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OrderReport;
using PreRequest = Pelralix.TradeTiger.OrderReport.PreRequest;
using System.Windows.Forms.Integration;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Requests the recorded order-call report for the combined NSE and BSE cash selection.
        /// Every report menu handler below follows the same sequence: flag the voice-logger click,
        /// store the exchange key, reset the record count, build the header and request envelope,
        /// then hand the envelope text to Decoder.
        /// </summary>
        private void RbnMnuItmNSEBSE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              #region "nse | bse"
                // IsVoiceLoggerClick and VLSelectedXchange are set before the request is sent.
                // Whatever processes the response reads them from the shared data model, so they
                // must be in place first.
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEBSE";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                // 1844 is the backend application id used by the cash-segment menu items. The
                // derivatives and currency items use 1853.
                int reportId = 1844;
                _RChartHeader.BackendAppId = (reportId.ToString());
                // RequestId is the report id followed directly by the user id with no separator.
                // For report 1844 and user id "AB12" it becomes "1844AB12".
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                // Exchange, ExchangeCode and Segment are the same in every handler here. The
                // selection is carried only by VLSelectedXchange and by the report id.
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR ;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                // token and publicToken are each filled by a separate GetToken call.
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                // responseType "voiceloggerreport" is the same for every menu item in this file.
                oDPR.responseType = "voiceloggerreport";
                // The envelope is passed to FetchVoiceLogger as its string form, built through
                // ToString, together with false. A new Decoder is created over the shared data
                // model for each click.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is shown to the user. Some
                // handlers instead pass the exception to HandleException.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbnmnuItmVoiceLoggerNSE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              #region "nsebse"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSE";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1844;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR ;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbnmnuItmVoiceLoggerBSE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              #region nsebse"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSE";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1844;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR ;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.HandleException(ex);
            }
        }
        /// <summary>
        /// From this item on, the derivatives and currency selections use report id 1853. Only the
        /// VLSelectedXchange key differs between them.
        /// </summary>
        private void RbnmnuItmNSEFO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "nsefo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR ;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Requests the report for the combined MCX and NCDEX derivatives selection, under key
        /// "MCXNCDEXFO".
        /// </summary>
        private void RbnmnuItmMCXFoNCDEXFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "mcx ncdex fo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "MCXNCDEXFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbnmnuItmMCXFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region MCXFO
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "MCXFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbnmnuItmNCDEXFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "ncdex fo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NCDEXFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.HandleException(ex);
            }
        }
        /// <summary>
        /// Requests the report for the combined NSE and BSE derivatives selection, under key
        /// "NSEFOBSEFO".
        /// </summary>
        private void RbnmnuItmNSEFoBSEFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
             #region "nsefobsefo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEFOBSEFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR ;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbmmnuItmBSEFO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region " bsefo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "BSEFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.HandleException(ex);
            }
        }
        /// <summary>
        /// Requests the report for the combined NSE and MCX currency derivatives selection, under
        /// key "NSEMCXCURRFO".
        /// </summary>
        private void RbnmnuItmNSEMCXCURR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "nsemcxcurrfo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEMCXCURRFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbnmnuItmNSECURR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               #region "nsecurrfo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSECURRFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void RbnmnuItmMCXCURR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "mcxcurrfo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "MCXCURRFO";
                ((PreRequest)RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData).totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                int reportId = 1853;
                _RChartHeader.BackendAppId = (reportId.ToString());
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                DynaPreRequestHeader oDPR;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                oDPR.responseType = "voiceloggerreport";
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The close button runs the same closing routine as the application's Closing
                // event. It passes null sender and args, so that routine must not dereference
                // either.
                Window_Closing(null, null);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // While gd is Visible (set by Restore, collapsed by Maximize), a left press on the
                // title bar goes to RestoreWindow. Otherwise the press starts a window drag.
                if (btnMaximize.Visibility == Visibility.Visible)
                {
                    WindowExtensions.RestoreWindow(this);
                }
                else
                {
                    // DragWindowfun takes the mouse event. It has to run inside this
                    // left-button-down handler while the button is still held.
                    WindowExtensions.DragWindowfun(e, true);
                }
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException is caught on its own, but it is shown in the same way
                // as every other exception: message followed by stack trace.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.Message + ex.StackTrace);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.Message + ex.StackTrace);
            }
        }
        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // gb and gd are swapped in opposite directions by Maximize and Restore. The
                // visibility of gd is what the title-bar handler reads to decide between restoring
                // and dragging.
                btnRestore.Visibility = System.Windows.Visibility.Visible;
                btnMaximize.Visibility = System.Windows.Visibility.Collapsed;

                // The work-area sizing is applied only from the Normal state. The window is sized
                // to SystemParameters.WorkArea rather than set to WindowState.Maximized, so it
                // stays clear of the taskbar.
                if (this.WindowState == WindowState.Normal)
                {
                    this.Width = SystemParameters.WorkArea.Width;
                    this.Height = SystemParameters.WorkArea.Height;
                    this.Top = SystemParameters.WorkArea.Top;
                    this.Left = SystemParameters.WorkArea.Left;
                    // CanMinimize removes the resize grip and border sizing while the window fills
                    // the work area. Restore switches back to CanResizeWithGrip.
                    this.ResizeMode = ResizeMode.CanMinimize;
                }

                // IsMaximisedOrRestore is raised only around the queuing call and lowered straight
                // after it, within this handler on the UI thread.
                IsMaximisedOrRestore = true;

                // BeginInvoke only queues SubscribeAllExchange on this window's dispatcher and
                // returns at once, so the subscription refresh runs after this handler has
                // finished and after the new size has been applied. The Status read here is taken
                // at the moment of queuing.
                DispatcherOperationStatus dpop = this.Dispatcher.BeginInvoke(new Action(SubscribeAllExchange), new object[0]).Status;

                IsMaximisedOrRestore = false;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // gd becomes Visible here. A title-bar press then calls RestoreWindow instead of
                // starting a drag.
                btnRestore.Visibility = System.Windows.Visibility.Collapsed;
                btnMaximize.Visibility = System.Windows.Visibility.Visible;

                // The restored window is 70% of the work area in each direction (half plus a
                // fifth). For a 1920 by 1040 work area that gives 1344 by 728.
                this.Width = SystemParameters.WorkArea.Width / 2 + (SystemParameters.WorkArea.Width / 5);
                this.Height = SystemParameters.WorkArea.Height / 2 + (SystemParameters.WorkArea.Height / 5);
                // The 50-unit offset from the work area's top-left corner keeps the restored
                // window inside the work area. At 70% size, a work area of at least about 167
                // units in each direction leaves room for it.
                this.Top = SystemParameters.WorkArea.Top + 50;
                this.Left = SystemParameters.WorkArea.Left + 50;
                this.ResizeMode = ResizeMode.CanResizeWithGrip;

                // IsMaximisedOrRestore is raised only around the queuing call and lowered straight
                // after it, within this handler on the UI thread.
                IsMaximisedOrRestore = true;

                // RestoreSubscribeAllExchange is queued rather than called, so it runs on the UI
                // thread once this handler returns and the window has taken its restored size and
                // position.
                DispatcherOperationStatus dpop = this.Dispatcher.BeginInvoke(new Action(RestoreSubscribeAllExchange), new object[0]).Status;

                IsMaximisedOrRestore = false;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
    }
}
