/*
 * Keeps a shared recent-studies list of at most four entries and rewrites its stored copy, saves
 * Renco study parameters, relays drawing-tool toolbar clicks to the parent chart form, and builds
 * and sends position calls from the lines drawn on the chart. Most methods first cast ParentForm
 * to GraphContainer into the shared anz field, while the toolbar relays use anz as it already
 * stands, so an earlier call must have set it. ColourHLine is the longest path: it checks exchange
 * access, finds the BUY, SELL, TARGET1 and STOPLOSS lines among the chart tools, fills an
 * IgniteCall, runs zone and direction checks, and then hands the call to SendIgniteCall as Add or
 * Modify. Every method catches any exception and logs it through GeneralEvents rather than letting
 * it reach the UI.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Functions
        /// <summary>
        /// Moves the study to the newest end of the shared list and drops the oldest entry once
        /// four are held, then rebuilds the stored copy by deleting its folder and saving each kept
        /// study again with a running index. Example: with A, B, C and D held and B added again, B
        /// is removed first, leaving three entries, so nothing is evicted and the list becomes A,
        /// C, D, B.
        /// </summary>
        public void AddToLastFourStudies(IStudy iStud)
        {
            try
            {
                // A null study returns at once, so neither the list nor the stored files change.
                if (iStud == null) return;

                // If the parent form is not a GraphContainer, the cast throws and the catch below
                // logs it, so no study is recorded.
                anz = (GraphContainer)ParentForm;
                // Studies with no name, Broker and Renco study types, and the study with this
                // exact name are never recorded, so the list and the folder are left as they were.
                if (string.IsNullOrEmpty(iStud.StudyName) || iStud.Study == Constants.StudyType.Broker || iStud.Study == Constants.StudyType.Renco || (iStud.StudyName == "EMBSTUT.AGNI"))
                    return;
                // Studies are matched by StudyKey rather than by reference, and the loop stops at
                // the first match, so at most one entry is removed per call.
                IStudy iDup = null;
                foreach (IStudy st in WinFormChartConstant.lstLastFourStudies)
                {
                    if (st.StudyKey == iStud.StudyKey)
                    {
                        iDup = st;
                        break;
                    }
                }

                if (iDup != null)
                {
                    bool check = WinFormChartConstant.lstLastFourStudies.Remove(iDup);
                }

                // Because any entry with the same key was taken out above, re-adding a study
                // shortens the list by one before this check, and it only evicts the entry at
                // index 0 when four other studies are already held.
                if (WinFormChartConstant.lstLastFourStudies.Count < 4) WinFormChartConstant.lstLastFourStudies.Add(iStud);
                else
                {
                    WinFormChartConstant.lstLastFourStudies.RemoveAt(0);
                    WinFormChartConstant.lstLastFourStudies.Add(iStud);
                }

                // The folder and its files are deleted before saving, so files for an evicted
                // study do not survive next to the new set.
                string folderpath = string.Empty;
                folderpath = FoldersPath.Reference.ChartLastFourStudyDataFolderPath;
                if (System.IO.Directory.Exists(folderpath))
                {
                    foreach (string filePath in System.IO.Directory.GetFiles(folderpath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                    System.IO.Directory.Delete(folderpath);
                }
                // The index counts only the studies that are saved, so a skipped name leaves no
                // gap, and the saved positions run from 0 to at most 3.
                int index = 0;
                foreach (IStudy study in WinFormChartConstant.lstLastFourStudies)
                {
                    if (!string.IsNullOrEmpty(study.StudyName))
                    {
                        if (study.StudyName != "EMBSTUT.AGNI")
                        {
                            anz.ofrmStudy.SStudy(study, index);
                            index++;
                        }
                    }

                }

            }
            catch (Exception exception)
            {
                // The failure is logged and not rethrown, so a half-finished rewrite of the folder
                // can remain after an exception.
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "AddToLastFourStudy Section : " + Convert.ToString(exception));
            }
        }

        /// <summary>
        /// Acts only on Renco studies: it clears the stored Renco parameter folder and then saves
        /// the study through SRencoInfo. A Renco study with an empty name still clears the folder
        /// but writes nothing, which leaves no stored parameters. A null study throws
        /// NullReferenceException on the type check, and the catch below logs it.
        /// </summary>
        public void SaveRencoParam(IStudy iStud)
        {
            try
            {
                anz = (GraphContainer)ParentForm;

                if (iStud.Study != Constants.StudyType.Renco)
                    return;
                string folderpath = string.Empty;
                folderpath = FoldersPath.Reference.ChartRenkoParamDataFolderPath;
                if (System.IO.Directory.Exists(folderpath))
                {
                    foreach (string filePath in System.IO.Directory.GetFiles(folderpath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                    System.IO.Directory.Delete(folderpath);
                }

                if (string.IsNullOrEmpty(iStud.StudyName))
                    return;

                anz.ofrmStudy.SRencoInfo(iStud);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "AddToLastFourStudy Section : " + Convert.ToString(exception));
            }
        }

        /// <summary>
        /// Each toolbar relay calls the handler of the same name on anz and does not refresh anz
        /// from ParentForm first. If anz is still null, the NullReferenceException is caught and
        /// logged. Target line, extended line and Fibonacci circle pass the trendline string
        /// constant as the sender, and most of the others pass null.
        /// </summary>
        private void TsbtnTargetline_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnTargetline_Click(ControlAndAttributes.StringVariable__trendline, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// Like the target line, the extended line passes the trendline constant, so anz receives
        /// the same sender for both tools.
        /// </summary>
        private void TsbtnExtendedline_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnExtendedline_Click(ControlAndAttributes.StringVariable__trendline, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// The horizontal, vertical, ray and info lines pass null for both arguments, so anz cannot
        /// tell which control raised the click.
        /// </summary>
        private void TsbtnHorizontalline_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnHorizontalline_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnVerticalline_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnVerticalline_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnRayline_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnRayline_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnInfoline_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnInfoline_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// Shape tools such as rectangle, ellipse, trapezoid and triangle also pass null and rely
        /// only on which handler is called.
        /// </summary>
        private void TsbtnRectangle_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnRectangle_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnEllipse_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnEllipse_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnTrapezoidClicked(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnTrapezoidClicked(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnTriangle_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnTriangle_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// Pitchfork and the Fibonacci fan, rewrite and arc relays follow the same null-argument
        /// pattern.
        /// </summary>
        private void TsbtnPitchFork_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnPitchFork_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnFibonacciFanClicked(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnFibonacciFanClicked(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnFibonacciReWriteClicked(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnFibonacciReWriteClicked(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        private void TsbtnFibonacciARC_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnFibonacciARC_Click(null, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// Passes the trendline constant as the sender, as the target and extended line relays do.
        /// </summary>
        private void TsbtnFibonacciCircleClicked(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnFibonacciCircleClicked(ControlAndAttributes.StringVariable__trendline, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// This is the only relay that forwards its own sender, so anz receives the clicked control
        /// here.
        /// </summary>
        private void TsbtnFibonacciRetrace_Click(object sender, EventArgs e)
        {
            try
            {
                anz.TsbtnFibonacciRetrace_Click(sender, null);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }

        /// <summary>
        /// Builds and returns a new list of the lstTempCalls entries whose sgdKey names an exchange
        /// with NOT_ALLOWED access, and leaves lstTempCalls itself unchanged. Keys outside the six
        /// cases, for example BSEFO or MCXSX, are never returned. An empty source list gives an
        /// empty result, and if an exception occurs, the entries collected before it are still
        /// returned.
        /// </summary>
        public List<IgniteCallTemp> RemoveRestrictedCalls()
        {
            List<IgniteCallTemp> result = new List<IgniteCallTemp>();
            try
            {
                foreach (var item in lstTempCalls)
                {
                    // The key is matched exactly and with case sensitivity, so a key that differs
                    // only in case falls through and is not returned.
                    switch (item.sgdKey)
                    {
                        case "NSENSE":
                            if (ControlAndAttributes.NSECashEquityAccess == Constants.TradeStatus.NOT_ALLOWED)
                                result.Add(item);
                            break;
                        case "NSEFO":
                            if (ControlAndAttributes.NSEDerivativeAccess == Constants.TradeStatus.NOT_ALLOWED)
                                result.Add(item);
                            break;
                        case "NSECD":
                            if (ControlAndAttributes.NSECurrencyAccess == Constants.TradeStatus.NOT_ALLOWED)
                                result.Add(item);
                            break;
                        case "BSENSE":
                            if (ControlAndAttributes.BSECashEquityAccess == Constants.TradeStatus.NOT_ALLOWED)
                                result.Add(item);
                            break;
                        case "NCDEX":
                            if (ControlAndAttributes.NCDEXAccess == Constants.TradeStatus.NOT_ALLOWED)
                                result.Add(item);
                            break;
                        case "MCX":
                            if (ControlAndAttributes.MCXAccess == Constants.TradeStatus.NOT_ALLOWED)
                                result.Add(item);
                            break;
                    }

                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "Calls RemoveRestrictedCalls Section : " + Convert.ToString(exception));
            }
            return result;
        }
        /// <summary>
        /// Sends a new long call, because updateCall is false, with mode POSITION_LONG_TARGET_2,
        /// after refreshing anz so ColourHLine can read its currency flag.
        /// </summary>
        private void BtnPosition_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)ParentForm;
                ColourHLine(anz, false, Constants.eAccessModule.POSITION_LONG_TARGET_2);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// Sends a new short call in mode POSITION_SHORT_TARGET_1, which is the only mode that the
        /// exchange-code check in ColourHLine can refuse.
        /// </summary>
        private void BtnPositionShort_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)ParentForm;
                ColourHLine(anz, false, Constants.eAccessModule.POSITION_SHORT_TARGET_1);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        /// <summary>
        /// Builds a call from the chart lines and sends it. The order of steps is exchange access
        /// gate, short-mode gate, line lookup and field filling, ColourHLine_Calculate, zone check
        /// and direction check, and only then id assignment, zone attachment, storage in tempIgCall
        /// and sending. Each failed gate shows a message box and returns before anything is sent.
        /// </summary>
        private void ColourHLine(GraphContainer chartProp, bool updateCall, Constants.eAccessModule callMode)
        {
            try
            {
                // The graph key comes from the string form of lstGrdatItemPair, and its DataExch,
                // turned into a string, selects the access check below.
                GraphKey gk = GraphContainer.ConstructKey(Convert.ToString(chartProp.lstGrdatItemPair));
                string exchange = Convert.ToString(gk.DataExch);
                // Each listed exchange checks its own access flag. MCXSX shares the MCX flag and
                // NCDEXSPOT shares the NCDEX flag. An exchange not listed passes with no check.
                // Every refusal uses the same no_cash_access header with the exchange name
                // appended.
                switch (exchange)
                {
                    case "NSENSE":
                        {
                            if (ControlAndAttributes.NSECashEquityAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "NSEFO":
                        {
                            if (ControlAndAttributes.NSEDerivativeAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult2 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "NSECD":
                        {
                            if (ControlAndAttributes.NSECurrencyAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult3 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "BSENSE":
                        {
                            if (ControlAndAttributes.BSECashEquityAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult4 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "NCDEX":
                        {
                            if (ControlAndAttributes.NCDEXAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult5 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "MCX":
                        {
                            if (ControlAndAttributes.MCXAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult9 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "MCXSX":
                        {
                            if (ControlAndAttributes.MCXAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult10 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "NCDEXSPOT":
                        {
                            if (ControlAndAttributes.NCDEXAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult11 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "BSEFO":
                        {
                            if (ControlAndAttributes.BSEDerivativeAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult12 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                    case "BSECD":
                        {
                            if (ControlAndAttributes.BSECurrencyAccess == Constants.TradeStatus.NOT_ALLOWED)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult13 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.no_cash_access + exchange);
                                return;
                            }
                            break;
                        }
                }
                // The exchange code from ConvertExchangeStringToByte is compared with 3 only for
                // the short mode, so long calls on any exchange pass this gate.
                byte exch = (byte)GraphContainer.ConvertExchangeStringToByte(gk);
                if (exch == 3 && callMode == Constants.eAccessModule.POSITION_SHORT_TARGET_1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult6 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.bse_short_access);
                    return;
                }
                // This first call object is replaced later in both branches, by a fresh one when
                // updating and by igcUpdateCall otherwise.
                IgniteCall ICall = IgniteFactory.FIBgniteCall();
                // The lines are found by sType among Line tools, and the cast inside each
                // predicate expects every Line tool to be a Target1New, or it throws and the catch
                // logs it. A missing line gives null from FirstOrDefault, and only the SELL line
                // is null-checked before each of its uses.
                Target1New iToolBuy = (Target1New) chartProp.lstTools.FirstOrDefault(tl => tl.ToolType == Constants.ToolType.Line && ((Target1New)tl).sType == "BUY");
                Target1New iToolSell = (Target1New)chartProp.lstTools.FirstOrDefault(tl => tl.ToolType == Constants.ToolType.Line && ((Target1New)tl).sType == "SELL");
                Target1New iToolTarget = (Target1New)chartProp.lstTools.FirstOrDefault(tl => tl.ToolType == Constants.ToolType.Line && ((Target1New)tl).sType == "TARGET1");
                Target1New iToolStoploss = (Target1New)chartProp.lstTools.FirstOrDefault(tl => tl.ToolType == Constants.ToolType.Line && ((Target1New)tl).sType == "STOPLOSS");
                // Prices are formatted to two decimals, or four on currency charts. Example:
                // 101.23456 becomes "101.23", or "101.2346" for currency.
                string file_rndoff = "0.00";
                if (anz != null && anz.iscurrency)
                    file_rndoff = "0.0000";
                // Both buttons in this class pass false, so from here only the else branch runs.
                // The true branch builds a fresh call with entry price, symbol, scrip code, expiry
                // and server times.
                if (updateCall)
                {
                    ICall = IgniteFactory.FIBgniteCall();
                    ICall.M5TG_Exchange = (byte)exch;
                    ICall.M5SG_Token = 0;
                    // The entry string is Item2 followed by Item1 and is split on '-'. Without a
                    // dash, the whole string goes to GRT_EntryPrice2 and GRT_EntryPrice1 becomes
                    // "0". Example: "100-98" gives GRT_EntryPrice2 "100" and GRT_EntryPrice1 "98".
                    Tuple<string, string> tupleEp = ConvertEntryPriceToTuple(gk);
                    string entPrice = tupleEp.Item2 + tupleEp.Item1;
                    if (!entPrice.Contains('-'))
                    {
                        ICall.GRT_EntryPrice2 = Convert.ToString(entPrice.Split(new char[] { '-' }).ElementAt(0));
                        ICall.GRT_EntryPrice1 = "0";
                    }
                    else
                    {
                        ICall.GRT_EntryPrice2 = Convert.ToString(entPrice.Split(new char[] { '-' }).ElementAt(0));
                        ICall.GRT_EntryPrice1 = Convert.ToString(entPrice.Split(new char[] { '-' }).ElementAt(1));
                    }
                    ICall.V33G_Scrip_Symbol = exchange;
                    ICall.YG_OrderSrNo = Convert.ToString(gk.ScripCode);
                    ICall.E5TG_Expire = (byte)1;
                    DateTime dtCur = ControlAndAttributes.CurrentServerTimeNew();
                    ICall.T5U_StartTime = dtCur;
                    ICall.T5II_UTT = dtCur;
                    // This replaces the exchange byte set from gk a few lines earlier, so the
                    // value converted from anz is the one sent.
                    ICall.M5TG_Exchange = (byte)GraphContainer.ConvertExchangeStringToByte(anz);
                    ICall.EXS_OrderType = GraphContainer.ConvertExchangeStringToByte(anz, gk);
                    // When ColourHLine_Calculate returns false, the method returns before any
                    // direction is set or any call is sent.
                    if (!ColourHLine_Calculate(iToolBuy, iToolTarget, iToolStoploss))
                        return;
                    // The direction is 0 when the buy line sits above the stop-loss line and 1
                    // otherwise, including when they are equal. Example: buy 105 and stop 100 give
                    // 0, while buy 95 and stop 100 give 1.
                    if (iToolBuy.X2Y2.Item1 > iToolStoploss.X2Y2.Item1)
                        ICall.F60II_Direction = 0;
                    else
                        ICall.F60II_Direction = 1;
                    // igcUpdateCall is cleared once a fresh call has been built, so a later edit
                    // cannot reuse the old object.
                    igcUpdateCall = null;
                }
                else
                {
                    // This branch edits igcUpdateCall in place and reads it at once, so it must
                    // already hold a call before this point.
                    if (!ColourHLine_Calculate(iToolBuy, iToolTarget, iToolStoploss))
                        return;
                    decimal uttPrice = 0; decimal modPrice = 0;
                    // For a range entry, the two prices are ordered by side. For BuyOrSell 0,
                    // uttPrice ends up as the larger value; for 1, it ends up as the smaller. For
                    // example, with side 0, a line at 98 and a range top of 100, uttPrice becomes
                    // 100 and modPrice becomes 98. EntryPriceHidden is only rewritten when the
                    // two prices differ.
                    if (igcUpdateCall.GRT_EntryPrice1.Contains('-'))
                    {
                        // modPrice is the second part of the stored range, and uttPrice is the buy
                        // line price rounded through file_rndoff. uttPrice stays 0 when no buy
                        // line exists.
                        modPrice = Convert.ToDecimal(igcUpdateCall.GRT_EntryPrice1.Split(new char[] { '-' })[1]);
                        if (iToolBuy != null)
                        {
                            float tempUttPrice = iToolBuy.X2Y2.Item1;
                            uttPrice = Convert.ToDecimal(tempUttPrice.ToString(file_rndoff));
                        }
                        if (igcUpdateCall.F54TG_BuyOrSell == 0)
                        {
                            if (uttPrice < modPrice)
                            {
                                var temp = uttPrice;
                                uttPrice = modPrice;
                                modPrice = temp;
                            }
                        }
                        else if (igcUpdateCall.F54TG_BuyOrSell == 1)
                        {
                            if (uttPrice > modPrice)
                            {
                                var temp = uttPrice;
                                uttPrice = modPrice;
                                modPrice = temp;
                            }
                        }
                        if (uttPrice != modPrice)
                            igcUpdateCall.EntryPriceHidden = uttPrice.ToString(file_rndoff) + "-" + modPrice.ToString(file_rndoff);
                    }
                    else
                        igcUpdateCall.EntryPriceHidden = iToolBuy.X2Y2.Item1.ToString();
                    // ICall now points to igcUpdateCall itself, so every field set below changes
                    // that same object.
                    ICall = igcUpdateCall;
                }
                // The timestamp comes from the last chart item. An empty item list makes Last
                // throw, and the catch logs it, so nothing is sent.
                ICall.BFUTT_UTT = Convert.ToDateTime(chartProp.lstGrdatItemPair.Last().TMStamp);
                // The call flag reads "Y " followed by the buy line's IsDisplayable text, for
                // example "Y True".
                ICall.Q5TG_Call = "Y " + Convert.ToString(iToolBuy.IsDisplayable);
                // Only the update path sets EntryPriceHidden here, from the rounded buy price or
                // "0" when there is no buy line. The other path has already set it above.
                if (updateCall)
                {
                    if (iToolBuy != null)
                        ICall.EntryPriceHidden = iToolBuy.X2Y2.Item1.ToString(file_rndoff);
                    else
                        ICall.EntryPriceHidden = "0";
                }
                // Target, stop-loss and the optional sell price use the same rounding, so all
                // prices in one call have the same number of decimals.
                ICall.BFU_Target = Convert.ToString(iToolTarget.X2Y2.Item1.ToString(file_rndoff));
                ICall.CGZ_StopLoss = iToolStoploss.X2Y2.Item1.ToString(file_rndoff);
                if (iToolSell != null)
                    ICall.YGD_Target1 = Convert.ToString(iToolSell.X2Y2.Item1.ToString(file_rndoff));
                // Each line's Item3 and Item4 are converted by ConvertXcordtoDate: buy goes to
                // A60II_Xcoord, stop-loss to SPOIIT_Ycoord, target to B60II_Xcoord and sell, when
                // present, to C60II_Xcoord.
                ICall.A60II_Xcoord = ConvertXcordtoDate(iToolBuy.X2Y2.Item3, iToolBuy.X2Y2.Item4);
                ICall.SPOIIT_Ycoord = ConvertXcordtoDate(iToolStoploss.X2Y2.Item3, iToolStoploss.X2Y2.Item4);
                ICall.B60II_Xcoord = ConvertXcordtoDate(iToolTarget.X2Y2.Item3, iToolTarget.X2Y2.Item4);
                // The call mode is stored as its integer value, so the long and short buttons
                // produce calls that differ in TRZIO.
                ICall.TRZIO = (int)callMode;
                if (iToolSell != null)
                    ICall.C60II_Xcoord = ConvertXcordtoDate(iToolSell.X2Y2.Item3, iToolSell.X2Y2.Item4);
                // The zone data is gathered before the check and reused when the call is sent. A
                // failed check shows the square-off message and sends nothing.
                List<IgniteDSZoneDetail> lstDSZoneDetail = GetFibZoneData(chartProp);
                if (!CheckDSforCallSendingWrapper(this, lstDSZoneDetail))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult7 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.calls_square_off_mandatory_msg);
                    return;
                }
                // A GetDirection result of 1 refuses the call with the different-timeframe
                // message, and only other results reach the send.
                if (SerailizeIgniteCallExtension.GetDirection(ICall) == 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult8 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.calls_diff_timeframe);
                    return;
                }
                else
                {
                    // The id is assigned before the zones are attached under WOZI and before
                    // tempIgCall is set, so the stored call and its zones share that id when
                    // SendIgniteCall runs.
                    IgniteCallExtension.AssignId(ICall.WOZI);
                    GraphBaseContainerExtension.AddIgniteDSZoneDetails(ICall.WOZI, lstDSZoneDetail);
                    chartProp.tempIgCall = ICall;
                    if (updateCall)
                        chartProp.SendIgniteCall(ICall, Constants.TradeRequestTranCode.Modify, callMode);
                    else
                        chartProp.SendIgniteCall(ICall, Constants.TradeRequestTranCode.Add, callMode);
                    // After sending, and outside MyAnalysis mode, islock is set to false when live
                    // data has not started and the view is locked, and to true when live data runs
                    // and the view is unlocked. Other combinations leave islock unchanged.
                    if (!ControlAndAttributes.IsLiveDataStarted)
                        if (chartProp.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                        {
                            if (chartProp.GraphViewlocked)
                                chartProp.islock = false;
                        }
                    if (ControlAndAttributes.IsLiveDataStarted)
                        if (chartProp.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                        {
                            if (!chartProp.GraphViewlocked)
                                chartProp.islock = true;
                        }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }

        /// <summary>
        /// Runs CalculateDarvasTrigger only when there are at most two DarvasBox tools, at most two
        /// Line tools whose tooltype is not TRADERUPDATE, and at least one TARGETSINGLE or
        /// STOPLOSSSINGLE tool. Example: three DarvasBox tools, or three such lines, show the
        /// already-sent message. Both count limits share that message, and a missing target or
        /// stop-loss tool shows the required-call message instead.
        /// </summary>
        private void BTNDarvas_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)ParentForm;
                List<ITool> tempTools = anz.lstTools;
                if (tempTools.Count(x => x.ToolType == Constants.ToolType.DarvasBox) <= 2)
                {
                    if (tempTools.Count(x => x.ToolType == Constants.ToolType.Line && x.tooltype != "TRADERUPDATE") <= 2)
                    {
                        if (tempTools.Count(x => x.tooltype == "TARGETSINGLE") > 0 || tempTools.Count(x => x.tooltype == "STOPLOSSSINGLE") > 0)
                        {
                            anz = (GraphContainer)ParentForm;
                            this.CalculateDarvasTrigger(anz, false);
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult1 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.required_call_for_darvas_tool);
                        }
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult2 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.darvas_tool_is_not_allowed_calls_already_sent_or_amending);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult3 = CustomMessageBox.CustomMessageBox.Show(Constants.MessageHeaders.darvas_tool_is_not_allowed_calls_already_sent_or_amending);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogExceptions(this, ExceptionLoggingClasses.Category__Exception + "GraphBaseContainer Section : " + Convert.ToString(exception));
            }
        }
        #endregion
    }
}
