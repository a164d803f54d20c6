/*
 * Loads the stock view's saved reference data from serialized files in the user-defined stock view
 * folder into the class's in-memory collections, then answers lookups and version queries against
 * those collections. DeserializeStockViewData is the entry point: it calls Initialize, then fills
 * or replaces each collection in turn, and for customer users also loads per-client holdings and
 * runs the customer and peer assignment steps. The getters read the same collections, so their
 * results reflect whatever that load, and any later updates, left in them. Most getters catch
 * exceptions, report them through GeneralEvents and return a fallback (0, "0", null or a
 * zero-suffixed key) instead of throwing.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    #region Using namespaces.

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Global;
    using static Global.Constants;
    using Serializer = Global.Serializer;

    using Tools;
    #endregion

    public partial class StockViewCoreData : Notifier, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// this method will deserialize the data for stock view files.
        /// </summary>
        /// <returns></returns>
        public bool DeserializeStockViewData()
        {
            // Set to true only after every step below has run; an exception at any step skips all
            // later steps and the method returns false.
            bool returnValue;

            try
            {
                // Runs before any collection is filled; the steps below append to the existing
                // collections with AddRange and Add, so they build on whatever state Initialize
                // leaves.
                this.Initialize();

                // Maps each tran code to a version number; a null result becomes an empty
                // dictionary, and GetStockViewCoreVersion and GetStockViewPeerVersion then return
                // 0.
                this._coreCallCycleRef = Serializer.Deserialize<Dictionary<TradeRequestTranCode, long>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewTranCodeVersionFile)) ?? new Dictionary<TradeRequestTranCode, long>();

                // Each master list below is appended only when the file yields a non-null,
                // non-empty list; otherwise the in-memory list is left as it is.
                var ldata = Serializer.Deserialize<List<ViewMaster>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewMasters));
                if (ldata != null)
                {
                    if (ldata.Count > 0)
                    {
                        this._viewList.AddRange(ldata);
                    }
                }

                var ldataflds = Serializer.Deserialize<List<NewsTypeMaster>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.stockViewNewsTypeMastersFile));
                if (ldataflds != null)
                {
                    if (ldataflds.Count > 0)
                    {
                        this._newstypeList.AddRange(ldataflds);
                    }
                }

                var ldatatrend = Serializer.Deserialize<List<TrendMaster>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewTrendMastersFile));
                if (ldatatrend != null)
                {
                    if (ldatatrend.Count > 0)
                    {
                        this._trendList.AddRange(ldatatrend);
                    }
                }

               
                // Entries of type StockRecoTypeMapping go into _stockRecoTypeList, and the next
                // file's StockExchangeMaster entries go into _stockExchangeMaster.
                var listingTypes = Serializer.Deserialize<List<StockRecoTypeMapping>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.stockViewListingTypesFile));
                if (listingTypes != null)
                {
                    if (listingTypes.Count > 0)
                    {
                        this._stockRecoTypeList.AddRange(listingTypes); 
                    }
                }

                var stockRecoTypes = Serializer.Deserialize<List<StockExchangeMaster>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.stockViewStockExchangeFile));
                if (stockRecoTypes != null)
                {
                    if (stockRecoTypes.Count > 0)
                    {
                        this._stockExchangeMaster.AddRange(stockRecoTypes);
                    }
                }

                // A null result becomes an empty StockViewScripMaster so the Count check is safe
                // to run; the entries copied into _scripmaster are what GetScripCodeFromScripName,
                // GetSectorName and GetScripMasterMaxVersion later read.
                var scripMasterList = Serializer.Deserialize<StockViewScripMaster>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewScripMastersPath)) ?? new StockViewScripMaster();
                if (scripMasterList.Count > 0)
                {
                    foreach (StockViewScrip line in scripMasterList)
                    {
                        this._scripmaster.Add(line);
                    }
                }

                // Feeds _scripdetails, whose highest Version is what GetScripDetailsMaxVersion
                // reports.
                var scripDetailsList = Serializer.Deserialize<StockViewScripDetails>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewScipsDetailsPath)) ?? new StockViewScripDetails();
                if (scripDetailsList.Count > 0)
                {
                    foreach (StockViewScripDetail line in scripDetailsList)
                    {
                        this._scripdetails.Add(line);
                    }
                }

                // Unlike the master lists above, the peer list and financial headers replace the
                // current objects outright rather than being appended to.
                this.LstPeerStocks = Serializer.Deserialize<List<StockViewPeers>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewPeers)) ?? new List<StockViewPeers>();

                this.FinancialViewHeadersList = Serializer.Deserialize<List<FinancialViewHeaders>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewFinancialViewFile)) ?? new List<FinancialViewHeaders>();

                // ff receives the deserialized DataTable, or a new table from
                // TradeData.CreateDataTable when the result is null, so the check below sees a
                // table in either case.
                this.ff = Serializer.Deserialize<DataTable>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewFinancialDataFile)) ?? TradeData.CreateDataTable(GlobalConstants.StockViewFinancialTableName);

                // ClearStockViewFinancialData runs only when headers exist but the table has no
                // rows; with no headers, an empty table is left untouched.
                if (this.FinancialViewHeadersList.Count > 0 && this.ff != null)
                {
                    if (this.ff.Rows.Count == 0)
                    {
                        this.ClearStockViewFinancialData();
                    }
                }

               
                // When _newsViews is still empty the loaded entries are added directly; when it
                // already holds entries each loaded one goes through AddOrUpdate instead of Add.
                var stockViewNews = Serializer.Deserialize<NewsViews>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewLaunchAfterSelectionFileName)) ?? new NewsViews();
                if (this._newsViews.Count <= 0)
                {
                    if (stockViewNews.Count > 0)
                    {
                        foreach (NewsView line in stockViewNews)
                        {
                            this._newsViews.Add(line);
                        }
                    }
                }
                else
                {
                    if (stockViewNews.Count > 0)
                    {
                        foreach (NewsView line in stockViewNews)
                        {
                            this._newsViews.AddOrUpdate(line);
                        }
                    }
                }
               
                this.AssignGuages();

                // The favourites list read here into _scripListForNews is the same file
                // SerializeStockViewFavourites writes back.
                var stockViewCalls = Serializer.Deserialize<StockViewCalls>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StocViewCalls)) ?? new StockViewCalls();

                this._scripListForNews = Serializer.Deserialize<List<int>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StocFavourites)) ?? new List<int>();

                // Bank Nifty variables are fetched and assigned only when the calls file produced
                // entries, and then only when FetchBankNiftyVariables returns a non-empty list.
                if (stockViewCalls.Count > 0)
                {
                    this.AssignStockViewCalls(stockViewCalls);
                    var BankNiftyVariablesList = this.FetchBankNiftyVariables();
                    if (BankNiftyVariablesList != null)
                    {
                        if (BankNiftyVariablesList.Count > 0)
                        {
                            this.AssignBankNiftyVariables(BankNiftyVariablesList, false);
                        }
                    }
                }

                var tech = Serializer.Deserialize<TechnicalViews>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StocTechnical)) ??new TechnicalViews();
                if (tech.Count > 0)
                {
                    foreach (TechnicalView line in tech)
                    {
                        this._technicalViews.Add(line);
                    }
                }

                lock (this._technicalViewsGraph)
                {
                    this._technicalViewsGraph = Serializer.Deserialize<List<TechnicalViewGraph>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.stockViewTechnicalGraphDataFile)) ?? new List<TechnicalViewGraph>();
                }
                lock (this._fundamentalViewsGraph)
                {
                    this._fundamentalViewsGraph = Serializer.Deserialize<List<FundamentalViewGraph>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.stockViewFundamentalGraphDataFile)) ?? new List<FundamentalViewGraph>();
                }
               
                var mkview = Serializer.Deserialize<MarketViews>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StocMarket)) ?? new MarketViews();
                if (mkview.Count > 0)
                {
                    foreach (MarketView line in mkview)
                    {
                        this._marketViews.Add(line);
                    }
                }

                // SubscribeTodaysCue is called only after _todaysCue has been replaced by the
                // loaded or empty collection.
                this._todaysCue = Serializer.Deserialize<ObservableCollection<TodaysCue>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.TodaysCue)) ?? new ObservableCollection<TodaysCue>();
                this.SubscribeTodaysCue();

                var fundamental = Serializer.Deserialize<FundamentalViews>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StocFundamental)) ?? new FundamentalViews();
                if (fundamental.Count > 0)
                {
                    foreach (FundamentalView line in fundamental)
                    {
                        this._fundamentalViews.Add(line);
                    }
                }

                var idata = Serializer.Deserialize<IndexViews>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockViewIndex)) ?? new IndexViews();
                if (idata.Count > 0)
                {
                    foreach (IndexView line in idata)
                    {
                        this._indexViews.Add(line);
                    }
                }

                // Runs only after _indexViews has been filled from the index file.
                this.AssignIndexIdentifiers();

                // This list is what GetStockNewsKeywordsMaxVersion scans for the highest
                // ColorVersion.
                this._stockNewsColorKeyWords = Serializer.Deserialize<List<StockNewsColorKeyWords>>(Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StockNewsColorfulWordsPath)) ?? new List<StockNewsColorKeyWords>();

                // The customer-only files are per client: each name joins the root path, the
                // client code, a file tag, the current exchange time formatted with
                // DisplayTimeShortFormat and the binary extension.
                if (ApplicationInformation.Reference.UserType == UserType.Customers)
                {
                    const string fileName = GlobalConstants.FileType;
                    string rootPath = FoldersPath.Reference.GetFilePath();
                    string path = string.Concat(rootPath, UserInfo.ClientCode, fileName, ExchangeTime.DateTimeToString(GlobalConstants.DisplayTimeShortFormat), GlobalConstants.BinaryFileType);
                    this._customerScripHolding = Serializer.Deserialize<ObservableCollection<ScripHolding>>(Path.Combine(rootPath, path)) ?? new ObservableCollection<ScripHolding>();
                    path = string.Concat(rootPath, UserInfo.ClientCode, GlobalConstants.StockViewScripCodesFile, ExchangeTime.DateTimeToString(GlobalConstants.DisplayTimeShortFormat), GlobalConstants.BinaryFileType);

                    this._keyValueMap = Serializer.Deserialize<Dictionary<string, string>>(Path.Combine(rootPath, path)) ?? new Dictionary<string, string>();
                    // When no holdings came from the file, GetCustomersPortfolio_JSON is called to
                    // obtain them.
                    if (this._customerScripHolding.Count == 0)
                    {
                        this.GetCustomersPortfolio_JSON();
                    }

                    path = string.Concat(rootPath, UserInfo.ClientCode, GlobalConstants.StockViewCustomerHoldingsFile, ExchangeTime.DateTimeToString(GlobalConstants.DisplayTimeShortFormat), GlobalConstants.BinaryFileType);
                    // Holdings keyed by an int; a null result becomes an empty dictionary before
                    // GetCustomersSecurityHoldings_JSON runs, which it does whether or not the
                    // file had data.
                    this.dicCustomerScripHolding = Serializer.Deserialize<Dictionary<int, List<CustomerHolding>>>(Path.Combine(rootPath, path)) ?? new Dictionary<int, List<CustomerHolding>>();
                    
                    this.GetCustomersSecurityHoldings_JSON();
                    // These assignments run last, after holdings, LstPeerStocks and the scrip
                    // collections have all been loaded above.
                    this.AssignStockViewCustomerData();
                    this.AssignPeersData();
                    this.AssignPeersCustomerData();
                }
                    
                // The log flag is read from the shared Reference instance, not from this object.
                if (StockViewCoreData.Reference.IsLog)
                {
                    GeneralEvents.Reference.RaiseLogEvent(null, StockViewConstants.StockViewCoreDataDeserialized);
                }

                returnValue = true;
            }
            catch (Exception ex)
            {
                // The exception is reported and false returned; collections filled before the
                // failing step keep what they received.
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_DeserializeStockViewData, ex.ToString());
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// this method will serialize the favourites of stock view files.
        /// </summary>
        public void SerializeStockViewFavourites()
        {
            try
            {
                // Writes _scripListForNews to the same favourites file that
                // DeserializeStockViewData reads it from; a failure is reported, not thrown.
                Serializer.Serialize(this._scripListForNews, Path.Combine(FoldersPath.Reference.StockViewsUserDefinedFolderPath, GlobalConstants.StocFavourites));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_SerializeStockViewData, ex.ToString());
            }
        }

        /// <summary>
        /// Raises the chart data request for the given tran code and term type.
        /// </summary>
        /// <param name="tranCode"></param>
        /// <param name="TermType"></param>
        public void GetChartData(TradeRequestTranCode tranCode, string TermType = "")
        {
            try
            {
                // OnChartChanged is a static handler. With nothing attached, the request is silently dropped.
                if (StockViewCoreData.OnChartChanged != null)
                {
                    StockViewCoreData.OnChartChanged(tranCode, TermType);
                }
            }
            catch (Exception ex)
            {
                // An exception thrown by the attached handler is caught and reported here, so it
                // never reaches the caller.
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetChartData, ex.ToString());
            }
        }

        /// <summary>
        /// GetIndexScrips method for retriving Index position scrips.
        /// </summary>
        /// <returns> IList<IndexCodeName> </returns>
        public IList<IndexCodeName> GetIndexScrips()
        {
            try
            {
                // ToList builds the list when called; on failure null is returned, so callers must
                // handle null as well as an empty list.
                return this._indexViews.GetIndexCodeNames().ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetIndexScrips, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Distinct drops repeated scrip names for the given index; on failure null is returned
        /// rather than an empty list.
        /// </summary>
        public IList<string> GetIndexViewsForIndexes(int indexname)
        {
            try
            {
                return this._indexViews.GetScripNamesForIndex(indexname).Distinct().ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetIndexViewsForIndexes, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// There is no try/catch here; because the result is lazy, an exception from the filter
        /// surfaces in the caller when it enumerates.
        /// </summary>
        public IEnumerable<IndexView> GetIndexViews()
        {
            // The filter is lazy, so it is evaluated against _indexViews at the time the result is
            // enumerated.
            return this._indexViews.Where(x => x.IndexType == 1);
        }

        /// <summary>
        /// Fetches the view, sets LastClosedPrice from GetCMP, and only when that price is positive
        /// derives CurrentPrice, Upside and, when VTarget is nonzero, Downside and CPStr; null is
        /// returned when no view is found or on failure.
        /// </summary>
        public TechnicalView GetTechnicalView(int scripCode, int viewId)
        {
            try
            {
                TechnicalView techView = this._technicalViews.GetTechnicalView(scripCode, viewId);
                if (techView != null)
                {
                    techView.LastClosedPrice = this.GetCMP(techView.ScripCode);
                    // The positive-price check also guards the divisions below, which divide by
                    // CurrentPrice.
                    if (techView.LastClosedPrice > 0)
                    {
                        techView.CurrentPrice = (decimal)techView.LastClosedPrice;
                        // Upside is the percentage gap from VPrice to the current price, e.g.
                        // current 110 and VPrice 100 give 10 × 100 / 110 ≈ 9.09.
                        techView.Upside = (float)decimal.Divide((techView.CurrentPrice - techView.VPrice) * 100, techView.CurrentPrice);
                        if (techView.VTarget != decimal.Zero)
                        {
                            // Downside is the percentage move from the current price to VStopLoss,
                            // e.g. stop loss 95 at current 110 gives −15 × 100 / 110 ≈ −13.64.
                            techView.Downside = (float)decimal.Divide((techView.VStopLoss - techView.CurrentPrice) * 100, techView.CurrentPrice);
                            // TargetGain divided by VTarget, rounded to 2 places; e.g. 20 / 120
                            // gives 0.17 and CPStr "CP :0.17", with the separator following the
                            // current culture.
                            decimal cpValue = Math.Round(decimal.Divide(techView.TargetGain, techView.VTarget), 2);
                            techView.CPStr = string.Concat("CP :", cpValue.ToString());
                        }
                    }
                }
                return techView;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetTechnicalView, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Compares names with exact, case-sensitive equality; FirstOrDefault gives 0 when no scrip
        /// matches, the same value returned on failure, so 0 means not found or error.
        /// </summary>
        public int GetScripCodeFromScripName(string scripName)
        {
            try
            {
                lock (this._scripmaster)
                {
                    return this._scripmaster.Where(a => a.ScripName == scripName).Select(x => x.ScripCode).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetScripCodeFromScripName, ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Holds the same lock as GetScripCodeFromScripName; there is no try/catch, so exceptions
        /// reach the caller.
        /// </summary>
        public string GetSectorName(int scripCode)
        {
            lock (this._scripmaster)
            {
                return this._scripmaster.GetSectorName(scripCode);
            }
        }

        /// <summary>
        /// method to get the max version no for stock view
        /// </summary>
        /// <returns></returns>
        public long GetStockViewMaxVersion()
        {
            try
            {
                // The empty check is needed because Max throws InvalidOperationException on an
                // empty sequence of a value type.
                if (this._library.Count == 0)
                {
                    return 0;
                }

                return this._library.Max(p => p.StockViewVersion);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetStockViewMaxVersion, ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// method to get the max version no for Core tran code
        /// </summary>
        /// <returns></returns>
        public long GetStockViewCoreVersion()
        {
            try
            {
                // Returns the stored version for the master exchange tran code, or 0 when the
                // dictionary has no entry for it.
                if (this._coreCallCycleRef.ContainsKey(TradeRequestTranCode.StockViewMasterExchangeRequest))
                {
                    return this._coreCallCycleRef[TradeRequestTranCode.StockViewMasterExchangeRequest];
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetStockViewVersion, ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// method to get the max version no for Peer tran code
        /// </summary>
        /// <returns></returns>
        public long GetStockViewPeerVersion()
        {
            try
            {
                // Same lookup as GetStockViewCoreVersion but for the peers tran code; 0 when
                // absent.
                if (this._coreCallCycleRef.ContainsKey(TradeRequestTranCode.StockViewMasterPeersRequest))
                {
                    return this._coreCallCycleRef[TradeRequestTranCode.StockViewMasterPeersRequest];
                }
                return 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetStockViewVersion, ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// method to get the max version no for scrip name
        /// </summary>
        /// <returns></returns>
        public int GetScripMasterMaxVersion()
        {
            try
            {
                // Guards Max against an empty _scripmaster; the result is an int because
                // UpdateVersion is.
                if (this._scripmaster.Count == 0)
                {
                    return 0;
                }

                return this._scripmaster.Max(p => p.UpdateVersion);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetMaxVersion, ex.ToString());
                return 0;
            }
        }

        public long GetStockNewsKeywordsMaxVersion()
        {
            try
            {
                // Guards Max against an empty keyword list, which is also the state after a null
                // deserialization result.
                if (this._stockNewsColorKeyWords.Count == 0)
                {
                    return 0;
                }
                return this._stockNewsColorKeyWords.Max(p => p.ColorVersion);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetMaxVersion, ex.ToString());
                return 0;
            }
        }

        public long GetScripDetailsMaxVersion()
        {
            try
            {
                // Returns 0 for an empty details collection, the same value returned on failure.
                if (this._scripdetails.Count == 0)
                {
                    return 0;
                }

                return this._scripdetails.Max(p => p.Version);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetScripDetailsMaxVersion, ex.ToString());
                return 0;
            }
        }

        public string GetIndexMaxVersion()
        {
            // Returned as a string; "0" covers both an empty _indexViews and a caught exception,
            // e.g. index versions 3 and 7 give "7".
            string idxMaxVersion = "0";
            try
            {
                if (this._indexViews.Count > 0)
                {
                    long lidxMaxVersion = this._indexViews.Max(p => p.IndexVersion);
                    return lidxMaxVersion.ToString();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetIndexMaxVersion, ex.ToString());
            }

            return idxMaxVersion;
        }

        /// <summary>
        /// Builds a key of SelectedScripCode, "Technical" and a version, e.g. scrip 500325 with
        /// highest version 42 gives "500325Technical42"; an empty list, no usable views or a
        /// failure all give the key ending in 0.
        /// </summary>
        public string GetTechnicalVersion()
        {
            try
            {
                if (this._technicalViews.Count > 0)
                {
                    // Views whose TechVersion, rendered in invariant culture, equals NA are left
                    // out of both the check and the maximum.
                    if (this._technicalViews.Any(p => (p.ScripCode == this.SelectedScripCode) && (!p.TechVersion.ToString(CultureInfo.InvariantCulture).Equals(NA))))
                    {
                        // The maximum also requires the Current view type, which the Any check
                        // does not; if matching views exist but none is of that type, Max has no
                        // elements and throws, the catch reports it, and the zero-suffixed key is
                        // returned.
                        long version = this._technicalViews.Where(p => (p.ViewType == (int)ViewTypes.Current) && (p.ScripCode == this.SelectedScripCode)
                                                                  && (!p.TechVersion.ToString(CultureInfo.InvariantCulture).Equals(NA))).Select(p => p.TechVersion).Max();
                        return string.Concat(this.SelectedScripCode, "Technical", version);
                    }
                    return string.Concat(this.SelectedScripCode, "Technical", 0);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetTechnicalVersion, ex.ToString());
            }

            return string.Concat(this.SelectedScripCode, "Technical", 0);
        }

        public long GetNewsViewMaxVersion()
        {
            // Returns the highest NewsVersion, or 0 when _newsViews is empty or reading it fails.
            try
            {
                if (this._newsViews.Count > 0)
                {
                    return this._newsViews.Max(p => p.NewsVersion);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetNewsViewMaxVersion, ex.ToString());
            }

            return 0;
        }

        #endregion
    }
}
