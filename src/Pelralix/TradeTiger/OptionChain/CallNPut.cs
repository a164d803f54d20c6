/*
 * Wraps one exchange tick for a single call or put contract and exposes its fields as bindable
 * properties for an option chain row. The exchange-specific constructor creates a tick subclass
 * and stamps its exchange and scrip code, and UpdateTick later swaps in a fresh tick. Most getters
 * read straight through to that tick, so they throw while it is null. Performance classifies price
 * change against open-interest change, and the background brushes take their colours from that
 * class, from last price against close, or from the row brush set by the owning item.
 */
using System.Windows.Media;
using System.ComponentModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    public class CallNPut : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        internal void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves tck null, so every tick-backed property throws until UpdateTick supplies a tick;
        /// the Greeks, ImpliedVolatility and RowBackground work without one.
        /// </summary>
        public CallNPut() { }

        public CallNPut(string exchange, string scripCode)
        {
            // The exchange must match one of the four constants; any other value leaves tck null,
            // and the assignment below then throws NullReferenceException.
            switch (exchange)
            {
                case GlobalParameters.NSEFO: tck = new NFTick(); break;
                case GlobalParameters.NSEFORQST: tck = new RNTick(); break;
                case GlobalParameters.NSEFORQMT: tck = new RMTick(); break;
                case GlobalParameters.NSEMX: tck = new MXTick(); break;
            }

            // The tick stores its exchange in integer form, converted from the string code by the
            // tick itself.
            tck.Exchange = tck.GetIntExchange(exchange);
            tck.ScripCode = scripCode;
        }
        #endregion

        #region Properties
        public string ScripCode
        {
            get { return tck.ScripCode; }
        }

        public string ScripName
        {
            get
            {
                return tck.ScripName;
            }
        }

        public decimal OpenInterest
        {
            get { return tck.OpenInterest; }
        }

        public float ChangeinOpenInterest
        {
            get { return tck.ChangeinOpenInterest; }
        }

        public long Volume
        {
            get { return (long)tck.TradeVolume; }
        }

        public decimal ImpliedVolatility { get; set; }

        /// <summary>
        /// UpdateTick replaces this object as a whole, and every getter reads it afresh on each
        /// call.
        /// </summary>
        public Tick tck;

        public float LTP
        {
            get
            {
                this.OnPropertyChanged("LTP");
                return this.tck.LastTradePrice;
            }
        }

        public string NetChange
        {
            get
            {
                // Locals are needed because Float2String takes its argument by ref, and a property
                // value cannot be passed that way. The result has the form net(per%): if the two
                // formatted texts are 2.50 and 1.25, the result is 2.50(1.25%).
                float netChange = this.tck.NetChange;
                string r1 = Utility.Float2String(ref netChange, "N2");
                float perChange = this.tck.PerChange;
                return r1 + "(" + Utility.Float2String(ref perChange, "N2") + "%)";
            }
        }

        public long BidQty
        {
            get { return (long)this.tck.TotalBuyQty; }
        }

        public float BidPrice
        {
            get { return this.tck.BestBuyPrice; }
        }

        public long OfferQty
        {
            get { return (long)this.tck.TotalSellQty; }
        }

        public float OfferPrice
        {
            get { return this.tck.BestSellPrice; }
        }

        /// <summary>
        /// The Greeks below are stored exactly as the caller sets them and raise no change
        /// notification.
        /// </summary>
        private double delta;
        public double Delta
        {
            get
            {
                return this.delta;
            }
            set
            {
                this.delta = value;
            }
        }

        private double th;
        public double Theta
        {
            get
            {
                return this.th;
            }
            set
            {
                this.th = value;
            }
        }

        private double gma;
        public double Gamma
        {
            get
            {
                return this.gma;
            }
            set
            {
                this.gma = value;
            }
        }

        private double vg;
        public double Vega
        {
            get
            {
                return this.vg;
            }
            set
            {
                this.vg = value;
            }
        }

        private double rh;
        public double Rho
        {
            get
            {
                return this.rh;
            }
            set
            {
                this.rh = value;
            }
        }

        public CallPutPerformance Performance
        {
            get
            {
                // The signs of the percentage price change and the open-interest change pick the
                // class. If either one is exactly zero, no branch matches and the result stays
                // Null. For example, PerChange 1.5 with ChangeinOpenInterest 200 gives
                // LongBuiltUp, and PerChange 1.5 with -200 gives ShortCovering.
                var perf = CallPutPerformance.Null;

                if (tck.PerChange > 0 && this.ChangeinOpenInterest > 0)
                {
                    perf = CallPutPerformance.LongBuiltUp;
                }
                else if (tck.PerChange < 0 && this.ChangeinOpenInterest > 0)
                {
                    perf = CallPutPerformance.ShortBuiltUp;
                }
                else if (tck.PerChange < 0 && this.ChangeinOpenInterest < 0)
                {
                    perf = CallPutPerformance.LongUnwinding;
                }
                else if (tck.PerChange > 0 && this.ChangeinOpenInterest < 0)
                {
                    perf = CallPutPerformance.ShortCovering;
                }
                return perf;
            }
        }

        public Brush Performance_Background
        {
            get
            {
                // LongBuiltUp and ShortCovering get the up colour, and ShortBuiltUp and
                // LongUnwinding get the down colour. A Null performance falls back to the row
                // brush, so a row with no clear trend keeps the spot-based shading from
                // RowBackground.
                if (this.Performance == CallPutPerformance.LongBuiltUp || this.Performance == CallPutPerformance.ShortCovering)
                    return GlobalParameters.Instance.UpColorBrush;
                else if (this.Performance == CallPutPerformance.ShortBuiltUp || this.Performance == CallPutPerformance.LongUnwinding)
                    return GlobalParameters.Instance.DownColorBrush;
                else return performanceBackground;
            }
        }

        private Brush performanceBackground;
        public Brush RowBackground
        {
            get { return this.performanceBackground; }
            set
            {
                this.performanceBackground = value;
                this.OnPropertyChanged("RowBackground");
            }
        }

        public Brush LTP_Background
        {
            get
            {
                // A last price equal to the close counts as up.
                if (tck.LastTradePrice >= tck.ClosePrice)
                    return GlobalParameters.Instance.UpColorBrush;
                else return GlobalParameters.Instance.DownColorBrush;
            }
        }

        internal void UpdateTick(Tick tck)
        {
            // The this. prefix is needed because the parameter hides the field. No PropertyChanged
            // is raised here.
            this.tck = tck;
        }
        #endregion
    }
}
