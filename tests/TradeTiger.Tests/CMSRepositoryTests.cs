using System;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Xunit;
using DataStorage = Pelralix.TradeTiger.CMSRepository.DataStorage;

namespace TradeTiger.Tests
{
    // The central messages of the CMS repository's DataStorage: stored under the exchanges and actions of their mapping,
    // and handed out for an exchange and action when they may be shown.
    public class CMSRepositoryTests
    {
        // One central message: its 24 fields in the order of Constants.eCenMsg.
        private static string[] Message(string id, string mapping, string frequency = "2", string endDate = "2026-03-31")
        {
            string[] data = Enumerable.Repeat("x", 24).ToArray();
            data[(int)Constants.eCenMsg.CmsgId] = id;
            data[(int)Constants.eCenMsg.StartDate] = "2026-03-01";
            data[(int)Constants.eCenMsg.EndDate] = endDate;
            data[(int)Constants.eCenMsg.Interval] = "30";
            data[(int)Constants.eCenMsg.Frequency] = frequency;
            data[(int)Constants.eCenMsg.MaxFrequency] = "5";
            data[(int)Constants.eCenMsg.StartTime] = "09:15:00";
            data[(int)Constants.eCenMsg.EndTime] = "15:30:00";
            data[(int)Constants.eCenMsg.IsExcludeVolatileTimings] = "0";
            data[(int)Constants.eCenMsg.CreatedDateTime] = "2026-03-01 08:00:00";
            data[(int)Constants.eCenMsg.UpdatedDateTime] = "2026-03-02 08:00:00";
            data[(int)Constants.eCenMsg.Mapping] = mapping;
            return data;
        }

        [Fact]
        public void TheMessagesAreHandedOutForTheExchangesAndActionsOfTheirMapping()
        {
            var storage = new DataStorage();
            storage.AddCenMsgActivity(Message("7", "1-10,11|2-10").Concat(Message("8", "3-12")).ToArray());

            var message = storage.GetCenMsgActivity(1, 11);
            Assert.Equal(7, message.ActionPointId);
            Assert.Equal(new DateTime(2026, 3, 1), message.ExpiresOn);
            Assert.Equal(new DateTime(2026, 3, 31), message.ReachedOn);
            Assert.Equal(new TimeSpan(9, 15, 0), message.ExpiresAt);
            Assert.Equal(new TimeSpan(15, 30, 0), message.ReachedAt);
            Assert.Equal(new[] { 30, 2, 5 }, new[] { message.DisplayInterval, message.BoughtOpportunity, message.TotalOpportunity });
            Assert.Equal(new DateTime(2026, 3, 2, 8, 0, 0), message.ModifiedDate);
            Assert.Equal(8, storage.GetCenMsgActivity(3, 12).ActionPointId);
            Assert.Null(storage.GetCenMsgActivity(1, 12));
            Assert.Null(storage.GetCenMsgActivity(4, 10));
        }

        [Fact]
        public void AnUpdateReplacesTheMessageOfTheSameIdAndKeepsTheOthersWhileALoadReplacesTheExchangesActions()
        {
            var storage = new DataStorage();
            storage.AddCenMsgActivity(Message("7", "1-10"));
            storage.AddUpdateCenMsgActivity(Message("7", "1-10", endDate: "2026-04-30").Concat(Message("8", "1-11")).ToArray());

            Assert.Equal(new DateTime(2026, 4, 30), storage.GetCenMsgActivity(1, 10).ReachedOn);
            Assert.Equal(8, storage.GetCenMsgActivity(1, 11).ActionPointId);

            storage.AddCenMsgActivity(Message("9", "1-12"));
            Assert.Null(storage.GetCenMsgActivity(1, 11));
            Assert.Equal(9, storage.GetCenMsgActivity(1, 12).ActionPointId);
        }

        // A message once shown is shown again only in its dates and hours, and, when it has a frequency, once its
        // interval has passed.
        [Fact]
        public void AShownMessageShowsAgainInItsHoursAfterItsInterval()
        {
            DateTime exchangeTime = Constants.ExchangeTime;
            try
            {
                var storage = new DataStorage();
                storage.AddCenMsgActivity(Message("7", "1-10").Concat(Message("8", "2-11", frequency: "0")).ToArray());
                Constants.ExchangeTime = new DateTime(2026, 3, 10, 10, 0, 0);
                Assert.NotNull(storage.GetCenMsgActivity(1, 10));
                Assert.NotNull(storage.GetCenMsgActivity(2, 11));

                Assert.Null(storage.GetCenMsgActivity(1, 10));
                Assert.NotNull(storage.GetCenMsgActivity(2, 11));
                Constants.ExchangeTime = Constants.ExchangeTime.AddSeconds(45);
                Assert.NotNull(storage.GetCenMsgActivity(1, 10));

                Constants.ExchangeTime = new DateTime(2026, 3, 10, 16, 0, 0);
                Assert.Null(storage.GetCenMsgActivity(2, 11));
                Constants.ExchangeTime = new DateTime(2026, 4, 10, 10, 0, 0);
                Assert.Null(storage.GetCenMsgActivity(2, 11));
            }
            finally
            {
                Constants.ExchangeTime = exchangeTime;
            }
        }
    }
}
