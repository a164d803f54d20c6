/*
 * Turns batches of pipe- or caret-delimited update strings into news, index, technical and market
 * view objects and merges them into shared collections. Each handler locks the target collection
 * while it parses the strings and merges each view with AddOrUpdate. After the lock is released,
 * it may refresh the scrip data and writes the whole collection to an XML file under AllUsersPath.
 * News and technical updates also pass the rows they touched on to other handlers after the loop.
 * Technical graph updates reset and remove entries by subscription.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using IInterface = System.Windows.Interop.IKeyboardInputSink;
using GridControl = DevExpress.Xpf.Grid.GridControl;


namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData:Notifier,IDisposable
    {
        /// <summary>
        /// Handle for UpdateNews method
        /// </summary>
        /// <param name="marketWatch"></param>
        private void UpdateNews(List<string> marketWatch)
        {
            // rr holds the view parsed from the current item, and lastNews keeps the last non-null
            // one so it can be passed to ViewedNewsManager after the loop.
            NewsView rr = null;
            NewsView lastNews = null;
            // Collects one MarketWatchItem per scrip code, only for buy-side news created after
            // the exchange date.
            var NewsData = new List<MarketWatchItem>();
            lock (NewsViews)
            {
                // Computed once before the loop, so when the collection starts empty every view in
                // this batch goes through Add rather than AddOrUpdate.
                bool hasNews = NewsViews.Count > 0;
                foreach (var item in marketWatch)
                {
                    // Items that GetNewsView turns into null are skipped and do not change
                    // lastNews.
                    rr = GetNewsView(item);
                    if (rr != null)
                    {
                        if (hasNews)
                            NewsViews.AddOrUpdate(rr);
                        else
                            NewsViews.Add(rr);
                        // Compares calendar dates only: news created on a later day than
                        // ExchangeTime qualifies, and news from the same day does not.
                        if (rr.CreatedDateTime.Date > Constants.ExchangeTime.Date)
                        {
                            if (rr.BuySell == 1 && rr != null)
                            {
                                // Skips a scrip whose code is already in NewsData, so a batch with
                                // three buy items for one scrip adds a single entry, with Exchange
                                // and Segment left empty.
                                if (!NewsData.Any(c => c.ScripCode == rr.ScripCode.ToString()))
                                    NewsData.Add(new MarketWatchItem()
                                    {
                                        Exchange = "",
                                        Segment = "",
                                        ScripCode = rr.ScripCode.ToString(),
                                        Symbol = rr.Symbol
                                    });
                            }
                        }
                        // After the loop, lastNews is the last non-null view in the batch, or null
                        // if none was parsed.
                        lastNews = rr;
                        rr = null;
                    }
                }
            }
            // Writes the whole collection, not only this batch, to NewsViews.xml.
            var NewsViewsString = Global.Serializer.Serialize(NewsViews, Path.Combine(Global.Constants.AllUsersPath, "NewsViews.xml"));
            if (ViewedNewsManager != null)
                ViewedNewsManager.AddNews(lastNews);
            // NewDataHandler runs only when at least one buy-side item qualified.
            if (NewsData.Count() > 0)
                NewDataHandler(NewsData.ToList(), false);
        }

        /// <summary>
        /// Handle for OnIndices method
        /// </summary>
        /// <param name="marketWatch"></param>
        private void OnIndices(List<string> marketWatch)
        {
            lock (IndexViews)
            {
                foreach (var item in marketWatch)
                {
                    IndexView indexView = null;
                    // Expects at least 14 fields, with an optional 15th holding the error message;
                    // indexing a shorter item throws before the view is stored.
                    string[] values = item.Split('|');
                    byte oldStatus = Convert.ToByte(values[12]);
                    var indexCode = (long)values[0].ToLong();

                    // An existing view with the same IndexCode is reused, so its fields are
                    // overwritten in place; otherwise a new view is filled.
                    indexView = IndexViews.FirstOrDefault(a => a.IndexCode == indexCode);
                    if (indexView == null)
                        indexView = new IndexView();
                    indexView.IndexCode = indexCode;
                    indexView.IndexId = values[1].ToInt32();
                    indexView.IndexCategory = values[2];
                    // The cast drops the fraction before formatting, for example "1234.75" becomes
                    // 1234.
                    indexView.Ltp = FormatPrice((int)Convert.ToDecimal(values[3]));
                    indexView.LTPNumber = values[4].ToInt32();
                    // Field 4 is stored twice: raw in LTPNumber and, mapped through GetExchange,
                    // as text in Ltp1.
                    indexView.Ltp1 = GetExchange(values[4].ToInt32()).ToString();
                    indexView.LTQ = FormatValue((int)Convert.ToDecimal(values[5]));
                    indexView.ChangePerc = values[6].ToDecimal();
                    indexView.PreviousClose = values[7].ToDecimal();
                    indexView.CurrentOpen = values[8].ToDecimal();
                    indexView.HighPrice = values[9];
                    indexView.ExchangeTime = values[10].ToDouble();
                    indexView.ExchangeTimeStamp = values[11].ToLong();
                    indexView.ExchangeStatus = Global.Utility.ToByte(values[12]);
                    indexView.Errorcode = values[13].ToDecimal();
                    // When the 15th field is absent, a reused view keeps its earlier ErrorMessage.
                    if(values.Length > 14)
                        indexView.ErrorMessage = values[14];
                    IndexViews.AddOrUpdate(indexView);
                    AddORUpdateIndexes(indexView);
                }
            }
            // Runs for every batch, whether or not any item matched the selected scrip.
            RefreshScripData();
            var NewsViewsString = Global.Serializer.Serialize(IndexViews, Path.Combine(Global.Constants.AllUsersPath, "IndexViews.xml"));
        }

        /// <summary>
        /// Handle for OnTechnicals method
        /// </summary>
        /// <param name="marketWatch"></param>
        private void OnTechnicals(List<string> marketWatch)
        {
            bool OnWatch = false;
            var techDataLocal = new List<TechnicalView>();
            lock (Technicals)
            {
                foreach (var item in marketWatch)
                {
                    // A fresh view is built for each item, and AddOrUpdate decides how it merges
                    // with the stored one.
                    var technicalView = new TechnicalView();
                    // The scrip code in field 1 is checked before the rest is parsed, so
                    // unsubscribed items are dropped early; subscribed items need at least 16
                    // fields.
                    var scripCode = item.Split('|')[1].ToInt32();
                    if (!IsSubscribed(scripCode, ""))
                        continue;
                    var values = item.Split('|');
                    byte oldStatus = Convert.ToByte(values[15]);
                    var gdt = Convert.ToInt64(values[0]);
                    technicalView.ScripCode = scripCode;
                    technicalView.ExchSegment = values[2];
                    technicalView.Exchange = values[3].ToInt32();
                    technicalView.StrikePrice = values[4].ToInt32();
                    technicalView.ExchangeType = GetExchange(technicalView.Exchange);
                    technicalView.Option = FormatValue(values[4].ToInt32());
                    technicalView.Ltp = values[5].ToDecimal1();
                    technicalView.LTPT = values[6].ToDecimal1();
                    technicalView.LTP = values[7].ToDecimal1();
                    technicalView.LTQ = values[8].ToDecimal1();
                    technicalView.BestOfferQty = values[9].ToDecimal1();
                    technicalView.BestOfferPrice = values[10].ToDecimal1();
                    technicalView.BestBidQty = values[11];
                    technicalView.BestBidPrice = values[12];
                    technicalView.PreviousClose = values[13].ToDouble();
                    technicalView.Subscription = values[14].ToLong();
                    technicalView.ExchangeStatus = Global.Utility.ToByte(values[15]);
                    technicalView.MarketGDT = gdt;


                    // Only views with exchange status 1 go through UpdateTechnicalViews before
                    // being stored.
                    if (technicalView.ExchangeStatus == 1)
                    {
                        UpdateTechnicalViews(technicalView);
                    }

                    Technicals.AddOrUpdate(technicalView);
                    // techDataLocal collects only the subscribed items from this batch, and they
                    // are handed to UpdateTechnicalPrice after the lock.
                    techDataLocal.Add(technicalView);

                    if (!OnWatch && scripCode == SelectedScripCode)
                    {
                        OnWatch = true;
                    }
                }
            }
            // When no item was subscribed, neither the price update nor the save happens.
            if (techDataLocal.Count > 0)
            {
                UpdateTechnicalPrice(techDataLocal);
                var TechnicalsString = Global.Serializer.Serialize(Technicals, Path.Combine(Global.Constants.AllUsersPath, "Technicals.xml"));
            }

            // The scrip data is refreshed only when the batch contained the selected scrip.
            if (OnWatch)
                RefreshScripData();
        }

        /// <summary>
        /// Handle for OnTechnicalGraph method
        /// </summary>
        /// <param name="marketWatch"></param>
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        private void OnTechnicalGraph(List<string> marketWatch)
        {
            // Declared outside the loop, so an id from an earlier "^" item still applies to later
            // plain items in the same batch: for ["7^100","200"], the view matched for 200 also
            // gets Subscription 7.
            long subscriptionId = 0;
            foreach (string item in marketWatch)
            {
                long scripCode = 0;
                // An item is either "id^code", for example "42^1001" giving subscriptionId 42 and
                // scripCode 1001, or a bare code.
                if (item.Contains("^"))
                {
                    var tempScripcode = item.Split('^');
                    subscriptionId = tempScripcode[0].ToLong();
                    scripCode = tempScripcode[1].ToLong();
                }
                else
                {
                    scripCode = item.ToLong();
                }

                TechnicalView techView = null;
                lock (Technicals)
                {
                    // Matches the parsed code against Subscription, not against ScripCode.
                    techView = Technicals.FirstOrDefault(a => a.Subscription == scripCode);
                    if (techView != null)
                    {
                        if (IsSubscribed(techView.ScripCode, ""))
                        {
                            // For a subscribed view, the status is reset to 0 and, when an id was
                            // given, Subscription is replaced by it.
                            techView.ExchangeStatus = 0;
                            if (subscriptionId > 0)
                            {
                                techView.Subscription = subscriptionId;
                            }
                        }
                    }
                }
                // Graph entries are removed by the parsed code under their own lock, independently
                // of whether a technical view matched.
                lock (TechnicalViewGraphCollection)
                {
                    if (TechnicalViewGraphCollection.Any(a => a.Subscription == scripCode))
                    {
                        var cnt = TechnicalViewGraphCollection.RemoveAll(a => a.Subscription == scripCode);
                    }
                }
            }
            // Refreshes once for the whole batch, then saves both collections, each under its own
            // lock.
            RefreshScripData();
            lock (Technicals)
            {
                var TechnicalsString = Global.Serializer.Serialize(Technicals, Path.Combine(Global.Constants.AllUsersPath, "Technicals.xml"));
            }
            lock (TechnicalViewGraphCollection)
            {
                var TechnicalGraphsString = Global.Serializer.Serialize(TechnicalViewGraphCollection, Path.Combine(Global.Constants.AllUsersPath, "TechnicalViewGraphs.xml"));
            }
        }

        /// <summary>
        /// Handle for OnMarket method
        /// </summary>
        /// <param name="marketWatch"></param>
        private void OnMarket(List<string> marketWatch)
        {
            bool OnWatch = false;
            lock (MarketViews)
            {
                foreach (var item in marketWatch)
                {
                    // Expects at least 13 fields; unsubscribed scrips are skipped before a view is
                    // built.
                    var values = item.Split('|');
                    var scripCode = values[1].ToInt32();
                    if (!IsSubscribed(scripCode, ""))
                        continue;
                    var marketView = new MarketView();
                    byte oldStatus = Convert.ToByte(values[12]);
                    var gdt = Convert.ToInt64(values[0]);
                    marketView.MarketGDT = gdt;
                    marketView.ScripCode = values[1].ToInt32();
                    marketView.ExchSegment = values[2];
                    marketView.ScripName = values[3];
                    marketView.Exchange = values[4].ToInt32();
                    // Ltp comes from GetMarketPrices for the exchange, while the raw price in
                    // field 5 goes to Ltp1.
                    marketView.Ltp = GetMarketPrices(marketView.Exchange);
                    marketView.Ltp1 = values[5].ToDecimal();
                    marketView.LTQ = values[7].ToDecimal();
                    // Fields are read out of order: 6 is the percent change, 7 the quantity, 10
                    // the LTP and 8 the trade time.
                    marketView.ChangePerc = ParsePercent(values[6]);
                    marketView.ExchangeTimeStamp = values[11].ToLong();
                    marketView.LTP = values[10].ToDouble();
                    marketView.LastTradeTime = values[8];
                    marketView.Volume = values[9].ToDecimal2();
                    marketView.ExchangeStatus = Global.Utility.ToByte(values[12]);
                    MarketViews.AddOrUpdate(marketView);

                    if (!OnWatch && scripCode == SelectedScripCode)
                    {
                        OnWatch = true;
                    }
                }
            }
            // Both the refresh and the save happen only when the selected scrip was in the batch;
            // otherwise the changes stay in memory only.
            if (OnWatch)
            {
                RefreshScripData();
                var MarketViewsString = Global.Serializer.Serialize(MarketViews, Path.Combine(Global.Constants.AllUsersPath, "MarketViews.xml"));
            }
        }

    }
}
