using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Handlers of the NSE cash feed exchange's events that InitializeExchanges wires.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>An index of the exchange is complete: its value goes to the open DOCF views, as a tick's does.</summary>
        void NCExchange_OnIndicesComplete(object sender, MarketIndex e)
        {
            if (e != null && DOCFCollection.Count > 0)
            {
                FillMarketSummarizeIndexData(e.Name, e.LTP);
            }
        }

        /// <summary>An advanced index of the exchange is complete: handled as NCExchange_OnIndicesComplete.</summary>
        void NCExchange_OnAdvIndicesComplete(object sender, MarketIndex e)
        {
            NCExchange_OnIndicesComplete(sender, e);
        }

        /// <summary>The feed exchange reported an error: it is logged.</summary>
        void NCExchange_OnErrorMessage()
        {
            TTLogger.Instance.Error("NCExchange error message");
        }

        /// <summary>
        /// The scrip master download finished: its source, count and error numbers are logged and the master is handed to
        /// the open windows and MarketData as one loaded from its file is (NCExchange_OnMasterCompletedFromFile).
        /// </summary>
        void NCExchange_OnMasterCompleted(object sender, char source, int count, string errorNos)
        {
            TTLogger.Instance.Info("NCExchange scrip master completed: " + source + " " + count + " " + errorNos);
            NCExchange_OnMasterCompletedFromFile(sender, source, count, errorNos);
        }

        /// <summary>Progress of the scrip master download is received but not shown, as NCExchange_OnLMasterProgress.</summary>
        void NCExchange_OnMasterProgress(object sender, string precentage)
        {
        }

        /// <summary>The local master load finished: its error numbers are logged.</summary>
        void NCExchange_OnLMasterCompleted(object sender, string errorNos)
        {
            TTLogger.Instance.Info("NCExchange local master completed: " + errorNos);
        }

        /// <summary>The server's scrip master version of the exchange is kept on the exchange.</summary>
        void NCExchange_OnScripMasterVersionUpdate(object sender, Constants.ExCode code, long ver)
        {
            NCExchange.Version = ver;
        }

        /// <summary>Market depth of a scrip: handed to the open depth windows through DepthPrmAndOldScrip.</summary>
        void NCExchange_OnMarketDepthReceived(object sender, MarketDepthVO e)
        {
            DepthPrmAndOldScrip(e);
        }

        /// <summary>The exchange's advances, declines and unchanged figures: handled as NCExchange_OnAdvADSComplete.</summary>
        void NCExchange_OnADSComplete(object sender, MarketADS e)
        {
            NCExchange_OnAdvADSComplete(sender, e);
        }

        /// <summary>The exchange's time update is received but not acted on here, as NCExchange_OnTickQueryData.</summary>
        void NCExchange_OnTimeUpdate(object sender, Constants.ExCode exchange)
        {
        }

        /// <summary>A graph head tick of a scrip: handed to the open DOCF views as the tick handler does.</summary>
        void NCExchange_OnIndursoftGraphHead(object sender, Tick tick)
        {
            if (tick != null && DOCFCollection.Count > 0)
            {
                FillMarketSummarizeIndexData(tick.ScripCode, tick.LTP);
            }
        }

        /// <summary>
        /// The scan server's answer to a scan's registration (field 8 the action: 1) or deletion (2), in the layout of the
        /// scanner's requests (field 2 their code): field 9 the result (IgniteConst.SUCCESS), field 10 the scan's id, name,
        /// trade type and update time joined by '$'. The client's scanner window keeps and runs a registered scan
        /// (AddScannCond) and drops a deleted one (DeleteScan); a refused request's field 10, its reason, goes to the
        /// window's messages.
        /// </summary>
        void NCExchange_OnIgniteScannerRegResponse(string[] data)
        {
            ScannerConditionDetWnd scanner = TradeTigerClient.Reference.ScannerCondition;
            if (scanner == null || data == null || data.Length <= 10)
            {
                return;
            }
            string[] scan = data[10].Split('$');
            if (data[9] != IgniteConst.SUCCESS || scan.Length < 4)
            {
                scanner.Dispatcher.BeginInvoke(new Action(() => scanner.strings.Add(data[10])));
            }
            else if (data[8] == "1")
            {
                scanner.AddScannCond(scan[0], scan[1], scan[2], scan[3]);
            }
            else if (data[8] == "2")
            {
                scanner.DeleteScan(scan[0], scan[1], scan[2], scan[3]);
            }
        }

        /// <summary>
        /// A scan's result (FeedExchange.ScannerResultResponse): its items, the codes of the scrips that meet the scan,
        /// become the rows of the client's scanner window (listBind, which its results grid shows), named from the scrip
        /// master; a status without items (a scan the server did not run) puts the scan's id and its message in the
        /// window's messages.
        /// </summary>
        void NCExchange_OnIgniteScannerRunResponse(string status, DateTime updateTime, string scanID, string message, string[] items)
        {
            ScannerConditionDetWnd scanner = TradeTigerClient.Reference.ScannerCondition;
            if (scanner == null)
            {
                return;
            }
            List<MarketWatchItem> scrips = items == null ? null : items.Select(ScannedScrip).ToList();
            scanner.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (scrips == null)
                {
                    scanner.strings.Add(scanID + ": " + message);
                    return;
                }
                scanner.listBind.Clear();
                scrips.ForEach(scanner.listBind.Add);
            }));
        }

        /// <summary>The ignite scanner's scan list response: logged.</summary>
        void NCExchange_OnIgniteScannerListResponse(List<string> datatpart)
        {
            TTLogger.Instance.Info("NCExchange ignite scan list: " + (datatpart == null ? 0 : datatpart.Count));
        }

        /// <summary>The feed asks for the ignite window: it is logged, as no ignite window is kept here.</summary>
        void NCExchange_OnIgniteWndwOpen()
        {
            TTLogger.Instance.Info("NCExchange ignite window open");
        }

        /// <summary>DOCF results are received but not acted on here, as NCExchange_OnTickQueryData.</summary>
        void NCExchange_OnDOCFCompleted(object sender, string[] data)
        {
        }

        /// <summary>News raised by the feed is received but not acted on here, as NCExchange_OnHeckylDataUpdated.</summary>
        void NCExchange_OnRaiseNews(string[] data)
        {
        }
    }
}
