using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceModel;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void ScannerCondition_OnScanListRequest(string mentorDate, string userDate)
        {
            StringBuilder requestMessage = new StringBuilder();

            try
            {
                // Back-office users and holders of the Module43 access right get the ALL order
                // type; everyone else is limited to CNC.
                bool isAllScrips = Helper.IsBackOfficeUser() || UserInfo.DicModule.ContainsKey(TradeTiger.Global.Constants.eAccessModule.Module43);
                // The order type number doubles as the transaction code in the request.
                int tranCode = isAllScrips
                    ? (int)TradeTiger.Ticker.Global.Enum.eOrderType.ALL
                    : (int)TradeTiger.Ticker.Global.Enum.eOrderType.CNC;

                // Prepare the subscribe request message to server
                requestMessage.Append(Constants.SERVER_REQUEST_MSG_START_CHAR).Append(Constants.DELIMITER_MSG)
                    .Append(Constants.SessionID).Append(Constants.DELIMITER_MSG)
                    .Append(tranCode).Append(Constants.DELIMITER_MSG)
                    .Append(Helper.GetSegment(tranCode.ToString(), Constants.SCANNER_SCRIP_LIST_REQUEST)).Append(Constants.DELIMITER_MSG)
                    .Append(Constants.CompanyNameKeyList).Append(Constants.DELIMITER_MSG)
                    .Append(Constants.NSE).Append(Constants.MSG_ATTR_DELIMITER)
                    .Append(Constants.SearchText).Append(Constants.MSG_ATTR_DELIMITER)
                    .Append(3).Append(Constants.MSG_ATTR_DELIMITER)
                    .Append(mentorDate).Append(Constants.MSG_ATTR_DELIMITER);
                requestMessage.Append(userDate);
                // Only the CNC-restricted request carries the extra attribute 1 and an extra
                // message delimiter before the end character; the ALL request ends straight after
                // the user date.
                if (!isAllScrips)
                {
                    requestMessage.Append(Constants.MSG_ATTR_DELIMITER).Append(1).Append(Constants.DELIMITER_MSG);
                }
                requestMessage.Append(Constants.SERVER_REQUEST_MSG_END_CHAR);

                // Send message to server
                TradingServer.SendToPrimary(requestMessage.ToString(), false);

                // The dates are logged only after a send that did not throw.
                GeneralEvents.Reference.LogInfo("#Scanner User Date " + userDate + " Mentor Date " + mentorDate);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Scanner:ScannerCondition_OnScanListRequest", ex);
            }
        }
    }
}
