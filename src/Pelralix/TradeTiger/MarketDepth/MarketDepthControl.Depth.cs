using System.Data;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.MarketDepth
{
    public partial class MarketDepthControl
    {
        /// <summary>
        /// The depth the window shows; setting it shows it (SetData).
        /// </summary>
        public DepthVO BuySellDepthData
        {
            get { return depthViewObject; }
            set { SetData(value); }
        }

        /// <summary>
        /// The window's order book levels as a table (DepthVO.GetDataTable), kept with the window.
        /// </summary>
        public DataTable MarketDepthDataTable { get; set; }
    }
}
