using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The set-up and first load of a feed exchange that the client's FeedServerExchanges calls before and after it
    /// attaches its handlers (as those calls and FeedExchange.Init use them), and its scrip master request.
    /// </summary>
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Sets the exchange up as Init does: its code, exchange code and name, and empty scrip master holders. No socket
        /// is opened here: the feed comes through the client's feed server connection. The thread counts are not used.
        /// The market watch, market depth and MF tick holders (AddedMarketWatch, AddedMarketDepth, AddedMFMarketWatch) start empty.
        /// </summary>
        public void Connect(Constants.ExCode excode, string exchangeCode, string exchangeName, int feedThreadCount, int graphThreadCount, int otherThreadCount, int generalThreadCount, int reservedThreadCount)
        {
            this._exchangeCode = excode;
            ExchangeCode = exchangeCode;
            ExchangeName = exchangeName;
            ReverseScripMaster = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            ScripMaster = new Dictionary<string, ScripMaster>();
            AddedMarketWatch = new Dictionary<string, DataModel.MarketWatchVO>();
            AddedMarketDepth = new Dictionary<string, DataModel.MarketDepthVO>();
            AddedMFMarketWatch = new Dictionary<string, DataModel.MFTick>();
        }

        /// <summary>
        /// Loads the scrip master that the exchange keeps on disk (DeSerializeScripMasterData) and, when one is found,
        /// raises OnMasterCompletedFromFile with the number of scrips loaded. False when none is found (the caller has to
        /// download the master, as the exchanges' DeSerializeScripMasterData say).
        /// </summary>
        public bool LoadData()
        {
            if (DeSerializeScripMasterData(null) == null)
                return false;
            RaiseOnMasterCompletedFromFile('F', ReverseScripMaster.Count, string.Empty);
            return true;
        }

        /// <summary>
        /// The exchange's scrip master request in the layout of the feed link's requests (ScripMasterCache, the MF
        /// exchange's DownloadMFMaster): "T=T", the session id, the code Master, the exchange's name, "T" and its feed
        /// code, joined by RequestSplit and ended by RequestEnd.
        /// </summary>
        public string MasterRequest()
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
            buffer.Append((int)Constants.RequestTranCode.Master).Append(Constants.RequestSplit);
            buffer.Append(ExchangeName).Append(Constants.RequestSplit).Append("T").Append(Constants.RequestSplit);
            buffer.Append(ExchangeCode).Append(Constants.RequestEnd);
            return buffer.ToString();
        }
    }
}
