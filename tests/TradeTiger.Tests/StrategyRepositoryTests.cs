using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategyRepository;
using Xunit;

namespace TradeTiger.Tests
{
    // The strategy repository keeps the calls the call feed sends and writes them to its cache.
    public class StrategyRepositoryTests
    {
        private static string Record(long callId, int strategyId, string remarks) =>
            string.Join("|", callId, strategyId, 2, 1, 0, 3, 4, 5, "K" + callId, 6, "2024-01-05 09:15:00", "2024-01-05 09:16:00", "2024-01-06 00:00:00",
                "2024-01-31 00:00:00", "2024-01-05 09:20:00", "2024-01-10 15:30:00", remarks, "1.5", 10, 100, "101.5", "21750", "2024-01-05 00:00:00", "SRC", "sig", 25, 1000);

        // A call of the feed is stored in the cache file and read back with its fields.
        [Fact]
        public void StrategyCallIsStoredAndReadBack()
        {
            long id = DateTime.Now.Ticks;
            StrategyMasterDatas.Reference.AddStrategycall(false, new List<string> { Record(id, 17, "entry") });

            Assert.True(StrategyMasterDatas.Reference.Save());
            StrategyCall read = Serializer.Deserialize<StrategyCalls>(SerializeDateProvider.GetStrategyPath("Call")).Single(c => c.StrategyCallId == id);

            Assert.Equal(17, read.StrategyId);
            Assert.Equal(2, read.Order);
            Assert.Equal(1, read.Status);
            Assert.Equal("K" + id, read.UniqueKey);
            Assert.Equal(new DateTime(2024, 1, 5, 9, 15, 0), read.AlertTime);
            Assert.Equal("entry", read.Remarks);
            Assert.Equal(101.5, read.ReferenceCMP);
            Assert.Equal(1000, read.PositionValue);
        }

        // A record that cannot be read ends the batch without an error reaching the caller.
        [Fact]
        public void UnreadableRecordIsReported()
        {
            long id = DateTime.Now.Ticks + 1;
            StrategyMasterDatas.Reference.AddStrategycall(false, new List<string> { Record(id, 17, "ok").Replace("|2|1|0|", "|x|1|0|") });

            StrategyMasterDatas.Reference.Save();
            Assert.DoesNotContain(Serializer.Deserialize<StrategyCalls>(SerializeDateProvider.GetStrategyPath("Call")), c => c.StrategyCallId == id);
        }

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
    }
}
