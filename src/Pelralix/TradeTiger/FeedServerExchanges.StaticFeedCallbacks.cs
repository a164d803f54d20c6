/*
 * Receives exchange feed callbacks for the NX, MX and RM exchanges and pushes their data into WPF
 * views: alerts, market status, market summary, market watch, market depth, option chains, IV
 * graphs and strategy windows. Raw ticks arrive as '~'-delimited strings, and
 * ConvertByteToMarketADS parses them into a MarketADS. objMarketWatchItemMapping copies that
 * MarketADS into a MarketWatchItem, whose HasDepth and InstrumentType fields decide whether a tick
 * is forwarded. Most handlers move UI work onto the application dispatcher with the synchronous
 * Dispatcher.Invoke, so the feed thread waits until the UI thread finishes. Every handler catches
 * and logs its own exceptions rather than letting them reach the feed caller, and shared state
 * lives in static holders such as AppObj, Constants and MainWindow.Reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Dynamic;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Linq;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Refreshes alert rows for a tick whose token sits at index 12 of the split message. An
        /// array shorter than 13 elements throws inside the try and is only logged.
        /// </summary>
        public static void OnAlertListTick(string[] item)
        {
            try
            {
                // Looks up the first alert whose Token equals item[12]. The scan is linear over
                // every value in DicAlertListCollection, so its cost grows with the number of
                // alerts.
                AlertList eg = AppObj.DicAlertListCollection.Values.Where(e => e.Token == item[12]).FirstOrDefault();
                if (eg != null)
                {
                    UpdateAlert.UpdateValues(eg);
                }

                if (AppObj.IsAlertToTrade == true)
                {
                    // In alert-to-trade mode, a second lookup over DicAlertInstanceForAlert
                    // replaces eg with the first NX alert on the same token. It may be null if
                    // none matches.
                    eg = AppObj.DicAlertInstanceForAlert.Values.Where(m => m.ExCode == Constants.NXExCode && m.Token == item[12].ToString()).FirstOrDefault();
                }
                if (eg != null)
                {
                    UpdateAlert.UpdateValues(eg);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnAlertListTick: " + ex);
            }
        }

        /// <summary>
        /// Shows a warning box naming the scrip from the message. It runs inside Dispatcher.Invoke
        /// because a message box needs the UI thread, and the feed thread blocks until the box is
        /// closed.
        /// </summary>
        public static void CanReplicateReplicateCheckBox(string[] item)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    // Takes the third '$'-separated segment of item[10]. For example,
                    // "A$B$XABCDE123" yields "XABCDE123". Fewer than three segments throws
                    // IndexOutOfRangeException, which the catch below logs.
                    string exchangetoken = item[10].Split('$')[2];
                    if (exchangetoken.ToUpper().StartsWith("X"))
                    {
                        // For a segment starting with X or x, this drops the first six characters,
                        // so "XABCDE123" becomes "123". A segment shorter than six characters
                        // throws ArgumentOutOfRangeException, which is caught and logged.
                        exchangetoken = exchangetoken.Substring(6);
                    }

                    var result = MessageView.TradetigerMsgBox("Scrip " +
                                                    exchangetoken + " Strategy changed", MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log("CanReplicateReplicateCheckBox: " + ex);
                }
            });
        }

        /// <summary>
        /// Refreshes the first NX alert-to-trade row whose token equals item[2]. The loop breaks
        /// after the first match, so duplicate rows for the same token beyond the first are not
        /// updated.
        /// </summary>
        public static void OnAlertTradeListTick(string[] item)
        {
            try
            {
                if (MainWindow.Reference != null)
                {
                    // Enumerates the control's item source directly. Every element is cast to
                    // AlertList, so an element of another type throws InvalidCastException, which
                    // is logged.
                    foreach (AlertList eg in MainWindow.Reference.ObjAlertListControl.AlertToTradeItemsSource)
                    {
                        if (eg.ExCode == Constants.NXExCode && eg.Token == item[2].ToString())
                        {
                            UpdateAlert.UpdateValues(eg);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnAlertTradeListTick: " + ex);
            }
        }

        /// <summary>
        /// Applies an NX market status change to the main window and can post a message-board line.
        /// All of the work runs synchronously on the UI thread.
        /// </summary>
        public static void OnNXMktStsChanged(Constants.ExCode exCode, string status)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    // The previous status is captured before it is overwritten, so the
                    // message-board check below can compare old and new values.
                    string preStatus = Constants.NXMktStatus;
                    if (MainWindow.Reference != null)
                    {
                        // The new status is stored only when the main window exists. With no
                        // window, the next call still compares against the older stored value.
                        UpdateMarketStatus.UpdateValues(MainWindow.Reference, exCode, status);
                        Constants.NXMktStatus = status;
                    }
                    // && binds tighter than ||, so this reads BF || (PP && changed). In state BF,
                    // a message is always posted. In state PP, a message is posted only when the
                    // status differs: for example, a previous "Open" followed by a new "Open"
                    // posts nothing, while a previous "Open" followed by "Closed" posts.
                    if (Constants.NXMkStatusOnMsgBoard == "BF" || Constants.NXMkStatusOnMsgBoard == "PP" && preStatus != status)
                    {
                        // After the first post, BF becomes PP, so only that first status is
                        // reported unconditionally and later repeats are suppressed.
                        if (Constants.NXMkStatusOnMsgBoard == "BF") { Constants.NXMkStatusOnMsgBoard = "PP"; }
                        // The comparison trims the status and ignores case, so " open " counts as
                        // Open and gets the success popup. Any other text, including an empty
                        // string, gets the failure popup. A null status throws and is logged.
                        if (string.Equals(status.Trim().ToUpper(), Constants.Status.Open.ToString().ToUpper()))
                            MessageView.MsgBoardMsg("NX Market Status changed to " + status, Constants.ConnSuccessPopup());
                        else
                            MessageView.MsgBoardMsg("NX Market Status changed to " + status, Constants.ConnFailPopup());
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex) { Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            });
        }

        /// <summary>
        /// Passes NX market summary data to the main window on the UI thread. When no main window
        /// exists, the data is dropped without logging.
        /// </summary>
        public static void OnNXMarketSummaryResponseList(Constants.MarketSummaryType messageType, List<MarketSummaryData> lstMarketSummaryData)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    if (MainWindow.Reference != null)
                    {
                        UpdateMarketSummaryData.UpdateValues(MainWindow.Reference, messageType, lstMarketSummaryData);
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex) { Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            });
        }

        /// <summary>
        /// Passes an NX market watch response, with its screen number and increment level, to the
        /// main window through the UI dispatcher. When MainWindow.Reference is null, nothing is
        /// applied.
        /// </summary>
        public static void OnNXMarketWatchResponse(List<object[]> Response, string ScreenNo, string IncLevel)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    if (MainWindow.Reference != null)
                    {
                        UpdateMarketWatchData.UpdateValues(MainWindow.Reference, ScreenNo, IncLevel, Response);
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnNXMarketWatchResponse: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex) { Logger.Logger.Instance.Log("OnNXMarketWatchResponse: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            });
        }

        /// <summary>
        /// Writes depth updates into the instance field ObjMarketDepth, which both branches reuse.
        /// After this call, the field holds whichever collection was looked up last.
        /// </summary>
        public void OnNXMarketDepthChanged(MarketDepthVO objMarketDepthVO, DepthVO objDepthVO, string strToken)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    // First path: the token is known in the exchange instrument map keyed by
                    // strToken. The depth collection is fetched by scrip code and both token
                    // forms.
                    if (AppObj.DicExchangeInstrmentMapping.ContainsKey(strToken))
                    {
                        ObjMarketDepth = GetMarketDepthCollection(objMarketDepthVO.ScripCode, objMarketDepthVO.Token, strToken);
                        if (ObjMarketDepth != null)
                        {
                            SetMarketDepthValue.UpdateValues(ObjMarketDepth, objDepthVO);
                        }
                    }
                    // Second path: this is keyed by the VO's own Token, not strToken. A single
                    // message can update both the regular and the strategy depth collection.
                    if (AppObj.DicStrgyExchangeInstrmentMapping.ContainsKey(objMarketDepthVO.Token))
                    {
                        // When the token is missing, TryGetValue sets ObjMarketDepth to its
                        // default, so the null check below skips the update. The returned bool is
                        // not used.
                        bool blnorder = DicStgyMarketDepthCollection.TryGetValue(objMarketDepthVO.Token, out ObjMarketDepth);
                        if (ObjMarketDepth != null)
                        {
                            SetMarketDepthValue.UpdateValues(ObjMarketDepth, objDepthVO);
                        }
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex) { Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            });
        }

        /// <summary>
        /// Same flow as the NX status handler, applied to the MX status fields and the MX
        /// message-board state.
        /// </summary>
        public static void OnMXMktStsChanged(Constants.ExCode exCode, string status)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    string preStatus = Constants.MXMktStatus;
                    if (MainWindow.Reference != null)
                    {
                        UpdateMarketStatus.UpdateValues(MainWindow.Reference, exCode, status);
                        Constants.MXMktStatus = status;
                    }
                    // This is also evaluated as BF || (PP && changed): an unchanged status in PP
                    // state posts nothing.
                    if (Constants.MXMkStatusOnMsgBoard == "BF" || Constants.MXMkStatusOnMsgBoard == "PP" && preStatus != status)
                    {
                        if (Constants.MXMkStatusOnMsgBoard == "BF") { Constants.MXMkStatusOnMsgBoard = "PP"; }
                        if (string.Equals(status.Trim().ToUpper(), Constants.Status.Open.ToString().ToUpper()))
                            MessageView.MsgBoardMsg("MX Market Status changed to " + status, Constants.ConnSuccessPopup());
                        else
                            MessageView.MsgBoardMsg("MX Market Status changed to " + status, Constants.ConnFailPopup());
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Passes MX market summary data to the main window on the UI thread. Exceptions are
        /// logged, not rethrown.
        /// </summary>
        public static void OnMXMarketSummaryResponseList(Constants.MarketSummaryType messageType, List<MarketSummaryData> lstMarketSummaryData)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    if (MainWindow.Reference != null)
                    {
                        UpdateMarketSummaryData.UpdateValues(MainWindow.Reference, messageType, lstMarketSummaryData);
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Unlike the NX variant, this calls UpdateMarketWatchData on the calling thread, with no
        /// dispatcher marshalling.
        /// </summary>
        public static void OnMXMarketWatchResponse(List<MarketWatchItem[]> Response, string ScreenNo, string IncLevel)
        {
            try
            {
                if (MainWindow.Reference != null)
                {
                    UpdateMarketWatchData.UpdateValues(MainWindow.Reference, ScreenNo, IncLevel, Response);
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnMXMarketWatchResponse: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnMXMarketWatchResponse: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// MX copy of the NX depth handler. It shares the instance field ObjMarketDepth and takes
        /// the same two lookup paths.
        /// </summary>
        public void OnMXMarketDepthChanged(MarketDepthVO objMarketDepthVO, DepthVO objDepthVO, string strToken)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    if (AppObj.DicExchangeInstrmentMapping.ContainsKey(strToken))
                    {
                        ObjMarketDepth = GetMarketDepthCollection(objMarketDepthVO.ScripCode, objMarketDepthVO.Token, strToken);
                        if (ObjMarketDepth != null)
                        {
                            SetMarketDepthValue.UpdateValues(ObjMarketDepth, objDepthVO);
                        }
                    }
                    // The strategy lookup uses objMarketDepthVO.Token, so it can fire even when
                    // strToken is absent from the regular map.
                    if (AppObj.DicStrgyExchangeInstrmentMapping.ContainsKey(objMarketDepthVO.Token))
                    {
                        bool blnorder = DicStgyMarketDepthCollection.TryGetValue(objMarketDepthVO.Token, out ObjMarketDepth);
                        if (ObjMarketDepth != null)
                        {
                            SetMarketDepthValue.UpdateValues(ObjMarketDepth, objDepthVO);
                        }
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Parsing and mapping run on the feed thread. Only ConvertMarketADS, the match test and
        /// the window call run on the UI thread.
        /// </summary>
        public static void OnNXTick(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();
                // This overwrites the freshly constructed instance. On a parse failure, the result
                // is null, and the mapping step then fails and returns null as well.
                objMarketADS = ConvertByteToMarketADS(item);

                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                objMarketWatchItem = objMarketWatchItemMapping(objMarketADS);

                // The lambda captures objMarketADS and objMarketWatchItem, so the UI thread works
                // with the same objects built above.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        objMarketADS = ConvertMarketADS(objMarketADS);
                        // A tick is forwarded only when this returns exactly true. A result of
                        // false or null drops it.
                        bool? isMatch = AppLanguage.IsEqualsLowercaseMatch(objMarketWatchItem.HasDepth, objMarketWatchItem.InstrumentType);
                        if (isMatch == true)
                        {
                            MainWindow.Reference.OnTickReceived(objMarketADS);
                        }
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnNXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnNXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// MX copy of OnNXTick. It additionally checks that the main window exists before
        /// forwarding.
        /// </summary>
        public static void OnMXTick(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();
                objMarketADS = ConvertByteToMarketADS(item);
                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                objMarketWatchItem = objMarketWatchItemMapping(objMarketADS);

                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        objMarketADS = ConvertMarketADS(objMarketADS);
                        bool? isMatch = AppLanguage.IsEqualsLowercaseMatch(objMarketWatchItem.HasDepth, objMarketWatchItem.InstrumentType);
                        // The result is nullable, and the comparison with true excludes null as
                        // well as false.
                        if (isMatch == true)
                        {
                            // With no main window, the tick is discarded without any log entry.
                            if (MainWindow.Reference != null)
                            {
                                MainWindow.Reference.OnTickReceived(objMarketADS);
                            }
                        }
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnMXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnMXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }



        /// <summary>
        /// Builds a MarketADS from a '~'-separated string. Fields 0 and 1 are skipped, and fields 2
        /// to 12 fill LTP through Token in order. Other MarketADS properties keep whatever the
        /// constructor leaves, and the mapping step copies those values as they are.
        /// </summary>
        private static MarketADS ConvertByteToMarketADS(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();
                // Each SplitSafe call splits the whole string again, so one tick is split eleven
                // times. For example, for "a~b~101.5~20", LTP is "101.5", TradedQty is "20", and
                // every later field is empty.
                objMarketADS.LTP = SplitSafe(item, '~', 2);
                objMarketADS.TradedQty = SplitSafe(item, '~', 3);
                objMarketADS.AvgPrice = SplitSafe(item, '~', 4);
                objMarketADS.VolumeTradedToday = SplitSafe(item, '~', 5);
                objMarketADS.High = SplitSafe(item, '~', 6);
                objMarketADS.Low = SplitSafe(item, '~', 7);
                objMarketADS.Open = SplitSafe(item, '~', 8);
                objMarketADS.Close = SplitSafe(item, '~', 9);
                objMarketADS.LTT = SplitSafe(item, '~', 10);
                objMarketADS.TotalBuyQty = SplitSafe(item, '~', 11);
                // The token is the thirteenth field. A message with fewer fields gets an empty
                // Token, and later lookups by that token match nothing.
                objMarketADS.Token = SplitSafe(item, '~', 12);
                return objMarketADS;
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("ConvertByteToScripPreSnapDataConv : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex) { Logger.Logger.Instance.Log("ConvertByteToScripPreSnapDataConv : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            // Reached only after an exception, such as a null input. Callers receive null.
            return null;
        }

        /// <summary>
        /// Copies a parsed MarketADS into a new MarketWatchItem field by field. A null argument
        /// throws inside the try, and null is returned.
        /// </summary>
        private static MarketWatchItem objMarketWatchItemMapping(MarketADS objMarketADS)
        {
            try
            {
                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                // SrNo and Exchtoken both take the token, so the later dictionary insert is keyed
                // by token.
                objMarketWatchItem.SrNo = objMarketADS.Token;
                objMarketWatchItem.Symbol = objMarketADS.Symbol;
                objMarketWatchItem.MTSymbol = objMarketADS.MTSymbol;
                objMarketWatchItem.Exchtoken = objMarketADS.Token;
                objMarketWatchItem.LTP = objMarketADS.LTP;
                objMarketWatchItem.NetChange = objMarketADS.NetChange;
                objMarketWatchItem.Percentage = objMarketADS.Percentage;
                objMarketWatchItem.BuyOrder = objMarketADS.BQ;
                objMarketWatchItem.Buyvolumn = objMarketADS.BQ1;
                objMarketWatchItem.SellOrder = objMarketADS.SQ1;
                objMarketWatchItem.Sellvolumn = objMarketADS.SQ;
                objMarketWatchItem.TradedQty = objMarketADS.Last_Traded_Quantity;
                objMarketWatchItem.TotalTradedQty = objMarketADS.Total_Traded_Quantity;
                objMarketWatchItem.High52 = objMarketADS.High_Price_of_52_Weeks;
                objMarketWatchItem.Low52 = objMarketADS.Low_Price_of_52_Weeks;
                objMarketWatchItem.Avgprice = objMarketADS.AvgTradePrice;
                objMarketWatchItem.GrossPrice = objMarketADS.Theoritical_Earning;
                objMarketWatchItem.LowPriceRange = objMarketADS.Lower_Circuit;
                objMarketWatchItem.HighPriceRange = objMarketADS.Upper_Circuit;

                objMarketWatchItem.Saleonhigh = objMarketADS.Sale_on_high;
                objMarketWatchItem.Michange = objMarketADS.Market_Maker_Indicator;
                // Every mapped item starts with the illiquid state, whatever the tick contains.
                objMarketWatchItem.state = Constants.IlliquidState;
                objMarketWatchItem.TotalBuyQty = objMarketADS.Total_Buy_Qty;
                objMarketWatchItem.TotalSellQty = objMarketADS.Total_Sell_Qty;
                objMarketWatchItem.High = objMarketADS.High;
                objMarketWatchItem.Low = objMarketADS.Low;
                objMarketWatchItem.OpenPrice = objMarketADS.Open;
                objMarketWatchItem.ClosePrice = objMarketADS.Close;
                objMarketWatchItem.LTTime = objMarketADS.LTT;
                objMarketWatchItem.LTDate = objMarketADS.LTD;
                objMarketWatchItem.high_price_range = objMarketADS.high_price_range;
                objMarketWatchItem.low_price_range = objMarketADS.low_price_range;
                objMarketWatchItem.Eps_Basic_WoE = objMarketADS.Eps_Basic_WoE;
                objMarketWatchItem.ExCode = objMarketADS.ExCode;
                objMarketWatchItem.ExCode = objMarketADS.ExCode;
                objMarketWatchItem.expdate = objMarketADS.Expiry;
                objMarketWatchItem.HasDepth = objMarketADS.HasDepth;
                objMarketWatchItem.InstrumentType = objMarketADS.Instrument;
                objMarketWatchItem.BQ = objMarketADS.BQ;
                objMarketWatchItem.BQ1 = objMarketADS.BQ1;
                objMarketWatchItem.SQ = objMarketADS.SQ;
                objMarketWatchItem.SQ1 = objMarketADS.SQ1;
                // This overwrites the earlier assignment from Instrument, so InstrumentType ends
                // up holding Type, which the match checks in the tick handlers read.
                objMarketWatchItem.InstrumentType = objMarketADS.Type;
                return objMarketWatchItem;
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("objMarketWatchItemMapping : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex) { Logger.Logger.Instance.Log("objMarketWatchItemMapping : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            return null;
        }
        /// <summary>
        /// Returns the element at index after splitting on the delimiter, or an empty string when
        /// the input has too few parts.
        /// </summary>
        static string SplitSafe(string input, char delimiter, int index)
        {
            string[] parts = input.Split(delimiter);
            // For example, "x~y" with index 5 has two parts, so the result is "". A null input
            // throws before this check.
            return parts.Length > index ? parts[index] : string.Empty;
        }

        /// <summary>
        /// Forwards an MX tick to the exchange-wise market watch view and records the item in the
        /// shared dictionary. The UI lambda has no try of its own, so its exceptions surface
        /// through Invoke to the outer catch.
        /// </summary>
        public static void OnMXMarketADS(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();
                objMarketADS = ConvertByteToMarketADS(item);
                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                objMarketWatchItem = objMarketWatchItemMapping(objMarketADS);

                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    bool? IsBSE, isIndex;
                    // Any HasDepth other than the exact string "0", including null or "", yields
                    // true.
                    IsBSE = objMarketWatchItem.HasDepth == "0" ? false : true;
                    isIndex = objMarketWatchItem.InstrumentType == "0" ? false : true;
                    // This if has no braces, so the module check that follows is its sole body. A
                    // false or null match skips the whole update.
                    if (AppLanguage.IsEqualsLowercaseMatch(IsBSE, isIndex) == true)

                        if (SharedFunctions.GetObject().IsTTModuleOpen(MainWindow.Reference.ObjMarketWatchOperations.ObjExchangeWiseView, Constants.TTModules.MarketWatch))
                        {
                            // The module-open check already reads ObjExchangeWiseView, so this
                            // null test applies only after that call has returned.
                            if (MainWindow.Reference.ObjMarketWatchOperations.ObjExchangeWiseView != null)
                            {
                                MainWindow.Reference.ObjMarketWatchOperations.ObjExchangeWiseView.OnTickReceived(objMarketADS);

                                // The item is stored under its Exchtoken with the MX code, after
                                // the view has already received the tick.
                                Constants.AddItemToDict(objMarketWatchItem.Exchtoken, objMarketWatchItem, Constants.ExCode.MX, Constants.state);
                            }
                        }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnMXMarketADSTick : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnMXMarketADSTick : " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// NX copy of OnMXMarketADS. It stores the item with the NX exchange code instead.
        /// </summary>
        public static void OnNXMarketADS(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();
                objMarketADS = ConvertByteToMarketADS(item);

                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                objMarketWatchItem = objMarketWatchItemMapping(objMarketADS);

                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    bool? IsBSE, isIndex;
                    // The same "0" test is applied to InstrumentType, which holds the MarketADS
                    // Type after mapping.
                    IsBSE = objMarketWatchItem.HasDepth == "0" ? false : true;
                    isIndex = objMarketWatchItem.InstrumentType == "0" ? false : true;
                    if (AppLanguage.IsEqualsLowercaseMatch(IsBSE, isIndex) == true)
                        if (SharedFunctions.GetObject().IsTTModuleOpen(MainWindow.Reference.ObjMarketWatchOperations.ObjExchangeWiseView, Constants.TTModules.MarketWatch))
                        {
                            if (MainWindow.Reference.ObjMarketWatchOperations.ObjExchangeWiseView != null)
                            {
                                MainWindow.Reference.ObjMarketWatchOperations.ObjExchangeWiseView.OnTickReceived(objMarketADS);
                                Constants.AddItemToDict(objMarketWatchItem.Exchtoken, objMarketWatchItem, Constants.ExCode.NX, Constants.state);
                            }
                        }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnNXMarketADSTick : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnNXMarketADSTick : " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies option chain ticks. A message whose last character is 'D' is ignored, and an
        /// empty string throws on the index and is logged.
        /// </summary>
        public static void OnOptionChainTick(string item)
        {
            try
            {
                string strChangeType = item[item.Length - 1].ToString();
                if (strChangeType != "D")
                {
                    dynamic response = ConvertByteToMarketADS(item);

                    // When already on the UI thread, the method is called directly, because a
                    // synchronous Invoke from the UI thread is not needed.
                    if (Application.Current.Dispatcher.CheckAccess())
                    {
                        SetOptionChainDynamicADS(response);
                    }
                    else
                    {
                        // Send is the highest dispatcher priority, so this runs ahead of queued
                        // rendering and input work while the feed thread waits.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                            new Action<dynamic>(SetOptionChainDynamicADS), response);
                    }
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnMXMarketADSTick : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnMXMarketADSTick : " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Parses an open-interest update and applies it to the option chain on the UI thread,
        /// calling directly when already there.
        /// </summary>
        public static void OnOptionChainOIUpdate(string item)
        {
            try
            {
                OIUpdateData response = new OIUpdateData();
                response = ConvertByteToOIUpdateData(item);

                // Like the tick handler, this chooses between a direct call and a synchronous
                // Send-priority Invoke.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    SetOiUpdateOptionChain(response);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                        new Action<OIUpdateData>(SetOiUpdateOptionChain), response);
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnOptionChainOIUpdate : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnOptionChainOIUpdate : " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Turns the third element of the result array into an IV graph point and adds it to every
        /// open graph with the same symbol and expiry.
        /// </summary>
        public static void OnIVGraphTick(System.Windows.Application _CurrentApplication, string[] result)
        {
            try
            {
                dynamic response;
                IVTickData tickData = new IVTickData();
                // The value is assigned to a dynamic variable, so every member access below is
                // bound at run time. A missing member throws RuntimeBinderException, which the
                // outer catch logs.
                response = ConvertByteToMarketADS(result[2]);
                // When the configured exchange list contains the MX code, the graph symbol comes
                // from Name. Otherwise it comes from Symbol.
                if (LocalConfigurationSingleton.GetObject().ExchangeList.Contains(Constants.MXExCode))
                {
                    tickData.Symbol = response.Name;
                }
                else
                {
                    tickData.Symbol = response.Symbol;
                }
                tickData.ExCode = response.ExCode;
                tickData.Token = response.Token;
                tickData.Expiry = response.Expiry;
                tickData.Strike = response.Strike;
                tickData.OptionType = response.OptionType;
                tickData.LTP = response.LTP;
                // The x value falls back to DateTime when TimeValue is null or converts to zero.
                // For example, "0" uses DateTime, while "12.5" keeps "12.5". A non-numeric
                // TimeValue makes Convert.ToDecimal throw, which is logged.
                tickData.TimeValue = (response.TimeValue != null) ? (Convert.ToDecimal(response.TimeValue) == 0 ? response.DateTime : response.TimeValue) : response.DateTime;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        // There is no break, so every graph matching both symbol and expiry
                        // receives the point, not just the first.
                        foreach (KeyValuePair<string, GraphContainer> element1 in MainWindow.Reference.DicGraphCollection)
                        {
                            if (element1.Value.IVDefaultData.Symbol == tickData.Symbol)
                            {
                                if (element1.Value.IVDefaultData.ExpiryDate == tickData.Expiry)
                                {
                                    // The point pairs TimeValue with LTP converted to float. An
                                    // LTP that cannot be converted throws, and the inner catch
                                    // logs it.
                                    element1.Value.SetIVGraphData(new KeyValuePair<string, float>(tickData.TimeValue, Convert.ToSingle(tickData.LTP)));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Log(ex);
                    }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnIVGraphTick : " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnIVGraphTick : " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes the strategy depth for an NX best-five update inside a GetMarketDepthVO
        /// callback. Exceptions inside that callback are caught here only if GetMarketDepthVO runs
        /// the callback before returning.
        /// </summary>
        public static void OnStrategyNXMarketDepthChanged(BestFiveVO objBestFiveVO)
        {
            try
            {
                GetMarketDepthVO((depth) =>
                {
                    if (Constants.DicStrgyExchangeInstrmentMapping.ContainsKey(objBestFiveVO.Token))
                    {
                        // Depth is rebuilt only while the market depth object reports the expected
                        // logon status.
                        if (AppObj.ObjMarketDepth.LogonStatus == Constants.STATUSINFORMATION)
                        {

                            // The shared DicStgyMarketDepthVO is replaced on every call with a
                            // collection built from the first token entry and both best-five
                            // arrays. An empty token array throws on index 0.
                            AppObj.ObjMarketDepth.DicStgyMarketDepthVO = AppObj.ObjMarketDepth.GetMarketDepthCollection(depth._tokenInfoArray[0], depth.BestFiveBuyArray, depth.BestFiveSellArray, Constants.NXExCode);
                            if (AppObj.ObjMarketDepth.DicStgyMarketDepthVO != null)
                            {
                                SetMarketDepthValue.UpdateValues(AppObj.ObjMarketDepth.DicStgyMarketDepthVO, objBestFiveVO);
                            }
                        }
                    }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnStrategyNSEMarketDepthChanged: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnStrategyNSEMarketDepthChanged: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// MX copy of the NX strategy depth handler. It differs only in passing the MX exchange
        /// code when building the collection.
        /// </summary>
        public static void OnStrategyMXMarketDepthChanged(BestFiveVO objBestFiveVO)
        {
            try
            {
                GetMarketDepthVO((depth) =>
                {
                    if (Constants.DicStrgyExchangeInstrmentMapping.ContainsKey(objBestFiveVO.Token))
                    {
                        if (AppObj.ObjMarketDepth.LogonStatus == Constants.STATUSINFORMATION)
                        {
                            // As in the NX handler, each update replaces the shared
                            // DicStgyMarketDepthVO before the best-five values are applied to it.
                            AppObj.ObjMarketDepth.DicStgyMarketDepthVO = AppObj.ObjMarketDepth.GetMarketDepthCollection(depth._tokenInfoArray[0], depth.BestFiveBuyArray, depth.BestFiveSellArray, Constants.MXExCode);
                            if (AppObj.ObjMarketDepth.DicStgyMarketDepthVO != null)
                            {
                                SetMarketDepthValue.UpdateValues(AppObj.ObjMarketDepth.DicStgyMarketDepthVO, objBestFiveVO);
                            }
                        }
                    }
                });
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnStrategyMXMarketDepthChanged: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnStrategyMXMarketDepthChanged: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// RM copy of the market status handler, working with the RM status fields and the RM
        /// message-board state.
        /// </summary>
        public static void OnRMMktStsChanged(Constants.ExCode exCode, string status)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    string preStatus = Constants.RMMktStatus;
                    if (MainWindow.Reference != null)
                    {
                        UpdateMarketStatus.UpdateValues(MainWindow.Reference, exCode, status);
                        Constants.RMMktStatus = status;
                    }
                    // This reads as BF || (PP && changed): in PP state, a repeated status posts
                    // nothing.
                    if (Constants.RMMkStatusOnMsgBoard == "BF" || Constants.RMMkStatusOnMsgBoard == "PP" && preStatus != status)
                    {
                        if (Constants.RMMkStatusOnMsgBoard == "BF") { Constants.RMMkStatusOnMsgBoard = "PP"; }
                        if (string.Equals(status.Trim().ToUpper(), Constants.Status.Open.ToString().ToUpper()))
                            MessageView.MsgBoardMsg("RM Market Status changed to " + status, Constants.ConnSuccessPopup());
                        else
                            MessageView.MsgBoardMsg("RM Market Status changed to " + status, Constants.ConnFailPopup());
                    }
                }
                catch (StackOverflowException ex) { Logger.Logger.Instance.Log("FeedServerExchanges StackOverflow: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log("FeedServerExchanges: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Sends an NX tick to the strategy window on the calling thread, without dispatcher
        /// marshalling. The window gets the tick whenever ObjStrategyWindow is non-null.
        /// </summary>
        public static void OnStrategyNXTick(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();

                objMarketADS = ConvertByteToMarketADS(item);


                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                objMarketWatchItem = objMarketWatchItemMapping(objMarketADS);


                bool? IsBSE, isIndex;
                // The polarity is the reverse of the market watch handlers: here true means
                // HasDepth equals "0", ignoring case.
                IsBSE = string.Equals(objMarketWatchItem.HasDepth, "0", StringComparison.OrdinalIgnoreCase);
                isIndex = string.Equals(objMarketWatchItem.InstrumentType, "0", StringComparison.OrdinalIgnoreCase);

                if (AppLanguage.IsEqualsLowercaseMatch(IsBSE, isIndex) == false && AppObj.ObjStrategyScrip != null && AppObj.ObjStrategyScrip.IsVisible == true)
                {
                    if(AppObj.ObjStrategyWindow != null)
                    AppObj.ObjStrategyWindow.OnStrategyTickReceived(objMarketADS);
                }
                else
                {
                    if (AppObj.ObjStrategyWindow != null)
                        AppObj.ObjStrategyWindow.OnStrategyTickReceived(objMarketADS);
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnStrategyNXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnStrategyNXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends an MX tick to the strategy window on the calling thread. The else path adds a
        /// requirement that the option chain view be visible.
        /// </summary>
        public static void OnStrategyMXTick(string item)
        {
            try
            {
                MarketADS objMarketADS = new MarketADS();

                objMarketADS = ConvertByteToMarketADS(item);

                MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                objMarketWatchItem = objMarketWatchItemMapping(objMarketADS);


                bool? IsBSE, isIndex;
                // True when HasDepth is "0", ignoring case. A null HasDepth gives false.
                IsBSE = string.Equals(objMarketWatchItem.HasDepth, "0", StringComparison.OrdinalIgnoreCase);
                isIndex = string.Equals(objMarketWatchItem.InstrumentType, "0", StringComparison.OrdinalIgnoreCase);
                // A null ObjStrategyScrip falls through to the else branch, which drops the tick.
                if (AppLanguage.IsEqualsLowercaseMatch(IsBSE, isIndex) == false && AppObj.ObjStrategyScrip != null && AppObj.ObjStrategyScrip.IsVisible == true)
                {
                    if (AppObj.ObjStrategyWindow != null)
                        AppObj.ObjStrategyWindow.OnStrategyTickReceived(objMarketADS);
                }
                else
                {
                    // Nested ifs with no braces: the window must exist, and the strategy scrip's
                    // option chain view must be non-null and visible.
                    if (AppObj.ObjStrategyWindow != null)
                        if (AppObj.ObjStrategyScrip != null && AppObj.ObjStrategyScrip.ObjOptionChainView != null && AppObj.ObjStrategyScrip.ObjOptionChainView.IsVisible == true)
                            AppObj.ObjStrategyWindow.OnStrategyTickReceived(objMarketADS);
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnStrategyMXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnStrategyMXTick: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fans an option chain tick out to up to three advanced option chain views. A message
        /// ending in 'D' is ignored.
        /// </summary>
        public static void OnAdvanceOptionChainTick(string item)
        {
            try
            {
                string strChangeType = item[item.Length - 1].ToString();
                if (strChangeType != "D")
                {
                    dynamic response;
                    response = ConvertByteToMarketADS(item);
                    if (Application.Current.Dispatcher.CheckAccess())
                    {
                    }
                    else
                    {
                        // Each view that exists gets its own synchronous Send-priority Invoke, in
                        // order: Single, Double, then CallAndPut. The feed thread waits for all of
                        // them.
                        if(AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainSingle != null)
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                            new Action<dynamic>(AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainSingle.SetAdvanceOptionChainDynamicADS), response);
                        if (AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainDouble != null)
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                                new Action<dynamic>(AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainDouble.SetAdvanceOptionChainDynamicADS), response);
                        if (AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainCallAndPut != null)
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                                new Action<dynamic>(AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainCallAndPut.SetAdvanceOptionChainDynamicADS), response);
                    }
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnAdvanceOptionChainTick: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnAdvanceOptionChainTick: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Sends an open-interest update to the Single and then the Double advanced option chain
        /// view, each only if that view exists.
        /// </summary>
        public static void OnAdvanceOptionChainOIUpdate(string item)
        {
            try
            {
                OIUpdateData response = new OIUpdateData();
                response = ConvertByteToOIUpdateData(item);

                // On the UI thread, the views are updated by direct calls. Otherwise, each update
                // goes through its own synchronous Send-priority Invoke.
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    if (AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainSingle != null)
                        AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainSingle.SetOiUpdateAdvanceOptionChain(response);
                    if (AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainDouble != null)
                          AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainDouble.SetOiUpdateAdvanceOptionChain(response);
                }
                else
                {
                    // Both the window and the specific view are rechecked for null before each
                    // dispatch, because either can be absent.
                    if (AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainSingle != null)
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                            new Action<OIUpdateData>(AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainSingle.SetOiUpdateAdvanceOptionChain), response);
                    if (AppObj.ObjAdvanceOptionChainWindow != null && AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainDouble != null)
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
                            new Action<OIUpdateData>(AppObj.ObjAdvanceOptionChainWindow.DicAdvanceOptionChainDouble.SetOiUpdateAdvanceOptionChain), response);
                }
            }
            catch (StackOverflowException ex) { Logger.Logger.Instance.Log("OnAdvanceOptionChainOIUpdate: " + ex.Message + " Stack Trace: " + ex.StackTrace); }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log("OnAdvanceOptionChainOIUpdate: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }
    }
}
