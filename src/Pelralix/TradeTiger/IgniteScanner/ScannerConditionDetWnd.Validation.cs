/*
 * Validates and commits the condition being edited in a scanner condition window, and drives its
 * scanner lists, key limits and deletion. Validate rebuilds ConditionManager.FilteredOperands from
 * the selected Condition's left operand and its condition text. PART_Editor_LostFocus_3 and
 * Eng_Oper2 then range-check the shared field str, write it into the selected condition, and
 * require it to match a Code in that list. The two cmbTradeTyp handlers refill
 * ScannerConstant.PredefinedScanners from the igMain map set matching ep's selection, then switch
 * which controls are enabled. btnDelete_Click_1 asks for confirmation, removes a matching scan and
 * reports it through RMS. Every method except btnDelete_Click_1 logs exceptions through
 * GeneralEvents rather than rethrowing them.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global.Common;

namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd : UserControl
    {
        #region "Events."
        #endregion

        /// <summary>
        /// Returns false only when one of three condition texts is rejected with a message box. It
        /// returns true when nothing is selected, when every check passes, and after a logged
        /// exception.
        /// </summary>
        public bool Validate()
        {
            try
            {
                // Only a Condition selected in fi is checked; any other selection returns true
                // with FilteredOperands left as it was.
                Condition SelectedCondition = fi.SelectedItem as Condition;
                if (SelectedCondition != null)
                {
                    leftOperations = SelectedCondition.LeftOperand;
                    // The list is cleared first so each call rebuilds it. The token checks in
                    // PART_Editor_LostFocus_3 and Eng_Oper2 look str up in this list.
                    ConditionManager.FilteredOperands.Clear();
                    // These four nested checks compare the trimmed, uppercased operand type. Only
                    // types other than Close, Volume, VolumeChange and PriceRange receive the
                    // general studies.
                    if (leftOperations.OperandType.Trim().ToUpper().IsNotEqualTo(Constants.eOperandTypes.Close.ToString()))
                    {
                        if (leftOperations.OperandType.Trim().ToUpper().IsNotEqualTo(Constants.eOperandTypes.Volume.ToString()))
                        {
                            if (leftOperations.OperandType.Trim().ToUpper().IsNotEqualTo(Constants.eOperandTypes.VolumeChange.ToString()))
                            {
                                if (leftOperations.OperandType.Trim().ToUpper().IsNotEqualTo(Constants.eOperandTypes.PriceRange.ToString()))
                                {
                                    // Takes GeneralList entries on exchange N or I, plus exchange
                                    // C entries whose SegmentType is "CS". ToList iterates over a
                                    // snapshot of the matches.
                                    foreach (Study newst in ConditionManager.GeneralList.Where(p => p.Exchange.IsEqualTo(ExchangesSegment.N.ToString()) || p.Exchange.IsEqualTo(ExchangesSegment.I.ToString() )||(p.Exchange.IsEqualTo(ExchangesSegment.C.ToString())&& p.SegmentType.IsEqualTo("CS"))).ToList())
                                    {
                                        Study existSt = ConditionManager.FilteredOperands.Where(m => m.Code.IsEqualTo(newst.Code)).FirstOrDefault();
                                        if (existSt == null)
                                        {
                                            ConditionManager.FilteredOperands.Add(newst);
                                        }
                                    }

                                }
                            }
                        }
                    }

                    // This comparison is exact, unlike the trimmed and uppercased comparisons
                    // above. An empty condition or one equal to ScannerConstant.go adds nothing
                    // and passes.
                    if (leftOperations.OperandType == Constants.eOperandTypes.Volume.ToString())
                    {
                        if (!string.IsNullOrEmpty(SelectedCondition.GetCondition()))
                        {
                            if (!SelectedCondition.GetCondition().IsEqualTo(ScannerConstant.go))
                            {
                                if (SelectedCondition.ExchangeSegment == ExchangesSegment.I.ToString() || SelectedCondition.ExchangeSegment == ExchangesSegment.C.ToString())
                                {
                                    if (SelectedCondition.GetCondition().Length > 100)
                                    {
                                        // On rejection, ESExpression and str are cleared. A later
                                        // PART_Editor_LostFocus_3 or Eng_Oper2 call then sees an
                                        // empty str and skips all of its checks.
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Restricted only 100 characters", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        SelectedCondition.ESExpression = string.Empty;
                                        str = string.Empty;
                                        return false;
                                    }
                                    else
                                    {
                                        // Study.Get turns the condition text into an operand, so
                                        // the typed expression itself becomes a valid token for
                                        // the later str lookup.
                                        ConditionManager.FilteredOperands.Add(Study.Get(SelectedCondition.GetCondition()));
                                    }
                                }
                                else
                                {
                                    ConditionManager.FilteredOperands.Add(Study.Get(SelectedCondition.GetCondition()));
                                }
                            }
                        }
                    }
                    else if (leftOperations.OperandType.IsNotEqualTo(ScannerConstant.IssueName)
                        && leftOperations.OperandType.Trim().ToUpper().IsNotEqualTo(Constants.eOperandTypes.Close.ToString())
                        && leftOperations.OperandType.Trim().ToUpper().IsNotEqualTo(Constants.eOperandTypes.VolumeChange.ToString()))
                    {
                        // This branch covers operand types other than Volume, IssueName, Close and
                        // VolumeChange. For ATI, TTI and INF_INTRESO the literal text "null" is
                        // refused; for the others the text "0" is refused.
                        if (leftOperations.OperandType.Trim().ToUpper() == "ATI" || leftOperations.OperandType.Trim().ToUpper() == "TTI" || leftOperations.OperandType.Trim().ToUpper() == "INF_INTRESO")
                        {
                            if (!string.IsNullOrEmpty(SelectedCondition.GetCondition()) && !SelectedCondition.GetCondition().IsEqualTo(ScannerConstant.go))
                            {
                                // The text "null" is rejected, not a missing value. An empty
                                // condition has already been excluded by the check above.
                                if (SelectedCondition.GetCondition().IsEqualTo("null"))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Big order should not be zero", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    SelectedCondition.ESExpression = string.Empty;
                                    str = string.Empty;
                                    return false;
                                }
                                ConditionManager.FilteredOperands.Add(Study.Get(SelectedCondition.GetCondition()));
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(SelectedCondition.GetCondition()) && !SelectedCondition.GetCondition().IsEqualTo(ScannerConstant.go))
                            {
                                // The check compares text against "0", so it catches only a
                                // condition that IsEqualTo reports as equal to that string.
                                if (SelectedCondition.GetCondition().IsEqualTo("0"))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Volume should not be zero", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    SelectedCondition.ESExpression = string.Empty;
                                    str = string.Empty;
                                    return false;
                                }
                                ConditionManager.FilteredOperands.Add(Study.Get(SelectedCondition.GetCondition()));
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(SelectedCondition.GetCondition()))
                    {
                        // This branch is reached for IssueName, Close and VolumeChange operand
                        // types. Any non-empty condition other than go is added without a value
                        // check.
                        if (!SelectedCondition.GetCondition().IsEqualTo(ScannerConstant.go))
                        {
                            ConditionManager.FilteredOperands.Add(Study.Get(SelectedCondition.GetCondition()));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, control falls through to return true, so an exception counts as
                // passing validation.
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.Validate \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
            return true;
        }

        /// <summary>
        /// Because this is a Preview handler it runs before the text box receives the key, and
        /// setting Handled discards the key. Tab is always let through so focus can leave.
        /// </summary>
        private void cmbNewRightOp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Tab)
                {
                    if (e.OriginalSource is TextBox)
                    {
                        // While fe shows "BETWEEN", every non-Tab key is discarded, whatever the
                        // checks below decide.
                        if (fe.Text == "BETWEEN")
                        {
                            e.Handled = true;
                        }
                        if (string.IsNullOrEmpty(((TextBox)e.OriginalSource).Text) || !((TextBox)e.OriginalSource).Text.IsEqualTo(ScannerConstant.go))
                        {
                            // Text equal to cy is exempt from the length cap below.
                            if (((TextBox)e.OriginalSource).Text.IsNotEqualTo(cy))
                            {
                                // Past 25 characters, every non-Tab key, Backspace and Delete
                                // included, is discarded unless fg's selected item is an Ichimoku
                                // Study. For example, 26 characters with nothing selected in fg
                                // blocks the key.
                                if (((TextBox)e.OriginalSource).Text.Length > 25)
                                {
                                    Study st = fg.SelectedItem as Study;
                                    if (st == null)
                                    {
                                        e.Handled = true;
                                    }
                                    if (st != null)
                                    {
                                        if (st.studyType != StudyType.Ichimoku)
                                        {
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.cmbNewRightOp_PreviewKeyDown \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
        }

        /// <summary>
        /// Tab skips the whole handler. Space, Delete, Back and Escape skip both the length cap and
        /// the mentor refresh below.
        /// </summary>
        private void cmbTradeTyp_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key != Key.Tab)
                {
                    if ((e.Key != Key.Space) && (e.Key != Key.Delete) && (e.Key != Key.Back) && (e.Key != Key.Escape))
                    {
                        if (e.OriginalSource is TextBox)
                        {
                            // Once the text is longer than 15 characters, further keys other than
                            // the exempt ones are discarded.
                            if (((TextBox)e.OriginalSource).Text.Length > 15)
                            {
                                e.Handled = true;
                            }
                        }
                        // For mentors, every qualifying keystroke repeats the rebuild and control
                        // reset that cmbTradeTyp_SelectionChanged performs. Here the
                        // IsBasedCult/ALGO gate sits inside the per-collection filter.
                        if (IsMentor)
                        {
                            if (ep.SelectedItem != null)
                            {
                                // The list is cleared before refilling so names from a previously
                                // matched map set do not linger.
                                ScannerConstant.PredefinedScanners.Clear();
                                if (igMain != null)
                                {
                                    // Takes the first map set whose MapDate equals the text of
                                    // ep's selected item. When no set matches, the list stays
                                    // empty.
                                    ConditionSet condSet = igMain.MapList.Where(s => s.MapDate.IsEqualTo(ep.SelectedItem.ToString())).FirstOrDefault();
                                    if (condSet != null)
                                    {
                                        foreach (ConditionCollection cc in condSet.ConditionList)
                                        {
                                            // OwnerID "32" qualifies only for IsBasedCult users or
                                            // users holding the ALGO module. A ScanId of "ROOT"
                                            // qualifies for everyone.
                                            if (((Common.IsBasedCult() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGO)) && cc.OwnerID.ToUpper().IsEqualTo("32")) || cc.ScanId.IsEqualTo("ROOT"))
                                            {
                                                // The Contains check keeps each display name once,
                                                // even when several collections share it.
                                                if (!ScannerConstant.PredefinedScanners.Contains(cc.DisplayName))
                                                    ScannerConstant.PredefinedScanners.Add(cc.DisplayName);
                                            }
                                        }
                                    }
                                }

                            }
                            else if (es.Content.ToString().Trim() == "User Scanner (CQG)")
                            {
                                // With nothing selected in ep and es showing "User Scanner (CQG)",
                                // the list is simply emptied.
                                ScannerConstant.PredefinedScanners.Clear();
                            }

                            // This runs for every mentor keystroke that reaches this point,
                            // whether or not a map set matched. It clears fi's filter, disables
                            // ey, ew and ez, and enables fc, fi, fj (with editing), fe, fg and fd.
                            fi.FilterString = String.Empty;
                            ey.IsEnabled = false;
                            ew.IsEnabled = false;
                            ez.IsEnabled = false;
                            fc.IsEnabled = true;
                            fi.IsEnabled = true;
                            fj.IsEnabled = true;
                            fj.AllowEditing = true;
                            fe.IsEnabled = true;
                            fg.IsEnabled = true;
                            fd.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.cmbTradeTyp_KeyDown \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
        }

        private void cmbTradeTyp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Non-mentors are ignored entirely; the list and control states are left
                // untouched.
                if (IsMentor)
                {

                    if (ep.SelectedItem != null)
                    {
                        ScannerConstant.PredefinedScanners.Clear();
                        if (igMain != null)
                        {
                            ConditionSet condSet = null;
                            // Both branches run the same lookup: the first map set whose MapDate
                            // equals ep's selected item text.
                            if (Common.IsBasedCult() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGO))
                            {
                                condSet = igMain.MapList.Where(s => s.MapDate.IsEqualTo(ep.SelectedItem.ToString())).FirstOrDefault();
                            }
                            else
                            {
                                condSet = igMain.MapList.Where(s => s.MapDate.IsEqualTo(ep.SelectedItem.ToString())).FirstOrDefault();
                            }
                            if (condSet != null)
                            {
                                foreach (ConditionCollection cc in condSet.ConditionList)
                                {
                                    // Unlike the KeyDown handler, OwnerID "32" qualifies here
                                    // without the IsBasedCult/ALGO check, as does ScanId "ROOT".
                                    if (cc.OwnerID.ToUpper().IsEqualTo("32") || cc.ScanId.IsEqualTo("ROOT"))
                                    {
                                        if (!ScannerConstant.PredefinedScanners.Contains(cc.DisplayName))
                                            ScannerConstant.PredefinedScanners.Add(cc.DisplayName);
                                    }
                                }
                            }
                        }
                    }
                    else if (es.Content.ToString().Trim() == "User Scanner (CQG)")
                    {
                        // The CQG clear happens only for IsBasedCult or ALGO users; other users
                        // keep the previous list contents.
                        if (Common.IsBasedCult() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGO))
                        {
                            ScannerConstant.PredefinedScanners.Clear();
                        }
                    }
                    // The reset runs on every mentor selection change, with the same enable
                    // pattern as the KeyDown handler.
                    fi.FilterString = String.Empty;
                    ey.IsEnabled = false;
                    ew.IsEnabled = false;
                    ez.IsEnabled = false;
                    fc.IsEnabled = true;
                    fi.IsEnabled = true;
                    fj.IsEnabled = true;
                    fj.AllowEditing = true;
                    fe.IsEnabled = true;
                    fg.IsEnabled = true;
                    fd.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.cmbTradeTyp_SelectionChanged \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
        }

        /// <summary>
        /// Works in three stages on the shared field str: a range check, writing str into the
        /// selected condition with an Ichimoku check, and a lookup in FilteredOperands. A failing
        /// stage empties the text box; some also clear str.
        /// </summary>
        private void PART_Editor_LostFocus_3(object sender, RoutedEventArgs e)
        {
            try
            {
                Condition SelectedCondition = fi.SelectedItem as Condition;

                if (SelectedCondition != null)
                {
                    // leftOperations keeps the operand held before the assignment below replaces
                    // it.
                    leftOperations = SelectedCondition.LeftOperand;
                    if (e.OriginalSource is TextBox)
                    {
                        // An empty str, or one equal to go, skips the range stage. An empty str
                        // also skips the two later stages.
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (str.IsNotEqualTo(ScannerConstant.go))
                            {
                                // Candlestick Pattern operands accept values up to 1,000,000,000;
                                // all other operand types accept up to 100,000.
                                if (SelectedCondition.LeftOperand.OperandType.IsEqualTo("Candlestick Pattern"))
                                {
                                    Double db1 = Double.MinValue;
                                    bool parsed = Double.TryParse(((TextBox)e.OriginalSource).Text, out db1);
                                    // This second TryParse overwrites db1, so the range checks
                                    // test the value parsed from str. The text box parse result
                                    // survives only in parsed.
                                    bool alreadyInputParsed = Double.TryParse(str, out db1);
                                    // After this message, execution continues into the stages
                                    // below, unlike the matching branch for other operand types.
                                    if (db1 == Double.MinValue)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please Enter valid value", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        ((TextBox)e.OriginalSource).Text = string.Empty;
                                    }
                                    else if (db1 > 1000000000)
                                    {
                                        // An over-range value empties the box and returns, but str
                                        // is left set.
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Value to be entered is beyond permitted range", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        ((TextBox)e.OriginalSource).Text = string.Empty;
                                        return;
                                    }
                                }
                                else
                                {
                                    Double db1 = Double.MinValue;
                                    bool parsed = Double.TryParse(((TextBox)e.OriginalSource).Text, out db1);
                                    bool alreadyInputParsed = Double.TryParse(str, out db1);
                                    if (db1 == Double.MinValue)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please Enter valid value", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        ((TextBox)e.OriginalSource).Text = string.Empty;
                                        return;
                                    }
                                    // For example, str "250000" gives 250000 > 100000, so both the
                                    // box and str are cleared. A str of "99999" passes.
                                    if (db1 > 100000)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Value to be entered is beyond permitted range", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        ((TextBox)e.OriginalSource).Text = string.Empty;
                                        str = string.Empty;
                                        return;
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (str.IsNotEqualTo(ScannerConstant.go))
                            {
                                // Replaces the left operand with a new Study whose Code is str,
                                // and copies str to ESExpression, before running the Ichimoku
                                // check.
                                Condition cond = SelectedCondition;
                                Study st = new Study();
                                st.Code = str;
                                cond.LeftOperand = st;
                                SelectedCondition.ESExpression = str;
                                // When the Ichimoku check fails, only the box is emptied.
                                // LeftOperand and ESExpression keep str.
                                if (this.ConditionValidationForIchimoku() == false)
                                {
                                    ((TextBox)e.OriginalSource).Text = string.Empty;
                                    return;
                                }
                            }

                        }
                        if (!string.IsNullOrEmpty(str))
                        {
                            // str must equal the Code of some entry in FilteredOperands, the list
                            // Validate rebuilds.
                            if (ConditionManager.FilteredOperands.Where(m => m.Code.IsEqualTo(str)).FirstOrDefault() == null)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please enter valid token which is already tagged", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                ((TextBox)e.OriginalSource).Text = string.Empty;
                                str = string.Empty;
                                // If the right operand is Ichimoku, the left operand is reset to
                                // an empty Study. Otherwise the Study written above stays in place
                                // while ESExpression is cleared.
                                if (SelectedCondition.RightOperand.studyType == StudyType.Ichimoku)
                                {
                                    SelectedCondition.LeftOperand = Study.Get(string.Empty);
                                }

                                SelectedCondition.ESExpression = str;
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.PART_Editor_LostFocus_3 \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
        }

        /// <summary>
        /// Runs the same three stages as PART_Editor_LostFocus_3 on a string passed by reference. A
        /// rejection empties that string and returns false instead of touching a text box.
        /// </summary>
        private bool Eng_Oper2(ref string enteredotherval)
        {
            bool bval = true;
            try
            {
                Condition SelectedCondition = fi.SelectedItem as Condition;

                if (SelectedCondition != null)
                {
                    leftOperations = SelectedCondition.LeftOperand;
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (str.IsNotEqualTo(ScannerConstant.go))
                        {
                            if (SelectedCondition.LeftOperand.OperandType.IsEqualTo("Candlestick Pattern"))
                            {
                                Double db1 = Double.MinValue;
                                bool parsed = Double.TryParse(enteredotherval, out db1);
                                // As in the LostFocus handler, db1 ends up holding the parse of
                                // str, not of enteredotherval.
                                bool alreadyInputParsed = Double.TryParse(str, out db1);
                                // Unlike the LostFocus handler, this candlestick branch returns
                                // false after the "valid value" message.
                                if (db1 == Double.MinValue)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please Enter valid value", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    enteredotherval = string.Empty;
                                    bval = false;
                                    return bval;
                                }
                                else if (db1 > 1000000000)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Value to be entered is beyond permitted range", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    enteredotherval = string.Empty;
                                    bval = false;
                                    return bval;
                                }
                            }
                            else
                            {
                                Double db1 = Double.MinValue;
                                bool parsed = Double.TryParse(enteredotherval, out db1);
                                bool alreadyInputParsed = Double.TryParse(str, out db1);
                                if (db1 == Double.MinValue)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please Enter valid value", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    enteredotherval = string.Empty;
                                    bval = false;
                                    return bval;
                                }
                                // Only this over-range branch also clears str, so a later call
                                // skips every stage until str is set again.
                                if (db1 > 100000)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Value to be entered is beyond permitted range", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    enteredotherval = string.Empty;
                                    str = string.Empty;
                                    bval = false;
                                    return bval;
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (str.IsNotEqualTo(ScannerConstant.go))
                        {
                            Condition cond = SelectedCondition;
                            Study st = new Study();
                            st.Code = str;
                            // The condition is changed before the Ichimoku check, so a false
                            // result leaves str in LeftOperand and ESExpression.
                            cond.LeftOperand = st;
                            SelectedCondition.ESExpression = str;
                            if (this.ConditionValidationForIchimoku() == false)
                            {
                                enteredotherval = string.Empty;
                                bval = false;
                                return bval;
                            }
                        }

                    }
                    if (!string.IsNullOrEmpty(str))
                    {
                        // A failed token lookup returns false but leaves str, LeftOperand and
                        // ESExpression as they are. The LostFocus handler clears str and
                        // ESExpression in the same case.
                        if (ConditionManager.FilteredOperands.Where(m => m.Code.IsEqualTo(str)).FirstOrDefault() == null)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please enter valid token which is already tagged", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            enteredotherval = string.Empty;
                            bval = false;
                            return bval;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.Eng_Oper2 \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
            // bval is false only on an explicit rejection, so an exception or a missing selection
            // yields true.
            return bval;
        }

        /// <summary>
        /// Focuses a ComboBoxEdit when it raises this event after initialization. Other senders are
        /// ignored.
        /// </summary>
        private void PART_Editor_Initialized(object sender, EventArgs e)
        {
            try
            {

                if (sender is ComboBoxEdit)
                {
                    ComboBoxEdit _editor = (ComboBoxEdit)sender;
                    // dy is true while Focus runs, so any call arriving during that time skips
                    // focusing again.
                    if (_editor.IsInitialized && !dy)
                    {
                        dy = true;

                        bool selected = _editor.Focus();
                        dy = false;
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogErrorMessage(this, string.Concat(new string[] { "ScannerConditionDetWnd.PART_Editor_Initialized \r\n ExceptionMsg = ", ex.Message, "\r\n ", ex.StackTrace, "\r\n" }));
            }
        }

        private void btnDelete_Click_1(object sender, RoutedEventArgs e)
        {

            // Nothing changes unless the user answers Yes. No or Cancel returns at once.
            CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("Do you want to Delete Scan?", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

            if (result1 == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result1 == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
            {
                return;
            }

            // ex is disabled once the user confirms, before the search begins.
            ex.IsEnabled = false;
            foreach (ConditionSet condSet in igMain.MapList)
            {
                ConditionCollection ccCol = null;

                // IsBasedCult and ALGO users also skip collections whose OwnerToken equals their
                // own RMSID. Everyone skips collections whose ScanId is CustomScannerid.
                if (Common.IsBasedCult() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGO))
                {
                    ccCol = condSet.ConditionList.Where(c => c.Name.IsEqualTo(cmbTemplate.Text) && c.ScanId.IsNotEqualTo(ScannerConstant.CustomScannerid) && c.OwnerToken.IsNotEqualTo(UserInfo.RMSID)).FirstOrDefault();
                }
                else
                {
                    ccCol = condSet.ConditionList.Where(c => c.Name.IsEqualTo(cmbTemplate.Text) && c.ScanId.IsNotEqualTo(ScannerConstant.CustomScannerid)).FirstOrDefault();
                }

                // Only the first matching collection, in the first map set that has one, is
                // handled; the break stops the search there.
                if (ccCol != null)
                {
                    isModify = false;

                    if (cw != null)
                    {
                        // When cw is set, it receives the scan id, owner id and condition count,
                        // plus RMS as the user type for mentors or APP otherwise.
                        cw(ccCol.ScanId, ccCol.OwnerID, ccCol.Conditions.Count, IsMentor ? Constants.ScanUserType.RMS : Constants.ScanUserType.APP);
                    }

                    UAT.UATScanner_Data d = new UAT.UATScanner_Data
                    {
                        ScanID = ccCol.ScanId,
                    };
                    // ScanID must have at least two characters, since Substring(0, 2) throws on a
                    // shorter one. For example, "00123" is reported as PREDEFINED and "U1234" as
                    // USER-DEFINED.
                    d.Predefined = d.ScanID.Substring(0, 2).IsEqualTo("00") ? "PREDEFINED" : "USER-DEFINED";
                    d.Status = "DELETE";
                    // The flag mirrors the IsBasedCult/ALGO gate used for the search above.
                    d.IsIgniteUser = Common.IsBasedCult() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ALGO) ? true : false ;
                    // The deletion is sent to RMS with Status "DELETE". Any exception from this
                    // call or from building the record is not caught inside this handler.
                    RMS.AddEditScannerAndAutomationScanner(d);
                    break;
                }
            }

        }
    }
}
