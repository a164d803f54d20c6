using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Handlers of the NSE cash feed exchange's events that InitializeExchanges wires, written from the events'
    /// delegates and the handlers of the same kind in FeedServerExchanges.13.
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

        /// <summary>The scrip master download finished: its source, count and error numbers are logged.</summary>
        void NCExchange_OnMasterCompleted(object sender, char source, int count, string errorNos)
        {
            TTLogger.Instance.Info("NCExchange scrip master completed: " + source + " " + count + " " + errorNos);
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

        /// <summary>The ignite scanner's registration response: logged.</summary>
        void NCExchange_OnIgniteScannerRegResponse(string[] data)
        {
            TTLogger.Instance.Info("NCExchange ignite scanner registration: " + (data == null ? string.Empty : string.Join(",", data)));
        }

        /// <summary>The ignite scanner's run response: its status, scan and message are logged.</summary>
        void NCExchange_OnIgniteScannerRunResponse(string status, DateTime updateTime, string scanID, string message, string[] items)
        {
            TTLogger.Instance.Info("NCExchange ignite scan " + scanID + " " + status + " " + updateTime + ": " + message);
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
