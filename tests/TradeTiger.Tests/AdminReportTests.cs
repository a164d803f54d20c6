using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    // The admin report lists the server's reply rows, each a pipe-delimited record of its columns.
    public class AdminReportTests
    {
        [Fact]
        public void AnAdminReportRowIsSplitIntoItsColumnsAndANullRowIsNotParsed()
        {
            var row = new AdminReportResponse("C1001|NSE|2885|B|50|101.50|");

            Assert.True(row.IsParsed);
            Assert.Equal(new object[] { "C1001", "NSE", "2885", "B", "50", "101.50", "" }, row.Records);

            var broken = new AdminReportResponse(null);
            Assert.False(broken.IsParsed);
            Assert.Null(broken.Records);
        }
    }
}
