using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Members of the bulk order composer that the client, the main window and the feed read and
    /// in a plain working form.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>The order the batch was loaded for (InitilizeOrderBook).</summary>
        private OrderInfo _currentOrderInformation;

        /// <summary>The composer's own copy of the batch of orders it shows.</summary>
        private List<OrderInfo> _executedOrderList;

        /// <summary>The rows the composer holds, one per order of the loaded batch.</summary>
        public List<OrderInfo> BulkOrderRows { get; } = new List<OrderInfo>();

        /// <summary>The segments of each exchange whose orders the composer takes: the exchange's own code.</summary>
        private readonly List<string> _nseSeriesList = new List<string> { Exchanges.NSE };
        private readonly List<string> _bseSeriesList = new List<string> { Exchanges.BSE };
        private readonly List<string> _ncomSeriesList = new List<string> { Exchanges.NCOM };
        private readonly List<string> _cdsSeriesList = new List<string> { Exchanges.CDS };
        private readonly List<string> _derivativeSeriesList = new List<string> { Exchanges.NFO, Exchanges.UNO };
        private readonly List<string> _commoditySeriesList = new List<string> { Exchanges.NCDEX, Exchanges.MCX };
        private readonly List<string> _bcdSeriesList = new List<string> { Exchanges.BCD };
        private readonly List<string> _bfoSeriesList = new List<string> { Exchanges.BFO };

        /// <summary>The scrip masters the feed hands over, by name (e.g. "ReverseScripMaster").</summary>
        private readonly Dictionary<string, Dictionary<string, string>> scripMasters = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>True while the research layout is loaded (LoadBulkOrderWiseLayout).</summary>
        public bool IsResearchLayout { get; private set; }

        /// <summary>True while the composer squares off positions (LoadBulkOrderWiseLayout, ResetSqrOff).</summary>
        public bool IsSqrOff { get; private set; }

        /// <summary>True while every option of the composer is shown (ResetSqrOff, OptionsVisisbility).</summary>
        public bool IsAllOptionsVisible { get; private set; }

        /// <summary>
        /// Fills the rows from the composer's copy of the batch; true when it held at least one
        /// order.
        /// </summary>
        private bool FillBulkOrderFromDataBase()
        {
            BulkOrderRows.Clear();
            if (_executedOrderList == null || _executedOrderList.Count == 0)
            {
                return false;
            }
            BulkOrderRows.AddRange(_executedOrderList);
            return true;
        }

        /// <summary>
        /// Fills the rows of a batch loaded for an admin (non-trader) user: the same rows as
        /// FillBulkOrderFromDataBase.
        /// </summary>
        private bool FillBulkOrderByAdmin()
        {
            return FillBulkOrderFromDataBase();
        }

        /// <summary>
        /// Loads the layout of the entry mode: the research layout or the plain one, with the
        /// square-off flag.
        /// </summary>
        public void LoadBulkOrderWiseLayout(bool isResearch, bool isSqrOff)
        {
            IsResearchLayout = isResearch;
            IsSqrOff = isSqrOff;
        }

        /// <summary>Sets the square-off flag and whether every option is shown.</summary>
        public void ResetSqrOff(bool isSqrOff, bool isAllVisible)
        {
            IsSqrOff = isSqrOff;
            IsAllOptionsVisible = isAllVisible;
        }

        /// <summary>Shows the options of a research call only when it does not square off.</summary>
        public void OptionsVisisbility()
        {
            IsAllOptionsVisible = !IsSqrOff;
        }

        /// <summary>
        /// Applies the entry mode after the layout is loaded: a square-off batch keeps each order's
        /// own side, so the rows are refilled from the batch as loaded.
        /// </summary>
        public void ApplyModeWise()
        {
            if (_executedOrderList != null)
            {
                FillBulkOrderFromDataBase();
            }
        }

        /// <summary>Keeps the scrip master the feed hands over under its name.</summary>
        public void UpdateTokenNumber(string masterName, Dictionary<string, string> scripMaster)
        {
            scripMasters[masterName] = scripMaster;
        }

        /// <summary>
        /// Takes a strategy tick: each row of the tick's scrip gets its last traded price.
        /// </summary>
        public void FetchStrategyUpdates(Tick tick)
        {
            if (tick == null)
            {
                return;
            }
            UpdateMarketPrice(tick);
        }

        /// <summary>
        /// Takes a scrip's market price: each row of the tick's scrip gets its last traded price.
        /// </summary>
        public void UpdateMarketPrice(Tick tick)
        {
            if (tick == null)
            {
                return;
            }
            foreach (OrderInfo row in BulkOrderRows.Where(r => r.Token == tick.ScripCode))
            {
                row.Price = tick.LTP.ToString();
            }
        }
    }
}
