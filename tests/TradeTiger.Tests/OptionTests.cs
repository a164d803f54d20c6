using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Xunit;

namespace TradeTiger.Tests
{
    public class OptionTests
    {
        // One strike of 100 (call 101, put 201, lot 50) and the call at 105 (token 102), strikes 5.00 apart.
        private static CCOmmon Chain()
        {
            var chain = new CCOmmon();
            chain.kcalltokenVcallputpair[101] = new CCOmmon.CallPutPair { CallToken = 101, PutToken = 201, StrikePrice = 100, Lotsize = 50, strikeDiff = 500 };
            chain.kputtokenVcallputpair[201] = chain.kcalltokenVcallputpair[101];
            chain.kcallStrikevsToken[10500] = 102;
            Quote(chain, 101, 10, 11);
            Quote(chain, 201, 8, 9);
            Quote(chain, 102, 3, 4);
            return chain;
        }

        private static void Quote(CCOmmon chain, int token, double buyerPrice, double sellerPrice)
        {
            chain.KtokenVPricestruct[token] = new CCOmmon.pricestruct { token = token, buyerprice = buyerPrice, sellerprice = sellerPrice };
        }

        [Fact]
        public void StraddleFromTheFactoryPricesBothLegsOfTheStrike()
        {
            IStrategy straddle = StrategyFactory.GetStgyObject(Strategy.Straddle, 101, Chain());

            Assert.Equal(18, straddle.LongDiff());
            Assert.Equal(20, straddle.ShortDiff());
            Assert.Equal(new[] { "1:1_TT", ":C:100:50", ":P:100:50" }, straddle.StrategyTT);
        }

        [Fact]
        public void StrapCountsTheCallTwiceAndStripThePut()
        {
            CCOmmon chain = Chain();
            IStrategy strap = StrategyFactory.GetStgyObject(Strategy.strap, 101, chain);
            IStrategy strip = StrategyFactory.GetStgyObject(Strategy.strip, 101, chain);

            Assert.Equal(2 * 10 + 8, strap.LongDiff());
            Assert.Equal(":C:100:100", strap.StrategyTT[1]);
            Assert.Equal(11 + 2 * 9, strip.ShortDiff());
            Assert.Equal(":P:100:100", strip.StrategyLTT[2]);
        }

        [Fact]
        public void CallSpreadBuysTheStrikeAndSellsTheNextOne()
        {
            IStrategy spread = StrategyFactory.GetStgyObject(Strategy.OneStrikeCallSpread, 101, Chain());

            Assert.Equal(10 - 4, spread.LongDiff());
            Assert.Equal(new[] { "1 C MKT", "C 100 B 50", "C 105 S 50" }, spread.StrategyTT);
        }

        [Fact]
        public void AStraddleKeepsItsLastValueWhileALegHasNoQuote()
        {
            CCOmmon chain = Chain();
            Quote(chain, 201, 0, 9);
            IStrategy straddle = StrategyFactory.GetStgyObject(Strategy.Straddle, 101, chain);

            Assert.Equal(0, straddle.LongDiff());
            Quote(chain, 201, 7, 9);
            Assert.Equal(17, straddle.LongDiff());
            Quote(chain, 201, 0, 9);
            Assert.Equal(17, straddle.LongDiff());
        }

        [Fact]
        public void TheFactoryBuildsNothingForAnUnknownStrategy()
        {
            Assert.Null(StrategyFactory.GetStgyObject((Strategy)999, 101, Chain()));
        }

        [Fact]
        public void BusinessDaysCountWeekdaysUpToTheExpiry()
        {
            string inAWeek = DateTime.Today.AddDays(7).ToString("ddMMMyyyy", CultureInfo.InvariantCulture);
            string lastWeek = DateTime.Today.AddDays(-7).ToString("ddMMMyyyy", CultureInfo.InvariantCulture);

            Assert.Equal(5, CCOmmon.CalculateBussinessDays(inAWeek));
            Assert.Equal(0, CCOmmon.CalculateBussinessDays(lastWeek));
        }
        // A tick of the chain's option: the feed parsers are not needed here.
        private class OptionTick : Tick
        {
            public override void ParseFeed(string[] data) { }
            public override void ParseFeedByte(byte[] bdata) { }
        }

        // A custom strategy of the advance option chain: bought call at the strike, sold call one strike up, priced on a tick of its call.
        private static CCOmmon.CustomStgyHolder BullCallSpread(CCOmmon chain)
        {
            chain.KIdvStrikeprice[1] = 10000;
            chain.KIdvStrikeprice[2] = 10500;
            chain.kcallStrikevsToken[10000] = 101;
            chain.KCallTokenVCallputpairId[101] = 1;
            var legs = new Stack<CCOmmon.COperand>();
            legs.Push(new CCOmmon.COperand { strikeId = "ATM", Operator = "+", qtyratio = "1", buy1sell2 = "1", strType = "C" });
            legs.Push(new CCOmmon.COperand { strikeId = "ATM+1", Operator = "-", qtyratio = "2", buy1sell2 = "1", strType = "C" });
            var holder = new CCOmmon.CustomStgyHolder { CustomstgyName = "Bull", isactive = true, operStack = legs };
            chain.KcustomstgyidVCustomstgyholder["Bull"] = holder;
            return holder;
        }

        [Fact]
        public void ACustomStrategyIsPricedForTheStrikeOfTheTickingCall()
        {
            CCOmmon chain = Chain();
            CCOmmon.CustomStgyHolder holder = BullCallSpread(chain);
            chain.CustomStgyCalculation(new OptionTick { ScripCode = "101" });
            CCOmmon.customstgy row = holder.kcallputidvsCustomstgy[1];
            // Long: call bid 10 less twice the next call's bid 3; short: the asks, signs turned.
            Assert.Equal(10 - 2 * 3, row.longdiff);
            Assert.Equal(-11 + 2 * 4, row.Shortdiff);
            Assert.Equal("Bull", row.stgyid);
        }

        [Fact]
        public void ACustomLegPastTheLastListedStrikeAddsNothing()
        {
            CCOmmon chain = Chain();
            CCOmmon.CustomStgyHolder holder = BullCallSpread(chain);
            chain.KIdvStrikeprice.Remove(2);
            chain.CustomStgyCalculation(new OptionTick { ScripCode = "101" });
            Assert.Equal(10, holder.kcallputidvsCustomstgy[1].longdiff);
            Assert.Equal(-11, holder.kcallputidvsCustomstgy[1].Shortdiff);
        }
        // The leg text of a custom strategy is built for a row that a tick made first.
        [Fact]
        public void ACustomStrategyRowMadeByATickGetsItsLegText()
        {
            CCOmmon chain = Chain();
            CCOmmon.CustomStgyHolder holder = BullCallSpread(chain);
            chain.kcalltokenVcallputpair[102] = new CCOmmon.CallPutPair { CallToken = 102, StrikePrice = 105, Lotsize = 50 };
            chain.CustomStgyCalculation(new OptionTick { ScripCode = "101" });
            chain.LoadCustomStrategy(holder, 1);
            CCOmmon.customstgy row = holder.kcallputidvsCustomstgy[1];
            Assert.Equal(new[] { "Bull:", "C:105:B100", "C:100:B50" }, row.StrategyTT);
            Assert.Equal(new[] { "Bull:", "C:105:S100", "C:100:S50" }, row.StrategyLTT);
        }

        // The reverse (LTP) text of a strategy takes each leg on the other side of the trade text.
        [Fact]
        public void TheReverseTextSellsWhatTheTradeTextBuys()
        {
            CCOmmon chain = Chain();
            IStrategy condor = StrategyFactory.GetStgyObject(Strategy.OneStrikeIronCondor, 101, chain);
            IStrategy synthetic = StrategyFactory.GetStgyObject(Strategy.SyntheticPut, 201, chain);

            Assert.Equal("Call|100|Buy|50", condor.StrategyTT[1]);
            Assert.Equal("Call|100|Sell|50", condor.StrategyLTT[1]);
            Assert.Equal("S -1 S 50", synthetic.StrategyTT[2]);
            Assert.Equal("S -1 B 50", synthetic.StrategyLTT[2]);
        }
        // The advance option chain takes the ticks of its scrips (its underlying's future, its legs) through its
        // exchange's lists of the chains a token feeds, which the tick queue reads: a chain is listed once, and no
        // longer once its scrip is removed.
        [Fact]
        public void AnExchangeListsTheChainsThatTakeAScripsTicks()
        {
            var exchange = new NCExchange();
            exchange.AddRemoveAdvanceOptionChainList("35001", "AOC1", true);
            exchange.AddRemoveAdvanceOptionChainList("35001", "AOC1", true);
            exchange.AddRemoveAdvanceOptionChainList("35001", "AOC2", true);
            Assert.Equal(new[] { "AOC1", "AOC2" }, exchange.ScripInAdvanceOptionChain["35001"]);

            exchange.AddRemoveAdvanceOptionChainList("35001", "AOC1", false);
            Assert.Equal(new[] { "AOC2" }, exchange.ScripInAdvanceOptionChain["35001"]);
        }

        // The greeks settings screen's Save writes the settings that the greeks read again at the next start.
        [Fact]
        public void SavedGreeksSettingsAreReadBackAtStart()
        {
            CCOmmon.CustomGreeksSetting before = CCOmmon.customGreeksSetting;
            string file = Path.Combine(FoldersPath.Reference.GreeksSettingsFolderPath, "CustomGreeksSetting.dat");
            try
            {
                CCOmmon.customGreeksSetting = new CCOmmon.CustomGreeksSetting { Volatility = CCOmmon.Fixed, VolInPer = 18.5, DaysToExpire = CCOmmon.DontIncludeHolidays, InterestRate = 6.75 };
                CCOmmon.Serialize();
                CCOmmon.customGreeksSetting = new CCOmmon.CustomGreeksSetting();
                CCOmmon.Deserialize();

                Assert.Equal(CCOmmon.Fixed, CCOmmon.customGreeksSetting.Volatility);
                Assert.Equal(18.5, CCOmmon.customGreeksSetting.VolInPer);
                Assert.Equal(CCOmmon.DontIncludeHolidays, CCOmmon.customGreeksSetting.DaysToExpire);
                Assert.Equal(6.75, CCOmmon.customGreeksSetting.InterestRate);
            }
            finally
            {
                CCOmmon.customGreeksSetting = before;
                File.Delete(file);
            }
        }
    }
}
