using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Xunit;

namespace TradeTiger.Tests
{
    // Apart from OrderReportTests so that those keep running while LoadWindow waits for the
    // Global constants it reads (Constants.IsNewFOReport, RptLmtStatememtFrom).
    public class OrderReportLimitTests
    {
        [Fact]
        public void ALimitStatementOpensTheWindowOfItsSourceOnlyUnderTheNewFOReport()
        {
            bool newFOReport = Constants.IsNewFOReport;
            try
            {
                var opened = new List<string>();
                var command = new LoadWindow
                {
                    rptCustId = "C1",
                    OnLoadLimitWindow = (option, custId) => opened.Add("limit " + custId),
                    OnLoadCurrLimitWindow = (option, custId, from) => opened.Add("curr " + custId + " " + from)
                };

                Constants.IsNewFOReport = true;
                command.reportFrom = Constants.RptLmtStatememtFrom.FO;
                command.Execute();
                command.reportFrom = Constants.RptLmtStatememtFrom.COMM;
                command.Execute();
                // Without the new F&O report every source opens the one limit window.
                Constants.IsNewFOReport = false;
                command.Execute();

                Assert.Equal(new[] { "limit C1", "curr C1 COMM", "limit C1" }, opened);
            }
            finally
            {
                Constants.IsNewFOReport = newFOReport;
            }
        }
    }
}
