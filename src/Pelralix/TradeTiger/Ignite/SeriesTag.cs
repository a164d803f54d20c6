/*
 * Holds the text shown for one chart bar. LoadTradePortfolio fills one per trade and stores it in
 * the point's Tag, the draw handler reads ScripName and ProfitLoss, and the tooltip reads all
 * eight values.
 */
namespace Pelralix.TradeTiger.Ignite
{
    public class SeriesTag
    {
        /// <summary>
        /// This field backs ScripName and holds the scrip name taken from the performance record.
        /// </summary>
        private string _seriesName;

        public string ScripName
        {
            get { return _seriesName; }
            set { _seriesName = value; }
        }

        private string _tradePlan;

        public string TradePlan
        {
            get { return _tradePlan; }
            set { _tradePlan = value; }
        }

        private string _assetType;

        public string AssetType
        {
            get { return _assetType; }
            set { _assetType = value; }
        }

        private string _entryPrice;

        public string EntryPrice
        {
            get { return _entryPrice; }
            set { _entryPrice = value; }
        }

        private string _exitPrice;

        public string ExitPrice
        {
            get { return _exitPrice; }
            set { _exitPrice = value; }
        }

        private string _qty;

        public string Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        /// <summary>
        /// This is kept as text, yet the draw handler converts it to a decimal to colour the bar,
        /// so it must hold a number that parses in the current culture.
        /// </summary>
        private string _profitLoss;

        public string ProfitLoss
        {
            get { return _profitLoss; }
            set { _profitLoss = value; }
        }

        private string _orderDate;

        public string OrderDate
        {
            get { return _orderDate; }
            set { _orderDate = value; }
        }
    }
}
