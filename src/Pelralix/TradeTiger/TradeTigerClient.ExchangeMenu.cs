/*
 * Opens charts, the mutual fund market watch, the advanced market summary and DOCF tool windows in
 * response to menu, ribbon and ticker actions on the main client. ShowDOCFToolTip and
 * CheckForBuySell work together: the first splits a pipe-delimited record, asks the second whether
 * other open DOCF windows already show each item for the same token, and drops those items before
 * the ribbon tooltip is shown. All methods except OpenChartFromTicker wrap their work in a try
 * block and log any exception through GeneralEvents.Reference instead of throwing it to the
 * caller. Open windows, settings and counters are reached through shared static state such as
 * Constants, Current.Model, Global.UserSettings and MainWindow.Reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        #region "Events"

        /// <summary>
        /// Checks the selected item name against the exchange menu, pop-up and ticker item names.
        /// Afterwards, whether or not that step threw, it forwards the selection to the stop-loss
        /// order window when regVal is non-empty and the best-five-bid setting is on.
        /// </summary>
        private void HandleExchangeMenuSelection(object e, string name, string regVal)
        {
            try
            {
                // A null name skips the switch but still reaches the regVal step below.
                if (name != null)
                {
                    switch (name)
                    {
                        case UI.AmibrokerToolStripMenuItem:
                        case UI.AmibrokerPopUpMenuItem:
                        case UI.TICKER_Amibroker:
                            if (Model.NCExchange)
                                ;
                            break;
                        case UI.AmibrokerToolStripMenuItemNSEFutures:
                        case UI.AmibrokerPopUpMenuItemNSEFutures:
                            if (Model.NFExchange)
                                ;
                            break;
                        case UI.AmibrokerToolStripMenuItemBSE:
                        case UI.AmibrokerPopUpMenuItemBSE:
                        case UI.TICKER_AmibrokerBSE:
                            if (Model.BCExchange)
                                ;
                            break;
                        case UI.AmibrokerToolStripMenuItemBSEFutures:
                        case UI.AmibrokerPopUpMenuItemBSEFutures:
                            if (Model.BFExchange)
                                ;
                            break;
                        case UI.NSECUR2ToolStripMenuItem:
                        case UI.NSECUR2PopUpMenuItem:
                        case UI.TICKER_NSECUR2:
                            if (Model.RNExchange)
                                ;
                            break;
                        case UI.MCXToolStripMenuItem:
                        case UI.MCXPopUpMenuItem:
                        case UI.IGNITE_MCXToolStripMenuItem:
                            if (Model.MXExchange)
                                ;
                            break;
                        case UI.NCDEXToolStripMenuItem:
                        case UI.NCDEXPopUpMenuItem:
                        case UI.IGNITE_NCDEXToolStripMenuItem:
                            if (Model.NXExchange)
                                ;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged here, through WriteLog, while the other handlers
                // in this class pass the whole exception to Write.
                GeneralEvents.Reference.WriteLog(ex.StackTrace);
            }

            // This check sits outside the try block, so regVal must not be null or the exception
            // reaches the caller.
            if (regVal.Length > 0)
            {
                if (Global.UserSettings.Reference.ShowBest5Bid == true)
                {
                    // The name and record are passed through unchanged, with a false flag, a null
                    // argument and the SLOrder module tag.
                    SLOrderWindow.EnableDisable(this, name, regVal, false, null, Constants.TTModules.SLOrder);
                }
            }
        }

        /// <summary>
        /// Loads a chart for the token in name and the ticker text in regVal when charts are
        /// enabled in the user settings. Any exception, including one from the graph helper, is
        /// logged rather than thrown.
        /// </summary>
        private void OpenChart(object e, string name, string regVal)
        {
            
            try
            {
                if (Global.UserSettings.Reference.ShowChart == true)
                {
                    // A new graph key is taken before the inputs are checked, so a key is used up
                    // even when an empty token or ticker stops the load.
                    GraphKey graph = GraphHelper.GetNextGraphKey(); //graph key    
                    graph.Token = name;
                    graph.Ticker = regVal;
                    graph.Segment = UI.Normal;
                    // This is an equality test, so only Control on its own gives true; Ctrl+Shift,
                    // for example, gives false.
                    bool isCtrl = ModifierKeys.Control == Keyboard.Modifiers;

                    if (!String.IsNullOrEmpty(graph.Token))
                    {
                        if (!String.IsNullOrEmpty(graph.Ticker))
                        {
                            // The Control state is forwarded as the fourth argument; the remaining
                            // flags are false and the trailing arguments null.
                            GraphHelper.LoadGraph(this, graph.Token, graph.Ticker, isCtrl, false, false, false, null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(ex);
            }

        }

        /// <summary>
        /// Hands the work to the docking helper, which places the mutual fund market watch in the
        /// main dock site; a failure there is logged only.
        /// </summary>
        private void LoadMFMarketWatch()
        {
            try
            {
                DockingManagerHelper.LoadMFMarketWatch(MainWindow.Reference.dockSiteMain);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(ex);
            }
        }

        /// <summary>
        /// Creates a new DOCF tool window for the given channel in the main dock site, marks it as
        /// the focused DOCF view and returns its DOCFView through mdi. If any step throws, mdi
        /// keeps whatever value the caller passed in.
        /// </summary>
        private void CreateDOCFWindow(string channel, ref DOCFView mdi)
        {
            ToolWindow toolWindow = DockingManagerHelper.DockingMangerExists(true);
            try
            {
                // The key joins the UI.DOCF prefix with the shared counter, which is then
                // increased. With the counter at 3 the key ends in 3 and the counter becomes 4, so
                // each window opened in the session gets its own key.
                string newKey = UI.DOCF + Constants.TWDOCF;

                Constants.TWDOCF++;
                // The window is created with the floating window title from UI and an empty string
                // in place of the second text argument.
                toolWindow = DockingManagerHelper.LoadDOCF(MainWindow.Reference.dockSiteMain, newKey, UI.DockingFloatingWindowTitle, null, false, channel, "", null);
                // Recording the new key as focused makes this window the current DOCF view for
                // code that reads Constants.FocusedDOCFView.
                Constants.FocusedDOCFView = newKey;
                bool t = DockingManagerHelper.CheckDockingOption(MainWindow.Reference.dockSiteMain, newKey, true);
                // The cast assumes the window content is a DOCFView; any other content throws and
                // is logged, leaving mdi as passed in.
                mdi = (DOCFView)toolWindow.Content;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(ex);
            }
        }

        /// <summary>
        /// Shows the ribbon tooltip for a DOCF record in regVal. Fields are split on '|', field 3
        /// is logged and field 5 is a '$' list whose third item (index 2) selects the path. For a
        /// Normal record the items from index 5 onward are tested against other DOCF windows for
        /// the token in value, and matching items are removed before display.
        /// </summary>
        private void ShowDOCFToolTip(string value, string regVal, string name)
        {
            try
            {
                // regVal needs at least six '|' fields, and field 5 at least three '$' items. With
                // fewer, the index throws, the exception is logged and no tooltip is shown.
                string subSeg = regVal.Split('|')[5].Split('$')[2];
                // A FUTIDX record is logged with the Sell label; every other kind is logged with
                // the Buy label. Both log lines carry fields 3 and 5.
                if (subSeg.Equals(Constants.Instrument.FUTIDX))
                {
                    GeneralEvents.Reference.Debug(Constants.Sell + UI.ColonWithTabs + regVal.Split('|')[3] + UI.Delimeter + regVal.Split('|')[5]);
                }
                else
                {
                    GeneralEvents.Reference.Debug(UI.BuyWithTabs + UI.ColonWithTabs + regVal.Split('|')[3] + UI.Delimeter + regVal.Split('|')[5]);
                }

                // Only Normal records go through the filtering; any other value shows the tooltip
                // with regVal as received.
                if (subSeg.Equals(UI.Normal))
                {
                    // For a field 5 of "a$b$Normal$c$d$X$Y@100", the list holds seven items and
                    // tmpLst receives the last two, X and Y@100.
                    var subSegArray = regVal.Split('|')[5].Split('$').ToList();

                    List<string> tmpLst = new List<string>();
                    for (int j = 5; j < subSegArray.Count; j++) // remove Underlying
                    {
                        tmpLst.Add(subSegArray[j]);
                    }

                    // innerCtr counts positions in tmpLst, so innerCtr + 5 is the same item's
                    // index in subSegArray.
                    int innerCtr = 0;
                    List<int> removeList = new List<int>();
                    foreach (string s in tmpLst)
                    {
                        int invisible = 0;
                        // A positive count means at least one other window's setting matched this
                        // item and token. The item is then marked Constants.Zero so the rebuild loop
                        // drops it.
                        invisible = CheckForBuySell(value, s, invisible, name);
                        if (invisible > 0)
                        {
                            subSegArray[innerCtr + 5] = Constants.Zero;
                        }
                        innerCtr++;
                    }

                    string newSubSeg = string.Empty;
                    // Rebuilds field 5 from every item not marked Constants.Zero, including the five
                    // leading items. An item that already equals Constants.Zero is also dropped.
                    for (int j = 0; j < subSegArray.Count; j++)
                    {
                        if (subSegArray[j] != Constants.Zero)
                        {
                            // The first kept item at index 0 starts the string with no separator
                            // in front. If index 0 is dropped, the first kept item is still
                            // prefixed.
                            if (j == 0)
                                newSubSeg = subSegArray[j];
                            else
                                newSubSeg = newSubSeg + Constants.Zero + subSegArray[j];
                        }
                    }
                    // The tooltip is shown only when the rebuilt text splits into more than four
                    // '$' parts; otherwise a Normal record shows nothing.
                    if (newSubSeg.Split('$').Length > 4)
                    {
                        // String.Replace swaps every occurrence of the old field-5 text in regVal,
                        // not only the one in field 5.
                        regVal = regVal.Replace(regVal.Split('|')[5], newSubSeg);
                        Ribbon_Tab1_Group.Instance(this).ShowToolTip(regVal, false);
                    }
                }
                else
                {
                    Ribbon_Tab1_Group.Instance(this).ShowToolTip(regVal, false);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(ex);
            }
        }
        /// <summary>
        /// Counts how many DOCF settings in windows other than the one titled name already show the
        /// item s for the token in value. s is an item kind, optionally followed by '@' and a
        /// strike. The count starts from the invisible argument and is returned, also when an
        /// exception is logged.
        /// </summary>
        private static int CheckForBuySell(string value, string s, int invisible, string name)
        {
            try
            {
                foreach (DOCFView mdi in Current.Model.DOCFCollection.Values)
                {
                    // Windows whose title equals name are skipped, so the window asking is never
                    // counted against itself.
                    if (((ToolWindow)mdi.Content).Title != name)
                    {
                        using (IEnumerator<DOCFSetting> enu = ((DOCFViewModel)mdi.DataContext).DOCFColl.GetEnumerator())
                        {
                            while (enu.MoveNext())
                            {
                                DOCFSetting sett = enu.Current;
                                // The text before '@' is the item kind matched in the switch; the
                                // text after it, if present, is parsed as the strike.
                                var data = s.Split('@')[0];
                                var token = Utility.ConvertToString(sett.TTI);
                                var printClose = 0.0f;
                                // printClose stays 0 when s has no '@' or the parse fails, so the
                                // strike checks then match only a strike of exactly 0.
                                if (s.Contains('@'))
                                {
                                    float.TryParse(s.Split('@')[1], out printClose);
                                }

                                // Every case returns, so the first setting whose item kind matches
                                // a case decides the result, and at most one is added. A kind that
                                // matches no case keeps the scan going, and the count comes back
                                // unchanged at the end.
                                switch (data)
                                {
                                    // The two future cases test only their checkbox and the token,
                                    // with no strike comparison.
                                    case Constants.Instrument.FUTIDX:
                                        if (sett.Future.IsFirstChecked)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFuture2:
                                        if (sett.Future.IsSecondChecked)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFOption1:
                                        if (sett.Option.IsFirstChecked)
                                        {
                                            // Strikes are compared as floats with exact equality,
                                            // so a strike read as 100.05 does not match a stored
                                            // 100.0499.
                                            if (sett.Option.FirstStrike == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFOption2:
                                        if (sett.Option.IsSecondChecked)
                                        {
                                            if (sett.Option.SecondStrike == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    // Both "both" cases count only when the first and second
                                    // option legs are both checked, both strikes equal printClose
                                    // and the token matches.
                                    case UI.DOCFOptionBoth1:
                                    case UI.DOCFOptionBoth2:
                                        if (sett.Option.IsFirstChecked)
                                        {
                                            if (sett.Option.FirstStrike == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    if (sett.Option.IsSecondChecked)
                                                    {
                                                        if (sett.Option.SecondStrike == printClose)
                                                        {
                                                            if (value == token)
                                                            {
                                                                invisible++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        return invisible;
                                    // Filters 1, 2 and 11 to 14 also compare a strike with
                                    // printClose; filters 3 to 10 and 15 check only their checkbox
                                    // and the token.
                                    case UI.DOCFFilter1:
                                        if (sett.Filter.IsChecked1)
                                        {
                                            if (sett.Filter.Strike1 == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter2:
                                        if (sett.Filter.IsChecked2)
                                        {
                                            if (sett.Filter.Strike2 == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter3:
                                        if (sett.Filter.IsChecked3)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter4:
                                        if (sett.Filter.IsChecked4)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter5:
                                        if (sett.Filter.IsChecked5)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter6:
                                        if (sett.Filter.IsChecked6)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter7:
                                        if (sett.Filter.IsChecked7)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter8:
                                        if (sett.Filter.IsChecked8)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter9:
                                        if (sett.Filter.IsChecked9)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter10:
                                        if (sett.Filter.IsChecked10)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter11:
                                        if (sett.Filter.IsChecked11)
                                        {
                                            if (sett.Filter.Strike11 == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter12:
                                        if (sett.Filter.IsChecked12)
                                        {
                                            if (sett.Filter.Strike12 == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter13:
                                        if (sett.Filter.IsChecked13)
                                        {
                                            if (sett.Filter.Strike13 == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter14:
                                        if (sett.Filter.IsChecked14)
                                        {
                                            if (sett.Filter.Strike14 == printClose)
                                            {
                                                if (value == token)
                                                {
                                                    invisible++;
                                                }
                                            }
                                        }
                                        return invisible;
                                    case UI.DOCFFilter15:
                                        if (sett.Filter.IsChecked15)
                                        {
                                            if (value == token)
                                            {
                                                invisible++;
                                            }
                                        }
                                        return invisible;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while walking the windows or settings is logged, and the count reached
                // so far is returned.
                GeneralEvents.Reference.Write(ex);
            }
            return invisible;
        }

        /// <summary>
        /// Fills the advanced market summary grid for the exchange found from e, using the ADS
        /// market data for that exchange. NC, BC and RN do nothing, and any code not listed falls
        /// through without action.
        /// </summary>
        private void LoadAdvanceMarketSummary(string e)
        {
            try
            {  
              // CommonFunctions maps the text in e to an exchange code, which picks the loader
              // below.
              switch (CommonFunctions.GetExchangeType(e))
                {
                    case Constants.ExCode.NC:
                        break;
                    case Constants.ExCode.BC:
                        break;
                    case Constants.ExCode.NF:
                        // NF, MX, NX and CD each get the summary pane from UTS.Intance(this) and
                        // the ADS list for their own code, then call their own grid loader.
                        AdvanceMarketSummary advanceMarketSummary1 = UTS.Intance(this);
                        MarketADS marketADS1 = MarketDataHelper.MarketADSList(MarketData.ADS, Constants.ExCode.NF);
                        AdvanceMarketSummaryHelper.LoadGrid(advanceMarketSummary1, marketADS1);
                        break;
                    case Constants.ExCode.BF:
                        // BF loads only when the ADS data for BF is a user-processed file, and
                        // then uses the file loader instead of the plain grid loader.
                        bool isUserProcessedFile25 = MarketDataHelper.IsUserProcessedFile(MarketData.ADS, Constants.ExCode.BF);
                        if (isUserProcessedFile25)
                        {
                            AdvanceMarketSummary advanceMarketSummary25 = UTS.Intance(this);
                            MarketADS marketADS25 = MarketDataHelper.MarketADSList(MarketData.ADS, Constants.ExCode.BF);
                            AdvanceMarketSummaryHelper.LoadGridFile(advanceMarketSummary25, marketADS25);

                        }
                        break;
                    case Constants.ExCode.RN:
                        break;
                    case Constants.ExCode.MX:
                        AdvanceMarketSummary advanceMarketSummary3 = UTS.Intance(this);
                        MarketADS marketADS3 = MarketDataHelper.MarketADSList(MarketData.ADS, Constants.ExCode.MX);
                        AdvanceMarketSummaryHelper.LoadGridMX(advanceMarketSummary3, marketADS3);
                        break;
                    case Constants.ExCode.NX:
                        AdvanceMarketSummary advanceMarketSummary4 = UTS.Intance(this);
                        MarketADS marketADS4 = MarketDataHelper.MarketADSList(MarketData.ADS, Constants.ExCode.NX);
                        AdvanceMarketSummaryHelper.LoadGridNX(advanceMarketSummary4, marketADS4);
                        break;
                    case Constants.ExCode.CD:
                        AdvanceMarketSummary advanceMarketSummary5 = UTS.Intance(this);
                        MarketADS marketADS5 = MarketDataHelper.MarketADSList(MarketData.ADS, Constants.ExCode.CD);
                        AdvanceMarketSummaryHelper.LoadGridCD(advanceMarketSummary5, marketADS5);
                        break;

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the grid is left as the loader left it.
                GeneralEvents wf = GeneralEvents.Reference;
                wf.Write(ex);
            }
        }

        /// <summary>
        /// Loads a chart for a ticker selection when charts are enabled. Unlike OpenChart it always
        /// passes false for the Control flag and has no try block, so exceptions reach the caller.
        /// </summary>
        private void OpenChartFromTicker(object e, string name, string regVal)
        {
            if (Global.UserSettings.Reference.ShowChart == true)
            {
                // As in OpenChart, a graph key is taken before the empty-token and empty-ticker
                // checks.
                GraphKey graph = GraphHelper.GetNextGraphKey(); //graph key    
                graph.Token = name;
                graph.Ticker = regVal;
                graph.Segment = UI.Normal;

                if (!String.IsNullOrEmpty(graph.Token))
                {
                    if (!String.IsNullOrEmpty(graph.Ticker))
                    {
                        GraphHelper.LoadGraph(this, graph.Token, graph.Ticker, false, false, false, false, null, null);
                    }
                }
            }
        }
        #endregion
    }
}
