using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    public class GlobalRequestTests
    {
        [Fact]
        public void APortfolioRequestGoesOutAsItsHeaderAndItsPairsInOrder()
        {
            var header = new OrderReportHeader { TranCode = "18010", UserID = "U1" };
            var request = new AddNewPortfolio { Header = header, CustomerID = "C1", PortfolioName = "Long" };

            string text = request.ToString();

            Assert.StartsWith(header.ToString(), text);
            Assert.EndsWith("=C1&" + SRIAppConstants.S_PORTFOLIOName + "=Long&", text);
            Assert.Equal("Long", request.PortfolioName);
        }

        [Fact]
        public void APortfolioRequestWithoutAHeaderGivesNoText()
        {
            Assert.Equal(string.Empty, new DelPortfolio().ToString());
        }
    }
}
