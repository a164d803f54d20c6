/*
 * Ribbon menu click handlers that each send a voice logger report request for one exchange or
 * exchange group. Every handler runs the same steps in the same order. It sets IsVoiceLoggerClick
 * and VLSelectedXchange on the shared TradeTigerClient.Reference and zeroes the shared
 * totalCrntRecdCountNCOrder counter. It then builds an OrderReportHeader, wraps it in a
 * DynaPreRequestHeader with the connector token, and passes the wrapper's string form to
 * FetchVoiceLogger on a new Decoder. The handlers differ only in the selection string, the report
 * id (1844 in the first three, 1853 in the rest) and whether a failure goes to a message box or to
 * Logger.Logger.HandleException.
 */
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
        /// Sends the voice logger request with selection "NSEBSE" and report id 1844. Nothing in
        /// the request depends on sender or e, so any click on this item sends the same request
        /// apart from the session, user and token values read at that moment.
        /// </summary>
        private void RbnMnuItmNSEBSE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              #region "nse | bse"
                // Both client fields are assigned before FetchVoiceLogger is called, so they are
                // already in place when it runs. They live on a shared reference, so each later
                // click of any handler in this file overwrites them.
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEBSE";
                // Zeroes the shared record counter so the count for this request starts from
                // nothing. If a later step throws, the counter stays at zero and
                // IsVoiceLoggerClick stays true, because the catch block does not restore them.
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                // The header comes from GetOrderReportHeader and every field the request needs is
                // assigned below, so the values set here are the ones sent regardless of what the
                // factory prefilled.
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                // The report id is used twice, as BackendAppId and as the prefix of RequestId.
                // Changing it here changes both.
                int reportId = 1844;
                _RChartHeader.BackendAppId = (reportId.ToString());
                // RequestId is the report id text with the user id appended and no separator. For
                // example, id 1844 and user id "U77" give "1844U77", so two users requesting the
                // same report get different ids.
                _RChartHeader.RequestId = (reportId.ToString() + Constants.UserID);
                // ReportType, Exchange and ExchangeCode are the same fixed literals in every
                // handler in this file, so the header itself does not say which exchange was
                // chosen. The only exchange-specific value this code sets is VLSelectedXchange on
                // the client.
                _RChartHeader.ReportType = ("REPORT_TYPE");
                _RChartHeader.Exchange = ("EXCHANGE");
                _RChartHeader.ExchangeCode = ("EXCHANGE");
                // Segment is set to an empty string, not left unset, in all twelve handlers.
                _RChartHeader.Segment = ("");
                _RChartHeader.UserId = (Constants.UserID);
                // The wrapper carries the header plus the request metadata. The header must be
                // fully filled in before it is attached, because only the wrapper's string form is
                // handed on.
                DynaPreRequestHeader oDPR ;
                oDPR = GetdynaPreRequestHeader();
                oDPR.Header = (_RChartHeader);
                // Connector.GetToken is called separately for token and publicToken. This code
                // does not check that the two calls return the same value.
                oDPR.token = (Connector.GetToken());
                oDPR.publicToken = (Connector.GetToken());
                // requestData, responseData and action are sent as empty strings. The request is
                // identified only by the header fields and responseType.
                oDPR.requestData = (string.Empty);
                oDPR.responseData = (string.Empty);
                oDPR.action = (string.Empty);
                // responseType is "voiceloggerreport" in every handler. The exchange choice
                // travels only through the client fields set at the start.
                oDPR.responseType = "voiceloggerreport";
                // A new Decoder is built on each click around the shared client reference, and the
                // request goes out as oDPR.ToString(). The second argument is false in all twelve
                // handlers.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, to the user. Whatever
                // was assigned before the failure is left as it was.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "NSE" and report id 1844. Its steps match
        /// the NSEBSE handler apart from the selection string.
        /// </summary>
        private void RbnmnuItmVoiceLoggerNSE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              #region "nsebse"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSE";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                // Report id 1844 is shared with the NSEBSE handler, so the two requests differ on
                // the wire only in session, user and token values.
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
                // Failures here are shown in a message box, as in the NSEBSE handler.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Uses report id 1844 like the two handlers above. Unlike them, it sends failures to the
        /// logger instead of showing them.
        /// </summary>
        private void RbnmnuItmVoiceLoggerBSE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              #region nsebse"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSE";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // Logger.Logger.HandleException receives the exception here, so the user sees no
                // message box from this handler.
                Logger.Logger.HandleException(ex);
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "NSEFO". From here on, every handler uses
        /// report id 1853 instead of 1844.
        /// </summary>
        private void RbnmnuItmNSEFO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "nsefo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                // With 1853 the RequestId prefix changes too; user id "U77" gives "1853U77" here,
                // against "1844U77" in the first three handlers.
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
                // Same call and flag as the other handlers. Only the client selection string and
                // the report id embedded in the header distinguish this request.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with the combined selection "MCXNCDEXFO" and report id
        /// 1853.
        /// </summary>
        private void RbnmnuItmMCXFoNCDEXFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "mcx ncdex fo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                // The selection is a single combined string, not two separate requests, so one
                // fetch is made for this menu item.
                TradeTigerClient.Reference.VLSelectedXchange = "MCXNCDEXFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "MCXFO" and report id 1853. Its body
        /// matches the MCX and NCDEX handler apart from the selection string.
        /// </summary>
        private void RbnmnuItmMCXFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region MCXFO
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "MCXFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // As elsewhere, the shared client fields set above must be assigned before this
                // call.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "NCDEXFO" and report id 1853. Failures go
        /// to the logger, not a message box.
        /// </summary>
        private void RbnmnuItmNCDEXFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "ncdex fo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NCDEXFO";
                // The counter reset happens even though the header and token come later, so a
                // failure in those steps still leaves it at zero.
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // Logger.Logger.HandleException receives the exception; nothing is shown to the
                // user from this handler.
                Logger.Logger.HandleException(ex);
            }
        }
        /// <summary>
        /// Sends the voice logger request with the combined selection "NSEFOBSEFO" and report id
        /// 1853, as one request.
        /// </summary>
        private void RbnmnuItmNSEFoBSEFo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
             #region "nsefobsefo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEFOBSEFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // Same fetch call as the other handlers. A new Decoder instance is created for
                // this click too.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "BSEFO" and report id 1853. Like the NCDEX
        /// handler, it logs failures instead of showing them.
        /// </summary>
        private void RbmmnuItmBSEFO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region " bsefo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "BSEFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // Logger.Logger.HandleException receives the exception here.
                Logger.Logger.HandleException(ex);
            }
        }
        /// <summary>
        /// Sends the voice logger request with the combined selection "NSEMCXCURRFO" and report id
        /// 1853.
        /// </summary>
        private void RbnmnuItmNSEMCXCURR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "nsemcxcurrfo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSEMCXCURRFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
                OrderReportHeader _RChartHeader ;
                _RChartHeader = GetOrderReportHeader();
                _RChartHeader.SessionID = (Constants.SessionID.ToString());
                // All the handlers that use 1853 send identical headers apart from session, user
                // and token. The selection string on the client is their only difference.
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
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "NSECURRFO" and report id 1853.
        /// </summary>
        private void RbnmnuItmNSECURR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               #region "nsecurrfo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "NSECURRFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // The wrapper's string form is built at call time, so it includes the token values
                // read just above.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
              #endregion
            }
            catch (Exception ex)
            {
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Sends the voice logger request with selection "MCXCURRFO" and report id 1853. It is the
        /// last of the twelve handlers, all of which follow the same step order.
        /// </summary>
        private void RbnmnuItmMCXCURR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region "mcxcurrfo"
                TradeTigerClient.Reference.IsVoiceLoggerClick = true;
                TradeTigerClient.Reference.VLSelectedXchange = "MCXCURRFO";
                RequestUtility.OBJRequestMastyerHolder.oWriteVoiceLoggerData.totalCrntRecdCountNCOrder = 0;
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
                // Sends the request. A click on another item afterwards overwrites the client
                // selection and resets the shared counter again.
                new Decoder(TradeTigerClient.Reference).FetchVoiceLogger(oDPR.ToString(), false);
                #endregion
            }
            catch (Exception ex)
            {
                // A failure shows the exception text in a message box.
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }
    }
}
