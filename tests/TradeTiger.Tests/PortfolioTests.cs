using System;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Xunit;

namespace TradeTiger.Tests
{
    public class PortfolioTests
    {
        // The portfolio screens read the virtual scrip rows once the portfolio thread has parsed the
        // server's JSON reply and raised its completed event.
        [Fact]
        public void VirtualScripwiseReplyIsParsedBeforeItsEventFires()
        {
            VirtualEquityDetailsScrip[] seen = null;
            var done = new ManualResetEventSlim();
            Action handler = () => { seen = PortfolioCustomData.Reference.GetEquityDetailsScrip(); done.Set(); };
            PortfolioCustomData.OnVirtualEquityDetailsScripwiseCompleted += handler;
            try
            {
                // A bad reply first: it is reported and dropped, and the thread goes on with the next.
                PortfolioCustomData.Reference.EnQData(Constants.TradeRequestTranCode.GetVirtualEquityDetailsScripwise, "[{");
                PortfolioCustomData.Reference.EnQData(Constants.TradeRequestTranCode.GetVirtualEquityDetailsScripwise,
                    "[{\"ScripID\":\"500325\",\"Exchange\":\"NSE\",\"BalanceQty\":10,\"TransactionPrice\":2450.5}]");

                Assert.True(done.Wait(5000));
                Assert.Single(seen);
                Assert.Equal("500325", seen[0].ScripID);
                Assert.Equal(10, seen[0].BalanceQty);
                Assert.Equal(2450.5m, seen[0].TransactionPrice);
            }
            finally
            {
                PortfolioCustomData.OnVirtualEquityDetailsScripwiseCompleted -= handler;
            }
        }
    }
}
