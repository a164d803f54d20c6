namespace Pelralix.TradeTiger.NewsandEventsNew
{
    #region NameSpaceReferences
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using MenuContainer;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderServices;

    #endregion
    public partial class CorporateActions : UserControl
    {
        public delegate void OnRequestHandler(Constants.RequestTranCode sender, string e);
        public event OnRequestHandler OnRequest;
        public delegate void FeedRequest(List<MarketWatchItem> lstMktItm, bool isSuscribe);
        public event FeedRequest OnFeedRequest;
        public static event OnDPSRInCorpactionHandler OnDPSRInCorpaction;
        public delegate List<MarketWatchItem> OnDPSRInCorpactionHandler();
        public event OnViewChartHandler OnViewChart;
        public delegate void OnViewChartHandler(string exchange, string scripcode);
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);
        public event OnAddScripHandler OnAddScrip;

        public event OnCADepthHandler OnCAMarketDepth;
        public delegate void OnCADepthHandler(object sender, CAOrderEventArgs  e);

        public delegate void OnScripAddedAfterSortingNewsNEventsCAHanlder(string qry);
        public event OnScripAddedAfterSortingNewsNEventsCAHanlder OnScripAddedAfterSortingCA;
        public Action<string> UpdateInSmartSearch;

        /// <summary>Raised when the page is closed (the client then brings the news dock window back).</summary>
        public event RoutedEventHandler CloseHandler;
    }
}
