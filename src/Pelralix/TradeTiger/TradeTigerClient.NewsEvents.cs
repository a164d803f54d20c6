using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ServiceModel;
using System.Timers;
using System.Data;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;

using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.ReportServices;
using System.Linq;
using Pelralix.TradeTiger.PriceAlert;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// creates the instance of IPO
        /// </summary>
        internal void OpenNewIpoWindow()
        {
            // The guard makes the IPO handlers attach only once. Calling this again leaves the
            // existing instance and its subscriptions as they are.
            if (NewIpo == null)
            {
                NewIpo = new IPO();
                this.NewIpo.OnFeedRequest += new IPO.FeedRequest(NEPriceListener_MarketWatchFeedRefresh);
                this.NewIpo.OnRequest += new IPO.OnRequestHandler(NewIpo_OnRequest);
                this.NewIpo.CloseHandler += new RoutedEventHandler(Close_Handler);
                this.NewIpo.initPrimary += new IPO.OnDetailRequestHandler(Grp_Ipo_OnDetailRequestHandler);
                NewIpo.UpdateInSmartSearch = new Action<string>(AddinSmartSearchScrip);
                // The page asks for its first list (the upcoming IPOs of its first tab).
                NewIpo.SendRequest();

            }

        }


        /// <summary>
        /// creates the instance of macro event window
        /// </summary>
        internal void OpenMacroEvents()
        {
            if (NewMacro == null)
            {
                NewMacro = new MacroEvents();
                this.NewMacro.CloseHandler += new RoutedEventHandler(Close_Handler);
                this.NewMacro.OnRequest += new MacroEvents.OnRequestHandler(NewMacro_OnRequest);
                NewMacro.UpdateInSmartSearch = new Action<string>(AddinSmartSearchScrip);
                // The page asks for its events.
                NewMacro.SendRequest();

            }

        }

        /// <summary>
        /// creates the instance of corpaction window
        /// </summary>
        internal void OpenCorporateAction()
        {
            if (NewCA == null)
            {
                NewCA = new CorporateActions();
                this.NewCA.CloseHandler += new RoutedEventHandler(Close_Handler);
                this.NewCA.OnRequest += new CorporateActions.OnRequestHandler(NewMacro_OnRequest);
                this.NewCA.OnFeedRequest += new CorporateActions.FeedRequest(NEPriceListener_MarketWatchFeedRefresh);
                this.NewCA.OnCAMarketDepth += new CorporateActions.OnCADepthHandler(NewCA_OnRequest);
                this.NewCA.OnAddScrip += new CorporateActions.OnAddScripHandler(MarketWatch_OnAddScripHandler);
                this.NewCA.OnScripAddedAfterSortingCA += new CorporateActions.OnScripAddedAfterSortingNewsNEventsCAHanlder(MarketWatch_OnScripAddedAfterSorting);
                // onDPSR is a static event on CorporateActions. It is subscribed inside the null
                // guard, so it is added once for each instance this method creates.
                CorporateActions.OnDPSRInCorpaction += CorporateEvents_onDPSR;
                this.NewCA.OnViewChart += new CorporateActions.OnViewChartHandler(OnViewChartHandler);
                NewCA.UpdateInSmartSearch = new Action<string>(AddinSmartSearchScrip);

            }
        }
        private void OnViewChartHandler(string strExchange, string strScripCode)
        {
            try
            {
                // The ShowChart client setting turns off every chart request coming from the news
                // windows.
                if (Global.UserSettings.Reference.ShowChart)
                {
                    // With no scrip code given, the chart falls back to the NC exchange and the
                    // NIFTYSCRIPCODE constant, so the request still opens a chart.
                    if (string.IsNullOrEmpty(strScripCode))
                    {
                        strExchange = Constants.NCCode;
                        strScripCode = Constants.NIFTYSCRIPCODE;
                    }
                    // Holding Control while asking for a chart opens it in a new window; otherwise
                    // the existing chart window is reused.
                    bool blnchartnewwindow = Keyboard.Modifiers == ModifierKeys.Control;
                    InvokeGraph(strExchange, strScripCode, blnchartnewwindow);
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.LogDebug(Convert.ToString(ex));
            }
        }
        /// <summary>
        /// creates the instance of earning window
        /// </summary>

        internal void OpenEarnings()
        {
            if (NewEarnings == null)
            {
                NewEarnings = new Earnings();
                this.NewEarnings.CloseHandler += new RoutedEventHandler(Close_Handler);
                this.NewEarnings.OnRequest += new Earnings.OnRequestHandler(NewEarnings_OnRequest); ;
                this.NewEarnings.OnFeedRequest += new Earnings.FeedRequest(NEPriceListener_MarketWatchFeedRefresh);
                this.NewEarnings.OnEarningsMarketDepth += new Earnings.OnEarningsMarketDepthHandler(NewEarnings_OnRequest);
                this.NewEarnings.OnAddScrip += new Earnings.OnAddScripHandler(MarketWatch_OnAddScripHandler);
                this.NewEarnings.OnScripAddedAfterSorting += new Earnings.OnScripAddedAfterSortingNewsNEventsEarningsHanlder(MarketWatch_OnScripAddedAfterSorting);
                // Earnings.onDPSR is static too and shares the same DPSR builder as the corporate
                // actions and news windows.
                Earnings.onDPSR += CorporateEvents_onDPSR;
                this.NewEarnings.OnViewChart += new Earnings.OnViewChartHandler(OnViewChartHandler);
                NewEarnings.UpdateInSmartSearch = new Action<string>(AddinSmartSearchScrip);


            }
        }

        /// <summary>
        /// creates the instance of newsevents window
        /// </summary>
        internal void OpenNewsEvents()
        {
            try
            {
                if (NEevents == null)
                {
                    NEevents = new NewsEvents();
                    this.NEevents.CloseHandler += new RoutedEventHandler(Close_Handler);
                    this.NEevents.OnRequest += new NewsEvents.OnRequestHandler(NewMacro_OnRequest);
                    this.NEevents.OnFeedRequest += new NewsEvents.FeedRequest(NEPriceListener_MarketWatchFeedRefresh);
                    this.NEevents.OnScripAddedAfterSortingAllNews += new NewsEvents.OnScripAddedAfterSortingNewsNEventsHanlder(MarketWatch_OnScripAddedAfterSorting); ;
                    this.NEevents.OnNewsMarketDepth += new NewsEvents.OnNewsMarketDepthHandler(NewsEvents_OnRequest);
                    this.NEevents.OnAddScrip += new NewsEvents.OnAddScripHandler(MarketWatch_OnAddScripHandler);
                    this.NEevents.UCTodaysEvents += new EventHandler(NewsEvents_Changed);
                    // The tab-switching events live on a shared runtime object, not on the news
                    // window. They are attached together with the window, inside the same
                    // once-only guard.
                    ClientRuntimeVars.switchingTabs.NewsEventsScripSelected += new EventHandler(NewsEvents_ScripSelected);
                    NewsEvents.initPrimary += new NewsEvents.OnDetailRequestHandler(Grp_Ipo_OnDetailRequestHandler);
                    ClientRuntimeVars.switchingTabs.NewsEventsTabChange += new EventHandler(NewsEvents_TabChange);
                    // All three event windows get their DPSR scrip list from
                    // CorporateEvents_onDPSR.
                    NewsEvents.OnDPSRInNewsNevents += CorporateEvents_onDPSR;
                    this.NEevents.OnViewChart += new NewsEvents.OnViewChartHandler(OnViewChartHandler);
                    NEevents.UpdateInSmartSearch = new Action<string>(AddinSmartSearchScrip);
                    // The page asks for its headlines.
                    NEevents.SendRequest();

                }
            }
            catch (Exception ex)
            {
                // If creation throws partway through, the field may already be set with only some
                // handlers attached. Later calls will then skip the rest.
                ErrorLogger.LogDebug(Convert.ToString(ex));
            }
        }

        void MarketWatch_OnScripAddedAfterSorting(string strNewsId)
        {
            // The given id is added to the default watch-list grid as a scrip.
            ClientRuntimeVars.ScripAddToWatchList(DefaultGridInstance, strNewsId);
        }
        void NewsEvents_ScripSelected(object sender, EventArgs e)
        {
            // Selecting a scrip in the news window is routed to the main window's docking focus
            // handler as if the docking control itself had focus.
            MainWindow.Reference.XceedDocking_GotFocus(sender, null);
        }
        private void NewsEvents_Changed(object sender, EventArgs e)
        {
            try
            {
                if (NETodaysEvents != null)
                {
                    // The news window gets the today's events instance only if
                    // OpenNewTodaysEventsWindow has already created it; until then nothing is
                    // assigned.
                    NEevents.todaysEvents = NETodaysEvents;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogDebug(Convert.ToString(ex));
            }
        }

        void NewsEvents_TabChange(object sender, EventArgs e)
        {
            // A news tab change is routed to the main window's docking selection handler with null
            // event data.
            MainWindow.Reference.XceedDocking_SelectionChanged(sender, null);
        }

        /// <summary>
        /// just triggers the aync pricefeed for news and events fettch the pricefeed for the give collections of marketrecord
        /// </summary>
        /// <param name="CollectionofMarketWatchItem"></param>
        /// <param name="IsforUpdate"></param>
        private void NEPriceListener_MarketWatchFeedRefresh(List<MarketWatchItem> CollectionofMarketWatchItem, bool IsforUpdate)
        {
            // Every feed request from these windows is tagged with the NewsAndEvents module,
            // whichever window asked for it. IsforUpdate is passed through unchanged.
            List<MarketWatchItem> lstFeed = FeedServerExchanges.SubscribeUnsubscribeScrip(CollectionofMarketWatchItem, IsforUpdate, Constants.TTModules.NewsAndEvents);
        }

        /// <summary>
        /// This event is triggered when a news and events window is closed.
        /// </summary>
        /// <param name="sender">the triggering agent.</param>
        /// <param name="e">The event</param>
        private void Close_Handler(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing any news and events window brings the news dock window back if it is not
                // open. A window that is already open is left alone rather than opened again.
                if (!MainWindow.Reference.NewsDocWindow.IsOpen)
                {
                    MainWindow.Reference.dockSiteMain.Open(MainWindow.Reference.NewsDocWindow);
                }
            }
            catch (Exception ex)
            {

                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// This event is triggered when a scrip is requested from the news window.
        /// It opens the best five bids of the scrip.
        /// </summary>
        /// <param name="sender">the triggering agent.</param>
        /// <param name="e">the scrip details</param>
        private void NewsEvents_OnRequest(object sender, NewsOrderEventArgs e)
        {
            // The best-five-bids view opens only when the ShowBest5Bid setting is on; otherwise
            // the request is ignored.
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                InvokeMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.NewsAndEvents);
            }
        }

        /// <summary>
        /// This event is triggered when a scrip is requested from the earnings window.
        /// It opens the best five bids of the scrip.
        /// </summary>
        /// <param name="sender">the triggering agent.</param>
        /// <param name="e">the scrip details</param>
        private void NewEarnings_OnRequest(object sender, EarningsOrderEventArgs e)
        {
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                // Requests from the earnings window are logged under the NewsAndEvents module as
                // well, the same as the news and CA windows.
                InvokeMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.NewsAndEvents);
            }
        }

        /// <summary>
        /// This event is triggered when a scrip is requested from the CA window.
        /// It opens the best five bids of the scrip.
        /// </summary>
        /// <param name="sender">the triggering agent.</param>
        /// <param name="e">the scrip details</param>
        private void NewCA_OnRequest(object sender, CAOrderEventArgs e)
        {
            if (Global.UserSettings.Reference.ShowBest5Bid)
            {
                InvokeMarketDepth(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.NewsAndEvents);
            }
        }

        /// <summary>
        /// daily pdsr report for marketwatch
        /// </summary>
        private List<MarketWatchItem> CorporateEvents_onDPSR()
        {
            List<MarketWatchItem> CollectionofMarketWatchItem = new List<MarketWatchItem>();
            // An empty DPSR report table gives an empty list, never null. The loop reads the same
            // shared report table each time.
            if (RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows.Count > 0)
            {
                for (int i = 0; i < RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows.Count; i++)//Total no of replies
                {
                    DataRow dt = RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows[i];
                    // Only the scrip code is trimmed; the exchange value is copied as it is read.
                    CollectionofMarketWatchItem.Add(new MarketWatchItem() { ScripCode = Convert.ToString(dt["SCRIP_CODE"]).Trim(), Exchange = Convert.ToString(dt["EXCHANGE"]) });
                }
            }
            return CollectionofMarketWatchItem;
        }

        /// <summary>
        /// opens the detail of the requested news item
        /// </summary>
        /// <param name="strNewsId">the id of the news item</param>
        private void Grp_Ipo_OnDetailRequestHandler(string strNewsId)
        {
            // The detail is shown in the shared NewsDetailViewer, so each request replaces the
            // item shown before.
            this.NewsDetailViewer.ShowDetail(strNewsId, false);
        }

        private void NewIpo_OnRequest(Constants.RequestTranCode tranCode, string strRequest)
        {
            // The IPO request string is used directly as the id to show in the detail viewer.
            this.NewsDetailViewer.ShowDetail(strRequest, false);
            ErrorLogger.LogError(strRequest);
        }

		public NewsandEventsNew.NewsEvents NEevents
		{
			get
			{
				return this.newsNeventsNew;
			}
			set
			{
				this.newsNeventsNew = value;
			}
		}

        private NewsandEventsNew.NewsEvents newsNeventsNew;

        public NewsandEventsNew.MacroEvents NewMacro;
        public NewsandEventsNew.IPO NewIpo;
        public NewsandEventsNew.TodaysEvents NETodaysEvents;
    }
}
