/*
 * Builds delimiter-separated request records for this control from the market-watch trade
 * container, which is split on '|' into a market type and a session ID. The market-watch builder
 * ends each record with a fixed field. The offline builder takes its last field from the shared
 * _strGraphType field, which it first sets from the current trades area. Failures are logged
 * rather than thrown, so callers must handle an empty string.
 */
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
    /// <summary>
    /// Interaction logic for UCRelativeStrength.xaml
    /// </summary>
    public partial class UCRelativeStrength
    {



        /// <summary>
        /// Record order is scrip code, "KE", session ID, market type, "KE", then the field
        /// separator and the end delimiter.
        /// </summary>
        private string frmMW_TradeScripCode(string strScripCode)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                String strTradeContainer = GetMWTradeContainer();
                // Index 0 is the market type and index 1 is the session ID, so a container "A|B"
                // gives market type "A" and session ID "B". A container without '|' makes index 1
                // throw.
                string strMarketType = strTradeContainer.Split('|')[0];
                string strSessionID = strTradeContainer.Split('|')[1];

                sb.Append(strScripCode).Append(SAConstants.RecordSeperator)
                    .Append("KE").Append(SAConstants.RecordSeperator)
                    .Append(strSessionID).Append(SAConstants.RecordSeperator)
                    .Append(strMarketType).Append(SAConstants.RecordSeperator)
                    .Append("KE").Append(SAConstants.Seperator)
                    .Append(SAConstants.EndDeliMetter);
            }

            catch (Exception ex)
            {
                // Every append comes after both splits, so a failed split leaves the builder empty
                // and the method returns an empty string.
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
            return sb.ToString();
        }

        private string frmOffline_TradeScripCode(string strSeriesName)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                String strTradeContainer = GetMWTradeContainer();
                string strMarketType = strTradeContainer.Split('|')[0];
                string strSessionID = strTradeContainer.Split('|')[1];

                // Areas 0 to 2 share one value and area 3 gets another. Any other area leaves
                // _strGraphType as an earlier call set it, so the record depends on call history.
                switch (Globals.GetTradesArea())
                {
                    case 0:
                        _strGraphType = "KE";
                        break;
                    case 1:
                        _strGraphType = "KE";
                        break;
                    case 2:
                        _strGraphType = "KE";
                        break;
                    case 3:
                        _strGraphType = "";
                        break;

                }
                // The layout matches the market-watch record except for the last field, which is
                // read from the shared _strGraphType field.
                sb.Append(strSeriesName).Append(SAConstants.RecordSeperator)
                    .Append("KE").Append(SAConstants.RecordSeperator)
                    .Append(strSessionID).Append(SAConstants.RecordSeperator)
                    .Append(strMarketType).Append(SAConstants.RecordSeperator)
                    .Append(_strGraphType).Append(SAConstants.Seperator)
                    .Append(SAConstants.EndDeliMetter);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
            return sb.ToString();
        }








        private static string GetMappedName(string strName)
        {
            // A null name skips every comparison and reaches the final return.
            if (strName != null)
            {
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
                if (strName == "" || strName == "")
                    return "";
            }
            return "";
        }


    }
}
