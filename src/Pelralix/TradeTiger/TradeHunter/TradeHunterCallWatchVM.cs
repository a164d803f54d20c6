using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// The view model of the TradeHunter call watch ("CallWatch") and, through
    /// TradeHunterPerformanceVM, of the performance report ("Status"): the calls, the filter the
    /// user picks, and the chart, pop-up and order requests raised from the grid.
    /// </summary>
    public partial class TradeHunterCallWatchVM : Notifier
    {
        public static event Action<List<MarketWatchItem>> OpenChartFromTradeHunterPerformanceCallback;
        public static event Action<IOrder, Tick> TradeHunterFromPerfFormanceCallback;
        public static event Action<THCallDetails, Constants.eAccessModule> OpenChartFromTradeHunterCallWatchCallback;
        public static event Action<IOrder, Tick> TradeHunterFromCallWatchCallaback;

        /// <summary>Raised when the from-date, to-date or strategy changes.</summary>
        public event Action OnFilterChanged;
        public Action<eStrategyType> OnSelectedStartegyTypeChanged;

        private THCallDetails selectedItem;
        private DateTime fromDate = DateTime.Today, toDate = DateTime.Today;
        private KeyValuePair<eStrategyType, string> strategy;
        private THExpiry expiry;
        private THStrikePrice strikePrice;

        /// <summary>"CallWatch" or "Status": which window this model serves.</summary>
        public string windowtype { get; set; }
        public ObservableCollectionEx<THCallDetails> ObjTH { get; private set; }
        public Dictionary<eStrategyType, string> lstStrategyTypes { get; private set; }
        public ObservableCollection<THExpiry> lstExpiry { get; private set; }
        public ObservableCollection<THStrikePrice> lstStrikePrice { get; private set; }
        public ChartTimeFrames selectedChartTimeFrame { get; set; }
        public KeyValuePair<CeveatType, string> selectedCevetaType { get; set; }
        /// <summary>The filter of the last request sent; null before the first.</summary>
        public PerfFilter activeFilter { get; set; }

        public THCallDetails SelectedItem
        {
            get { return selectedItem; }
            set { NotifyPropertyChanged("SelectedItem", ref selectedItem, value); }
        }

        public DateTime selectedFromDate
        {
            get { return fromDate; }
            set { fromDate = value; NotifyPropertyChanged("selectedFromDate"); FilterChanged(); }
        }

        public DateTime selectedToDate
        {
            get { return toDate; }
            set { toDate = value; NotifyPropertyChanged("selectedToDate"); FilterChanged(); }
        }

        public KeyValuePair<eStrategyType, string> selectedStrategyID
        {
            get { return strategy; }
            set
            {
                strategy = value;
                NotifyPropertyChanged("selectedStrategyID");
                OnSelectedStartegyTypeChanged?.Invoke(value.Key);
                FilterChanged();
            }
        }

        public THExpiry selectedExpiry
        {
            get { return expiry; }
            set { NotifyPropertyChanged("selectedExpiry", ref expiry, value ?? lstExpiry[0]); }
        }

        public THStrikePrice selectedStrikePrice
        {
            get { return strikePrice; }
            set { NotifyPropertyChanged("selectedStrikePrice", ref strikePrice, value ?? lstStrikePrice[0]); }
        }

        private void FilterChanged()
        {
            OnFilterChanged?.Invoke();
        }

        public ObservableCollectionEx<THCallDetails> GetCalls()
        {
            return ObjTH;
        }

        /// <summary>Adds the calls to the model's list.</summary>
        public static void PopulateCalls(TradeHunterCallWatchVM vm, IEnumerable<THCallDetails> calls)
        {
            if (calls != null)
                vm.ObjTH.AddRange(calls);
        }

        /// <summary>Name under which the window's scrips are linked, by window type.</summary>
        public string GetTradeHunterWindowName()
        {
            return windowtype == "Status" ? "TradeHunter_Performance" : "TradeHunter_CallWatch";
        }

        /// <summary>
        /// True when the dates do not make a valid performance request (from-date after to-date),
        /// so the request is not sent.
        /// </summary>
        public bool IsPerformValid()
        {
            return selectedFromDate.Date > selectedToDate.Date;
        }

        /// <summary>The performance request for new dates or strategy: the old rows go.</summary>
        public void PerformanceFilterChanged()
        {
            ObjTH.Clear();
        }

        public void NotifyChanged()
        {
            NotifyPropertyChanged("ObjTH");
        }

    }

    /// <summary>One expiry of the call watch's expiry filter; id 0 selects none.</summary>
    public class THExpiry
    {
        public int ExpiryId { get; set; }
        public string ExpiryDate { get; set; }
        public override string ToString() { return ExpiryDate; }
    }

    /// <summary>One strike of the call watch's strike filter; id 0 selects none.</summary>
    public class THStrikePrice
    {
        public int StrikeId { get; set; }
        public float StrikePrice { get; set; }
    }
}
