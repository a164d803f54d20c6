/*
 * Handles two feed-side jobs for market watch windows: turning a split broadcast record into
 * on-screen messages, and adding or removing scrips in a market watch. ProcessBroadcastMessage
 * holds a lock on DicMarketWatchCollection while it reads fixed positions of the record. It passes
 * display and refresh work to the WPF UI thread with synchronous Dispatcher.Invoke calls.
 * AddRemoveScripsInMarketWatch first checks the scrip limit against every snapped watch plus the
 * request. It then routes each scrip to its per-segment FeedExchange, keeps the shared
 * Constants.TotalMktWatchAddedItems list in step, and hands the collected items to
 * TradeTigerComposite.Subscription in one call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Utility = Pelralix.TradeTiger.Global.Utility;

#endregion

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region Public Methods

        #region BroacastMessageHandling

        /// <summary>
        /// Expects GetArray to be an already split record read by fixed position: fields 8 to 11
        /// come first and entries start at index 12. Any exception, such as a short array or a
        /// non-numeric field 8 or 9, is logged and ends processing of the record.
        /// </summary>
        private void ProcessBroadcastMessage(string[] GetArray)
        {
            try
            {
                // Dispatcher.Invoke waits for the UI thread, so this lock stays held until every
                // display and refresh call below has returned.
                lock (DicMarketWatchCollection)
                {
                    // A record whose field 10 equals Fo.FOLoginSegment skips the parsing below and
                    // goes straight to Process_BroadcastMsg on the UI thread.
                    if (GetArray[10] == Fo.FOLoginSegment)
                    {
                        Utility.WPFParent.Dispatcher.Invoke(Process_BroadcastMsg);
                        return;
                    }

                    // et is read from field 8 only while it still holds -1, so only the first
                    // record that reaches this point sets it; eu instead adds field 9 from every
                    // such record.
                    if (et == -1)
                    {
                        et = Convert.ToInt32(GetArray[8]);
                    }

                    eu += Convert.ToInt32(GetArray[9]);

                    string[] Segments = GetArray[11].Split(',');

                    // While Constants.LastFocusedMarketWatch is null or empty nothing is displayed
                    // or refreshed, though et and eu have already been updated above.
                    if (!string.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                    {
                        // The whole message block runs once, however many comma-separated
                        // segments field 11 lists.
                        for (var i = 0; i < Math.Min(Segments.Length, 1); i++)
                        {
                            // The bound of Length - 1 leaves the last field unread; for a 15-field
                            // array j takes 12 and 13, and index 14 is skipped.
                            for (var j = 12; j < GetArray.Length - 1; j++)
                            {
                                if (string.IsNullOrEmpty(GetArray[j]))
                                    continue;

                                var message = string.Empty;
                                // An entry qualifies when it contains #MSG# and its trimmed form
                                // has a nonempty third '$' part; for #MSG#$Hello$x the text shown
                                // is Hello. An entry with fewer than three '$' parts throws
                                // IndexOutOfRangeException, which the outer catch logs, so the
                                // later entries of that record are dropped.
                                if (GetArray[j].Contains("#MSG#")
                                    && !string.IsNullOrEmpty(GetArray[j].Trim().Split('$')[2]))
                                {
                                    // Each qualifying entry is appended to es with a trailing ';'
                                    // before it is displayed.
                                    es.Append(GetArray[j] + ";");
                                    message = GetArray[j].Split('$')[1];
                                    // message is declared inside the loop, so each lambda captures
                                    // the text of its own entry.
                                    Utility.WPFParent.Dispatcher.Invoke(new Action(() => DisplayBroadcastMessage(message)));
                                }
                            }

                            // The refresh runs even when no entry in the message
                            // qualified.
                            Utility.WPFParent.Dispatcher.Invoke(new Action(() => RefreshBroadcastMessages(GetArray)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog("ProcessBroadcastMessage Exception: " + ex.Message);
            }
        }

        #endregion

        #region MarketWatchScrips Addition/Removal

        /// <summary>
        /// sender supplies the ToolWindowKey passed to the exchanges, isAdded chooses between
        /// adding and removing, isPerformance suppresses the stock board update and isSubUnSub is
        /// passed through to the subscription. A failure before the per-scrip loop, such as a
        /// non-numeric ScripCode or module counter, is logged and ends the whole call.
        /// </summary>
        public void AddRemoveScripsInMarketWatch(MarketWatchControl sender, List<MarketWatchItem> scripList,
            bool isAdded, bool isPerformance = false, bool isSubUnSub = false)
        {
            try
            {
                var scripsCount = TradeTigerClient.Reference.MarketWatchScripSubscriptionList.Count;
                var viewModel = sender;
                var scripsToSubscribe = new List<MarketWatchItem>();

                // A nonempty module counter for the StockWatch scrip count replaces the default
                // limit of 200 set below.
                string moduleCount = ModuleManager.Reference.GetModuleCounters(ModuleID.StockWatch, ModuleManager.MarketWatch.ScripCount);

                int MAXScripsAllowed = 200;

                if (string.IsNullOrEmpty(moduleCount) == false)
                    MAXScripsAllowed = Convert.ToInt32(moduleCount);

                // scripsToRemove gathers ticks only for the limit check: every item of every
                // snapped market watch, then one tick for each requested scrip.
                var scripsToRemove = new BindingList<Tick>();

                foreach (var marketWatchControl in MarketWatchControl.SnappedWatchItems.Values)
                {
                    for (var i = 0; i < marketWatchControl.Count; i++)
                        scripsToRemove.Add(marketWatchControl[i]);
                }

                if (sender != null)
                {
                    foreach (var scriptoAdd in scripList)
                    {
                        // A positive code gets a tick of the type that matches its segment, and a
                        // segment outside the eight listed adds nothing. Every code of zero or
                        // below adds an NCTick with code 0 and no segment.
                        if (Convert.ToInt32(scriptoAdd.ScripCode) > 0)
                        {
                            switch (scriptoAdd.ExchangeSegment)
                            {
                                case "NC":
                                    scripsToRemove.Add(new NCTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "BC":
                                    scripsToRemove.Add(new BCTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "NF":
                                    scripsToRemove.Add(new NFTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "RN":
                                    scripsToRemove.Add(new RNTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "MX":
                                    scripsToRemove.Add(new MXTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "RM":
                                    scripsToRemove.Add(new RMTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "NX":
                                    scripsToRemove.Add(new NXTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                                case "BF":
                                    scripsToRemove.Add(new BFTick { ScripCode = scriptoAdd.ScripCode, ExchangeSegment = scriptoAdd.ExchangeSegment });
                                    break;
                            }
                        }
                        else
                        {
                            int invalid = 0;
                            scripsToRemove.Add(new NCTick { ScripCode = invalid.ToString() });
                        }
                    }
                }
                // The limit counts distinct Token and ExchangeSegment pairs, so a requested scrip
                // already in a snapped watch is not counted twice. With the default of 200, 199
                // snapped scrips plus 2 new ones give 201, so the box is shown and the method
                // returns before any exchange or subscription call. The check runs for removals as
                // well.
                if (scripsToRemove.GroupBy(x => new { x.Token, x.ExchangeSegment }).Select(g => g.First()).ToList().Count > MAXScripsAllowed)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult selectedMessageBoxResult = CustomMessageBox.CustomMessageBox.Show("Cannot add more than " + MAXScripsAllowed + " Scrips", Utility.WPFParent, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                #region New Logic
                foreach (var scriptoAdd in scripList)
                {
                    // Each scrip has its own try block, so a failure is logged and the loop moves
                    // on to the next scrip.
                    try
                    {
                        if (Convert.ToInt32(scriptoAdd.ScripCode) > 0)
                        {
                            // _exchange stays null for a segment outside the eight listed, and
                            // such a scrip then gets no exchange call here or in the switch below.
                            FeedExchange _exchange = null;
                            switch (scriptoAdd.ExchangeSegment)
                            {
                                case "NC":
                                    _exchange = NCExchange;
                                    break;
                                case "BC":
                                    _exchange = BCExchange;
                                    break;
                                case "NF":
                                    _exchange = NFExchange;
                                    break;
                                case "RN":
                                    _exchange = RNExchange;
                                    break;
                                case "MX":
                                    _exchange = MXExchange;
                                    break;
                                case "RM":
                                    _exchange = RMExchange;
                                    break;
                                case "NX":
                                    _exchange = NXExchange;
                                    break;
                                case "BF":
                                    _exchange = BFExchange;
                                    break;
                            }
                            // Only additions add a positive-code scrip to scripsToSubscribe;
                            // removals leave it out.
                            if (isAdded)
                            {
                                if (_exchange != null)
                                    _exchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                scripsToSubscribe.Add(scriptoAdd);
                                if (!TradeTigerClient.Reference.MarketWatchScripSubscriptionList.Contains(scriptoAdd.ScripCode))
                                    scripsCount += 1;
                            }
                            // The match compares parsed integer codes plus segment, so 007 and 7
                            // in NC count as the same entry; a non-numeric code in either list
                            // throws and is logged by the per-scrip catch.
                            MarketWatchItem scripItem = Constants.TotalMktWatchAddedItems.FirstOrDefault(x => int.Parse(x.ScripCode) == int.Parse(scriptoAdd.ScripCode) && x.ExchangeSegment == scriptoAdd.ExchangeSegment);
                            if (isAdded && scripItem == null)
                            {
                                Constants.TotalMktWatchAddedItems.Add(new MarketWatchItem() { ExchangeSegment = scriptoAdd.ExchangeSegment, ScripCode = scriptoAdd.ScripCode });
                            }
                            else if (!isAdded && scripItem != null)
                            {
                                // On removal the shared entry is kept while any market watch other
                                // than sender still lists the scrip in the same segment; there
                                // codes are compared as strings.
                                var item = 0;
                                foreach (var scrip in Constants.FeedData.DicMarketWatchCollection.Values)
                                {
                                    if (scrip != sender && scrip.marketWatchItems.FirstOrDefault(x => x.ScripCode == scriptoAdd.ScripCode && x.ExchangeSegment == scriptoAdd.ExchangeSegment) != null)
                                    {
                                        item = 1;
                                        break;
                                    }
                                }
                                if ((item == 0))
                                {
                                    Constants.TotalMktWatchAddedItems.Remove(scripItem);
                                }
                            }
                            // This switch passes isAdded to AddRemoveScrip, so it runs for both
                            // additions and removals.
                            switch (scriptoAdd.ExchangeSegment)
                            {
                                case "NC":
                                    NCExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "BC":
                                    BCExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "NF":
                                    NFExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "RN":
                                    RNExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "BF":
                                    BFExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "MX":
                                    MXExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "RM":
                                    RMExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                                case "NX":
                                    NXExchange.AddRemoveScrip(scriptoAdd.ScripCode, sender.ToolWindowKey, isAdded);
                                    break;
                            }
                        }
                        else
                        {
                            // Codes of zero or below skip the exchanges and the shared list but
                            // are still handed to the subscription.
                            scripsToSubscribe.Add(scriptoAdd);
                        }
                    }
                    catch (KeyNotFoundException keyNotFoundException)
                    {
                        Logger.Logger.Instance.WriteLog("AddRemoveScripsInMarketWatch KeyNotFoundException: " + keyNotFoundException?.Message);
                    }
                    catch (Exception exception)
                    {
                        Logger.Logger.Instance.WriteLog("AddRemoveScripsInMarketWatch Exception: " + exception?.Message);
                    }
                }
                #endregion
                // All collected scrips go to the subscription in one call; for a removal the list
                // holds only the codes of zero or below.
                if (scripsToSubscribe.Count > 0)
                {
                    TradeTigerComposite.Subscription.AddScrip(viewModel, scripsToSubscribe, isSubUnSub);
                }
                if (!isPerformance)
                {
                    // The stock board is updated only for a single-scrip request that is not a
                    // performance call, and AddIndices gets true whether the scrip was added or
                    // removed.
                    if (scripList.Count == 1)
                    {
                        StockBoardHelper.AddIndices(this, scripList[0], true);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.Instance.WriteLog("AddRemoveScripsInMarketWatch Exception: " + exception.Message);
            }
        }
        #endregion

        #endregion
    }
}
