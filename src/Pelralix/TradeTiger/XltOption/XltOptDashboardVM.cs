/*
 * View model for a dashboard that shows one selected call and its strategies. The constructor
 * subscribes to two static events on XltOptBusinessObjects. OnDashboardUpdate is handled by
 * XltOptCallDashboard_OnUpdatePerfToDashboard, and OnUpdatePerformance by
 * XltOptCallDashboard_OnDashboardUpdate. Each handler keeps only the strategies whose StrategyPNL
 * is above zero and makes the call the CurrentItem. It then sends a request built from those
 * strategies' tokens and exchange codes. Because the events are static, ViewClosed must run when
 * the view closes; otherwise this object stays referenced and keeps reacting to updates.
 */
using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltOptDashboardVM : Notifier
    {
        ObservableCollection<XltOptCall> xltOptCallsDashboard;

        public ObservableCollection<XltOptCall> XltOptCallsDashboard
        {
            get { return xltOptCallsDashboard; }
            set { xltOptCallsDashboard = value; }
        }

        XltOptCall currentItem;

        public XltOptCall CurrentItem
        {
            get { return currentItem; }
            set { NotifyPropertyChanged("CurrentItem", ref currentItem, value); }
        }

        string filterText;

        public string FilterText
        {
            get { return filterText; }
            set { NotifyPropertyChanged("FilterText", ref filterText, value); }
        }
        public XltOptDashboardVM()
        {
            XltOptCallsDashboard = new ObservableCollection<XltOptCall>();
            XltOptBusinessObjects.OnDashboardUpdate += XltOptCallDashboard_OnUpdatePerfToDashboard;
            XltOptBusinessObjects.OnUpdatePerformance += XltOptCallDashboard_OnDashboardUpdate;
        }

        void XltOptCallDashboard_OnUpdatePerfToDashboard(List<long> callIds)
        {
            // The handler acts only when the selected call is among the updated ids. The call it
            // reloads is the one for the first id in the list.
            if (CurrentItem != null && callIds.Contains(CurrentItem.CallId))
            {
                XltOptCall call = XltOptBusinessObjects.Reference.GetCallbyID(callIds[0]);
                ObservableCollectionEx<XltOptTradeStrategy> tradeStrtgyWithPnl = new ObservableCollectionEx<XltOptTradeStrategy>();
                // Strategies with zero or negative StrategyPNL are dropped. For example, values 5,
                // 0 and -2 leave only the strategy with 5.
                tradeStrtgyWithPnl.AddRange(call.XltOptTradeStrategy.Where(p => p.StrategyPNL > 0));
                call.XltOptTradeStrategy= tradeStrtgyWithPnl;
                // Clearing the backing field first means the setter below always receives a value
                // that differs from the stored one, even when the same call object comes back.
                currentItem = null;
                this.CurrentItem = call;
                UpdateMarketWatch();
            }
        }
        /// <summary>
        /// Applies the same filter-and-select steps as the handler above, but to the call passed
        /// in, with no check against the current selection.
        /// </summary>
        void XltOptCallDashboard_OnDashboardUpdate(XltOptCall call)
        {
            ObservableCollectionEx<XltOptTradeStrategy> tradeStrtgyWithPnl = new ObservableCollectionEx<XltOptTradeStrategy>();
            tradeStrtgyWithPnl.AddRange(call.XltOptTradeStrategy.Where(p => p.StrategyPNL > 0));
            call.XltOptTradeStrategy = tradeStrtgyWithPnl;
            currentItem = null;
            this.CurrentItem = call;
            UpdateMarketWatch();
        }

        /// <summary>
        /// Builds one item per strategy of CurrentItem and sends the whole list in one request,
        /// even when the list is empty. If CurrentItem is null, the loop throws and the error is
        /// only logged.
        /// </summary>
        internal void UpdateMarketWatch()
        {
            try
            {

                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                MarketWatchItem watchItem = null;
                // ToList takes a snapshot, so the loop does not enumerate the live collection
                // while it builds the items.
                foreach (var st in CurrentItem.XltOptTradeStrategy.ToList())
                {
                    watchItem = new MarketWatchItem();
                    watchItem.Token = st.Token.ToString();
                    watchItem.Exchange = st.ExchangeCode;
                    marketWatchItems.Add(watchItem);
                }
                XltOptBusinessObjects.Reference.SendGraphHeaderRequest(marketWatchItems);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishErrorMessage("UpdateMarketWatch()", ex);
            }
        }

        /// <summary>
        /// Removes exactly the two handlers added in the constructor.
        /// </summary>
        public void ViewClosed()
        {
            XltOptBusinessObjects.OnDashboardUpdate -= XltOptCallDashboard_OnUpdatePerfToDashboard;
            XltOptBusinessObjects.OnUpdatePerformance -= XltOptCallDashboard_OnDashboardUpdate;
        }
    }
}
