/*
 * Bindable portfolio position row that combines fixed position data with the latest market tick.
 * The tick drives profit figures and buy/sell display. The report type given at construction is
 * fixed and decides how BuySellType is derived. Setters notify both the changed property and any
 * property derived from it, and AddTick refreshes the profit values. Trade history and expiry
 * entries are kept in observable collections filled through the Add methods.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.ReportServices
{
    public class PortfolioTick : INotifyPropertyChanged
    {
        #region "Constructor"
        public PortfolioTick(ReportType viewedIn)
        {
            _scripHistory = new ObservableCollection<PortfolioScripHistory>();
            _scripExpiry = new ObservableCollection<PortfolioScripExpiry>();
            _viewedIn = viewedIn;
        }

        /// <summary>
        /// Builds a row from an equity position. Exchange is set to the literal "BSE/NSE",
        /// DaysToHold to 0 and ProductType to "Equity", whatever the source holds.
        /// </summary>
        public PortfolioTick(EquityTabAllPosition allPosition, ReportType viewedIn)
            : this(viewedIn)
        {
            _scripCode = allPosition.Scripcode;
            _exchange = "BSE/NSE";
            _scripName = allPosition.SSKICompanyShortName;
            _posQty = allPosition.Quantity;
            _posNetPrice = allPosition.Reporting_Average_Cost;
            _daysToHold = 0;
            _productType = "Equity";
        }
        #endregion

        #region "Member Variables"
        private Tick _tick;
        private ReportType _viewedIn;
        private ObservableCollection<PortfolioScripHistory> _scripHistory;
        private ObservableCollection<PortfolioScripExpiry> _scripExpiry;
        private string _scripCode;
        private string _exchange;
        private string _scripName;
        private int _posQty;
        private decimal _posNetPrice;
        private int _daysToHold;
        string _productType;

        #endregion

        #region "Properties"

        public ReportType ViewedIn
        {
            get { return _viewedIn; }
        }
        public string ScripCode
        {
            get { return _scripCode; }
            set
            {
                if (_scripCode != value)
                {
                    _scripCode = value;
                    Notify("ScripCode");
                }
            }
        }

        public string Exchange
        {
            get { return _exchange; }
            set
            {
                if (_exchange != value)
                {
                    _exchange = value;
                    Notify("Exchange");
                }
            }
        }

        public string ScripName
        {
            get { return _scripName; }
            set
            {
                if (_scripName != value)
                {
                    _scripName = value;
                    Notify("ScripName");
                }
            }
        }

        /// <summary>
        /// For Equity and EquityHolding the sign of the quantity decides: 5 or 0 gives 'B' and -5
        /// gives 'S'. Derivative is always 'B', and any other report type is 'S'. ViewedIn never
        /// changes, so only PosQty can change this value.
        /// </summary>
        public char BuySellType
        {
            get
            {
                if (_viewedIn == ReportType.Equity || _viewedIn == ReportType.EquityHolding)
                {
                    if (_posQty >= 0) return 'B';
                    return 'S';
                }
                
                if (_viewedIn == ReportType.Derivative)
                {
                    return 'B';
                }

                return 'S';
            }
        }

        /// <summary>
        /// BuySellType depends on the quantity's sign, so it is notified along with PosQty.
        /// </summary>
        public int PosQty
        {
            get { return _posQty; }
            set
            {
                if (_posQty != value)
                {
                    _posQty = value;
                    Notify("PosQty");
                    Notify("BuySellType");
                }
            }
        }

        public decimal PosNetPrice
        {
            get { return _posNetPrice; }
            set
            {
                if (_posNetPrice != value)
                {
                    _posNetPrice = value;
                    Notify("PosNetPrice");
                    Notify("PosPL");
                    Notify("PosPLPercentage");
                }
            }
        }

        /// <summary>
        /// This is a per-unit difference, not multiplied by quantity. With a last trade price of
        /// 110 and a net price of 100 it gives 10. With no tick the price counts as 0, so the
        /// result is minus the net price.
        /// </summary>
        public decimal PosPL
        {
            get
            {
                decimal ltp = 0.0M;
                if (_tick == null) ltp = 0.0M;
                else ltp = _tick.LastTradePrice();
                return ltp - _posNetPrice;
            }
        }

        /// <summary>
        /// The zero-or-negative guard avoids dividing by zero. With a net price of 100 and a last
        /// trade price of 110 the result is 10; without a tick it is -100.
        /// </summary>
        public decimal PosPLPercentage
        {
            get
            {
                decimal ltp = 0.0M;
                if (_tick == null) ltp = 0.0M;
                else ltp = _tick.LastTradePrice();

                if (_posNetPrice <= 0) return 0.0M;
                return ((ltp - _posNetPrice) / _posNetPrice) * 100;
            }
        }

        public int DaysToHold
        {
            get { return _daysToHold; }
            set
            {
                if (_daysToHold != value)
                {
                    _daysToHold = value;
                    Notify("DaysToHold");
                }
            }
        }

        public string ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                if (_productType != value)
                {
                    _productType = value;
                    Notify("ProductType");
                }
            }
        }
        #endregion
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void Notify(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// The values are computed when read, so replacing the tick only needs notifications to
        /// make bindings read the new price.
        /// </summary>
        public void AddTick(Tick tick)
        {
            _tick = tick;
            Notify("PosNetPrice");
            Notify("PosPL");
            Notify("PosPLPercentage");
        }
        
        public void AddScripHistory(PortfolioScripHistory scrip)
        {
            _scripHistory.Add(scrip);
        }

        public void AddScripExpiry(PortfolioScripExpiry scrip)
        {
            _scripExpiry.Add(scrip);
        }

        /// <summary>
        /// Typed as IEnumerable, but the object returned is the ObservableCollection, so a binding
        /// that checks for INotifyCollectionChanged still sees items added through AddScripHistory
        /// and AddScripExpiry.
        /// </summary>
        public IEnumerable<PortfolioScripHistory> ScripHistory
        {
            get { return _scripHistory; }
        }

        public IEnumerable<PortfolioScripExpiry> ScripExpiry
        {
            get { return _scripExpiry; }
        }
    }
}
