using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Xunit;

namespace TradeTiger.Tests
{
    public class PortFolioGreeksTests
    {
        // Cells of the saved order report are read as the text left once the tags are stripped.
        [Fact]
        public void ReportCellsKeepOnlyTheTextOutsideTags()
        {
            Assert.Equal("NIFTY 25JAN", HtmlParser.StripTagsCharArray("<td class=\"grey\"><b>NIFTY</b> 25JAN</td>"));
            Assert.Equal("Qty ", HtmlParser.StripTagsCharArray("Qty <5"));
        }
    }
}
