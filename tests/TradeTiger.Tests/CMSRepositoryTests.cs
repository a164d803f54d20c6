using System;
using Pelralix.TradeTiger.CMSRepository.Objects;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    // DataStorage itself reads Global.Constants, whose fields hold WPF types: under Mono only the
    // central message it stores can be tested.
    public class CMSRepositoryTests
    {
        // One central message: its 24 fields in the order of Constants.eCenMsg.
        private static string[] Message(string excludeVolatile)
        {
            string[] data = new string[24];
            for (int i = 0; i < data.Length; i++) data[i] = "x";
            data[(int)Constants.eCenMsg.CmsgId] = "7";
            data[(int)Constants.eCenMsg.StartDate] = "2026-03-01";
            data[(int)Constants.eCenMsg.EndDate] = "2026-03-31";
            data[(int)Constants.eCenMsg.Interval] = "30";
            data[(int)Constants.eCenMsg.Frequency] = "2";
            data[(int)Constants.eCenMsg.MaxFrequency] = "5";
            data[(int)Constants.eCenMsg.StartTime] = "09:15:00";
            data[(int)Constants.eCenMsg.EndTime] = "15:30:00";
            data[(int)Constants.eCenMsg.IsExcludeVolatileTimings] = excludeVolatile;
            data[(int)Constants.eCenMsg.CreatedDateTime] = "2026-03-01 08:00:00";
            data[(int)Constants.eCenMsg.UpdatedDateTime] = "2026-03-02 08:00:00";
            data[(int)Constants.eCenMsg.Mapping] = "1-10,11";
            return data;
        }

        [Fact]
        public void ACentralMessageIsReadFromItsFieldsInTheirOrder()
        {
            var message = new CenMsgActivity(Message("1"));

            Assert.Equal(7, message.ActionPointId);
            Assert.Equal(new DateTime(2026, 3, 1), message.ExpiresOn);
            Assert.Equal(new DateTime(2026, 3, 31), message.ReachedOn);
            Assert.Equal(new TimeSpan(9, 15, 0), message.ExpiresAt);
            Assert.Equal(new TimeSpan(15, 30, 0), message.ReachedAt);
            Assert.Equal(30, message.DisplayInterval);
            Assert.Equal(2, message.BoughtOpportunity);
            Assert.Equal(5, message.TotalOpportunity);
            Assert.Equal(new DateTime(2026, 3, 2, 8, 0, 0), message.ModifiedDate);
            Assert.True(message.SoldOutIndicator);
        }

        [Fact]
        public void TheVolatileTimingFlagIsOneOrTrueInAnyCase()
        {
            Assert.True(new CenMsgActivity(Message(" TRUE ")).SoldOutIndicator);
            Assert.False(new CenMsgActivity(Message("0")).SoldOutIndicator);
            Assert.False(new CenMsgActivity(Message("")).SoldOutIndicator);
            string[] badTime = Message("1");
            badTime[(int)Constants.eCenMsg.StartTime] = "nine";
            Assert.Throws<FormatException>(() => new CenMsgActivity(badTime));
        }
    }
}
