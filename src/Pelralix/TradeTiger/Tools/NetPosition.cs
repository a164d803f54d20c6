/*
 * Plain data row for one net position in smart-search results, built by NetPositionOPSR from a
 * report table row. The setters only store values and raise no change notification themselves.
 */
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Tools
{
    public class NetPosition : ViewModelBase
    {
        private string _ScripName;
        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }

        private string _exchange;
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        /// <summary>
        /// Filled with Convert.ToInt32, so the report's Quantity cell must convert to a whole
        /// number or row building fails.
        /// </summary>
        private int _Quantity;
        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }

        private double _price;
        public double Price
        {
            get { return _price; }
            set { _price = value; }
        }

        private double _MTM;
        public double MTM
        {
            get { return _MTM; }
            set { _MTM = value; }
        }

        private double _BPL;
        public double BPL
        {
            get { return _BPL; }
            set { _BPL = value; }
        }

        private string _segment;
        public string Segment
        {
            get { return _segment; }
            set { _segment = value; }
        }

        private string _productType;
        public string ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        /// <summary>
        /// Kept as text. Together with ScripName and ProductType, it forms the key NetPositionOPSR
        /// uses to drop duplicate rows.
        /// </summary>
        private string _bracktedQty;
        public string BracktedQty
        {
            get { return _bracktedQty; }
            set { _bracktedQty = value; }
        }

        /// <summary>
        /// NetPositionOPSR does not set this, so rows built there keep the default of 0.
        /// </summary>
        private int _ActionIndex;
        public int ActionIndex
        {
            get { return _ActionIndex; }
            set { _ActionIndex = value; }
        }
    }
}
