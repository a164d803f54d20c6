using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MenuContainer;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewsEvents : UserControl
    {
        public event EventHandler UCTodaysEvents;

        public delegate void OnRequestHandler(Constants.RequestTranCode sender, string e);
        public event OnRequestHandler OnRequest;

        public delegate void FeedRequest(List<MarketWatchItem> lstMktItm, bool isSuscribe);
        public event FeedRequest OnFeedRequest;

        public delegate void OnDetailRequestHandler(string id);
        public static event OnDetailRequestHandler initPrimary;

        public delegate List<MarketWatchItem> OnDPSRInNewsNeventsHandler();
        public static event OnDPSRInNewsNeventsHandler OnDPSRInNewsNevents;

        public delegate void OnNewsMarketDepthHandler(object sender, NewsOrderEventArgs e);
        public event OnNewsMarketDepthHandler OnNewsMarketDepth;

        public delegate void OnViewChartHandler(string exchange, string scripcode);
        public event OnViewChartHandler OnViewChart;

        public delegate void OnScripAddedAfterSortingNewsNEventsHanlder(string qry);
        public event OnScripAddedAfterSortingNewsNEventsHanlder OnScripAddedAfterSortingAllNews;

        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);
        public event OnAddScripHandler OnAddScrip;

        public Action<string> UpdateInSmartSearch;

        public TodaysEvents todaysEvents;

        /// <summary>Raised when the page is closed (the client then brings the news dock window back).</summary>
        public event RoutedEventHandler CloseHandler;
        public bool IsSubscribestockinNews;
    }
}
