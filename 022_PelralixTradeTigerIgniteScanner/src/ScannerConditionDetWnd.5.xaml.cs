using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    ///  Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        /// <summary>
        ///  this is method for Add In Grid for Condition Details.
        /// </summary>
        private void btnAdd2Grd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A rule needs text in both fd and fe, plus either a picked fg entry past index 0
                // or fg text that differs from cy once trimmed. Otherwise the else branch shows a
                // message and focuses the first field that is still empty.
                if (!string.IsNullOrEmpty(fd.Text) && !string.IsNullOrEmpty(fe.Text) && (fg.SelectedIndex > 0 || fg.Text.Trim() != cy))
                {
                    //Check for General list study
                    List<Study> genList = ConditionManager.ConditionList.Where(s => Equals(s.DisplayName, (((Study)(fd.SelectedItem)).DisplayName))).ToList();
                    List<Study> addList = ConditionManager.GeneralList.Where(s => Equals(s.DisplayName, fg.Text)).ToList();
                    // The left text must name a study in ConditionList unless it equals
                    // ScannerConstant.go. Otherwise the add stops before any control or grid state
                    // changes.
                    if (genList == null || genList.Count() == 0)
                    {
                        if (!Equals(ScannerConstant.go, fd.Text))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.StrInvalidScanParam, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            return;
                        }
                    }
                    // The right text follows the same rule against RightOperandList, with the same
                    // ScannerConstant.go exemption.
                    if (addList == null || addList.Count() == 0)
                    {
                        if (!Equals(ScannerConstant.go, fg.Text))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.StrInvalidScanParam, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            return;
                        }
                    }

                    // These enable changes come after both lookups pass, so a rejected lookup
                    // leaves fa, ew and ez as they were. A later rejection still returns after
                    // this point, so the toggles stay applied.
                    fa.IsEnabled = false;
                    ew.IsEnabled = true;
                    ez.IsEnabled = true;

                    Condition conditionGrid = new Condition();
                    conditionGrid.LeftOperand = fd.SelectedItem as Study;
                    conditionGrid.Operator = fe.Text;
                    // When nothing is picked in fg, the typed text becomes the right operand as a
                    // new Study with only a name, so free-typed values reach the grid.
                    conditionGrid.RightOperand = (fg.SelectedIndex > -1 ? fg.SelectedItem as Study : new Study { DisplayName = fg.Text });

                    Condition item = conditionGrid;
                    // The title is built from the operands and operator set just above. It must
                    // run before TempConditionName copies it at the end of this block.
                    item.SetConditionTitle();
                    ComparisionOperator temp;
                    // TryParse guards the Parse below, so operator text that is not a
                    // ComparisionOperator name leaves OperatorsComparisionTypes at its current
                    // value instead of throwing.
                    if (Enum.TryParse(fe.Text, out temp))
                    {
                        item.OperatorsComparisionTypes = (ComparisionOperator)Enum.Parse(typeof(ComparisionOperator), fe.Text);
                    }
                    item.TempConditionName = item.ConditionTitle;
                    //Comparison for Candle stick and P/E  band indicator
                    if ((item.LeftOperand.GetStudyCandleStick() == "CndleStick"))
                    {
                        if (Equals(ScannerConstant.go, fg.Text))
                        {
                            if (Equals(fe.Text, "Green") || Equals(fe.Text, "Red"))
                            {
                                if (Convert.ToDouble(fg.Text) > 100)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.TxtCoparisionforP_ECondition, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                    this.fg.Focus();
                                    return;
                                }
                            }
                        }
                    }
                    // This blocks the StrNearest_Resistence operator when fe's trimmed text is in
                    // the cross-over restricted list. The message names the left study.
                    if (ConditionManager.LstCrossOverRestrictedStudy.Count(condition => Equals(condition.studyName, fe.Text.Trim())) > 0)
                    {
                        if (Equals(fe.Text, Refresource.StrNearest_Resistence))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(((String.Format(Refresource.TxtCrossOver_CrossUnder_NotApplied, item.LeftOperand.GetStudyName()))).Trim(), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            this.fg.Focus();
                            return;
                        }
                    }
                    // This repeats the check above when fg has a selected item, with the message
                    // naming the right study. It runs only when the first check did not already
                    // return.
                    if (fg.SelectedItem != null)
                    {
                        if (ConditionManager.LstCrossOverRestrictedStudy.Count(condition => Equals(condition.studyName, fe.Text.Trim())) > 0)
                        {
                            if (Equals(fe.Text, Refresource.StrNearest_Resistence))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(((String.Format(Refresource.TxtCrossOver_CrossUnder_NotApplied, item.RightOperand.GetStudyName()))).Trim(), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                this.fg.Focus();
                                return;
                            }
                        }
                    }
                    // This applies only to left studies outside the Volume and candlestick
                    // categories. The first comparison is exact and the second ignores case and
                    // surrounding spaces, so both spellings are excluded.
                    if (!Equals(item.LeftOperand.studyCategory, Refresource.strVolume))
                    {
                        if (!Equals(item.LeftOperand.studyCategory.Trim().ToLower(), Refresource.strVolume.ToLower()))
                        {
                            if (!Equals(item.LeftOperand.studyCategory.Trim().ToLower(), Refresource.strScannerCandleStick.ToLower()))
                            {
                                if (!string.IsNullOrWhiteSpace(fg.Text))
                                {
                                    if (Equals(ScannerConstant.go, fg.Text))
                                    {
                                        if (Equals(fg.Text, Refresource.strVolume_1_weeks_low))
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.TxtCommIndSelect, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                            this.fg.Focus();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A left study whose trimmed, lower-cased parameters match one of the 20-day
                    // or divide-by-20 resources cannot take the StrDivide_By right value.
                    if (Equals(item.LeftOperand.parameters.Trim().ToLower(), Refresource.strDivide_D_20) || Equals(item.LeftOperand.parameters.Trim().ToLower(), Refresource.srt20Days_Avg) || Equals(item.LeftOperand.parameters.Trim().ToLower(), Refresource.strDivide_By_20))
                    {
                        if (!string.IsNullOrWhiteSpace(fg.Text))
                        {
                            if (Equals(ScannerConstant.go, fg.Text))
                            {
                                if (Equals(fg.Text, Refresource.strDivide_By))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.TxtDividerDoesNot_Apply, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                    this.fg.Focus();
                                    return;
                                }
                            }
                        }
                    }

                    // The grid's ItemsSource is created on the first add. Later adds reuse the
                    // same collection, so the grid sees the change without being rebound.
                    ObservableCollection<Condition> itemList = fi.ItemsSource as ObservableCollection<Condition>;

                    if (itemList == null)
                    {
                        ObservableCollection<Condition> observableCollection = new ObservableCollection<Condition>();
                        observableCollection.Add(item);
                        fi.ItemsSource = observableCollection;
                    }
                    else
                    {
                        // This is a duplicate check. Same left name and same operator, with either
                        // the same left Study instance or the same right name, is rejected. A
                        // different operator between the same operands is allowed.
                        foreach (Condition c in itemList)
                        {
                            //if condition and operator added in grid will check in between operator remove then it will allow to add
                            if (Convert.ToString(c.LeftOperand.DisplayName) == Convert.ToString(item.LeftOperand.DisplayName))
                            {
                                if ((Convert.ToString(c.Operator) == Convert.ToString(item.Operator)))
                                {
                                    // The reference test on the left operand is true whenever the
                                    // same Study object was picked again, whatever the right
                                    // operand is.
                                    if ((c.LeftOperand == item.LeftOperand) || (Convert.ToString(c.RightOperand.DisplayName) == Convert.ToString(item.RightOperand.DisplayName)))
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.TxtInvalidLeftOpValue, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                        return;
                                    }

                                }
                            }
                        }
                        itemList.Add(item);
                        // The first row is selected only when the collection goes from empty to
                        // one item, so adding later rules keeps the user's selection.
                        if (itemList.Count == 1)
                        {
                            this.fi.SelectFirstRow();
                        }
                    }
                    // The three combos and fg's text are reset only after a successful add, so a
                    // rejected rule keeps its inputs for correction. fg's text is set back to cy.
                    fg.SelectedIndex = -1;
                    fd.SelectedIndex = -1;
                    fe.SelectedIndex = -1;
                    fg.Text = cy;
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.TxtSelect_ViewGrid_InClientBase, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                    if (string.IsNullOrEmpty(fd.Text))
                    {
                        fd.Focus();
                    }
                    else if (fg.SelectedIndex < 0 || fg.Text.Trim() == cy)
                    {
                        fg.Focus();
                    }
                    else if (string.IsNullOrEmpty(fe.Text))
                    {
                        fe.Focus();
                    }
                }
                // Every row is reformatted after each click, including failed ones that reach this
                // point, so the grid's text boxes match the current rules.
                ObservableCollection<Condition> lst = fi.ItemsSource as ObservableCollection<Condition>;
                if (lst != null)
                {
                    foreach (Condition condition in lst)
                    {
                        this.FormatTextbox(condition);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a failed add leaves the screen in
                // whatever partial state it had reached.
                GeneralEvents.Reference.WriteError(this, "Error while executing - " + ex.Message + " Details - " + ex.StackTrace + " Faulty Object - ");
            }
        }

        /// <summary>
        /// This is an Event fired when Left operand combo lost focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNewLeftOp_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox tx = sender as ComboBox;
                if (!Equals(tx, null))
                {
                    // The assignment stores the looked-up study in leftOperations even when it is
                    // null. Code after this block and ApplySelectedOperator see that null.
                    if (Equals(leftOperations = ConditionManager.ConditionList.FirstOrDefault(s => Equals(s.DisplayName, tx.Text)), null))
                    {
                        if (!string.IsNullOrEmpty(tx.Text))
                        {
                            if (!Equals(ScannerConstant.go, tx.Text))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.StrInvalidScanParam, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                // Unknown left text is cleared and focus is returned, except for
                                // an empty text or one equal to ScannerConstant.go.
                                tx.Text = string.Empty;
                                tx.SelectedIndex = -1;
                                tx.Focus();
                            }
                        }
                    }
                    if (leftOperations != null)
                    {
                        if (leftOperations.studyCategory != null)
                        {
                            // RightOperandList is rebuilt from scratch for each new left study, so
                            // choices from the previous left study do not carry over.
                            ConditionManager.GeneralList.Clear();
                            // General right-hand studies are offered only when the left category
                            // is not Volume, TI, candlestick or Gann, and the operator is not
                            // Ranges. The comparisons ignore case.
                            if (!Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.strVolume.ToLower()) && !Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.StrTI.ToLower()) && !Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.strScannerCandleStick.ToLower()) && !Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.strGann.ToLower()))
                            {
                                if (!Equals(fe.Text.ToLower(), Refresource.strRanges.ToLower()))
                                {
                                    List<Study> studyList = ConditionManager.GeneralList.Where(s => Equals(s.studyCategory.ToLower(), Refresource.strGeneral.ToLower())).ToList();
                                    foreach (Study study in studyList)
                                    {
                                        Study study1 = ConditionManager.GeneralList.Where(st => Equals(st.DisplayName.ToLower(), study.DisplayName.ToLower())).FirstOrDefault();
                                        if (study1 != null)
                                        {
                                            if (Equals(study1.parameters, Refresource.strClose))
                                            {
                                                if (!Equals(study1.DisplayName, Refresource.strToday_Low))
                                                {
                                                    if (!Equals(study1.DisplayName, Refresource.strToday_High))
                                                    {
                                                        ConditionManager.GeneralList.Add(study);
                                                    }
                                                }
                                            }
                                        }
                                        ConditionManager.GeneralList.Add(study);
                                    }
                                }
                            }
                            // The Ranges operator is added only for studies in
                            // LstInsideOperatorStudy, and Contains keeps it from being added
                            // twice. For other studies it is removed and both fe and ff are reset
                            // to Please Select.
                            if (ConditionManager.LstInsideOperatorStudy.Count(s => Equals(s.DisplayName, leftOperations.DisplayName)) > 0)
                            {
                                if (!ConditionManager.ComparisionOperator.Contains(Refresource.strRanges))
                                {
                                    ConditionManager.ComparisionOperator.Add(Refresource.strRanges);
                                }
                                // With Ranges already chosen, Green and Red are added as
                                // right-hand choices, skipping any name already present.
                                if (Equals(fe.Text.ToLower(), Refresource.strRanges.ToLower()))
                                {
                                    foreach (Study stud in ConditionManager.GeneralList.Where(s => Equals(s.DisplayName.ToLower(), Refresource.strGreen.ToLower()) || Equals(s.DisplayName.ToLower(), Refresource.strRed.ToLower())).ToList())
                                    {
                                        if (ConditionManager.GeneralList.Where(st => Equals(st.DisplayName.ToLower(), stud.DisplayName.ToLower())).FirstOrDefault() == null)
                                        {
                                            ConditionManager.GeneralList.Add(stud);
                                        }
                                    }
                                }
                                if (!Equals(fe.Text.ToLower(), Refresource.strVolume.ToLower()))
                                {
                                    if (!Equals(fe.Text.ToLower(), Refresource.strNone.ToLower()))
                                    {
                                        // The Number study is added once, only when no right item
                                        // is named Ranges and LstInsideOperatorStudy has an entry
                                        // named Ranges. If GeneralList has no Number study, null
                                        // is added.
                                        if (ConditionManager.GeneralList.Count(s => Equals(s.DisplayName.ToLower(), Refresource.strRanges.ToLower())) == 0)
                                        {
                                            if (ConditionManager.LstInsideOperatorStudy.Count(s => Equals(s.DisplayName.ToLower(), Refresource.strRanges.ToLower())) > 0)
                                            {
                                                Study strValue = ConditionManager.GeneralList.Where(s => Equals(s.DisplayName.ToLower(), Refresource.strNumber.ToLower())).FirstOrDefault();
                                                ConditionManager.GeneralList.Add(strValue);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (ConditionManager.ComparisionOperator.Contains(Refresource.strRanges))
                                {
                                    ConditionManager.ComparisionOperator.Remove(Refresource.strRanges);
                                    fe.Text = Refresource.strPlease_Select;
                                    this.ff.Text = Refresource.strPlease_Select;
                                }
                            }
                            // A Gann left study is offered the other Gann studies whose parameters
                            // differ from its own, so a study is never compared with itself.
                            // Non-Gann left studies get GannHilo entries only when
                            // SelectedIOperator is not Ranges.
                            if (ConditionManager.LstGannHiLowStudy.Count(s => s.studyCategory == Refresource.strGann) > 0)
                            {
                                if (leftOperations.GetStudyCategory() == StudyType.GannHilo)
                                {
                                    foreach (Study study1 in ConditionManager.LstGannHiLowStudy)
                                    {
                                        if (ConditionManager.GeneralList.Where(s => s.DisplayName == study1.DisplayName).FirstOrDefault() == null)
                                        {
                                            if (leftOperations.parameters != study1.parameters)
                                            {
                                                ConditionManager.GeneralList.Add(study1);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (Study study1 in ConditionManager.LstGannHiLowStudy)
                                    {
                                        if (study1.parameters != leftOperations.parameters)
                                        {
                                            if (ConditionManager.GeneralList.Where(s => s.DisplayName == study1.DisplayName).Count() == 0)
                                            {
                                                if (!Equals(SelectedIOperator, Refresource.strRanges))
                                                {
                                                    if (study1.GetStudyCategory() == StudyType.GannHilo)
                                                    {
                                                        ConditionManager.GeneralList.Add(study1);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }

                            }
                            // Candlestick studies lock fe to the candlestick condition text. All
                            // other studies re-enable fe and reset it to Please Select, so an
                            // operator chosen for the old left study is dropped.
                            if (leftOperations.GetStudyCategory() == StudyType.Candlestick)
                            {
                                this.fe.IsEnabled = false;
                                this.fe.SelectedIndex = 0;
                                this.fe.SelectedItem = this.fe.Text = this.ff.Text = Refresource.StrScanner_Conditions_Candlestick;
                            }
                            else
                            {
                                this.fe.IsEnabled = true;
                                fe.Text = Refresource.strPlease_Select;
                                this.ff.Text = Refresource.strPlease_Select;
                            }
                            // PE band studies swap fe to their own operator list. Setting null
                            // first forces the combo to rebind. The general list is re-assigned
                            // only when it is not already the source.
                            if (leftOperations.GetStudyCategory() == StudyType.PeBand)
                            {
                                this.fe.ItemsSource = null;
                                this.fe.ItemsSource = ConditionManager.ComparisionOperatorForPEBand;
                            }
                            else
                            {
                                if (fe.ItemsSource != ConditionManager.ComparisionOperator)
                                {
                                    this.fe.ItemsSource = null;
                                    this.fe.ItemsSource = ConditionManager.ComparisionOperator;
                                }
                            }
                        }
                    }
                }
                List<string> categories = cmbBarFromDateAxis.ItemsSource as List<string>;
                // The selected operator is applied at once for PE band studies, or when en has no
                // list or at most one entry.
                if ((leftOperations != null && leftOperations.GetStudyCategory() == StudyType.PeBand) || ((categories == null) || (categories != null && categories.Count <= 1)))
                {
                    ApplySelectedOperator();
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so focus can still leave the combo normally.
                GeneralEvents.Reference.WriteError(this, "Error while executing - " + ex.Message + " Details - " + ex.StackTrace + " Faulty Object - ");
            }
        }

        private void cmbNewLeftOp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Navigation and editing keys skip validation, so the user can clear or leave the
                // field without a message on every keystroke.
                if (!Equals(e.Key, Key.Tab) && !Equals(e.Key, Key.Space) && !Equals(e.Key, Key.Delete) && !Equals(e.Key, Key.Back) && !Equals(e.Key, Key.Escape))
                {
                    ComboBox tx = sender as ComboBox;
                    // Only key presses from the combo's editable TextBox are checked. Typed text
                    // that names no study and is neither empty nor ScannerConstant.go is cleared,
                    // and the key is marked handled.
                    if (!Equals(e.OriginalSource as TextBox, null))
                    {
                        if (Equals(ConditionManager.ConditionList.FirstOrDefault(s => Equals(s.DisplayName, ((TextBox)(e.OriginalSource)).Text)), null) && !string.IsNullOrEmpty(((TextBox)(e.OriginalSource)).Text) && !Equals(ScannerConstant.go, ((TextBox)(e.OriginalSource)).Text))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.StrInvalidScanParam, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            if (!Equals(tx, null))
                            {
                                tx.Text = string.Empty;
                                tx.SelectedIndex = -1;
                                tx.Focus();
                            }
                            e.Handled = true;
                            return;
                        }
                    }
                    else
                    {
                        // For key presses from elsewhere, the right list is rebuilt with General
                        // studies using the existing leftOperations, under the same category rule
                        // as the lost-focus handler. The null check skips names already present.
                        ConditionManager.GeneralList.Clear();
                        if (leftOperations != null)
                        {
                            if (leftOperations.studyCategory != null)
                            {
                                if (!Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.strVolume.ToLower()) && !Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.StrTI.ToLower()) && !Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.strScannerCandleStick.ToLower()) && !Equals(leftOperations.studyCategory.Trim().ToLower(), Refresource.strGann.ToLower()))
                                {
                                    foreach (Study study in ConditionManager.GeneralList.Where(s => Equals(s.studyCategory.ToLower(), Refresource.strGeneral.ToLower())).ToList())
                                    {
                                        Study study1 = ConditionManager.GeneralList.Where(st => Equals(st.DisplayName.ToLower(), study.DisplayName.ToLower())).FirstOrDefault();
                                        if (study1 == null)
                                        {
                                            ConditionManager.GeneralList.Add(study);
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
                GeneralEvents.Reference.WriteError(this, "Error while executing - " + ex.Message + " Details - " + ex.StackTrace + " Faulty Object - ");
            }
        }
    }
}
