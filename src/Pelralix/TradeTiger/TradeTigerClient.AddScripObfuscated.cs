/*
 * Dispatches a list of MarketWatchItem objects to one of many targets by testing the sender value
 * against a fixed series of values, one branch per target. Most branches are single-item paths: a
 * list of more than one item gets an error box and an early return. A few branches hand the whole
 * list on, among them the ones that pass Constants.TTModules.MarketDepth, BulkOrderControl,
 * AdvanceBulkOrderWindow and UCTradeCalculator. Other branches build a fresh MarketWatchItem,
 * StgyMarketWatchItem, ScripData or GraphKey from values taken from e[0], and many repeat the same
 * QYU.A call with the 10267-based value and false. After the sender chain, two more sender tests
 * run, and each of them returns on every path.
 */
namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MarketWatch;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The sender value selects the branch and e carries the items. Branches that read e[0]
        /// without a count check throw on an empty list, because the List indexer rejects index 0
        /// when Count is 0.
        /// </summary>
        public void AddScripControl_OnAddScrip(string sender, List<MarketWatchItem> e)
        {
            // The whole else-if chain is skipped for a null sender. Control then goes straight to
            // the two PGU.A tests at the end of the method, which still receive the null sender.
            if (sender != null)
            {
                // Two different sender values share this branch. No count check is made, so every
                // item in e is passed on together with true and the MarketDepth module. When this
                // branch finishes, control falls through to the PGU.A tests at the end of the
                // method.
                if (sender == global::A.ADU.A(24510) || sender == global::A.ADU.A(24554))
                {
                    global::A.VSW.A(global::A.JIU.B(this), e, true, Constants.TTModules.MarketDepth);
                }
                else if (sender == global::A.ADU.A(18453))
                {
                    // A list with two or more items is refused before e[0] is read. A single item
                    // passes, and an empty list goes on to throw at e[0].
                    if (e.Count > 1)
                    {
                        // The returned result is not inspected. The OK button only closes the box,
                        // and the return leaves the method before any later sender test runs.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(24855), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    // A new MarketWatchItem receives four values taken from e[0], so the item
                    // handed on below is a separate object from the one in e.
                    MarketWatchItem scripItem = global::A.XOV.A();
                    global::A.WAW.A(scripItem, global::A.HJW.A(e[0]));
                    global::A.WOV.A(scripItem, global::A.FYU.A(e[0]));
                    global::A.VOV.A(scripItem, global::A.EYU.A(e[0]));
                    global::A.HIW.A(scripItem, global::A.IAV.A(e[0]));
                    // The rest of this branch runs only when the test on StgyAddItems and the key
                    // derived from e[0] is false. When the test is true, the call does nothing and
                    // shows no message.
                    if (!global::A.KUW.A(AddStgyScripWindow.StgyAddItems, global::A.SDU.A(global::A.EYU.A(e[0]))))
                    {
                        // txt11txt22 picks which of token1 or token2 is cleared from StgyAddItems
                        // before the new entry goes in. Any other value clears neither. Each
                        // removal is guarded by the same kind of test used on the new key.
                        if (AddStgyScripWindow.txt11txt22 == 1)
                        {
                            if (global::A.KUW.A(AddStgyScripWindow.StgyAddItems, AddStgyScripWindow.token1))
                            {
                                bool removed = global::A.JUW.A(AddStgyScripWindow.StgyAddItems, AddStgyScripWindow.token1);
                            }
                        }
                        else if (AddStgyScripWindow.txt11txt22 == 2)
                        {
                            if (global::A.KUW.A(AddStgyScripWindow.StgyAddItems, AddStgyScripWindow.token2))
                            {
                                bool removed = global::A.JUW.A(AddStgyScripWindow.StgyAddItems, AddStgyScripWindow.token2);
                            }
                        }
                        // The entry is stored under the same key that the guarding test checked,
                        // with scripItem as its value. Only after that is scripItem passed to
                        // AddStgyScripWindow.
                        global::A.IUW.A(AddStgyScripWindow.StgyAddItems, global::A.SDU.A(global::A.EYU.A(e[0])), scripItem);
                        bool loginSettingsCashe = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                        global::A.HUW.A(AddStgyScripWindow, scripItem);
                    }
                }
                else if (sender == global::A.ADU.A(18627))
                {
                    // The full list goes on with true and no count check, in the same way the two
                    // branches after it pass theirs.
                    global::A.GUW.A(global::A.JIU.B(this), e, true);
                }
                else if (sender == global::A.ADU.A(24589))
                {
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(24855), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    bool flag4 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    // The strategy item is filled from the same four e[0] values as the branch
                    // above, but it is set in a different order. It is then handed to
                    // SheruAmiSettingWindow.
                    StgyMarketWatchItem stgyItem = global::A.FUW.A();
                    global::A.EUW.A(stgyItem, global::A.HJW.A(e[0]));
                    global::A.DUW.A(stgyItem, global::A.EYU.A(e[0]));
                    global::A.CUW.A(stgyItem, global::A.FYU.A(e[0]));
                    global::A.BUW.A(stgyItem, global::A.IAV.A(e[0]));
                    global::A.AUW.A(SheruAmiSettingWindow, stgyItem);
                }
                else if (sender == global::A.ADU.A(24638))
                {
                    global::A.ZTW.A(global::A.JIU.B(this), e, true);
                }
                else if (sender == global::A.ADU.A(24661))
                {
                    global::A.YTW.A(global::A.JIU.B(this), e, true);
                }
                else if (sender == global::A.ADU.A(24680))
                {
                    // This test runs before the count check. If any item in a multi-item list
                    // matches e[0]'s exchange or other value here, the user sees this branch's
                    // message rather than the count message. The same 9441 and 9446 values are
                    // tested again in the exchange branch below.
                    if (global::A.FYU.A(e[0]) == global::A.ADU.A(9441) || global::A.HJW.A(e[0]) == global::A.ADU.A(13543) || global::A.FYU.A(e[0]) == global::A.ADU.A(9446) || global::A.HJW.A(e[0]) == global::A.ADU.A(13550))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(24952), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25009), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    // When TTV.A(this) is null, a valid single item is accepted and then dropped
                    // without any message.
                    if (global::A.TTV.A(this) != null)
                    {
                        bool flag11 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                        global::A.XTW.A(global::A.TTV.A(this), e);
                    }
                }
                else if (sender == global::A.ADU.A(9796))
                {
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25088), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    // HAV.A runs outside the try, so an exception it throws leaves the method. The
                    // try that follows only covers filling txtValue.
                    global::A.HAV.A(global::A.GAV.A(this), global::A.FYU.A(e[0]), global::A.EYU.A(e[0]), global::A.IAV.A(e[0]));
                    try
                    {
                        // Each exchange value selects one of eight exchange collections on
                        // JIU.B(this). The branches differ only in that collection. If nothing
                        // matches, or the YAW.A test fails, txtValue keeps its previous text.
                        string exchange = global::A.FYU.A(e[0]);
                        if (exchange != null)
                        {
                            if (exchange == global::A.ADU.A(9441))
                            {
                                // The e[0] value is tested against the NC collection before XAW.A
                                // reads that collection with the same value. A failed test skips
                                // the read.
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).NCExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    // The chain produces a float, and KAV.A receives it by ref to
                                    // give the value that WTW.A writes into txtValue. The same
                                    // steps are repeated in each of the other seven exchange
                                    // branches.
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).NCExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9766))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).NFExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).NFExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9446))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).BCExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).BCExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9771))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).BFExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).BFExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9776))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).MXExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).MXExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9781))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).NXExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).NXExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9786))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).RNExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).RNExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                            else if (exchange == global::A.ADU.A(9791))
                            {
                                if (global::A.YAW.A(global::A.OAV.A(global::A.JIU.B(this).RMExchange), global::A.EYU.A(e[0])))
                                {
                                    TextBox valueBox = global::A.GAV.A(this).txtValue;
                                    float lastValue = global::A.LAV.A(global::A.MAV.A(global::A.XAW.A(global::A.OAV.A(global::A.JIU.B(this).RMExchange), global::A.EYU.A(e[0]))));
                                    global::A.WTW.A(valueBox, global::A.KAV.A(ref lastValue));
                                }
                            }
                        }
                        // This call runs only when the exchange lookup completes without throwing.
                        // The catch block makes the same call on its own path.
                        bool flag = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    }
                    catch (Exception exception)
                    {
                        // On an error, the exception goes through MEU.A into WBU.A().F, and VTW.A
                        // is applied to txtValue, so the field is not left holding a half-set
                        // value.
                        global::A.WBU.A().F(global::A.MEU.A(exception));
                        global::A.VTW.A(global::A.GAV.A(this).txtValue);
                        bool flag2 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    }
                }
                else if (sender == global::A.ADU.A(18304))
                {
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25009), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    // Constants.RecentlyOpenedGraph serves as the key into DicGraphCollection. The
                    // graph work below runs only when NDU.A rejects the key and USW.A accepts it.
                    string graphName = Constants.RecentlyOpenedGraph;
                    if (!global::A.NDU.A(graphName) && global::A.USW.A(global::A.JIU.B(this).DicGraphCollection, graphName))
                    {
                        // The list receives exactly one ScripData built from the first item.
                        // FYU.A(e[0]) is assigned twice, once through RTW.A and once through
                        // PTW.A.
                        List<ScripData> selectedGraphScripCollection = global::A.UTW.A();
                        ScripData data = global::A.TTW.A();
                        global::A.STW.A(data, global::A.EYU.A(e.ElementAt<MarketWatchItem>(0)));
                        global::A.RTW.A(data, global::A.FYU.A(e.ElementAt<MarketWatchItem>(0)));
                        global::A.QTW.A(data, global::A.IAV.A(e.ElementAt<MarketWatchItem>(0)));
                        global::A.PTW.A(data, global::A.FYU.A(e.ElementAt<MarketWatchItem>(0)));
                        global::A.OTW.A(selectedGraphScripCollection, data);
                        global::A.ITW.A(graphName);
                        // The study form in the graph entry is fetched again for each of the
                        // following calls rather than being held in a local variable.
                        global::A.SSW.A(global::A.WZU.A(global::A.JIU.B(this).DicGraphCollection, graphName).ofrmStudy, true);
                        global::A.RSW.A(global::A.WZU.A(global::A.JIU.B(this).DicGraphCollection, graphName).ofrmStudy.cmbStudy, global::A.ADU.A(24485));
                        global::A.HNU.A(global::A.WZU.A(global::A.JIU.B(this).DicGraphCollection, graphName).ofrmStudy.cmbStudy, false);
                        global::A.PSW.A(global::A.WZU.A(global::A.JIU.B(this).DicGraphCollection, graphName).ofrmStudy, true);
                        // data2 is read from the study form before JTW.A gives the form the new
                        // collection, so it reflects what the form held before this change.
                        ScripData data2 = global::A.NTW.A(global::A.WZU.A(global::A.JIU.B(this).DicGraphCollection, graphName).ofrmStudy);
                        // When data2 is present, an item built from its two values goes to BYU.A
                        // with false. That happens before the call with true for the e[0] item at
                        // the end of the block, and both calls pass the MarketStatistics module.
                        if (data2 != null)
                        {
                            FeedServerExchanges exchanges = global::A.JIU.B(this);
                            MarketWatchItem item = global::A.XOV.A();
                            global::A.WOV.A(item, global::A.MTW.A(data2));
                            global::A.VOV.A(item, global::A.LTW.A(data2));
                            bool unsubscribed = global::A.BYU.A(exchanges, item, false, Constants.TTModules.MarketStatistics);
                        }
                        global::A.JTW.A(global::A.WZU.A(global::A.JIU.B(this).DicGraphCollection, graphName).ofrmStudy, global::A.KTW.A(selectedGraphScripCollection));
                        FeedServerExchanges exchanges2 = global::A.JIU.B(this);
                        MarketWatchItem item4 = global::A.XOV.A();
                        global::A.WOV.A(item4, global::A.FYU.A(e.ElementAt<MarketWatchItem>(0)));
                        global::A.VOV.A(item4, global::A.EYU.A(e.ElementAt<MarketWatchItem>(0)));
                        bool subscribed = global::A.BYU.A(exchanges2, item4, true, Constants.TTModules.MarketStatistics);
                    }
                    // TXU.A(bn) runs whether or not a graph entry was found.
                    global::A.TXU.A(bn);
                }
                else if (sender == global::A.ADU.A(15320))
                {
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25009), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    // When the graph key is found, ITW.A gets it first. The three-way choice after
                    // that does not depend on whether the key was found.
                    string graphKey = Constants.RecentlyOpenedGraph;
                    bool flag7 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    if (!global::A.NDU.A(graphKey) && global::A.USW.A(global::A.JIU.B(this).DicGraphCollection, graphKey))
                    {
                        global::A.ITW.A(graphKey);
                    }
                    // The two Constants flags are tested in order, so isEnabledGraphLinkByExchange
                    // takes priority when both are set. Each linked path builds its event data
                    // from e[0]'s two values.
                    if (Constants.isEnabledGraphLinkByExchange)
                    {
                        global::A.HTW.A(global::A.GTW.A(global::A.FYU.A(e.ElementAt<MarketWatchItem>(0)), global::A.EYU.A(e.ElementAt<MarketWatchItem>(0)), false));
                    }
                    else if (Constants.isEnabledGraphLinkByScrip)
                    {
                        MarketDepthEventArgs e3 = global::A.GTW.A(global::A.FYU.A(e.ElementAt<MarketWatchItem>(0)), global::A.EYU.A(e.ElementAt<MarketWatchItem>(0)), false);
                        global::A.FTW.A(global::A.QHU.A(), global::A.FYU.A(e.ElementAt<MarketWatchItem>(0)), global::A.EYU.A(e.ElementAt<MarketWatchItem>(0)));
                    }
                    else
                    {
                        // When neither link flag is set, VXU.A is called with four false arguments
                        // and two nulls.
                        global::A.VXU.A(this, global::A.FYU.A(e[0]), global::A.EYU.A(e[0]), false, false, false, false, null, null);
                    }
                }
                else if (sender == global::A.ADU.A(24697))
                {
                    // Here the count check sits inside the try. A failure in DYU.A or HAV.A is
                    // passed to WBU.A().A instead of the F/MEU.A pair that other branches use.
                    try
                    {
                        if (e.Count > 1)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25197), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                        // Constants.RequestTranCode.Tick_Subscription is passed alongside e[0]'s
                        // two values. HAV.A then gets the same arguments the exchange branch above
                        // gives it.
                        Tick tick = global::A.DYU.A(this, global::A.FYU.A(e[0]), global::A.EYU.A(e[0]), Constants.RequestTranCode.Tick_Subscription);
                        global::A.HAV.A(global::A.GAV.A(this), global::A.FYU.A(e[0]), global::A.EYU.A(e[0]), global::A.IAV.A(e[0]));
                        bool flag17 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    }
                    catch (Exception ex)
                    {
                        global::A.WBU.A().A(ex);
                    }
                }
                else if (sender == global::A.ADU.A(24727) || sender == global::A.ADU.A(24752))
                {
                    // Two sender values share this branch. QYU.A below always uses the 24752-based
                    // value, whichever of the two senders matched.
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25327), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    bool flag18 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(24752), true);
                    bool flag3 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    global::A.DTW.A(global::A.ETW.A(this), global::A.FYU.A(e[0]), global::A.EYU.A(e[0]), global::A.IAV.A(e[0]));
                }
                else if (sender == global::A.ADU.A(24791))
                {
                    bool flag8 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(24791), true);
                    bool flag6 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    // No count check is made here. CTW.A receives the whole list, and its result
                    // goes to UCTradeCalculator.
                    global::A.BTW.A(UCTradeCalculator, global::A.CTW.A(e));
                }
                else if (sender == global::A.ADU.A(20557))
                {
                    try
                    {
                        if (e.Count > 1)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25009), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                        // A null BulkOrderControl causes the list to be ignored without a message.
                        // Any exception from the count check onward is logged in the catch block.
                        if (BulkOrderControl != null)
                        {
                            bool flag9 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                            global::A.ATW.A(BulkOrderControl, e);
                        }
                    }
                    catch (Exception exception2)
                    {
                        global::A.WBU.A().F(global::A.MEU.A(exception2));
                    }
                }
                else if (sender == global::A.ADU.A(24822))
                {
                    try
                    {
                        // This branch has no count check, so AdvanceBulkOrderWindow receives every
                        // item in e, but only when the window exists.
                        if (AdvanceBulkOrderWindow != null)
                        {
                            bool flag15 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                            global::A.ZSW.A(AdvanceBulkOrderWindow, e);
                        }
                    }
                    catch (Exception exception3)
                    {
                        global::A.WBU.A().F(global::A.MEU.A(exception3));
                    }
                }
                else if (sender == global::A.ADU.A(18595))
                {
                    if (e.Count > 1)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25440), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                    // VSV.A(CHU.A()) is evaluated twice, once for the null test and once as the
                    // target of YSW.A.
                    if (global::A.VSV.A(global::A.CHU.A()) != null)
                    {
                        bool flag16 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                        global::A.YSW.A(global::A.VSV.A(global::A.CHU.A()), e);
                    }
                }
            }
            // This test runs after the sender chain whenever that chain did not return, so a
            // sender already handled by a branch that does not return is also tested here.
            if (global::A.PGU.A(sender, global::A.ADU.A(18501)))
            {
                if (e.Count > 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25009), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                // The GraphKey gets e[0]'s two values. The QYU.A calls then pass the 10267-based
                // value with false and Constants.RecentlyOpenedGraph with true.
                GraphKey key = global::A.UAV.A();
                global::A.TAV.A(key, global::A.FYU.A(e[0]));
                global::A.SAV.A(key, global::A.EYU.A(e[0]));
                bool flag12 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                bool flag13 = global::A.QYU.A(global::A.QHU.A(), Constants.RecentlyOpenedGraph, true);
                return;
            }
            if (global::A.PGU.A(sender, global::A.ADU.A(10733)))
            {
                if (e.Count > 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = global::A.QNU.A(global::A.ADU.A(25440), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                // Only an e[0] whose FYU.A value equals the 9441-based value is passed to
                // SimWelcomeScrn. After that come the QYU.A calls with the 10267-based value and
                // false and with the 10733-based value and true.
                if (global::A.FYU.A(e[0]) == global::A.ADU.A(9441))
                {
                    global::A.XSW.A(SimWelcomeScrn, e[0]);
                    bool flag11 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10267), false);
                    bool flag2 = global::A.QYU.A(global::A.QHU.A(), global::A.ADU.A(10733), true);
                    return;
                }
                // Any other value shows the 25517-based error message, and the method returns
                // without calling SimWelcomeScrn.
                CustomMessageBox.CustomMessageBox.MessageBoxResult result17 = global::A.QNU.A(global::A.ADU.A(25517), global::A.RNU.A(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                return;
            }
        }
    }
}
