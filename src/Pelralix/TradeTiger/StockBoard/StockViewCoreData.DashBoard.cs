/*
 * Maintains the stock view dashboard library: it adjusts LTP counts for added scrips, swaps index
 * codes for index names, builds subscription items, recolours entries by position and removes core
 * scrips. Methods that walk the dashboard lock _library first. After a change, the library or the
 * today's cue list is passed to Serializer.Serialize with a folder path. The Raise methods fire
 * events only when a handler is attached. UI work is posted to the WPF parent's dispatcher with
 * BeginInvoke, and most exceptions are logged through GeneralEvents rather than rethrown.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    using DevExpress.Data;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using System.Web.Script.Serialization;
    using System.Windows.Threading;

    public partial class StockViewCoreData : Notifier, IDisposable
    {
        /// <summary>
        /// For each non-null scrip, finds the dashboard entry with the same exchange and scrip code
        /// and asks the library to adjust its LTP count, all under the _library lock. The library
        /// is saved only when at least one entry matched, so an empty list or a list with no
        /// matches writes nothing.
        /// </summary>
        void IncreaseDecreaseLtpCountForAddScrip(List<StockViewScrip> finalItemsToAdd)
        {
            try
            {
                bool isChanged = false;
                lock (this._library)
                {
                    foreach (StockViewScrip scripItem in finalItemsToAdd)
                    {
                        if (scripItem == null) continue;
                        // FirstOrDefault takes only the first match, so if two entries share both
                        // codes only the first is adjusted.
                        StockViewDashBoard scripInDashBoard = this._library.FirstOrDefault(scrip => scrip.ExchCode == scripItem.ExchCode && scrip.ScripCode == scripItem.ScripCode);
                        if (scripInDashBoard != null)
                        {
                            bool isUpdated = this._library.IncreaseDecreaseLtpCount(scripInDashBoard);
                            if (!isChanged)
                            {
                                isChanged = true;
                            }
                        }
                    }
                }
                if (isChanged)
                {
                    var strData = Serializer.Serialize(this._library, FoldersPath.Reference.SaveStockDashBoardData());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "IncreaseDecreaseLtpCountForAddScrip", ex);
            }
        }

        /// <summary>
        /// For each dashboard entry with a cash scrip master record, rewrites its comma-separated
        /// MultipleIndex codes as index long names from NCIndexMaster, keeping unmatched codes. For
        /// example, "5,9" with a long name only for 5 becomes that name followed by ",9". The
        /// library is saved even when nothing changed.
        /// </summary>
        public void UpdateIndexInDashBoard()
        {
            try
            {
                lock (this._library)
                {
                    foreach (StockViewDashBoard item in this._library)
                    {
                        CashScripMaster scrip = ScripMaster.GetCashScripObj("1984", item.ScripCode.ToString()) as CashScripMaster;
                        if (scrip != null)
                        {
                            var indexArr = (Convert.ToString(scrip.MultipleIndex)).Split(',');
                            for (int loop = 0; loop < indexArr.Length; loop++)
                            {
                                // The match compares the string form of IndexCode with the raw
                                // split piece, which is not trimmed, so " 9" would not match "9".
                                var indexMaster = MarketData.NCIndexMaster.FirstOrDefault(index => Convert.ToString(index.IndexCode) == indexArr[loop]);
                                if (indexMaster != null)
                                {
                                    indexArr[loop] = Convert.ToString(indexMaster.IndexLongName);
                                }
                            }
                            item.SetMultipleIndex = string.Join(",", indexArr);
                        }
                    }
                }

                var strData = Serializer.Serialize(this._library, FoldersPath.Reference.SaveStockDashBoardData());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "UpdateIndexInDashBoard", ex);
            }
        }

        /// <summary>
        /// Logs the update message and then posts to the UI dispatcher; BeginInvoke returns at once
        /// without waiting for the posted delegate.
        /// </summary>
        public void AddStockViewData(bool isDeltaDownload, List<string> data)
        {
            GeneralEvents.Reference.OnLog(this, ConstantsInfo.NEW_STOCK_VIEW_UPDATED);
            Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
            {
            }));
        }

        /// <summary>
        /// Creates the stock view items to send subscription request.
        /// </summary>
        /// <returns></returns>
        List<MarketWatchItem> BuildItemsForSubscription()
        {
            // Projects each dashboard entry into a MarketWatchItem carrying exchange code, scrip
            // code and token, under the _library lock. Distinct drops repeats only if
            // MarketWatchItem defines value equality, because new instances otherwise compare by
            // reference.
            try
            {
                lock (this._library)
                {
                    return this._library.Select(dashbItem => new MarketWatchItem() { ExchangeCode = dashbItem.GetExchCode, ScripCode = dashbItem.GetScripCode, TokenNumber = dashbItem.GetToken }).Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "BuildItemsForSubscription", ex);
            }

            // Reached only when the projection throws, so callers get null rather than an empty
            // list.
            return null;
        }

        public void ClearStockViewPositionReport()
        {
            try
            {
                // Any exception from Clear is logged with an empty method name.
                this.customerHoldings.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "", ex);
            }
        }
        /// <summary>
        /// Fires OnDetailScripLostFocus only when a handler is attached; an exception thrown by a
        /// handler is caught and logged with a null sender.
        /// </summary>
        public void RaiseDetailsScripLostFocus()
        {
            try
            {
                if (OnDetailScripLostFocus != null)
                {
                    OnDetailScripLostFocus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(null, "RaiseDetailsScripLostFocus", ex);
            }
        }
        /// <summary>
        /// Works like the lost-focus raiser, but for OnFavLimitReached.
        /// </summary>
        public void RaiseFavMaxLimitReached()
        {
            try
            {
                if (OnFavLimitReached != null)
                {
                    OnFavLimitReached();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(null, "RaiseFavMaxLimitReached", ex);
            }
        }
        /// <summary>
        /// Unlike the two raisers above, this one logs handler exceptions with this as the sender.
        /// </summary>
        public void RaiseRefreshChart()
        {
            try
            {
                if (OnRefreshChart != null)
                {
                    OnRefreshChart();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "RaiseRefreshChart", ex);
            }
        }

        #region "Send Subscription Request"

        /// <summary>
        /// On disconnection, normal users get their holding data reloaded from dated .dat files
        /// before BuildHoldingData runs. Every user type then has the index reset queued on the UI
        /// thread and the subscription request event raised.
        /// </summary>
        public void ProcessDisconnection()
        {
            try
            {
                if (Session.UserType == Constants.UserType.Normal)
                {
                    var fileName = FoldersPath.Reference.GetFilePath();
                    // The name is the folder path, the CashNorm file prefix, the exchange date as
                    // ddMMyyyy (two-digit day, two-digit month, four-digit year, no separators)
                    // and ".dat".
                    var fileWithScripList = fileName + CashNorm.FilenameCashNormMarketViewScripData + Constants.ExchangeTime.ToString("ddMMyyyy") + ".dat";
                    // The ?? fallback keeps _customerScripHolding non-null even when
                    // deserialization yields null, so the Count check below never sees null.
                    this._customerScripHolding = Serializer.Deserialize<ObservableCollection<ScripHolding>>(fileWithScripList) ?? new ObservableCollection<ScripHolding>();
                    fileWithScripList = fileName + CashNorm.FilenameCashNormMarketViewScripData + Constants.ExchangeTime.ToString("ddMMyyyy") + ".dat";
                    this._keyValueMap = Serializer.Deserialize<Dictionary<string, string>>(fileWithScripList) ?? new Dictionary<string, string>();
                    if (this._customerScripHolding.Count() <= 0)
                    {
                        // When no holdings were loaded, the navigation procedure is told not to
                        // execute for this object; this happens before BuildHoldingData runs.
                        NavigationProcedure.Reference.SetDoNotExecuteProcedure(this);
                    }

                    // Runs only after _customerScripHolding and _keyValueMap have both been
                    // reassigned above.
                    this.BuildHoldingData();

                    fileWithScripList = fileName + CashNorm.FilenameCashNormMarketViewScripData + Constants.ExchangeTime.ToString("ddMMyyyy") + ".dat";
                    this.dicCustomerScripHolding = Serializer.Deserialize<Dictionary<int, List<CustomerHolding>>>(fileWithScripList) ?? new Dictionary<int, List<CustomerHolding>>();
                }

                // BeginInvoke does not wait, so the subscription request event below is raised
                // without waiting for the index reset to run.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(IndexList.SetIndexOnSocketDisconnection));
                if (OnOnSendStockViewSubscriptionRequest != null)
                {
                    OnOnSendStockViewSubscriptionRequest();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "ProcessDisconnection", ex);
            }
        }

        # region "Set Price For Spl View"
        /*
         * Setting price to all scrip that are added in stock view
         * for Specail view like today cue, my portfolio and usa cash
         */
        internal void SetPriceForNotSubscribedScrip(List<MarketWatchItem> scripCollection, bool isToSetNull)
        {
            try
            {
                lock (this._library)
                {
                    // i counts entries from 0 in library order. Positions 0 to 49 get
                    // subscribedColor, 50 to 100 (51 entries) get unSubscribedMediumColor, and 101
                    // onward get unSubscribedColor. With 120 entries that gives 50, 51 and 19.
                    int i = 0;
                    foreach (StockViewDashBoard dashBoard in this._library)
                    {
                        // Setting the subscription string
                        if (i < 50)
                        {
                            SetLtpForSpecialView(dashBoard, subscribedColor);
                        }
                        else if (i <= 100 && i >= 50)
                        {
                            SetLtpForSpecialView(dashBoard, unSubscribedMediumColor);
                        }
                        else
                        {
                            SetLtpForSpecialView(dashBoard, unSubscribedColor);
                        }
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "SetPriceForNotSubscribedScrip", ex);
            }
        }

        // Setting blank price for all items of the stock view
        internal void SetBlankForAllScripInSpecialView()
        {
            try
            {
                lock (this._library)
                {
                    // Makes the same per-entry call as the colouring loop above, but passes
                    // string.Empty in place of a colour for every entry.
                    foreach (StockViewDashBoard dashBoard in this._library)
                    {
                        // Setting the subscription string
                        SetLtpForSpecialView(dashBoard, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "SetBlankForAllScripInSpecialView", ex);
            }
        }
        #endregion

        #endregion

        #region Fundamental View

        #endregion Fundamental View

        #region "Properties"

        #region "Todays Cue"

        /// <summary>
        /// Adds the todays cue.
        /// </summary>
        /// <param name="lstData">The LST data.</param>
        public void AddTodaysCue(List<string> lstData)
        {
            // lstData is captured by the lambda and read only when the dispatcher runs it, so
            // changes the caller makes to the list before then are seen by the TodaysCue
            // constructor.
            Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                TodaysCue objTodaysCue = new TodaysCue(lstData);
            }));
        }

        #endregion

        #region Subscription

        /// <summary>
        /// Deletes the todays cue. Due to any Que Delete message form Reuters., We had to make changes and Pkt Type field will be required
        /// </summary>
        /// <param name="lstData">The LST data.</param>
        public void DeleteTodaysCue(List<string> lstData)
        {
            TodaysCue objTodaysCue = null;
            try
            {
                // The try covers only the BeginInvoke call. Errors inside the lambda, such as a
                // non-numeric eighth element, arise later on the UI thread and are not caught
                // here.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        // Uses the eighth element (index 7) when the list has more than seven
                        // items; a seven-item list yields "0" and so a packet type of 0.
                        int pktType = Convert.ToInt32(lstData.Count > 7 ? lstData[7] : "0");

                        objTodaysCue = new TodaysCue(lstData);
                        objTodaysCue.PacketType = pktType;
                    }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("StockViewCoreData", ConstantsInfo.DELETE_TODAYS_CUE, ex);
            }
        }

        /// <summary>
        /// Removes the unsubscribed scrips in stock view.
        /// </summary>
        private void RemoveUnsubscribedScrips()
        {
            try
            {
                // Under the _todaysCue lock, collects every cue whose trimmed, upper-cased
                // exchange code is neither of the two listed codes, then removes those cues. For
                // example, " ncu " counts as "NCU" and is kept. A null ExchangeCode throws inside
                // Trim, and the exception is logged.
                List<TodaysCue> query = null;
                lock (this._todaysCue)
                {
                    // ToList builds the list of cues to remove before anything is removed, so the
                    // removals below do not change a sequence that is still being enumerated.
                    query = this._todaysCue.Where(objTod => objTod.ExchangeCode.Trim().ToUpper() != "NCU" && objTod.ExchangeCode.Trim().ToUpper() != "MCU").ToList();
                    if (query != null)
                    {
                        if (query.Count() > 0)
                        {
                            foreach (TodaysCue item in query)
                            {
                                this._todaysCue.Remove(item);
                            }
                        }
                    }
                }

                if (query != null)
                {
                    if (query.Count() > 0)
                    {
                        // The cue list is saved only when at least one cue was removed, and the
                        // save runs after the lock block ends.
                        var strData = Serializer.Serialize(this._todaysCue, FoldersPath.Reference.SaveCueWatchData());
                    }
                }

                // The log line is written only when Reference.IsLog is set.
                if (Reference.IsLog) GeneralEvents.Reference.OnLog(null, ConstantsInfo.REMOVE_UNSUBSCRIPTION_SCRIPS);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, ConstantsInfo.LOAD_TODAYS_CUE, ex);
            }
        }
        #endregion "Todays Cue"

        #endregion "Properties"

        #region News/Financial Coverage/Technical Data
        /// <summary>
        /// Parses a yyyyMMdd string: characters 0 to 3 give the year, 4 to 5 the month and 6 to 7
        /// the day, and anything after the eighth character is ignored. Input shorter than eight
        /// characters after trimming, null input or any parse or range error all return
        /// DateTime.Now. The substrings come from the untrimmed string, so leading spaces shift the
        /// fields.
        /// </summary>
        private static DateTime FormatDate(string fromDate)
        {
            DateTime toDate = DateTime.Now;
            try
            {
                if (fromDate.Trim().Length < 8)
                {
                    toDate = DateTime.Now;
                    return toDate;
                }

                int year = Convert.ToInt32(fromDate.Substring(0, 4));
                int month = Convert.ToInt32(fromDate.Substring(4, 2));
                int day = Convert.ToInt32(fromDate.Substring(6, 2));

                toDate = new DateTime(year, month, day);
            }
            catch (Exception)
            {
                toDate = DateTime.Now;
            }
            return toDate;
        }
        #endregion

        /// <summary>
        /// Returns true only for the four stock view transaction codes listed, and false for every
        /// other code.
        /// </summary>
        public bool IsDataLog(Constants.TradeRequestTranCode transCode)
        {
            try
            {
                switch (transCode)
                {
                    case Constants.TradeRequestTranCode.StockViewNews:
                    case Constants.TradeRequestTranCode.StockViewTechnicalView:
                    case Constants.TradeRequestTranCode.StockViewFinancialHighlights:
                    case Constants.TradeRequestTranCode.StockViewFinancialDetail:
                        return true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, ConstantsInfo.IS_DATA_LOG, ex);
            }
            return false;
        }
        internal string GetCueWatchBaseColorExtension(int scripCode)
        {
            // Delegates to _indexViews with the same scrip code.
            return this._indexViews.GetCueWatchBaseColorExtension(scripCode);
        }

        /// <summary>
        /// For each entry of stockViewCallObj whose GetScripCode matches any scrip in _scripmaster,
        /// sets IsSubscribed from whether _scripListForNews contains its ScripCode. It then clears
        /// the quantity, order count, token and LTP before removing the entry from _library, so the
        /// removed object carries the cleared values. Entries with no match are left untouched.
        /// </summary>
        internal void RemoveCoreScrips(StockViewCalls stockViewCallObj)
        {
            try
            {
                foreach (StockViewDashBoard scripItem in stockViewCallObj)
                {
                    var scripToRemove = this._scripmaster.Any(scrip => scrip.ScripCode == scripItem.GetScripCode);
                    if (scripToRemove)
                    {
                        if (this._scripListForNews.Contains(scripItem.ScripCode))
                        {
                            scripItem.IsSubscribed = true;
                        }
                        else
                        {
                            scripItem.IsSubscribed = false;
                        }

                        scripItem.SetTotalQty = 0;
                        scripItem.SetOrderCount = string.Empty;
                        scripItem.SetTokenValue = string.Empty;
                        scripItem.SetLtp = decimal.Zero;
                        this._library.Remove(scripItem);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, ConstantsInfo.REMOVE_CORE_SCRIPS, ex);
            }
        }
    }
}
