using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// For its caller PortfolioData: the download collection, which keeps
    /// the parsed report rows of each report kind that are passed to it.
    /// </summary>
    public class GlobalCollections
    {
        public static readonly GlobalCollections Reference = new GlobalCollections();

        private readonly Dictionary<Constants.ReportType, List<object>> downloads = new Dictionary<Constants.ReportType, List<object>>();

        public void Download(object item, Constants.ReportType reportType)
        {
            lock (downloads)
            {
                List<object> rows;
                if (!downloads.TryGetValue(reportType, out rows))
                    downloads[reportType] = rows = new List<object>();
                rows.Add(item);
            }
        }
    }
}
