namespace Pelralix.TradeTiger.TraderLibrary
{
    using System;
    using System.Collections.Generic;
    using Pelralix.TradeTiger.Global;

    public abstract partial class FeedExchange
    {
        /// <summary>The rows of the relative strength answer read so far (ReadRelativeStrength).</summary>
        private int ba;

        /// <summary>
        /// A relative strength answer of the feed link (FeedDataProcessor.IntegrateData: code RelativeStrength, 3042, in
        /// field 7), read as processFeedQueueHandler's relative strength case (FEED_RSI_DATA_UPDATE) reads
        /// it: the feed's RSI record reads the message text, and
        /// once the answer's rows are all in, each row (exchange, token, close, relative strength; for a request kind
        /// outside 1 to 3 its Bollinger bands too) goes to the relative strength listeners as an RSIDataSelective.
        /// </summary>
        public void ReadRelativeStrength(string data)
        {
            var rsidata = new FeedStructures.RSI();
            rsidata.Unmarshal(data);
            int totalrows = rsidata.totalrows;
            int reponserows = rsidata.reponserows;
            string exchange = new string(rsidata.exchange);
            int refreshAll = rsidata.refreshall;
            if (totalrows > 0 && reponserows > 0)
            {
                // ba keeps the running row count across RSI packets and is reset
                // to zero once a batch is complete, before it is read, so a row
                // that fails to read does not block later batches. A count past
                // the total (a lost or repeated packet) restarts with this packet.
                ba = ba + reponserows;
                if (ba > totalrows)
                    ba = reponserows;
                if (totalrows == ba)
                {
                    ba = 0;
                    List<RSIDataSelective> lstRSIData = new List<RSIDataSelective>();
                    foreach (FeedStructures.IStructBase ibase in rsidata.objArrayList)
                    {
                        RSIDataSelective objRSIData = new RSIDataSelective();
                        FeedStructures.RSIDataIndex rsi = (FeedStructures.RSIDataIndex)ibase;
                        objRSIData.ExchangeCode = rsi.exchangecode;
                        objRSIData.Close = rsi.close;
                        // Convert.ToInt32 throws on a token that is not numeric or
                        // is out of range.
                        objRSIData.Token = Convert.ToInt32(rsi.token);
                        objRSIData.RSI = rsi.rsival;
                        // Items are read as RSIStockData, with Bollinger bands,
                        // only when refreshall is outside 1 to 3; for those three
                        // values only the index fields are read. A cast that does
                        // not match the item type throws, and this case has no
                        // catch of its own.
                        if (refreshAll != 1 && refreshAll != 2 && refreshAll != 3)
                        {
                            var rsiStock = (FeedStructures.RSIStockData) ibase;
                            objRSIData.BBUpper = Convert.ToInt32(rsiStock.BB_Upper);
                            objRSIData.BBLower = Convert.ToInt32(rsiStock.BB_Lower);
                        }
                        lstRSIData.Add(objRSIData);
                    }
                    OnRSIRecevied(this, exchange, lstRSIData, refreshAll);
                }
            }
        }

        /// <summary>
        /// A whole relative strength answer, handed to the listeners of the exchange's relative strength rows
        /// (OnRelativeStrengthByte: the relative strength page's analyser) under the answer's exchange, with the kind of
        /// request it answers. The rows carry their scrip's token, which names the scrip as the analyser's text answers
        /// name it (their first field, the scrip code, is the row's ScripName).
        /// </summary>
        private void OnRSIRecevied(object sender, string exchange, List<RSIDataSelective> rows, int refreshAll)
        {
            rows.ForEach(row => row.ScripName = row.Token.ToString());
            RaiseOnRsCompletedByte(exchange, rows, refreshAll);
        }
    }
}
