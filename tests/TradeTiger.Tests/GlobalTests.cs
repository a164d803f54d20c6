using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    public class GlobalTests
    {
        [Fact]
        public void FeedStatisticsAddEachSampleAndKeepItsExtremes()
        {
            var size = new BitSize { Name = "NC7208" };
            size.Tot = 120;
            size.Tot = 80.9;

            Assert.Equal(200.9, size.Tot, 6);
            Assert.Equal(120, size.Max);
            Assert.Equal(80, size.Min);
        }
    }
}
