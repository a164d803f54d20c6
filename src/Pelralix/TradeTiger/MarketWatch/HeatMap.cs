using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// One tile of the heat map: a scrip with its last prices, its change and the colour that
    /// change gives it.
    /// </summary>
    public class HeatMap : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Script { get; set; }
        public string Exc_Code { get; set; }
        public string ExchangeCode { get; set; }
        public string Token { get; set; }
        public float percentChange { get; set; }
        public float ChangeAverageTradePercentage { get; set; }
        public float TradedPrice { get; set; }
        public float LastTradedPrice { get; set; }
        public float LowerCircuit { get; set; }
        public float UpperCircuit { get; set; }
        public float BestBuyPrice { get; set; }
        public float BestSellPrice { get; set; }
        public long TotalTradedQuantity { get; set; }
        public float Weight { get; private set; }
        public string ActivityTime { get; set; } = string.Empty;
        public string LastTradeTime { get; set; } = string.Empty;
        public DateTime ExTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        public Brush ColorSetter { get; set; }
        public NewHitMapVM ViewModel { get; set; }

        private bool? upDownValue;

        /// <summary>Whether the last update raised (true) or lowered (false) the change; null once it is old.</summary>
        public bool? upDown
        {
            get { return upDownValue; }
            set { upDownValue = value; Notify("upDown"); }
        }

        public void SetWeight(float weight)
        {
            Weight = weight;
        }

        /// <summary>Tells the bound tile that all its values changed.</summary>
        public void SetValuesForUpdate()
        {
            Notify(string.Empty);
        }

        internal HeatMap Copy()
        {
            return (HeatMap)MemberwiseClone();
        }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>The tiles of a heat map, in the order they are shown.</summary>
    public class HeatMapList : ObservableCollection<HeatMap>
    {
        /// <summary>
        /// Puts a copy of the updated tile at index, so the tile the caller keeps filling for the
        /// next update is not shared by the list.
        /// </summary>
        public void ReplaceItem(HeatMap oldItem, HeatMap newItem, int index)
        {
            if (index < 0 || index >= Count || !ReferenceEquals(this[index], oldItem))
                index = IndexOf(oldItem);
            if (index >= 0)
                this[index] = newItem.Copy();
        }
    }

    /// <summary>What the heat map's toolbar and tiles bind to: theme brushes, the segment, its indices and the tile size.</summary>
    public class NewHitMapVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string exchange;
        private float width = 100f;
        private float fontSize = 10f;

        public Brush Background { get; set; }
        public Brush ButtonForeground { get; set; }
        public Brush DownBorder { get; set; }

        /// <summary>The market segment shown (Cash, BSE, Commodity, Currency or Derivative).</summary>
        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; Notify("Exchange"); }
        }

        /// <summary>The indices the index box offers.</summary>
        public ObservableCollection<XCashIndexMaster> IndexList { get; } = new ObservableCollection<XCashIndexMaster>();

        /// <summary>The indices gathered for the segment; emptied when the segment changes.</summary>
        public ObservableCollection<XCashIndexMaster> combolist { get; } = new ObservableCollection<XCashIndexMaster>();

        /// <summary>The tree of the drop-down under the index box.</summary>
        public ObservableCollection<XCashIndexMaster> ItemLst { get; } = new ObservableCollection<XCashIndexMaster>();

        public XCashIndexMaster IndexName { get; set; }

        /// <summary>The tile width; the zoom slider sets it.</summary>
        public float Width
        {
            get { return width; }
            set { width = value; Notify("Width"); }
        }

        public float FontSize
        {
            get { return fontSize; }
            set { fontSize = value; Notify("FontSize"); }
        }

        /// <summary>Shows the chosen index in the drop-down tree.</summary>
        public void SetIndexCondition(XCashIndexMaster index)
        {
            if (index != null)
                ItemLst.Add(index);
        }

        public void ClearItemList()
        {
            ItemLst.Clear();
        }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
