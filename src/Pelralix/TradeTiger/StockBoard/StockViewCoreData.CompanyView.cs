/*
 * Keeps a stock board's views in step with live prices and manages which dashboard scrips are
 * subscribed for last-traded-price updates. UpdateCMP queues each tick onto the WPF dispatcher,
 * and ApplyTickToLtp then runs on the UI thread. Depending on fk and on which company tab is open,
 * it rewrites prices and derived percentages in place in the dashboard library, news, position,
 * market, technical, fundamental and peers data. SubcribeForLtp builds a batch of dashboard scrips
 * whose subscription state must change, hands it to dn, and then records the new state in
 * LTPriceSubscription. SetCompanyViewTabData and the two getters expose or edit the news scrip
 * list and view collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        #region Company ViewTabs Related

        /// <summary>
        /// Adds scCode to _scripListForNews when addOrRemove is true (no duplicates) or removes it otherwise;
        /// removing a missing code still returns true. Returns false only when an exception was
        /// logged.
        /// </summary>
        internal bool SetCompanyViewTabData(bool addOrRemove, int scCode)
        {
            try
            {
                if (addOrRemove)
                {
                    if (!_scripListForNews.Contains(scCode))
                    {
                        _scripListForNews.Add(scCode);
                    }
                    return true;
                }
                _scripListForNews.Remove(scCode);
                return true;
            }
            catch (Exception ex)
            {
                // Create log event for error
                GeneralEvents.Reference.FireGeneralEvents(this, ex.ToString());
                return false;
            }
        }

        #endregion Company ViewTabs Related

        #region Price Update Related

        /// <summary>
        /// Ticks with a non-positive last trade rate are dropped at once, so every later division
        /// by the rate has a positive divisor. The DashBoard block is a separate if, while
        /// StockInFocus and IndexView are exclusive through the else-if. The company detail part
        /// runs for any feed whenever Constants.IsCompanyDetailsViewOpen is set. Errors are logged,
        /// not rethrown, and updates made before a failure stay applied.
        /// </summary>
        private void ApplyTickToLtp(Tick tick)
        {
            try
            {
                if (tick.GetLastTradeRate() <= 0) return;
                // tickToken is only used when positive, so the news and IndexView branches are
                // skipped for codes that convert to zero or less.
                var tickToken = tick.GetScripCode().ToInt();

                if (fk == eStockViewFeed.DashBoard)
                {
                    // The library is locked for the whole scan so this loop does not run
                    // concurrently with other code that locks the same list.
                    lock (_library)
                    {
                        foreach (var scrip in _library)
                        {
                            // A scrip matches only when both the exchange and the code text are
                            // equal; the same code on another exchange is left untouched.
                            if (scrip.ExchangeType != tick.GetExchange() ||
                                scrip.ScripCode.ToString() != tick.GetScripCode()) continue;
                            scrip.LTPrice = tick.GetLastTradeRate();
                            scrip.Change = tick.GetChange();

                            if (scrip.PercentageChange == null) continue;
                            if (scrip.PercentageChange.Count <= 0) continue;
                            {
                                foreach (var sc in scrip.PercentageChange)
                                {
                                    var ltp = (decimal) tick.GetLastTradeRate();
                                    if (ltp == 0) continue;
                                    // Example: with ltp 200 and StopLoss 190 this gives (200 -
                                    // 190) * 100 / 200 = 5.
                                    sc.StopLossPercentage = ((ltp - sc.StopLoss) * 100) / ltp;

                                    // Entries with zero Risk keep their old TargetPercentage and
                                    // RiskReward, which avoids dividing Reward by zero. Example:
                                    // Target 220 at ltp 200 gives 10, and Reward 30 over Risk 10
                                    // gives "3".
                                    if (sc.Risk == 0) continue;
                                    sc.TargetPercentage = ((sc.Target - ltp) * 100) / ltp;
                                    sc.RiskReward = "" + Math.Round(sc.Reward / sc.Risk, 2);
                                }
                            }

                            // Only the first matching library entry is updated for each tick.
                            break;
                        }
                    }
                }

                if (fk == eStockViewFeed.StockInFocus && tickToken > 0)
                {
                    // Every news entry with this token is updated, not just the first one.
                    foreach (var news in _newsViews.Where(x => x.Token == tickToken))
                    {
                        news.LTP = tick.GetLastTradeRate();
                        news.Change = tick.GetChange();
                        news.PercentageChange = (tick.GetPercentChange());
                    }
                }
                else if (fk == eStockViewFeed.IndexView && tickToken > 0 && tickToken == fl)
                {
                    // The tick is forwarded only when its token equals fl, and only if dy is
                    // non-null.
                    dy?.Invoke(tick);
                }

                if (Constants.IsCompanyDetailsViewOpen)
                {
                    #region from company detail view

                    // The detail section applies only to ticks for the scrip currently selected in
                    // the company view.
                    if (SelectedScripCode.ToString() == tick.GetScripCode())
                    {
                        var detail = _scripdetails.FirstOrDefault(x => x.ScripCode == tick.GetScripCode().ToInt());
                        if (detail == null)
                        {
                            // Returning here also skips the Peers update further down for this
                            // tick.
                            return;
                        }

                        detail.LTPrice = tick.GetLastTradeRate();
                        detail.Change = tick.GetChange();
                        detail.PercentageChange = (tick.GetPercentChange());

                        if (CurrentCompanyTab == eCompanyTab.Position)
                        {
                            lock (PositionView)
                            {
                                foreach (var openPosition in PositionView)
                                {
                                    if (openPosition.Token.ToString() != tick.GetScripCode()) continue;
                                    // Rows with zero quantity or zero average price keep their
                                    // previous amount. Example: ltp 105, average 100 and quantity
                                    // 10 give 50.00; a quantity of -10 gives -50.00.
                                    if (openPosition.Quantity != 0 && openPosition.AveragePrice != 0)
                                    {
                                        openPosition.NetPositionAmount =
                                            Math.Round((tick.GetLastTradeRate() - openPosition.AveragePrice) *
                                             openPosition.Quantity, 2);
                                    }
                                }
                            }
                        }

                        //If CompanyDetails view as on MarketViews Tab
                        if (CurrentCompanyTab == eCompanyTab.MarketView)
                        {
                            foreach (var marketView in _marketViews.Where(x => x.ScripCode == tick.GetScripCode().ToInt()))
                            {
                                // Example: BasicRate 220 at ltp 200 gives (220 - 200) * 100 / 200
                                // = 10. Rows without a positive BasicRate are set to 0.
                                if (marketView.BasicRate > 0)
                                { marketView.PercentageChange = (marketView.BasicRate - tick.GetLastTradeRate()) * 100 / tick.GetLastTradeRate(); }
                                else { marketView.PercentageChange = 0; }
                            }
                        }

                        if (CurrentCompanyTab == eCompanyTab.TechnicalView)
                        {

                            foreach (var technicalView in _technicalViews.GetTechnicalViews(SelectedScripCode))
                            {
                                technicalView.CMP = (decimal)tick.GetLastTradeRate();
                                // Example: CMP 200 and S1 180 give 10. R1Perc and RiskReward are
                                // refreshed only when Risk is non-zero.
                                technicalView.S1Perc = ((technicalView.CMP - technicalView.S1) * 100) / technicalView.CMP;

                                if (technicalView.Risk == 0) continue;
                                technicalView.R1Perc = ((technicalView.R1 - technicalView.CMP) * 100) /
                                                       technicalView.CMP;
                                technicalView.RiskReward = "" + Math.Round(technicalView.Reward / technicalView.Risk, 2);
                            }
                        }

                        if (CurrentCompanyTab == eCompanyTab.FundamentalView && tickToken == SelectedScripCode)
                        {
                            var fundamentalView = _fundamentalViews.GetFundamentalViews(SelectedScripCode);
                            if (fundamentalView != null)
                            {
                                if (fundamentalView.Price_Book != "-")
                                {
                                    var upside = (Convert.ToSingle(fundamentalView.Price_Book) - tick.GetLastTradeRate()) * 100 / tick.GetLastTradeRate();
                                    fundamentalView.Dividend_Yield = upside.ToString("0.00") + "%";
                                }
                            }
                        }
                    }

                    #endregion from company detail view

                    // This branch sits outside the selected-scrip check, so any tick whose code
                    // has a row in fg updates that row.
                    if (CurrentCompanyTab == eCompanyTab.Peers)
                    {
                        lock (fg)
                        {
                            if (fg.Rows.Count > 0)
                            {
                                // The scrip code is placed unquoted in the filter text, and only
                                // the first selected row gets the formatted price.
                                var peersDr = fg.Select($"{Keys.ScripCode} = {tick.GetScripCode()}");
                                if(peersDr.Length > 0)
                                    peersDr[0][Keys.LTP] = tick.GetLastTradeRate().ToFormatedPrice2();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Create log event for error
                GeneralEvents.Reference.FireGeneralEvents(this, ex.ToString());
            }
        }
        /// <summary>
        /// BeginInvoke only queues ApplyTickToLtp on the dispatcher of Utility.WPFParent and
        /// returns without waiting. Any exception thrown while the tick is applied is caught and
        /// logged inside ApplyTickToLtp, not here.
        /// </summary>
        public void UpdateCMP(Pelralix.TradeTiger.DataModel.Tick tick)
        {
            try
            {
                var priceDispatcher = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() => ApplyTickToLtp(tick)));
            }
            catch (Exception ex)
            {
                // Create log event for error
                GeneralEvents.Reference.FireGeneralEvents(this, ex.ToString());
            }
        }

        #endregion Price Update Related

        #region Subscription Related


        /// <summary>
        /// Returns the _newsViews field itself, which is the same object that ApplyTickToLtp edits
        /// for StockInFocus ticks.
        /// </summary>
        public NewsViews GetNews()
        {
            try
            {
                return _newsViews;
            }
            catch (Exception ex)
            {
                // Create log event for error
                GeneralEvents.Reference.FireGeneralEvents("Error while processing company news", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the _marketViews field that ApplyTickToLtp edits while the MarketView tab is
        /// open.
        /// </summary>
        public MarketViews GetMarketViews()
        {
            try
            {
                return _marketViews;
            }
            catch (Exception ex)
            {
                // Create log event for error
                GeneralEvents.Reference.FireGeneralEvents("Error while processing market views", ex.ToString());
                return null;
            }
        }

        #endregion Subscription Related

        #region Public Methods

        /// <summary>
        /// The subscription key for a scrip is its exchange combined with its scrip code, and
        /// LTPriceSubscription holds the keys currently subscribed. A subscribe request picks only
        /// library entries not yet present, and an unsubscribe picks only those present, so
        /// repeated calls do not request the same change twice.
        /// </summary>
        internal void SubcribeForLtp(string subscriptionType, bool isSubcribeRequest)
        {
            MarketWatchItem marketWatchItem;
            try
            {
                List<MarketWatchItem> tokensList = new List<MarketWatchItem>();
                // _library is read here without taking the lock that ApplyTickToLtp uses.
                foreach (StockViewDashBoard stockViewDashBoard in _library)
                {   if (isSubcribeRequest)
                    {

                        if (!LTPriceSubscription.Contains(stockViewDashBoard.ExchangeType + stockViewDashBoard.ScripCode))
                        {
                            marketWatchItem = new MarketWatchItem();
                            marketWatchItem.ExchangeCode = stockViewDashBoard.ExchangeType;
                            marketWatchItem.ScripCode = stockViewDashBoard.ScripCode.ToString();
                            tokensList.Add(marketWatchItem);
                        }
                    }
                    else
                    {

                        if (LTPriceSubscription.Contains(stockViewDashBoard.ExchangeType + stockViewDashBoard.ScripCode))
                        {
                            marketWatchItem = new MarketWatchItem();
                            marketWatchItem.ExchangeCode = stockViewDashBoard.ExchangeType;
                            marketWatchItem.ScripCode = stockViewDashBoard.ScripCode.ToString();
                            tokensList.Add(marketWatchItem);
                        }
                    }
                }

                // The list is changed only after dn has been called with a non-empty batch. If dn
                // is null nothing is recorded, and the next call builds the same batch again.
                if (tokensList.Count > 0 && dn != null)
                {
                    dn(isSubcribeRequest, tokensList);

                    if (isSubcribeRequest)  // Update the LTPriceSubscription
                    {
                        // The keys are rebuilt from the MarketWatchItem fields that were copied
                        // from the library entries.
                        LTPriceSubscription.AddRange(tokensList.Select(x => x.ExchangeCode + x.ScripCode));
                    }
                    else
                    {
                        for (var i = 0; i < tokensList.Count; i++)
                        {
                            // Each removal uses the same exchange-plus-code key that the Contains
                            // check used to select the item.
                            LTPriceSubscription.Remove(string.Concat(tokensList[i].ExchangeCode, tokensList[i].ScripCode));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Create log event for error
                GeneralEvents.Reference.FireGeneralEvents("Error while processing market views", ex.ToString());
            }
        }
        #endregion Public Methods
    }
}
