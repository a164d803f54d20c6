/*
 * Models one row of the stock board for WPF binding: scrip identity, view counts, news summary,
 * fundamentals and live price, plus a color brush derived from each price move and a collection of
 * TechShortView items. UpdateTechView upserts a tech view by TechViewId and forwards four of its
 * property changes up to the row, so bindings on the row refresh when a target, reversal or trend
 * changes. The aliases at the end expose existing values under the list's column names; Key joins
 * Exchange and ScripCode, so X and 22 give X_22. DeltaValues is a separate plain pair.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class StockViewDashBoard : Notifier, ICMP
    {
        /// <summary>
        /// Created by the parameterless constructor, which both other constructors chain to, so it
        /// is non-null after construction. TechViews has no setter, so callers can change its
        /// contents but cannot swap the collection.
        /// </summary>
        ObservableCollection<TechShortView> techViews;

        long stockViewId;
        int _count;
        int scripCode;
        string exchange;
        string scripName;
        string sectorName;
        decimal delta;
        string newsImpact;
        string news;
        int newscount;
        int custcount;
        int netPositionCount;
        string fundamentalView;
        int buyView;
        int sellView;
        int holdView;
        string indexName;
        float marketCap;
        float bookValue;
        float stockPE;
        float divYield;
        DateTime initiateDateTime;
        DateTime updateDateTime;
        string displayNews;
        TechShortView selectedView;

        long stockViewVersion;
        bool isActive;

        /// <summary>
        /// ltPrice and cmpColor are left out of binary serialization. A deserialized row therefore
        /// has LTPrice 0 and CMPColor null until LTPrice is set again, while perChange and the
        /// other fields are kept.
        /// </summary>
        [NonSerialized]
        float ltPrice;
        [NonSerialized]
        SolidColorBrush cmpColor;
        float perChange;

        public StockViewDashBoard()
        {
            // techViews has no initializer, so this check always passes here and a fresh empty
            // collection is made.
            if (techViews == null)
            {
                techViews = new ObservableCollection<TechShortView>();
            }
        }

        public StockViewDashBoard(StockViewDashBoard stockView)
            : this()
        {
        }

        public StockViewDashBoard(string[] ret)
            : this()
        {
        }

        public ObservableCollection<TechShortView> TechViews
        {
            get { return techViews; }
        }

        /// <summary>
        /// Appends without checking TechViewId and without attaching the change-forwarding handler
        /// that UpdateTechView adds. A view added here therefore does not refresh the row's target,
        /// reversal or trend bindings.
        /// </summary>
        public void AddTechViews(TechShortView tsView)
        {
            try
            {
                if (this.TechViews == null)
                {
                    techViews = new ObservableCollection<TechShortView>();
                }
                this.TechViews.Add(tsView);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(StockBoardStrings.stockViewDashBoardProblemAddTechViews, ex.Message);
            }
        }

        public void UpdateTechView(TechShortView tsView)
        {
            try
            {
                // The lookup runs before the handler is attached. A null tsView throws
                // NullReferenceException in the lookup when the list has items, or at the += when
                // it is empty; either way the catch only logs it.
                var view = this.TechViews.FirstOrDefault(e => e.TechViewId == tsView.TechViewId);
                // The handler is an anonymous delegate, so it cannot be detached later. Passing
                // the same instance again attaches a second handler, and each forwarded change is
                // then raised twice. A replaced view keeps the handler it got earlier.
                tsView.PropertyChanged += new PropertyChangedEventHandler(delegate(object sender, PropertyChangedEventArgs ee)
                {
                    // Each forwarded name is raised on this row unchanged, and the returns stop
                    // after the first match; any other property name of the tech view is ignored.
                    if ((ee.PropertyName.Equals(StockBoardStrings.TargetOnepropertyname)))
                    {
                        NotifyPropertyChanged(StockBoardStrings.TargetOnepropertyname);
                        return;
                    }
                    if ((ee.PropertyName.Equals(StockBoardStrings.TargetTwopropertyname)))
                    {
                        NotifyPropertyChanged(StockBoardStrings.TargetTwopropertyname);
                        return;
                    }
                    if ((ee.PropertyName.Equals(StockBoardStrings.ReversalpropertyName)))
                    {
                        NotifyPropertyChanged(StockBoardStrings.ReversalpropertyName);
                        return;
                    }
                    if ((ee.PropertyName.Equals(StockBoardStrings.Trendpropertyname)))
                    {
                        NotifyPropertyChanged(StockBoardStrings.Trendpropertyname);
                    }
                });
                // An existing view is replaced at its own index, so the collection raises a single
                // replace and keeps its order; a new view is appended at the end. Only the first
                // view with a matching TechViewId is replaced.
                if (view == null)
                    this.TechViews.Add(tsView);
                else
                    this.TechViews[this.TechViews.IndexOf(view)] = tsView;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(StockBoardStrings.stockViewDashBoardProblemUpdateTechView, ex.Message);
            }
        }

        public long StockViewId
        {
            get { return stockViewId; }
            set { stockViewId = value; }
        }

        /// <summary>
        /// Rank is stored in _count, which is separate from the count field further down.
        /// </summary>
        public int Rank
        {
            get { return _count; }
            set
            {
                _count = value;
                NotifyPropertyChanged(StockBoardStrings.Rankpropertyname);
            }
        }

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        public string SectorName
        {
            get { return sectorName; }
            set { sectorName = value; }
        }

        public decimal Delta
        {
            get { return delta; }
            set
            {
                // Delta goes through Notifier's ref overload, so delta is written only via the ref
                // argument, like the price fields below.
                NotifyPropertyChanged(StockBoardStrings.Deltapropertyname, ref delta, value);
            }
        }

        public string NewsImpact
        {
            get { return newsImpact; }
            set
            {
                // This and the other text and count setters assign and then raise their change on
                // every set, even when the value is unchanged.
                newsImpact = value;
                NotifyPropertyChanged(StockBoardStrings.NewsImpactpropertyname);
            }
        }

        public string News
        {
            get { return news; }
            set
            {
                news = value;
                NotifyPropertyChanged(StockBoardStrings.Newspropertyname);
            }
        }

        public int NewsCount
        {
            get { return newscount; }
            set
            {
                newscount = value;
                NotifyPropertyChanged(StockBoardStrings.NewsCountpropertyname);
            }
        }

        public int CustomerCount
        {
            get { return custcount; }
            set
            {
                custcount = value;
                NotifyPropertyChanged(StockBoardStrings.CustomerCountpropertyname);
            }
        }
        public int NetPositionCount
        {
            get { return netPositionCount; }
            set
            {
                netPositionCount = value;
                NotifyPropertyChanged(StockBoardStrings.NetPositionCountpropertyname);
            }
        }

        public string FundamentalView
        {
            get { return fundamentalView; }
            set
            {
                fundamentalView = value;
                NotifyPropertyChanged(StockBoardStrings.FundamentalViewpropertyname);
            }
        }

        public int BuyView
        {
            get { return buyView; }
            set
            {
                buyView = value;
                NotifyPropertyChanged(StockBoardStrings.BuyViewpropertyname);
            }
        }

        public int SellView
        {
            get { return sellView; }
            set
            {
                sellView = value;
                NotifyPropertyChanged(StockBoardStrings.SellViewpropertyname);
            }
        }

        public int HoldView
        {
            get { return holdView; }
            set
            {
                holdView = value;
                NotifyPropertyChanged(StockBoardStrings.HoldViewpropertyname);
            }
        }

        /// <summary>
        /// IndexName, the fundamentals, the dates, DisplayNews, the version and IsActive raise no
        /// change, so bindings to them keep whatever value they last read.
        /// </summary>
        public string IndexName
        {
            get { return indexName; }
            set { indexName = value; }
        }

        public float MarketCap
        {
            get { return marketCap; }
            set { marketCap = value; }
        }

        public float BookValue
        {
            get { return bookValue; }
            set { bookValue = value; }
        }

        public float StockPE
        {
            get { return stockPE; }
            set { stockPE = value; }
        }

        public float DivYield
        {
            get { return divYield; }
            set { divYield = value; }
        }

        public DateTime InitiateDateTime
        {
            get { return initiateDateTime; }
            set { initiateDateTime = value; }
        }

        public DateTime UpdateDateTime
        {
            get { return updateDateTime; }
            set { updateDateTime = value; }
        }

        public string DisplayNews
        {
            get { return displayNews; }
            set { displayNews = value; }
        }

        public TechShortView SelectedView
        {
            get { return selectedView; }
            set
            {
                selectedView = value;
                NotifyPropertyChanged(StockBoardStrings.SelectedViewpropertyname);
            }
        }

        public long StockViewVersion
        {
            get { return stockViewVersion; }
            set { stockViewVersion = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public float LTPrice
        {
            get { return ltPrice; }
            set
            {
                // The color is chosen against the old ltPrice before the ref overload can store
                // the new one. With ltPrice at 100, a new 101 gives Green, 100 gives Yellow and 99
                // gives Red. After construction or deserialization the old price is 0, so a first
                // positive price gives Green. A NaN price fails both comparisons and gives Red.
                CMPColor = value > ltPrice ? Brushes.Green : (value == ltPrice) ? Brushes.Yellow : Brushes.Red;
                NotifyPropertyChanged(StockBoardStrings.LTPricepropertyname, ref ltPrice, value);
            }
        }

        public SolidColorBrush CMPColor
        {
            get { return cmpColor; }
            // The setter is private, so the brush changes only through LTPrice, and it raises its
            // change on every set, even when the same brush is set again.
            private set
            {
                cmpColor = value;
                NotifyPropertyChanged(StockBoardStrings.CMPColorpropertyname);
            }
        }

        public float PerChange
        {
            get { return perChange; }
            set
            {
                NotifyPropertyChanged(StockBoardStrings.PerChangepropertyname, ref perChange, value);
            }
        }

        /// <summary>
        /// previousLTPrice is public and can be written directly or through PreviousLTPrice;
        /// neither path raises a change, and LTPrice does not update it.
        /// </summary>
        public float previousLTPrice;
        public float PreviousLTPrice
        {
            get { return previousLTPrice; }
            set { previousLTPrice = value; }
        }

        float difference;
        public float Difference
        {
            get { return difference; }
            set
            {
                NotifyPropertyChanged(StockBoardStrings.Differencepropertyname, ref difference, value);
            }
        }

        bool isCheckState;
        public bool IsCheckState
        {
            get { return isCheckState; }
            // Stores the value and raises its change on every set, even when the value is
            // unchanged.
            set
            {
                ObjectAnalyzer.Reference.IsDifferent(value, this.isCheckState);
                isCheckState = value;
                NotifyPropertyChanged(StockBoardStrings.IsCheckStatepropertyname);
            }
        }

        int count;
        private void AddCount()
        {
            if (isCheckState)
            {
                count = count + 1;
            }
        }

        // For the stock board's reader (UpdateStockViewDashBoards, UpdateNews) and list (UCStockTabContent).
        /// <summary>Where the row came from (Sources).</summary>
        public string Source { get; set; }
        /// <summary>The scrip's ticker, which the list shows and the news items are matched on.</summary>
        public string TickerSymbol { get; set; }
        /// <summary>The scrip is one of the favourites kept for news.</summary>
        public bool IsScripRestricted { get; set; }
        /// <summary>
        /// InstrumentType and NewsDateTime are plain auto properties that raise no change.
        /// </summary>
        public string InstrumentType { get; set; }
        /// <summary>The number of the scrip's latest news items (NewsCount), their newest headline (News, the list's News column) and its time.</summary>
        public int NewNewsCaption { get { return NewsCount; } set { NewsCount = value; } }
        /// <summary>
        /// NewsType reads and writes News, so setting it raises only the change the News setter
        /// raises, under StockBoardStrings.Newspropertyname.
        /// </summary>
        public string NewsType { get { return News; } set { News = value; } }
        public string NewsDateTime { get; set; }
        /// <summary>The scrip's token on its exchange: its code.</summary>
        public int Token { get { return ScripCode; } }
        /// <summary>The row's key: its exchange and scrip code.</summary>
        public string Key { get { return Exchange + "_" + ScripCode; } }
        /// <summary>The ticker and last price as the list's columns name them (UCStockTabContent.xaml).</summary>
        public string Symbol { get { return TickerSymbol; } }
        /// <summary>
        /// LTP only reads LTPrice and has no setter, so a binding to it refreshes only through the
        /// change that LTPrice's setter raises.
        /// </summary>
        public float LTP { get { return LTPrice; } }
    }

    /// <summary>
    /// A plain pair of scrip code and delta that raises no notification, unlike the row's Delta.
    /// </summary>
    public class DeltaValues
    {
        int scripCode;
        decimal delta;

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        public decimal Delta
        {
            get { return delta; }
            set { delta = value; }
        }
    }
}
