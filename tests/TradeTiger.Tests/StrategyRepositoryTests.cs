using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategyRepository;
using Pelralix.TradeTiger.StrategyRepository.Models;
using Xunit;

namespace TradeTiger.Tests
{
    // The strategy repository keeps the calls the call feed sends; an update takes the place of the call it revises.
    // (Nothing in the program calls StrategyMasterDatas' feed methods, AddStrategycall and UpdateStrategycall, or
    // StrategyCalls.Update: no program step hands the repository a call.)
    public class StrategyRepositoryTests
    {
        // An update takes the slot of the call with the same reference number and keeps only the five history fields.
        [Fact]
        public void UpdateReplacesTheCallOfTheSameReference()
        {
            var calls = new StrategyCalls(new[] { new StrategyCall { CallRefNumber = "R1", Remarks = "old" }, new StrategyCall { CallRefNumber = "R2" } });
            var history = new StrategyCallHistory { CreatedTime = new DateTime(2024, 1, 5), Remarks = "moved", Status = "Open", UserId = "U1", Version = 3 };
            var update = new StrategyCall { CallRefNumber = "R1", Remarks = "new", CallHistory = history };

            calls.Update(update);

            Assert.Equal(2, calls.Count);
            Assert.Same(update, calls[0]);
            Assert.NotSame(history, update.CallHistory);
            Assert.Equal(new object[] { history.CreatedTime, "moved", "Open", "U1", 3 },
                new object[] { update.CallHistory.CreatedTime, update.CallHistory.Remarks, update.CallHistory.Status, update.CallHistory.UserId, update.CallHistory.Version });
        }

        // A call of a new reference number is added at the end.
        [Fact]
        public void UpdateOfANewReferenceAddsTheCall()
        {
            var calls = new StrategyCalls(new[] { new StrategyCall { CallRefNumber = "R1" } });

            calls.Update(new StrategyCall { CallRefNumber = "R9" });

            Assert.Equal(new[] { "R1", "R9" }, calls.Select(c => c.CallRefNumber));
        }

        // An order record written where the date separator is not a slash reads back whole, with its order time.
        [Fact]
        public void OrderRecordKeepsItsOrderTimeUnderADotDateCulture()
        {
            var order = new StrategyOrderInfo(new[] { "7", "2", "12", "1001", "NSE", "500325", "RELIANCE", "1", "10", "10", "1250", "S1", "Executed", "05/01/2024 10:15:00", "", "", "", "", "", "", "1" });
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

                var read = new StrategyOrderInfo(order.GetOrderData().Split(new[] { "||" }, StringSplitOptions.None));

                Assert.Equal(new DateTime(2024, 1, 5, 10, 15, 0), read.SKOrderDateTime);
                Assert.Equal(1, read.FinalStatus);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
