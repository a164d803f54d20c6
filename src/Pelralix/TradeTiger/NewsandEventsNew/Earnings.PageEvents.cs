using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The earnings page's events the client's opener (TradeTigerClient.OpenEarnings) attaches to, as on its sibling pages
    /// (CorporateActions, NewsEvents).
    /// </summary>
    public partial class Earnings : UserControl
    {
        /// <summary>Raised when the page is closed (the client then brings the news dock window back).</summary>
        public event RoutedEventHandler CloseHandler;

        /// <summary>A scrip of the page asked for (its best five bids).</summary>
        public delegate void OnRequestHandler(object sender, EarningsOrderEventArgs e);
        public event OnRequestHandler OnRequest;

        /// <summary>The page's scrips whose price feed it asks for (or drops).</summary>
        public delegate void FeedRequest(List<MarketWatchItem> lstMktItm, bool isSuscribe);
        public event FeedRequest OnFeedRequest;

        /// <summary>A scrip of the page whose market depth is asked for.</summary>
        public delegate void OnEarningsMarketDepthHandler(object sender, EarningsOrderEventArgs e);
        public event OnEarningsMarketDepthHandler OnEarningsMarketDepth;

        /// <summary>The page's scrips to add to a market watch.</summary>
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);
        public event OnAddScripHandler OnAddScrip;

        /// <summary>The feed request of the page's scrips after a sort.</summary>
        public delegate void OnScripAddedAfterSortingNewsNEventsEarningsHanlder(string qry);
        public event OnScripAddedAfterSortingNewsNEventsEarningsHanlder OnScripAddedAfterSorting;

        /// <summary>The scrips of the daily DPSR report, asked for by every earnings page.</summary>
        public delegate List<MarketWatchItem> OnDPSRInEarningsHandler();
        public static event OnDPSRInEarningsHandler onDPSR;

        /// <summary>A chart of a scrip of the page asked for.</summary>
        public delegate void OnViewChartHandler(string exchange, string scripcode);
        public event OnViewChartHandler OnViewChart;

        /// <summary>Tells the smart search which of the page's lists changed.</summary>
        public Action<string> UpdateInSmartSearch;
    }
}
