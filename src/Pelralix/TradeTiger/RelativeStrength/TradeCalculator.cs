using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public enum OrderTypes
    {
        Long,
        Short
    }

    public enum Periods
    {
        Daily,
        Weekly,
        Monthly
    }

    /// <summary>
    /// The trade calculators of one exchange, saved with the others in the calculator file.
    /// </summary>
    [Serializable]
    public class TradeCalculator
    {
        public string exchange;
        public bool isValueChanged;
        public bool IsEditMode { get; set; }
        public ObservableCollection<TradeCalculatorParam> Param { get; set; } = new ObservableCollection<TradeCalculatorParam>();

        public string Content
        {
            get { return exchange; }
        }

        public override string ToString()
        {
            return exchange;
        }
    }

    /// <summary>
    /// One named calculator: the account size, the risk taken per trade and the scrips sized with it.
    /// </summary>
    [Serializable]
    public class TradeCalculatorParam
    {
        public string exchange;
        public string Name { get; set; }
        public float accountSize;
        public float riskValue;
        public string riskType = "Rs";
        public bool isUpdated;
        public bool isValueChanged;
        public ObservableCollection<TradeCalcDetail> TcDetail { get; set; } = new ObservableCollection<TradeCalcDetail>();

        public TradeCalculatorParam(string exchange)
        {
            this.exchange = exchange;
        }

        /// <summary>
        /// "exchange-name", the form the screen splits back on '-'.
        /// </summary>
        public override string ToString()
        {
            return exchange + "-" + Name;
        }
    }

    /// <summary>
    /// One scrip of a trade calculator. The quantity is the risk value over the loss per share
    /// between the buy price and the stop loss (a long trade stops below the buy price, a short one
    /// above it); lots are whole lots of that quantity.
    /// </summary>
    [Serializable]
    public class TradeCalcDetail : INotifyPropertyChanged
    {
        public OrderTypes orderType;
        public Periods period;
        public float buyPrice;
        public float stopLoss;
        public float targetPrice;
        public float accountSize;
        private float risk;
        private int lotSize = 1;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string ExchangeName { get; set; }
        public string ScripCode { get; set; }
        public string InstrumentType { get; set; }

        public OrderTypes OrderType
        {
            get { return orderType; }
            set { orderType = value; Changed("OrderType"); }
        }

        public float BuyPrice
        {
            get { return buyPrice; }
            set { buyPrice = value; Changed("BuyPrice"); }
        }

        public float StopLoss
        {
            get { return stopLoss; }
            set { stopLoss = value; Changed("StopLoss"); }
        }

        public float ExitPrice
        {
            get { return targetPrice; }
            set { targetPrice = value; Changed("ExitPrice"); }
        }

        public float riskValue
        {
            get { return risk; }
            set { risk = value; Changed("riskValue"); }
        }

        public int LotSize
        {
            get { return lotSize; }
            set { lotSize = value; Changed("LotSize"); }
        }

        public int Quantity
        {
            get
            {
                float lossPerShare = orderType == OrderTypes.Long ? buyPrice - stopLoss : stopLoss - buyPrice;
                if (buyPrice <= 0 || stopLoss <= 0 || lossPerShare <= 0)
                {
                    return 0;
                }
                return (int)Math.Floor(risk / lossPerShare);
            }
        }

        public int Lots
        {
            get { return lotSize > 0 ? Quantity / lotSize : 0; }
        }

        private void Changed(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
                handler(this, new PropertyChangedEventArgs("Quantity"));
                handler(this, new PropertyChangedEventArgs("Lots"));
            }
        }
    }
}
