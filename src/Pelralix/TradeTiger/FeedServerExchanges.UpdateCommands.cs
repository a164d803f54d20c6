/*
 * Holds small command objects, each with public payload fields and an Execute method that passes
 * the payload to a part of the main window. The targets are the market summary, the status bar,
 * market depth windows, charts, relative strength, and the news and information views. Callers set
 * the fields first and then call Execute, since Execute only reads them, or writes back into them.
 * Most commands check that their target exists, so an update with no target does nothing, and they
 * catch and log exceptions so a bad update does not reach the caller. The two market status
 * commands share static state in Constants and MarketData, so one segment's update can change what
 * the other reports.
 */
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region Marketsummary

        /// <summary>
        /// Passes a request id, a key and a list of summary rows unchanged to UpdateSummaryData on
        /// the market summary view.
        /// </summary>
        private sealed class MarketSummaryFeedUpdate
        {
            public string RequestId;
            public string Key;
            public List<MarketSummaryData> Data;

            /// <summary>
            /// Every exception is caught and logged here, so a failing summary update never reaches
            /// the code that called Execute; the log text names UpdateMarketSummary.
            /// </summary>
            internal void Execute()
            {
                try
                {
                    // When no market summary view exists, the update is dropped rather than held,
                    // so rows sent before the view exists are lost.
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.UpdateSummaryData(RequestId, Key, Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    // The log entry joins a fixed prefix, the formatted exception and the line
                    // number that ErrorDetail takes from it.
                    Logger.Logger.Instance.LogException("An error in UpdateMarketSummary Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in UpdateMarketSummary Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Does the same forwarding to UpdateSummaryData as MarketSummaryFeedUpdate; only the text
        /// of its log messages differs.
        /// </summary>
        private sealed class MarketSummaryUpdate
        {
            public string RequestId;
            public string Key;
            public List<MarketSummaryData> Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.UpdateSummaryData(RequestId, Key, Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Hands a whole row list to LoadSummary for one summary type, rather than a keyed update
        /// by request id.
        /// </summary>
        private sealed class MarketSummaryTypeUpdate
        {
            public Constants.MarketSummaryType SummaryType;
            public List<MarketSummaryData> Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.LoadSummary(SummaryType, Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Behaves the same as MarketSummaryTypeUpdate: a null summary view skips the load, and any
        /// exception is logged.
        /// </summary>
        private sealed class MarketSummaryTypeRefresh
        {
            public Constants.MarketSummaryType SummaryType;
            public List<MarketSummaryData> Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.LoadSummary(SummaryType, Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Runs the payload through the shared static UpdateMarketADS and stores the returned value
        /// back in the field, so after Execute the instance holds the processed value; no view is
        /// updated.
        /// </summary>
        private sealed class TickReferenceUpdate
        {
            public MarketADS TickReference;

            internal void Execute()
            {
                try
                {
                    // If UpdateMarketADS throws, the assignment never happens and the field keeps
                    // the value it had before.
                    TickReference = FeedServerExchanges.UpdateMarketADS(TickReference);
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Processes the value through UpdateMarketADS, then shows the returned value on the status
        /// bar.
        /// </summary>
        private sealed class BidQtyUpdate
        {
            public MarketADS BidQty;

            internal void Execute()
            {
                try
                {
                    BidQty = FeedServerExchanges.UpdateMarketADS(BidQty);
                    // The status bar check comes after processing, so UpdateMarketADS still runs
                    // when there is no status bar; only the display step is skipped.
                    if (Avalone2DWindow.AValon.StatusBar != null)
                    {
                        Avalone2DWindow.AValon.StatusBar.UpdateADS(BidQty);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Like TickReferenceUpdate, this only stores the processed value back in its field and
        /// does not touch the status bar.
        /// </summary>
        private sealed class AskQtyUpdate
        {
            public MarketADS AskQty;

            internal void Execute()
            {
                try
                {
                    AskQty = FeedServerExchanges.UpdateMarketADS(AskQty);
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Like BidQtyUpdate: the value is processed first and the result is then shown on the
        /// status bar if there is one.
        /// </summary>
        private sealed class AskRateUpdate
        {
            public MarketADS AskRate;

            internal void Execute()
            {
                try
                {
                    AskRate = FeedServerExchanges.UpdateMarketADS(AskRate);
                    if (Avalone2DWindow.AValon.StatusBar != null)
                    {
                        Avalone2DWindow.AValon.StatusBar.UpdateADS(AskRate);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region MarketStatus

        /// <summary>
        /// Passes a status key, a status value and a list of object-array rows to
        /// UpdateMarketStatusData on the market summary view.
        /// </summary>
        private sealed class MarketStatusListUpdate
        {
            public string StatusKey;
            public string StatusValue;
            public List<object[]> Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.UpdateMarketStatusData(StatusKey, StatusValue, Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in UpdateMarketStatus Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in UpdateMarketStatus Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Does the same as MarketStatusListUpdate, with a different log message prefix.
        /// </summary>
        private sealed class MarketStatusUpdate
        {
            public string StatusKey;
            public string StatusValue;
            public List<object[]> Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.UpdateMarketStatusData(StatusKey, StatusValue, Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region MessageBoard

        /// <summary>
        /// Handles a new status for the BC segment. It updates the main window and the stored BC
        /// status, then decides whether to post a message board line. When the stored NC status
        /// shows the market as closed, it also makes BC follow NC.
        /// </summary>
        private sealed class BCMarketStatusUpdate
        {
            public Constants.ExCode ExchangeCode;
            public string MarketStatus;

            internal void Execute()
            {
                try
                {
                    // Read before the stored status is overwritten below, so the change test
                    // compares against the status from before this update.
                    string previousStatus = Constants.BCMktStatus;
                    // With no status bar, neither the main window nor Constants.BCMktStatus
                    // changes, but the message board branch below can still run.
                    if (Avalone2DWindow.AValon.StatusBar != null)
                    {
                        MainWindow.Reference.UpdateMarketStatus(ExchangeCode, MarketStatus);
                        Constants.BCMktStatus = MarketStatus;
                    }
                    // && binds tighter than ||, so this reads as flag == "0" OR (flag == "1" AND
                    // status changed). Flag "0" shows a message whatever the status and sets the
                    // flag to "1". With flag "1", going from "Open" to "Open" shows nothing, and
                    // going from "Open" to "Closed" shows a line. Any other flag value never shows
                    // a message.
                    if (Constants.BCMkStatusOnMsgBoard == "0" || Constants.BCMkStatusOnMsgBoard == "1" && previousStatus != MarketStatus)
                    {
                        // Setting the flag to "1" makes the first message unconditional and every
                        // later one depend on a real change of status.
                        if (Constants.BCMkStatusOnMsgBoard == "0")
                        {
                            Constants.BCMkStatusOnMsgBoard = "1";
                        }
                        // Upper-casing both sides makes this a case-insensitive match on the enum
                        // name Open: "open" or "OPEN" gives green, and any other text gives red.
                        if (Convert.ToString(MarketStatus).ToUpper() == Constants.Status.Open.ToString().ToUpper())
                        {
                            MessageBoard.ShowMessage("BC market status : " + MarketStatus, Brushes.Green);
                        }
                        else
                        {
                            MessageBoard.ShowMessage("BC market status : " + MarketStatus, Brushes.Red);
                        }
                        // If the stored NC status is Closed or POSTCLOSE in any letter case, BC is
                        // made to follow. The main window gets the incoming status again, the
                        // stored BC status copies NC's, BC is marked Closed in MarketData, and a
                        // red line shows NC's status.
                        if (Convert.ToString(Constants.NCMktStatus).ToUpper() == Constants.Status.Closed.ToString().ToUpper() || Convert.ToString(Constants.NCMktStatus).ToUpper() == "POSTCLOSE")
                        {
                            MainWindow.Reference.UpdateMarketStatus(ExchangeCode, MarketStatus);
                            // After this, the stored BC status is NC's text, not the incoming one,
                            // so the next BC update measures its change against NC's value.
                            Constants.BCMktStatus = Constants.NCMktStatus;
                            MarketData.MarketStatus[Constants.ExCode.BC] = Constants.Status.Closed;
                            MessageBoard.ShowMessage("BC market status : " + Constants.NCMktStatus, Brushes.Red);
                        }
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Mirrors BCMarketStatusUpdate for the NC segment, with its own stored status and message
        /// board flag. A POSTCLOSE status from NC also closes BC.
        /// </summary>
        private sealed class NCMarketStatusUpdate
        {
            public Constants.ExCode ExchangeCode;
            public string MarketStatus;

            internal void Execute()
            {
                try
                {
                    // Read before the assignment below, so the change test sees the NC status from
                    // before this update.
                    string previousStatus = Constants.NCMktStatus;
                    if (Avalone2DWindow.AValon.StatusBar != null)
                    {
                        MainWindow.Reference.UpdateMarketStatus(ExchangeCode, MarketStatus);
                        Constants.NCMktStatus = MarketStatus;
                    }
                    // Same precedence as in the BC handler: flag "0" always shows a message and
                    // then becomes "1", and flag "1" shows one only when the NC status differs
                    // from the previous one.
                    if (Constants.NCMkStatusOnMsgBoard == "0" || Constants.NCMkStatusOnMsgBoard == "1" && previousStatus != MarketStatus)
                    {
                        if (Constants.NCMkStatusOnMsgBoard == "0")
                        {
                            Constants.NCMkStatusOnMsgBoard = "1";
                        }
                        // Case-insensitive match on the Open enum name; any other value, including
                        // POSTCLOSE, takes the red branch.
                        if (Convert.ToString(MarketStatus).ToUpper() == Constants.Status.Open.ToString().ToUpper())
                        {
                            MessageBoard.ShowMessage("NC market status : " + MarketStatus, Brushes.Green);
                        }
                        else
                        {
                            MessageBoard.ShowMessage("NC market status : " + MarketStatus, Brushes.Red);
                            // Only in the non-Open branch. POSTCLOSE in any letter case sets the
                            // stored BC status to the same text, marks BC Closed in MarketData and
                            // posts a BC line, so BC is shown closed without its own update
                            // arriving.
                            if (Convert.ToString(MarketStatus).ToUpper() == "POSTCLOSE")
                            {
                                if (Avalone2DWindow.AValon.StatusBar != null)
                                {
                                    // The main window receives this command's ExchangeCode with
                                    // the POSTCLOSE status; the BC code is used only for the
                                    // MarketData entry below.
                                    MainWindow.Reference.UpdateMarketStatus(ExchangeCode, MarketStatus);
                                }
                                Constants.BCMktStatus = MarketStatus;
                                MarketData.MarketStatus[Constants.ExCode.BC] = Constants.Status.Closed;
                                MessageBoard.ShowMessage("BC market status : " + MarketStatus, Brushes.Red);
                            }
                        }
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region Exchange

        /// <summary>
        /// Sends one depth update to up to two places: the regular depth window keyed by DictKey,
        /// and the strategy depth window keyed by scrip code. Both steps use the feed's shared
        /// currentMarketDepth field as the lookup result.
        /// </summary>
        private sealed class MarketDepthUpdate
        {
            public FeedServerExchanges Feed;
            public MarketDepthVO Depth;
            public DepthVO DepthData;
            public string DictKey;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.DicMarketDepthWindows.ContainsKey(DictKey))
                    {
                        // The lookup result is stored on the shared feed field. The strategy step
                        // below can overwrite it, so after Execute the field holds whichever depth
                        // was looked up last.
                        Feed.currentMarketDepth = Feed.GetMarketDepth(Depth.Exchange, Depth.ScripCode, DictKey);
                        if (Feed.currentMarketDepth != null)
                        {
                            Feed.currentMarketDepth.UpdateDepth(DepthData);
                        }
                    }
                    // The strategy window is keyed by scrip code, not by DictKey, so one depth
                    // update reaches at most one strategy window.
                    if (Avalone2DWindow.AValon.DicStgyMarketDepthWindows.ContainsKey(Depth.ScripCode))
                    {
                        // When the key is missing, TryGetValue sets the out field to null. The
                        // null check then skips the update, and currentMarketDepth is left
                        // cleared.
                        Feed.DicStgyMarketDepthCollection.TryGetValue(Depth.ScripCode, out Feed.currentMarketDepth);
                        if (Feed.currentMarketDepth != null)
                        {
                            Feed.currentMarketDepth.UpdateDepth(DepthData);
                        }
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Updates only the regular depth window registered under RequestId; strategy depth windows
        /// are not touched.
        /// </summary>
        private sealed class DepthFeedUpdate
        {
            public FeedServerExchanges Feed;
            public MarketDepthVO Depth;
            public DepthVO DepthData;
            public string RequestId;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.DicMarketDepthWindows.ContainsKey(RequestId))
                    {
                        // GetMarketDepth gets the exchange and scrip code as well as RequestId,
                        // and its result replaces the feed's shared currentMarketDepth.
                        Feed.currentMarketDepth = Feed.GetMarketDepth(Depth.Exchange, Depth.ScripCode, RequestId);
                        if (Feed.currentMarketDepth != null)
                        {
                            Feed.currentMarketDepth.UpdateDepth(DepthData);
                        }
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Does the same as DepthFeedUpdate: a depth lookup by RequestId, then UpdateDepth when a
        /// depth object is found.
        /// </summary>
        private sealed class DepthSnapshotUpdate
        {
            public FeedServerExchanges Feed;
            public MarketDepthVO Depth;
            public DepthVO DepthData;
            public string RequestId;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.DicMarketDepthWindows.ContainsKey(RequestId))
                    {
                        Feed.currentMarketDepth = Feed.GetMarketDepth(Depth.Exchange, Depth.ScripCode, RequestId);
                        if (Feed.currentMarketDepth != null)
                        {
                            Feed.currentMarketDepth.UpdateDepth(DepthData);
                        }
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region Advanced Market Summary

        /// <summary>
        /// Sends one scrip key and value pair to every non-null view in DOCFCollection; each view
        /// gets the same pair.
        /// </summary>
        private sealed class AdvancedMarketSummaryUpdate
        {
            public string ScripKey;
            public float Value;

            internal void Execute()
            {
                try
                {
                    // A null entry in the collection is skipped instead of ending the loop.
                    foreach (DOCFView view in Avalone2DWindow.AValon.GlobalCollections.DOCFCollection.Values)
                    {
                        if (view != null)
                        {
                            view.UpdateFeed(ScripKey, Value);
                        }
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in UpdateAdvancedMarketSummary Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in UpdateAdvancedMarketSummary Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region TSOperationChartLive

        /// <summary>
        /// Scans every graph container and adds a time and IV point to each one whose chart scrip
        /// matches the tick on both scrip code and exchange.
        /// </summary>
        private sealed class ChartIVTickUpdate
        {
            public IVTickData IVTick;

            internal void Execute()
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> graph in Avalone2DWindow.AValon.GlobalCollections.DicGraphCollection)
                    {
                        // Scrip code is tested before exchange, so a graph is updated only when
                        // both match; the same scrip on another exchange is left alone.
                        if (graph.Value.ChartScrip.ScripCode == IVTick.ScripCode)
                        {
                            if (graph.Value.ChartScrip.Exchange == IVTick.Exchange)
                            {
                                // The catch sits outside the loop, so a failing Convert.ToSingle
                                // or UpdateIV stops the remaining graphs from getting this tick.
                                // The log keeps only the message, not the formatted exception.
                                graph.Value.UpdateIV(new KeyValuePair<string, float>(IVTick.Time, Convert.ToSingle(IVTick.IV)));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("An error in UpdateChartIV Method." + ex.Message);
                }
            }
        }

        /// <summary>
        /// Does the same matching and IV update as ChartIVTickUpdate; only the log prefix differs.
        /// </summary>
        private sealed class ChartLiveIVUpdate
        {
            public IVTickData IVTick;

            internal void Execute()
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> graph in Avalone2DWindow.AValon.GlobalCollections.DicGraphCollection)
                    {
                        if (graph.Value.ChartScrip.ScripCode == IVTick.ScripCode)
                        {
                            if (graph.Value.ChartScrip.Exchange == IVTick.Exchange)
                            {
                                graph.Value.UpdateIV(new KeyValuePair<string, float>(IVTick.Time, Convert.ToSingle(IVTick.IV)));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("An error in UpdateChartLive Method." + ex.Message);
                }
            }
        }

        #endregion

        #region tickservicebondinformation

        /// <summary>
        /// Passes the raw string array to UpdateTickInformation on the market summary view when
        /// that view exists.
        /// </summary>
        private sealed class BondInformationUpdate
        {
            public string[] Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.UpdateTickInformation(Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region tickservicegeneralinformation

        /// <summary>
        /// Uses the same UpdateTickInformation target as BondInformationUpdate, so both kinds of
        /// information arrive through one method.
        /// </summary>
        private sealed class GeneralInformationUpdate
        {
            public string[] Data;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.MarketSummary != null)
                    {
                        Avalone2DWindow.AValon.MarketSummary.UpdateTickInformation(Data);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in FeedServerExchanges Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region RelativeStrength

        /// <summary>
        /// Sends typed selective rows, a request id and a code to UpdateSelectiveData on the
        /// relative strength analyzer.
        /// </summary>
        private sealed class RelativeStrengthSelectiveUpdate
        {
            public List<RSIDataSelective> Data;
            public string RequestId;
            public int Code;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.UcRelativeStrength != null)
                    {
                        // Only the control is checked for null. A null objRSIAnalyzer raises
                        // NullReferenceException, which the handler below catches and logs.
                        Avalone2DWindow.AValon.UcRelativeStrength.objRSIAnalyzer.UpdateSelectiveData(Data, RequestId, Code);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in UpdateRelativeStrength Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in UpdateRelativeStrength Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        /// <summary>
        /// Sends a raw string array with the request id and code to UpdateData on the analyzer,
        /// behind the same null check on the control.
        /// </summary>
        private sealed class RelativeStrengthUpdate
        {
            public string[] Data;
            public string RequestId;
            public int Code;

            internal void Execute()
            {
                try
                {
                    if (Avalone2DWindow.AValon.UcRelativeStrength != null)
                    {
                        Avalone2DWindow.AValon.UcRelativeStrength.objRSIAnalyzer.UpdateData(Data, RequestId, Code);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.LogException("An error in UpdateRelativeStrength Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogException("Exception in UpdateRelativeStrength Method." + ExceptionUtility.FormatException(ex) + ErrorDetail.GetLineNumber(ex));
                }
            }
        }

        #endregion

        #region MarketWatch

        /// <summary>
        /// Gives the watch's FeedData to the LiveFeedPublisher singleton. There is no try/catch
        /// here, so any exception, including a null MarketWatch, goes to the caller.
        /// </summary>
        private sealed class MarketWatchFeedPublish
        {
            public MarketWatchVO MarketWatch;

            internal void Execute()
            {
                LiveFeedPublisher.Instance.Publish(MarketWatch.FeedData);
            }
        }

        private sealed partial class MarketWatchUpdate
        {
            /// <summary>
            /// Pushes MarketWatch to the strategy market watch registered under requestId; an
            /// unknown id does nothing. There is no exception handling, so failures reach the
            /// caller.
            /// </summary>
            internal void UpdateStrategyMarketWatch(string requestId)
            {
                if (Feed.DicStgyMarketWatchCollection.ContainsKey(requestId))
                {
                    Feed.DicStgyMarketWatchCollection[requestId].UpdateFeed(MarketWatch);
                }
            }

            /// <summary>
            /// Sends the watch's FeedData to four information views: news and events, corporate
            /// actions, earnings and IPO. Each view is updated only when its view object exists,
            /// its tool window exists and the tool window is open. One try covers all four, so an
            /// exception in one skips the views after it.
            /// </summary>
            internal void UpdateInformationWindows()
            {
                try
                {
                    //UpdateNewsNeventsLive,CA,Earnings,IPO
                    if (Avalone2DWindow.AValon.NewNewsNEvents != null)
                    {
                        // The nested checks work as a short-circuit chain: a null tool window is
                        // never asked whether it is open.
                        if (MainWindow.Reference.ToolWndNewsNEvents != null)
                        {
                            if (MainWindow.Reference.ToolWndNewsNEvents.IsOpen)
                            {
                                // The update goes to the NewsNEventsView singleton, not to the
                                // AValon.NewNewsNEvents object; that object only gates the update.
                                NewsNEventsView.Instance.UpdateLTP(MarketWatch.FeedData);
                            }
                        }
                    }

                    // Same three checks for corporate actions: the view object, then the tool
                    // window, then whether it is open.
                    if (Avalone2DWindow.AValon.NewCA != null)
                    {
                        if (MainWindow.Reference.ToolWndCA != null)
                        {
                            if (MainWindow.Reference.ToolWndCA.IsOpen)
                            {
                                CorporateActionView.Instance.UpdateLTP(MarketWatch.FeedData);
                            }
                        }
                    }

                    if (Avalone2DWindow.AValon.NewEarnings != null)
                    {
                        if (MainWindow.Reference.ToolWndEarnings != null)
                        {
                            if (MainWindow.Reference.ToolWndEarnings.IsOpen)
                            {
                                EarningsView.Instance.UpdateLTP(MarketWatch.FeedData);
                            }
                        }
                    }

                    // The IPO view is checked last, so it is skipped whenever an earlier view in
                    // this method throws.
                    if (Avalone2DWindow.AValon.NewIpo != null)
                    {
                        if (MainWindow.Reference.ToolWndIPO != null)
                        {
                            if (MainWindow.Reference.ToolWndIPO.IsOpen)
                            {
                                IPOView.Instance.UpdateLTP(MarketWatch.FeedData);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only ex.Message is logged here, with no formatted exception or line number.
                    Logger.Logger.Instance.LogException("An error occured in the updateMarketWatchGlobal method." + ex.Message);
                }
            }
        }

        #endregion
    }
}
