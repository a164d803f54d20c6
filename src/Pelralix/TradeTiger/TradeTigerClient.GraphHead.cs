using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Thin pass-through to the trade connection: the request goes to the trading server on the primary link,
        /// in the layout of its messages (the header fields as OrderReportHeader writes them, the request in Message).
        /// </summary>
        internal void SendTradeRequest(Constants.TradeRequestTranCode tranCode, string request)
        {
            OrderReportHeader header = new OrderReportHeader();
            header.SessionId = Constants.SessionID.ToString();
            header.TransactionCode = ((int)tranCode).ToString();
            header.Message = request;
            TradingServer.SendToPrimary(header.ToString());
        }

        /// <summary>
        /// A research screen's request to unlock (the research call screen's submit and the research watches' order and
        /// call actions raise it while the terminal is locked): the terminal's PIN unlock runs, as the Generate Calls
        /// button runs it on a locked terminal; the screen's action is then taken again by the user.
        /// </summary>
        internal void UnlockModule(string moduleName)
        {
            if (Constants.IsTerminalLocked)
            {
                UnlockProcess(Constants.MessageToUnlockPin);
            }
        }

        /// <summary>
        /// A research watch asks for the market depth of a call's scrip: it opens as the stock ideas' does, when the
        /// best-five setting allows it, tagged with the Research module.
        /// </summary>
        private void OnResearchMarketDepth(object sender, Research.OrderEventArgs e)
        {
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                InvokeMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.Research);
            }
        }

        /// <summary>
        /// A research watch asks for the chart of a call's scrip: opened when the chart setting allows it, in a new
        /// window while Ctrl is held, as the stock ideas' chart opens.
        /// </summary>
        private void OnResearchGraphView(object sender, Research.OrderEventArgs e)
        {
            if (Global.UserSettings.Reference.ShowChart)
            {
                InvokeGraph(e.ExchangeName, e.ScripCode, System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control, false, false, false, null, null);
            }
        }

        /// <summary>
        /// A research watch adds its calls' scrips to the focused market watch, tagged with the Research module.
        /// </summary>
        private void OnResearchAddScrip(string action, List<MarketWatchItem> items)
        {
            if (items != null)
            {
                FeedServerExchanges.AddScrip(items, true, Constants.TTModules.Research);
            }
        }

        /// <summary>
        /// A research watch's add-scrip menu items (UCStrategyWatch.AddScrip and UCCommWatch.AddScrip raise this event for
        /// every add menu but the advance one, which raises OnAddScrip): the calls' scrips go to the focused market
        /// watch, as OnResearchAddScrip adds them; the advanced market summary keeps no scrip list.
        /// </summary>
        private void OnResearchAddScripAdvMktSummary(string action, List<MarketWatchItem> items)
        {
            OnResearchAddScrip(action, items);
        }
    }
}
