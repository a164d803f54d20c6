using System;
using System.Collections.Generic;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's handlers of the report utilities' callbacks that TradeTigerClient.WindowReferences hooks (their
    /// callers: RequestUtility, RequestUtilityNew, ReportsUtility).
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// A report utility's report request (RequestUtilityNew.UpdateExchangeRequest, TSRequest): sent on the trading
        /// link, as the report windows' requests are (SendOrderReportRequest).
        /// </summary>
        private void OnPreReqsend(string request)
        {
            TradingServer.SendToPrimary(request, false);
        }

        /// <summary>A report's scrips subscribed on the feed for their prices, or dropped.</summary>
        private void OnScripReq(List<MarketWatchItem> scrips, bool isSubscribe)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(scrips, isSubscribe, Constants.TTModules.OrderReport);
        }

        /// <summary>The scrips whose market price a report's graph asks for, subscribed on the feed.</summary>
        private void OnGraphRequestMarketPrice(List<MarketWatchItem> scrips)
        {
            FeedServerExchanges.SubscribeUnsubscribeScrip(scrips, true, Constants.TTModules.OrderReport);
        }

        /// <summary>An order or trade confirmation of a report: a line of the message board's confirmation board.</summary>
        private void OnOrderTradeConfirmation(string message, Brush color)
        {
            MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(message, color);
        }

        /// <summary>As OnOrderTradeConfirmation(string, Brush): down and red in the disconnect red, else the connect green.</summary>
        private void OnOrderTradeConfirmation(string message, BrushColor color)
        {
            bool isRed = color == BrushColor.DownColor || color == BrushColor.Red || color == BrushColor.WrongIndication;
            OnOrderTradeConfirmation(message, isRed ? Constants.DisConnectRedCOLOR : Constants.ConnectGreenCOLOR);
        }

        /// <summary>A report utility asks for the window of a report (by its name) for a customer: the report opens.</summary>
        private void OnRaiseReportWnd(string report, string customerId)
        {
            ReportsName name;
            if (Enum.TryParse(report, out name))
            {
                MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() => MainWindow.Reference.OpenNewReportWindow(name, true, customerId)));
            }
        }

        /// <summary>The report's colours changed with the prices (DPSR): the DP/SR report window is shown again.</summary>
        private void OnDynamicColor(object sender)
        {
            UpdateReportWindow(ReportsName.DPStatus, null);
        }

        /// <summary>The report utility finished the child (leg) rows of the derivative orders: their window is shown again.</summary>
        private void CreationComplete()
        {
            UpdateReportWindow(ReportsName.DerivativeDetailReport, null);
        }

        /// <summary>A report's confirmation came in on the trade link: the report's window is shown again.</summary>
        private void OnMsgConfirmation(ReportsName report)
        {
            UpdateReportWindow(report, null);
        }

        /// <summary>The limit statement asked for at run time: the cash limit statement opens (on the window's thread).</summary>
        private void OpenLimitStatement()
        {
            MainWindow.Reference.OpenCashLimitStatementRpt(null);
        }
    }
}
