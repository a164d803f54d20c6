/*
 * Handles the save-scan button by checking the condition rows bound to the fi grid and the
 * scan-name inputs, then either passing a matching stored scan to pFormerScanModify or building a
 * new ConditionCollection that is encoded and raised through OnScanRegisterRequest. The checks
 * form a chain of guards, and the first one that fails shows an error box and returns, so nothing
 * is stored or raised. The lookup searches igMain.AllConditions for an added set with the same
 * trade type and name, reading the name from eq or er depending on IsMentor, isMentoredScan and
 * the report-user test. The encoding maps operator values and study display names through
 * ScannerConstant.gq and joins the rows with " AND" or " OR ". Any exception thrown anywhere in
 * the handler is caught and logged rather than shown to the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using System.Collections.ObjectModel;
using System.Text;
using System.Linq;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Collections.Generic;
namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        /// <summary>
        /// btnSaveScan_Click
        /// </summary>
        private void btnSaveScan_Click(object sender, RoutedEventArgs e)
        {
            // Every exception in the handler lands in the single catch at the end, including a
            // failed Enum.Parse, a null operand, a short Substring or a failed cast. Control
            // changes already made, such as a cleared eq box, stay in place.
            try
            {
                // The default joiner is four characters long, the same as " OR " below. The trim
                // of the last joiner depends on both joiners having that length.
                string strCriteria = " AND";
                // If the grid is bound to anything other than an ObservableCollection<Condition>,
                // the as-cast gives null and the click does nothing, with no message.
                var objConditionsCollection = fi.ItemsSource as ObservableCollection<Condition>;
                if (objConditionsCollection == null)
                    return;

                #region Validation

                if (objConditionsCollection != null)
                {
                    // The first pass checks each non-null row on its own. The first rule that
                    // fails returns, so the user only sees one error per click.
                    foreach (var condition in objConditionsCollection)
                    {
                        if (condition != null)
                        {
                            // A row counts as restricted when either operand's display name
                            // appears in LstCrossOverRestrictedStudy. Count(...) > 0 is only an
                            // existence test.
                            if (ConditionManager.LstCrossOverRestrictedStudy.Count(cond => cond.DisplayName == condition.LeftOperand.DisplayName) > 0
                                || ConditionManager.LstCrossOverRestrictedStudy.Count(cond => cond.DisplayName == condition.RightOperand.DisplayName) > 0)
                            {
                                // StartsWith matches any operator text that begins with "Previous
                                // Close", so longer variants are rejected as well.
                                if (condition.OperatorNew.StartsWith("Previous Close"))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(condition.LeftOperand.DisplayName + " _ " + condition.OperatorNew + " _ " + condition.RightOperand.DisplayName + " is not supported in cross over condition. " + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }

                            if (condition.LeftOperand.studyType == StudyType.PeBand)
                            {
                                // A PE band left study is accepted only when the trade type text
                                // equals the static-max string.
                                if (ep.Text != Constants.PEBandStaticMaxString)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("This condition is not supported with Static_Max operator.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }

                            // This test only looks at the right operand. Any row it catches has
                            // already been caught by the left-or-right test above, so its message
                            // repeats the earlier one.
                            if (ConditionManager.LstCrossOverRestrictedStudy.Count(cond => cond.DisplayName == condition.RightOperand.DisplayName) > 0)
                            {
                                if (condition.OperatorNew.StartsWith("Previous Close"))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(condition.LeftOperand.DisplayName + " _ " + condition.OperatorNew + " _ " + condition.RightOperand.DisplayName + " is not supported in cross over condition. " + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }

                            // A candlestick on either side is allowed only when Operator still
                            // holds default(ComparisionOperator), which is the enum member with
                            // value zero.
                            if (condition.LeftOperand.studyType == StudyType.Candlestick || condition.RightOperand.studyType == StudyType.Candlestick)
                            {
                                if (condition.Operator != default(ComparisionOperator))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(condition.LeftOperand.DisplayName + " _ " + condition.OperatorNew + " _ " + condition.RightOperand.DisplayName + " is not supported with Shift Operator Period " + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }

                            // A PE band left study needs two things: OperatorNew must be listed in
                            // ComparisionOperatorForPEBand, and it must equal the right operand's
                            // OperatorType. For example, a listed operator with a different
                            // OperatorType on the right operand is rejected.
                            if (condition.LeftOperand.studyType == StudyType.PeBand)
                            {
                                if (!ConditionManager.ComparisionOperatorForPEBand.Contains(condition.OperatorNew) || condition.OperatorNew != condition.RightOperand.OperatorType)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(condition.LeftOperand.DisplayName + " _ " + condition.OperatorNew + " _ " + condition.RightOperand.DisplayName + " is not supported in cross over condition. " + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }
                        }
                    }
                }

                // The source is read again here, so the empty check applies to whatever the grid
                // holds now. A null source has already returned above.
                objConditionsCollection = fi.ItemsSource as ObservableCollection<Condition>;
                if (objConditionsCollection != null)
                {
                    // An empty grid stops here. This guarantees at least one row by the time the
                    // encoded string is built and its last four characters are trimmed.
                    if (objConditionsCollection.Count == 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Add Conditions first.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                }

                //Check If User Performance Report Account
                if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                {
                    // Report-user accounts get a blank-name check with focus on eq before the
                    // general name checks further down.
                    if (string.IsNullOrWhiteSpace(eq.Text))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Enter Scan Name.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        eq.Focus();
                        return;
                    }
                }

                if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                {
                    // RegexScanName is applied to eq.Text. When the text fails, the box is cleared
                    // so the user must retype the name.
                    if (!ScannerConstant.RegexScanName.IsMatch(eq.Text))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Enter Valid Scan Name.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        Utility.SetTextInReadOnlyTextBox(eq, string.Empty);
                        eq.Focus();
                        return;
                    }
                }

                //For Mentor
                if (IsMentor && isMentoredScan)
                {
                    // For a mentor saving a mentored scan, the name comes from er and eq is not
                    // tested for blank here. The regex check below still tests eq.Text in every
                    // case.
                    if (string.IsNullOrWhiteSpace(er.Text))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ERROR_SCAN_NAME, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                }
                else if (string.IsNullOrWhiteSpace(eq.Text))
                {
                    // Every caller that is not in the mentored-scan case must supply a non-blank
                    // eq name.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ERROR_SCAN_NAME, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    Utility.SetTextInReadOnlyTextBox(eq, string.Empty);
                    eq.Focus();
                    return;
                }

                // An AND/OR choice is only required when the grid shows more than one row. With
                // one row the joiner stays " AND" and is trimmed off anyway.
                if (fi.VisibleRowCount > 1)
                {
                    // IsChecked is a nullable bool, so comparing with true treats both null and
                    // false as not selected.
                    if (et.IsChecked != true && eu.IsChecked != true)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ERROR_SELECT_AND_OR, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        et.Focus();
                        return;
                    }
                }

                // This regex check runs for all users, whether or not they are report users, and
                // whatever the mentor state.
                if (!ScannerConstant.RegexScanName.IsMatch(eq.Text))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Enter Valid Scan Name.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    Utility.SetTextInReadOnlyTextBox(eq, string.Empty);
                    eq.Focus();
                    return;
                }

                // isMentoredScan is updated from er's selection only after the mentor name check
                // above has used the old value. The new value drives the lookup and the save
                // branches below. If er has no selected item, ToString throws and the catch logs
                // it.
                if (IsMentor)
                {
                    // The IS test comes first, so a selection text that contains both markers sets
                    // isMentoredScan to true. A selection with neither marker leaves the flag
                    // unchanged.
                    if (er.SelectedItem.ToString().Contains(ScannerConstant.IS))
                    {
                        isMentoredScan = true;
                    }
                    else if (er.SelectedItem.ToString().Contains(ScannerConstant.EI))
                    {
                        isMentoredScan = false;
                    }
                }

                // The second pass syncs each row's operator and checks the operand pairings. It
                // runs after the name checks, so name errors are reported before row errors.
                foreach (var item in ((ObservableCollection<Condition>)fi.ItemsSource))
                {
                    if (item != null)
                    {
                        // Operator is re-parsed from the OperatorValue text whenever the two
                        // disagree. Later checks that use Operator.ToString() therefore see the
                        // value the user picked. An unknown or null OperatorValue makes Enum.Parse
                        // throw into the catch.
                        if (item.Operator.ToString() != item.OperatorValue)
                        {
                            item.Operator = (ComparisionOperator)Enum.Parse(typeof(ComparisionOperator), item.OperatorValue);
                        }

                        // Missing operands are rejected here. Because of this, the later
                        // dereferences of LeftOperand and RightOperand in this loop cannot hit
                        // null.
                        if (item.LeftOperand == null || item.RightOperand == null || string.IsNullOrEmpty(item.OperatorNew))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Select Study , Condition may be not saved properly.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }

                        if (item.LeftOperand != null && item.RightOperand != null && !string.IsNullOrEmpty(item.OperatorNew))
                        {
                            // When the right side is the previous-close value plot, Crossover and
                            // Crossunder are refused. So is any left study that is not in
                            // LstInsideOperatorStudy.
                            if (item.RightOperand.DisplayName == ScannerConstant.PreviousCloseValuePlotType)
                            {
                                if (item.Operator.ToString() == "Crossover" || item.Operator.ToString() == "Crossunder"
                                    || ConditionManager.LstInsideOperatorStudy.Count(cond => cond.DisplayName == item.LeftOperand.DisplayName) == 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(item.LeftOperand.DisplayName + " _ " + item.Operator.ToString() + " is not supported.\nPlease Enter valid left study and values then again save scan", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }

                            // The outside operator is allowed only for left studies listed in
                            // LstInsideOperatorStudy. Crossover and Crossunder may never target
                            // the previous-close value plot.
                            if ((ConditionManager.LstInsideOperatorStudy.Count(cond => cond.DisplayName == item.LeftOperand.DisplayName) == 0 && item.OperatorNew == ScannerConstant.OutsideOperator)
                                || ((item.OperatorNew == "Crossover" || item.OperatorNew == "Crossunder") && item.RightOperand.DisplayName == ScannerConstant.PreviousCloseValuePlotType))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(item.LeftOperand.DisplayName + " _ " + item.Operator.ToString() + " _ " + item.RightOperand.DisplayName
                                                       + "\nis not supported, please refine your scan condition and again save scan" + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }

                            if (item.RightOperand == null || string.IsNullOrEmpty(item.RightOperand.DisplayName))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ERROR_COND_NO_VALUE);
                                return;
                            }
                        }

                        // The candlestick rule is symmetric: both operands must be candlesticks,
                        // or neither. A candlestick compared with any other study type is
                        // rejected.
                        if (item.RightOperand != null && item.LeftOperand != null)
                        {
                            if ((item.RightOperand.studyType == StudyType.Candlestick && item.LeftOperand.studyType != StudyType.Candlestick)
                                || (item.RightOperand.studyType != StudyType.Candlestick && item.LeftOperand.studyType == StudyType.Candlestick))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(item.LeftOperand.DisplayName + " _ " + item.Operator.ToString() + " _ " + item.RightOperand.DisplayName
                                                       + "\nis not supported, please refine your scan condition and again save scan" + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }

                        // The left name is trimmed before comparing. Any right display name
                        // containing "Average" is refused against Volume.
                        if (item.LeftOperand.DisplayName.Trim() == "Volume")
                        {
                            if (item.RightOperand.DisplayName.Contains("Average"))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Volume is invalid with average aggregate function", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }
                    }
                }

                // The third pass looks for exact repeats. Only rows with both display names and an
                // OperatorValue present take part.
                foreach (var item in ((ObservableCollection<Condition>)fi.ItemsSource))
                {
                    if (item != null && item.LeftOperand != null && !string.IsNullOrEmpty(item.LeftOperand.DisplayName)
                        && item.RightOperand != null && !string.IsNullOrEmpty(item.RightOperand.DisplayName) && item.OperatorValue != null)
                    {
                        // Each row matches itself, so a count above one means a second identical
                        // row exists. For example, two rows A, B with the same operator give a
                        // count of 2, and the save stops.
                        if (((ObservableCollection<Condition>)fi.ItemsSource).Where(cond => cond.LeftOperand != null && cond.RightOperand != null
                                && cond.LeftOperand.DisplayName == item.LeftOperand.DisplayName
                                && cond.RightOperand.DisplayName == item.RightOperand.DisplayName
                                && cond.OperatorValue == item.OperatorValue).ToList().Count > 1)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Same condition is added more than once, please remove it and save scan again.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }
                }

                #endregion

                #region Code for Performance

                // selectedConditionSet ends up non-null only when some stored, added set already
                // has this trade type and name. That result decides between modifying the existing
                // scan and saving a new one.
                ConditionCollection selectedConditionSet = null;
                // The first condition set holding an added entry with the same trade type and name
                // wins, and the search stops there.
                foreach (ConditionSet oConSet in igMain.AllConditions as IEnumerable<ConditionSet>)
                {
                    // A null entry in AllConditions is skipped. If the as-cast itself gives null,
                    // the foreach throws and the catch logs it.
                    if (oConSet != null)
                    {
                        // Add User
                        if (!IsMentor)
                        {
                            if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                            {
                                // Report-user accounts and other users both match on the window's
                                // one scan-name box (eq), trimmed before comparing.
                                selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == eq.Text.Trim()).FirstOrDefault();
                            }
                            else
                            {
                                selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == eq.Text.Trim()).FirstOrDefault();
                            }
                        }
                        else if (!isMentoredScan) // Mentor
                        {
                            // A mentor saving a non-mentored scan matches on eq. For report users
                            // the name used for comparing depends on whether it contains
                            // REPORTScannerName.
                            if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                            {
                                if (eq.Text.ToUpper().Trim().Contains(ScannerConstant.REPORTScannerName))
                                {
                                    // TrimStart removes any leading run of the characters U, s, e
                                    // and r, not the exact prefix. For example, "UserRSI" becomes
                                    // "RSI". The text is not trimmed of spaces on this path.
                                    selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == eq.Text.TrimStart('U', 's', 'e', 'r')).FirstOrDefault();
                                }
                                else
                                {
                                    selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == eq.Text.Trim()).FirstOrDefault();
                                }
                            }
                            else
                            {
                                selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == eq.Text.Trim()).FirstOrDefault();
                            }
                        }
                        else if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                        {
                            // A mentored scan matches on the er text. Only report users with a
                            // name not containing REPORTScannerName compare against the trimmed
                            // text.
                            if (er.Text.ToUpper().Trim().Contains(ScannerConstant.REPORTScannerName))
                            {
                                selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == er.Text).FirstOrDefault();
                            }
                            else
                            {
                                selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == er.Text.Trim()).FirstOrDefault();
                            }
                        }
                        else
                        {
                            // Users who are not report users and are saving a mentored scan
                            // compare er.Text untrimmed, so a trailing space prevents a match.
                            selectedConditionSet = oConSet.ConditionList.Where(x => x.IsAdded && x.TradeType == ep.Text && x.Name == er.Text).FirstOrDefault();
                        }

                        // Only the first matching set across all condition sets is used. Later
                        // sets are never searched.
                        if (selectedConditionSet != null)
                        {
                            break;
                        }
                    }
                }

                // From here on a match exists. The grid rows are checked again, and then the code
                // either rejects the duplicate name or hands the stored set to pFormerScanModify.
                if (selectedConditionSet != null)
                {
                    // The trade type currently shown is written into the matched set before its
                    // rows are validated.
                    selectedConditionSet.TradeType = ep.Text;
                    foreach (Condition condition in (ObservableCollection<Condition>)fi.ItemsSource)
                    {
                        if (condition.RightOperand != null)
                        {
                            // Only rows whose right display name is a key in gq take part. Other
                            // rows pass through this block unchecked.
                            if (ScannerConstant.gq.ContainsKey(condition.RightOperand.DisplayName))
                            {
                                // For left studies not listed in LstInsideOperatorStudy, both the
                                // previous-close plot and the outside operator are refused. The
                                // message shows RightOperandValue rather than the right study
                                // name.
                                if (ConditionManager.LstInsideOperatorStudy.Count(cond => cond.DisplayName == condition.LeftOperand.DisplayName) == 0)
                                {
                                    if (condition.RightOperand.DisplayName == ScannerConstant.PreviousCloseValuePlotType || condition.OperatorNew.ToString() == ScannerConstant.OutsideOperator)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Left Study " + condition.LeftOperand.DisplayName + " _ " + condition.Operator.ToString() + " _ " + condition.RightOperandValue.ToString()
                                                               + "\nis not supported, please refine your scan condition and again save scan" + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        return;
                                    }
                                }
                                // This repeats, for coded right studies, the earlier ban on
                                // Crossover and Crossunder against the previous-close value plot.
                                if (condition.RightOperand.DisplayName == ScannerConstant.PreviousCloseValuePlotType)
                                {
                                    if (condition.Operator.ToString() == "Crossover" || condition.Operator.ToString() == "Crossunder")
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Left Study " + condition.LeftOperand.DisplayName + " _ " + condition.Operator.ToString() + " is not supported.\nPlease Enter valid left study and values then again save scan", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // A match for a scan that is not mentored means the name is already taken. The
                    // box is cleared and focused before the message, and nothing is saved.
                    if (!isMentoredScan)
                    {
                        Utility.SetTextInReadOnlyTextBox(eq, string.Empty);
                        eq.Focus();
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("You can not add more than one User Scan with same name." +
                            "\nPlease change scan name and click on save button again", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }

                    if (!IsMentor)
                    {
                        // di has the first six characters stripped when it starts with
                        // REPORTScannerName. The prefix test uses the trimmed text, but Substring
                        // counts from the untrimmed start.
                        string scanName = di;
                        if (di.Trim().StartsWith(ScannerConstant.REPORTScannerName))
                        {
                            scanName = di.Substring(6);
                        }

                        // The comparison is case-insensitive and ignores outer spaces. A mismatch
                        // clears eq and reuses the duplicate-name message.
                        if (scanName.ToUpper().Trim() != eq.Text.ToUpper().Trim())
                        {
                            Utility.SetTextInReadOnlyTextBox(eq, string.Empty);
                            eq.Focus();
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("You can not add more than one User Scan with same name." +
                                "\nPlease change scan name and click on save button again", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }

                    // This validates the stored set's own Conditions, not the grid rows, before
                    // the set is passed on.
                    foreach (var item in selectedConditionSet.Conditions)
                    {
                        if (item.LeftOperand == null || item.RightOperand == null || string.IsNullOrEmpty(item.OperatorNew))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please Select Study , Condition may be not saved properly.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }

                    // The callback runs only when it is set. The user type it receives follows
                    // IsMentor alone, without the report-user test.
                    if (pFormerScanModify != null)
                    {
                        // The callback receives the stored set's name, trade type and indices, so
                        // the edited grid rows are not passed along here.
                        pFormerScanModify(selectedConditionSet.Name, selectedConditionSet.TradeType, selectedConditionSet.ScripCode, IsMentor ? Constants.ScanUserType.Mentor : Constants.ScanUserType.User);
                    }
                }

                // A match with isMentoredScan false has already returned at the duplicate-name
                // check. So this block runs only when no stored set matched, and a matched
                // mentored scan skips saving.
                if (!isMentoredScan || (isMentoredScan && selectedConditionSet == null))
                {
                    // The new set is built locally and assigned to dk only after the encoding
                    // succeeds.
                    ConditionCollection savingOfConditionSet = new ConditionCollection();
                    // A mentor who is a report user gets "User" prepended to the name unless it
                    // already starts with REPORTScannerName. Others keep eq.Text as typed,
                    // untrimmed.
                    if (IsMentor)
                    {
                        // Add into List
                        if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                        {
                            if (eq.Text.Trim().StartsWith(ScannerConstant.REPORTScannerName))
                            {
                                savingOfConditionSet.Name = eq.Text;
                            }
                            else
                            {
                                savingOfConditionSet.Name = "User" + eq.Text;
                            }
                        }
                        else
                        {
                            savingOfConditionSet.Name = eq.Text;
                        }
                    }
                    else
                    {
                        // Add User Scan To List
                        if (eq.Text.Trim().Contains(ScannerConstant.REPORTScannerName))
                        {
                            // Users who are not mentors but are report users may not use a name
                            // containing REPORTScannerName. Other users can, and their name is
                            // stored unchanged.
                            if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ERROR_REPORT_SCAN_NAME, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return;
                            }
                        }
                        savingOfConditionSet.Name = eq.Text;
                    }

                    // IsAllCriteria comes from et's check state, with null read as false. It is
                    // set apart from the joiner text chosen from eu below.
                    savingOfConditionSet.IsAllCriteria = et.IsChecked.GetValueOrDefault();
                    if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                    {
                        // For report users the report-name text is stored first; like the role below, it
                        // gives way to the trade type picked in ep.
                        savingOfConditionSet.TradeType = eq.Text;
                    }
                    else
                    {
                        savingOfConditionSet.TradeType = IsMentor ? "Mentor" : "User";
                    }

                    // The picked indices come from GetSelectedIndexNames, separately from the coded string built
                    // below; both are handed to OnScanRegisterRequest.
                    savingOfConditionSet.ScripCode = GetSelectedIndexNames();
                    savingOfConditionSet.TradeType = ep.Text;
                    // The as-cast hands over the grid's own collection instance. The saved set and
                    // the grid therefore share the same Condition rows.
                    savingOfConditionSet.Conditions = fi.ItemsSource as ObservableCollection<Condition>;

                    StringBuilder sBuilder = new StringBuilder();
                    // Only eu switches the joiner to " OR ". With neither box checked, which a
                    // single row allows, the rows are joined with " AND".
                    if (eu.IsChecked == true)
                    {
                        strCriteria = " OR ";
                    }

                    foreach (Condition item in (ObservableCollection<Condition>)fi.ItemsSource)
                    {
                        // A null row or a missing right operand stops the encoding with a support
                        // error, and nothing is assigned or raised.
                        if (item != null && item.RightOperand != null)
                        {
                            // Rows whose right display name is a gq key are encoded as study
                            // codes. Other rows carry the right display name into the string as
                            // raw text.
                            if (ScannerConstant.gq.ContainsKey(item.RightOperand.DisplayName))
                            {
                                if (leftOperations != null)
                                {
                                    if (ConditionManager.LstInsideOperatorStudy.Count(cond => cond != null) == 0)
                                    {
                                        if (item.RightOperand.DisplayName == ScannerConstant.PreviousCloseValuePlotType)
                                        {
                                            if (item.Operator.ToString() == "Crossover" || item.Operator.ToString() == "Crossunder")
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Left Study " + item.LeftOperand.DisplayName + " _ " + item.Operator.ToString() + " _ " + item.RightOperand.DisplayName
                                                                       + "\nis not supported, please refine your scan condition and again save scan" + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                                return;
                                            }
                                        }
                                    }
                                }

                                // Any right study other than the previous-close plot is refused
                                // with the outside operator here, whatever the left study.
                                if (item.RightOperand.DisplayName != ScannerConstant.PreviousCloseValuePlotType)
                                {
                                    if (item.Operator.ToString() == ScannerConstant.OutsideOperator)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Left Study " + item.LeftOperand.DisplayName + " of condition " + item.RightOperand.DisplayName
                                                               + "\nis not supported, please refine your scan condition and again save scan" + "  ", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                        return;
                                    }
                                }

                                string thirdStudyCode = ScannerConstant.gq[item.RightOperand.DisplayName];
                                // A left study whose name contains "Min" paired with a right study
                                // whose name does not contain it has its right code rewritten from
                                // the left code. The tests run in a fixed order, so a left code
                                // containing both '3' and "15" takes the '3' branch.
                                if (item.LeftOperand.DisplayName.Contains("Min"))
                                {
                                    if (!item.RightOperand.DisplayName.Contains("Min"))
                                    {
                                        string firstStudyCode = ScannerConstant.gq[item.LeftOperand.DisplayName];
                                        // Each branch changes every matching character in the
                                        // right code, not just the first. For example, with '3' in
                                        // the left code, each '1' in the right code becomes '3'.
                                        if (firstStudyCode.Contains('3'))
                                        {
                                            thirdStudyCode = thirdStudyCode.Replace('1', '3');
                                        }
                                        else if (firstStudyCode.Contains("15"))
                                        {
                                            thirdStudyCode = thirdStudyCode.Replace("5", "15");
                                        }
                                        else if (firstStudyCode.Contains('D') && !thirdStudyCode.StartsWith("P"))
                                        {
                                            thirdStudyCode = thirdStudyCode.Replace('M', 'D');
                                        }
                                        else if (firstStudyCode.Contains('W') && !thirdStudyCode.StartsWith("P"))
                                        {
                                            thirdStudyCode = thirdStudyCode.Replace('M', 'W');
                                        }
                                    }
                                }

                                // Each coded row becomes "_op_left_right__" followed by the
                                // joiner. With codes o, l and r and the AND joiner, the result is
                                // "_o_l_r__ AND". A missing gq key throws into the catch.
                                sBuilder.Append("_" + ScannerConstant.gq[item.OperatorValue.ToString()] + "_" + ScannerConstant.gq[item.LeftOperand.DisplayName] + "_" + thirdStudyCode + "_").Append("_").Append(strCriteria);
                                // AppendOperatorText may return a different builder, so the result
                                // is assigned back to sBuilder before the next row.
                                sBuilder = AppendOperatorText(item, sBuilder);
                            }
                            else
                            {
                                // The raw display name sits in the third slot, but the row
                                // otherwise has the same layout and trailing joiner as coded rows.
                                sBuilder.Append("_" + ScannerConstant.gq[item.OperatorValue.ToString()] + "_" + ScannerConstant.gq[item.LeftOperand.DisplayName] + "_" + item.RightOperand.DisplayName + "_").Append("_").Append(strCriteria);
                            }
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.ERROR_CONTACT_SUPPORT, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }

                    // The last four characters are dropped, which for a row ending in its joiner
                    // removes it. For example, "_a_b_c__ AND_d_e_f__ AND" becomes "_a_b_c__
                    // AND_d_e_f__". The earlier empty-grid check ensures the builder holds at
                    // least this much.
                    sBuilder.Remove(sBuilder.Length - 4, 4);

                    // The new set is assigned only after the string is fully built, so any early
                    // return above leaves dk untouched.
                    dk = savingOfConditionSet;
                    // The open grid editor is closed and the selection cleared before the scan is
                    // raised and the grid is locked.
                    fj.CloseEditor();
                    fj.ClearSelection();
                    Constants.IgniteScannerTimeFrame timeFrame = this.GetScannerTimeFrame();

                    // Registration happens only when a handler is attached. The encoded string,
                    // name, trade type, index names and time frame all come from the values built
                    // above.
                    if (OnScanRegisterRequest != null)
                    {
                        // Report users are always registered as User type. For other users the
                        // type follows IsMentor.
                        if (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR))
                        {
                            OnScanRegisterRequest(sBuilder.ToString(), savingOfConditionSet.Name, savingOfConditionSet.TradeType, savingOfConditionSet.ScripCode, Constants.ScanUserType.User, timeFrame);
                        }
                        else
                        {
                            OnScanRegisterRequest(sBuilder.ToString(), savingOfConditionSet.Name, savingOfConditionSet.TradeType, savingOfConditionSet.ScripCode, IsMentor ? Constants.ScanUserType.Mentor : Constants.ScanUserType.User, timeFrame);
                        }
                    }

                    // After a save these controls are disabled, the grid is made read-only, and
                    // only ev and ei are left enabled.
                    fc.IsEnabled = false;
                    fj.IsEnabled = false;
                    fj.AllowEditing = false;
                    ez.IsEnabled = false;
                    ew.IsEnabled = false;
                    fb.IsEnabled = false;
                    ev.IsEnabled = true;
                    ei.IsEnabled = true;
                    ey.IsEnabled = false;

                    //After scan save, risk panel will collapse and scan details will remain displayed.
                    if (!expRiskPanel.IsCollapsed)
                    {
                        expRiskPanel.Collapse();
                        grdScanDetails.Visibility = Visibility.Visible;
                    }
                }

                // dt is filled only when a stored set matched. A newly saved scan leaves its
                // fields at their defaults.
                UATScanner_Data dt = new UATScanner_Data();
                if (selectedConditionSet != null)
                {
                    dt.ScanID = selectedConditionSet.Name;
                    // The first two characters of the name decide Predefined: "Ei" or "Is" give
                    // "No", and anything else gives "Yes". A name shorter than two characters
                    // makes Substring throw into the catch.
                    dt.Predefined = (!dt.ScanID.Substring(0, 2).StartsWith("Ei") && !dt.ScanID.Substring(0, 2).StartsWith("Is")) ? "Yes" : "No";
                    // Status follows isMentoredScan as it stands after the mentor selection update
                    // earlier in the handler.
                    dt.Status = isMentoredScan ? "Completed" : "Draft";
                    dt.IsIgniteUser = (Utility.IsIgniteUPRUser() || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.de_Ignite_Scanner_UPR)) ? true : false;
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Only the exception's source and message reach the log. The user sees no message
                // box for these failures.
                GeneralEvents.Reference.LogError(this, "Method: " + ex.Source + " , Error : " + ex.Message + ".");
            }
        }
    }
}
