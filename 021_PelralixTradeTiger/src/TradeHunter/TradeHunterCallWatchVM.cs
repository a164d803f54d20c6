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
    public class TradeHunterCallWatchVM : Notifier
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

        public TradeHunterCallWatchVM(bool? isActiveCoreData)
        {
            ObjTH = new ObservableCollectionEx<THCallDetails>();
            lstStrategyTypes = TradeHunterBusinessObjects.Reference.GetTHStrategyType(null);
            lstExpiry = new ObservableCollection<THExpiry> { new THExpiry { ExpiryId = 0, ExpiryDate = "-- Select --" } };
            lstStrikePrice = new ObservableCollection<THStrikePrice> { new THStrikePrice { StrikeId = 0 } };
            expiry = lstExpiry[0];
            strikePrice = lstStrikePrice[0];
            strategy = lstStrategyTypes.FirstOrDefault();
            // The call watch shows the live calls; the performance report fills its list itself.
            if (isActiveCoreData == true)
                PopulateCalls(this, TradeHunterBusinessObjects.Reference.GetThCalls());
        }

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

        /// <summary>Pop-up of the given call, stepping through the calls listed.</summary>
        public void OpenChart(ObservableCollectionEx<THCallDetails> calls, long callRefNo)
        {
            TradeHunterBusinessObjects.Reference.SendDataToShowPopUp(calls, callRefNo);
        }

        /// <summary>Chart of the given call: the call watch's one call, or the report's scrip.</summary>
        public void addItemInMarketWatch(long callRefNo, string windowType)
        {
            try
            {
                if (windowType == "Status")
                {
                    THCallDetails call = TradeHunterBusinessObjects.Reference.GetPerfCallbyID(callRefNo);
                    if (call != null)
                        OpenChartFromTradeHunterPerformanceCallback?.Invoke(new List<MarketWatchItem> { new MarketWatchItem { Exchange = call.Exchange, ScripCode = call.ScripCode.ToString(), ScripName = call.Symbol } });
                }
                else
                {
                    THCallDetails call = TradeHunterBusinessObjects.Reference.GetCallbyID(callRefNo);
                    if (call != null)
                        OpenChartFromTradeHunterCallWatchCallback?.Invoke(call, Constants.eAccessModule.TradeHunter);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionLog("addItemInMarketWatch", ex);
            }
        }

        /// <summary>Order on the selected call, handed to the client to place.</summary>
        public void OpenOrder(bool isShortcut, Constants.IgOrderType orderType, bool isSAM)
        {
            Tuple<IOrder, Tick> order = TradeHunterOrders.InitilizeOrderInfoNew(SelectedItem, null, orderType, isShortcut, isSAM);
            if (order == null)
                return;
            if (windowtype == "Status")
                TradeHunterFromPerfFormanceCallback?.Invoke(order.Item1, order.Item2);
            else
                TradeHunterFromCallWatchCallaback?.Invoke(order.Item1, order.Item2);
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
