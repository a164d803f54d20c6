using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;
using TradeServer;
using Xunit;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    public class ResearchTests
    {
        private static ResearchCallBaseData Call(string side, string status, string cmp, string entry, string target1, string target2)
        {
            return new ResearchCallBaseData
            {
                OrderTradeType = side, CallStatus = status, CMP = cmp,
                BuySellRate1 = entry, Target1 = target1, Target2 = target2
            };
        }

        [Fact]
        public void AnOpenCallShowsItsReturnsFromThePriceAndIsClosedByItsCloseCode()
        {
            ResearchCallBaseData call = Call("BUY", "OP", "200", "160", "240", "250");
            call.CloseCallType = "OP";

            Assert.Equal("25", call.Returns);
            Assert.Equal("25%", call.ToDateReturn);
            Assert.Equal("OP", call.StatusForGrid);

            call.CloseCallType = "TA";
            call.CallStatus = "CL";
            call.ExitPrice = "240";

            Assert.Equal("CL", call.StatusForGrid);
            Assert.Equal("Target 1 Achieved", call.Remarks);
            Assert.Equal(" - ", call.Returns);
            Assert.Equal("50%", call.ToDateReturn);
        }

        [Fact]
        public void ASellCallGainsWhenThePriceFallsAndUsesTargetOneWithoutTargetTwo()
        {
            ResearchCallBaseData call = Call("SELL", "PC", "200", "250", "150", "0");

            Assert.Equal("25", call.Returns);
            Assert.Equal("20%", call.ToDateReturn);
        }

        [Fact]
        public void WithoutAPriceOrAnEntryRateNoReturnIsShown()
        {
            Assert.Equal(string.Empty, Call("BUY", "OP", "", "160", "240", "250").Returns);
            Assert.Equal(string.Empty, Call("BUY", "OP", "200", "0", "240", "250").ToDateReturn);
            Assert.Equal(string.Empty, Call("HOLD", "OP", "200", "160", "240", "250").Returns);
        }

        // A call bound to a grid tells it of every figure worked out from a value that changes, so the grid reads them
        // again: the close code gives the remark and grid status, the call status the open quantity and returns, the exit
        // price the return to date and the profit or loss its average.
        [Fact]
        public void AChangedCallTellsItsGridOfTheFiguresWorkedOutFromTheChange()
        {
            ResearchCallBaseData leg = Call("BUY", "OP", "200", "160", "240", "250");
            SimpleResearchCall call = new SimpleResearchCall { OrderTradeType = "BUY", CallStatus = "OPEN", CMP = "200", BuySellRate1 = "160", Target1 = "240" };
            List<string> told = new List<string>();
            leg.PropertyChanged += (sender, e) => told.Add(e.PropertyName);
            call.PropertyChanged += (sender, e) => told.Add(e.PropertyName);
            Func<Action, HashSet<string>> toldBy = change => { told.Clear(); change(); return new HashSet<string>(told); };

            Assert.Superset(new HashSet<string> { "Remarks", "StatusForGrid" }, toldBy(() => leg.CloseCallType = "TA"));
            Assert.Superset(new HashSet<string> { "OpenQuantity", "Returns", "ToDateReturn" }, toldBy(() => leg.CallStatus = "CL"));
            Assert.Contains("ToDateReturn", toldBy(() => leg.ExitPrice = "240"));
            Assert.Contains("ProfitLossAvg", toldBy(() => leg.ProfitLoss = "12.345"));

            Assert.Superset(new HashSet<string> { "Returns", "ToDateReturn" }, toldBy(() => call.CallStatus = "TARGET1HIT"));
            Assert.Contains("ToDateReturn", toldBy(() => call.ExitPrice = "240"));
            Assert.Contains("ProfitLossAvg", toldBy(() => call.ProfitLoss = "12.345"));
            Assert.Contains("TimeFrame", toldBy(() => call.TimeFrame = "Intraday"));
        }

        [Fact]
        public void CloseCodesGroupIntoOpenClosedAndPartlyClosed()
        {
            ResearchCallBaseData call = new ResearchCallBaseData();
            foreach (string code in new[] { "T1", "HD" }) { call.CloseCallType = code; Assert.Equal("OP", call.StatusForGrid); }
            foreach (string code in new[] { "SL", "SL1", "EX", "BP", "BL", "ES" }) { call.CloseCallType = code; Assert.Equal("CL", call.StatusForGrid); }
            foreach (string code in new[] { "PP", "PE" }) { call.CloseCallType = code; Assert.Equal("PC", call.StatusForGrid); }

            call.CloseCallType = "XX";
            Assert.Throws<ArgumentException>(() => call.StatusForGrid);
            Assert.Equal(string.Empty, call.Remarks);
        }

        [Fact]
        public void ProductsFallIntoBasicOrAdvancedAndIntoTheirWatches()
        {
            Assert.Equal("Basic", ResearchUtility.IsBasicResearchCall(ResearchUtility.ResNiftyPairTrading));
            Assert.Equal("Advanced", ResearchUtility.IsBasicResearchCall(ResearchUtility.ResIntraday));
            Assert.Equal("Advanced", ResearchUtility.IsBasicResearchCall("unknown"));
            Assert.True(ResearchUtility.IsCommWatchCall(ResearchUtility.ResInterCommSpread));
            Assert.False(ResearchUtility.IsCallWatchCall(ResearchUtility.ResIntraday));
            Assert.True(ResearchUtility.IsTodayWatchCall(ResearchUtility.ResIntraday));
        }

        // A call generated on the research call screen (its legs in the research message layout, as the screen hands
        // them to the client: AdvancedResearchCall.GetResearchRecords) is published on the trading link in the request
        // the client sends (ResearchMaster.GetResearchRequest, ResearchCall) to the stand-in server, which answers with
        // the call it keeps; the answer is read as the general trade link reads a research list (GETExchange: the
        // header, then the body from the tenth field cut into messages at "#!"; GETExchange does not load under Mono) and
        // taken into the research master (UpdateResearchCalls), whose intraday holder the today's calls watch shows.
        [Fact]
        public void AGeneratedCallIsPublishedAndComesBackIntoTheHolderOfItsProduct()
        {
            AdvancedResearchCall generated = new AdvancedResearchCall { ProductType = Research_Constants.INTRADAY, CallName = "Test call" };
            generated.ResearchDataList.Add(new ResearchCallBaseData { Exchange = "NC", ScripCode = "1594", ScripName = "INFOSYS LTD", OrderTradeType = "BUY", Quantity = "5", BuySellRate1 = "1500.00", Target1 = "1560.00", StopLoss1 = "1470.00" });
            string scrips = Path.GetTempFileName();
            File.WriteAllLines(scrips, new[] { "NC|EQ|1594|INFOSYS LTD|152000" });
            string[] reply;
            using (Server server = new Server(Scrip.Load(scrips), 0))
            {
                server.Start();
                CRawSClient link = new CRawSClient { EOL = "EOT" };
                List<string[]> replies = new List<string[]>();
                ManualResetEventSlim connected = new ManualResetEventSlim();
                link.OnConnected += (sender, e) => connected.Set();
                link.OnDataIn += (sender, e) => { string[] fields = link.TakeReply(e); if (fields != null) lock (replies) { replies.Add(fields); Monitor.PulseAll(replies); } };
                link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
                Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));
                link.SendBytes(Encoding.Default.GetBytes(ResearchMaster.GetResearchRequest(TradeRequestTranCode.ResearchCall, "1", generated.GetResearchRecords())));
                lock (replies)
                {
                    while (replies.Count == 0)
                        Assert.True(Monitor.Wait(replies, TimeSpan.FromSeconds(10)));
                    reply = replies[0];
                }
                link.Disconnect();
            }
            File.Delete(scrips);

            OrderReportHeader header = OrderReportHeader.GetHeader(reply);
            Assert.Equal(new[] { "GEN", ((int)TradeRequestTranCode.ResearchIdeaListResp).ToString(), "1" }, new[] { header.ExCode, header.TranCode, header.MessageCount });
            List<ResearchResponse> messages = string.Join("|", reply, 9, reply.Length - 9).Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries).Select(record => new ResearchResponse(record)).ToList();
            Assert.True(messages.Single().IsParsed);
            ResearchMaster.OBJResearchMasterHolder.UpdateResearchCalls(messages);

            SimpleResearchCall call = ResearchMaster.OBJResearchMasterHolder.objResIntraday.GetCall(messages[0].MasterResearchID);
            Assert.Equal(new[] { "Test call", "1594", "INFOSYS LTD", "BUY", "5", "1560.00", "1470.00", "Open", messages[0].MasterResearchID + "-1" },
                new[] { call.CallName, call.ScripCode, call.ScripName, call.OrderTradeType, call.Quantity, call.Target1, call.StopLoss1, call.Status, call.ResearchUniqueID });
            Assert.True(DateTime.Parse(call.CreatedDateTime) > DateTime.Now.AddMinutes(-5));
        }

        // A reply's call goes to the holder whose product type it names: a newer message of a call replaces the call of
        // the same id there, and a call of a product that no holder keeps is taken nowhere.
        [Fact]
        public void AResearchMessageReplacesTheCallOfItsIdInTheHolderOfItsProductOnly()
        {
            Func<string, string, string, ResearchResponse> message = (id, product, target) => new ResearchResponse("MasterResearchID=" + id + "|ProductType=" + product + "|ScripCode=2885|Recommendation=SELL|Target1=" + target + "|Status=Open");
            ResearchMaster master = ResearchMaster.OBJResearchMasterHolder;

            master.UpdateResearchCalls(new[] { message("R-900", Research_Constants.BTST, "2400") });
            master.UpdateResearchCalls(new[] { message("R-900", Research_Constants.BTST, "2380"), message("R-901", "NoSuchProduct", "1") });

            Assert.Equal(new[] { "2380" }, master.objResBTST.ResearchCalls.Where(c => c.MasterResearchID == "R-900").Select(c => c.Target1));
            Assert.Equal("SELL", master.objResBTST.GetCall("R-900").OrderTradeType);
            Assert.Null(master.objResBTST.GetCall("R-901"));
            Assert.Null(master.objResIntraday.GetCall("R-901"));
        }

        // A research message is read whole when its text holds '=' and when its record ends with the separator: it
        // counts as parsed (GETExchange keeps only parsed messages) and its call keeps the whole text.
        [Fact]
        public void AResearchMessageClosedByItsSeparatorKeepsATextThatHoldsAnEqualsSign()
        {
            ResearchResponse message = new ResearchResponse("MasterResearchID=R-910|ProductType=" + Research_Constants.BTST + "|ScripCode=2885|Recommendation=BUY|Status=Open|Message=Exit below 2400, SL=2380|");

            Assert.True(message.IsParsed);
            ResearchMaster.OBJResearchMasterHolder.UpdateResearchCalls(new[] { message });
            Assert.Equal("Exit below 2400, SL=2380", ResearchMaster.OBJResearchMasterHolder.objResBTST.GetCall("R-910").Message);
        }

        // A multi-leg call goes out as one research message a leg (the call's fields with each leg's, the leg's side as
        // the Recommendation) and the messages of its legs make the call again, as a multi-leg holder takes it.
        [Fact]
        public void AMultiLegCallReadsBackFromTheMessagesOfItsLegs()
        {
            AdvancedResearchCall pair = new AdvancedResearchCall { MasterResearchID = "7", ProductType = Research_Constants.PAIRTRADING, CallName = "Pair" };
            pair.ResearchDataList.Add(new ResearchCallBaseData { ResearchUniqueID = "7-1", Exchange = "NC", ScripCode = "2885", OrderTradeType = "BUY", Target1 = "2480" });
            pair.ResearchDataList.Add(new ResearchCallBaseData { ResearchUniqueID = "7-2", Exchange = "BC", ScripCode = "500209", OrderTradeType = "SELL", Target1 = "1500" });

            AdvancedResearchCall back = new AdvancedResearchCall(pair.GetResearchRecords().Select(record => new ResearchResponse(record)));

            Assert.Equal(new[] { "7", Research_Constants.PAIRTRADING, "Pair" }, new[] { back.MasterResearchID, back.ProductType, back.CallName });
            Assert.Equal(new[] { "7-1 NC 2885 BUY 2480", "7-2 BC 500209 SELL 1500" },
                back.ResearchDataList.Select(leg => string.Join(" ", leg.ResearchUniqueID, leg.Exchange, leg.ScripCode, leg.OrderTradeType, leg.Target1)));
        }

        // The day's saved stock idea list (SerializeResearchData, read back by DeserializeResearchList) is read with the
        // types the program writes there only: a list holding an idea of another type loads nothing, and a list of
        // stock ideas comes back.
        [Fact]
        public void TheSavedStockIdeaListLoadsOnlyTheTypesTheProgramWritesThere()
        {
            StockIdeaProcessor processor = StockIdeaProcessor.OBJStockIdeaHolder;
            try
            {
                StockIdeaProcessor.StockIdeaAllCalls.Add(new OtherStockIdea { IdeaId = "I-1", TokenNo = "2885" });
                processor.SerializeResearchData();
                StockIdeaProcessor.StockIdeaAllCalls.Clear();
                processor.DeserializeResearchList("TradingIdeasDataSerialization", "AllCalls", TradeRequestTranCode.ResearchHistoricalDataResponsCode);
                Assert.Empty(StockIdeaProcessor.StockIdeaAllCalls);

                StockIdeaProcessor.StockIdeaAllCalls.Add(new ResearchStockIdea { IdeaId = "I-2", TokenNo = "2885", CMP = 2450.5f });
                processor.SerializeResearchData();
                StockIdeaProcessor.StockIdeaAllCalls.Clear();
                processor.DeserializeResearchList("TradingIdeasDataSerialization", "AllCalls", TradeRequestTranCode.ResearchHistoricalDataResponsCode);
                ResearchStockIdea loaded = StockIdeaProcessor.StockIdeaAllCalls.Single();
                Assert.Equal(new object[] { "I-2", "2885", 2450.5f }, new object[] { loaded.IdeaId, loaded.TokenNo, loaded.CMP });
            }
            finally
            {
                StockIdeaProcessor.StockIdeaAllCalls.Clear();
            }
        }

        [Serializable]
        private class OtherStockIdea : ResearchStockIdea
        {
        }
    }
}
