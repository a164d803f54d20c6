using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>What the stock board list (UCStockTabContent) reads of the portfolios.</summary>
    public static partial class Utility
    {
        /// <summary>The number of the custom portfolios of the id (the portfolio data's), 0 when none holds it.</summary>
        public static int GetPortfolioCount(string portfolioId)
        {
            return ReportServices.PortfolioData.Reference.GetCustomPortfolio().Count(portfolio => portfolio.Portfolio_ID == portfolioId);
        }
    }
}
