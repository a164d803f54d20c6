using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Charts;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        private string frmMW_Trade(string strIndex, string strDate)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                String strTradeContainer = GetMWTradeContainer();
                // The container must hold at least "marketType|sessionID". Without a '|' the [1]
                // index throws, the exception is logged, and the method returns an empty string
                // because nothing has been appended yet.
                string strMarketType = strTradeContainer.Split('|')[0];
                string strSessionID = strTradeContainer.Split('|')[1];

                // Field order is positional: index, date, session, market type and module name are
                // split by RecordSeperator. Only the last field is closed with Seperator and then
                // EndDeliMetter.
                sb
                     .Append(strIndex).Append(SAConstants.RecordSeperator)   //1
                     .Append(strDate).Append(SAConstants.RecordSeperator)    //2
                     .Append(strSessionID).Append(SAConstants.RecordSeperator) //3
                     .Append(strMarketType).Append(SAConstants.RecordSeperator) //4
                    .Append(Constants.ModuleName).Append(SAConstants.Seperator).Append(SAConstants.EndDeliMetter); //5

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
            return sb.ToString();
        }

        private string frmOffline_Trade(string strScripcode, string strDate)
        {
            StringBuilder sbReply = new StringBuilder();
            try
            {
                String strTradeContainer = GetMWTradeContainer();
                string strMarketType = strTradeContainer.Split('|')[0];
                string strSessionID = strTradeContainer.Split('|')[1];

                // Trade area 0 replaces the caller's scrip code with Globals.SelectedScripCode,
                // and area 1 replaces it with a fixed literal. Areas 2 and 3 keep the argument. As
                // above, other areas reuse the previous _strGraphType.
                switch (Globals.GetTradesArea())
                {
                    case 0:
                        _strGraphType = "KE";
                        strScripcode = Globals.SelectedScripCode;
                        break;
                    case 1:
                        _strGraphType = "KE";
                        strScripcode = "KE";
                        break;
                    case 2:
                        _strGraphType = "KE";
                        break;
                    case 3:
                        _strGraphType = "";
                        break;

                }

                sbReply.Append(strScripcode).Append(SAConstants.RecordSeperator)  //1
                    .Append(strDate).Append(SAConstants.RecordSeperator)  //2
                    .Append(strSessionID).Append(SAConstants.RecordSeperator)   //3
                    .Append(strMarketType).Append(SAConstants.RecordSeperator)   //4
                    .Append(_strGraphType).Append(SAConstants.Seperator) //5
                    .Append(SAConstants.EndDeliMetter);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
            return sbReply.ToString();
        }

        /// <summary>
        /// With no handler attached, the request is dropped without notice.
        /// </summary>
        private void UseExternalConnection(string strInput)
        {
            if (OnFeedRequest != null)
            {
                OnFeedRequest(strInput);
            }
        }

        private void MenuIsEnabled(bool blnIsEnabled)
        {
            try
            {
                if (btnGetData != null)
                {
                    // Calls from a background thread are queued to the button's dispatcher and
                    // return at once. The enabled state therefore changes later, not by the time
                    // this call returns.
                    if (btnGetData.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        btnGetData.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                        {
                            MenuIsEnabled(blnIsEnabled);
                        });
                        return;
                    }
                    else
                    {
                        btnGetData.IsEnabled = blnIsEnabled;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown to the user in a box rather than written to the log.
                GeneralEvents.Reference.ShowExceptionBox(this, "SetandWriteErrorLog: Exception_Message= " + ex.Message + ", Stack_Trace= " + ex.StackTrace);
            }

        }

        public string GetIndexCodeFromName(string IndexName)
        {
            string strIndexCode = string.Empty;
            try
            {
                // FirstOrDefault gives null, not string.Empty, when no index has this name. On the
                // first match with a duplicated name, the first entry wins.
                strIndexCode = cmbOptionIndexCodesList.Where(x => x.IndexName == IndexName).Select(x => x.IndexCode).FirstOrDefault();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
            return strIndexCode;
        }
    }
}
