using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.IgniteScanner
{
    // The scan's building steps of the window: the user layout that binds the scan tree and set list (IsUser), the edit of
    // the picked scan (btnnEdit_Click), the condition grid's add-row (btnAdd2Grd_Click) and the load of the picked scan's
    // logic (btnnLoadExistingLogic_Click), which the edit calls; the save is btnSaveScan_Click. They read the scan model
    // under its own names: the scan's sets are AllConditions and Name; the edit flag is isModify; a study's name,
    // parameters and category are DisplayName, Parameters and studyType's name, its candlestick test
    // studyType == StudyType.Candlestick; the right operands' list is ConditionManager.GeneralList; a condition's operator
    // and title are OperatorValue, Operator and DisplayName; the grid's first row is SelectItem(0) and the row's operators
    // Condition.FillGridConditionOperators. Their messages are CustomMessageBox.Show captioned Constants.ApplicationTitle,
    // with the focus on Second (None for the edit's).
    public partial class ScannerConditionDetWnd : UserControl
    {
        /// <summary>
        /// Switches the panel to the plain-user layout. isScan chooses whether the result tab (fk)
        /// or the other tab (ee) is selected.
        /// </summary>
        public void IsUser(bool isScan)
        {
            try
            {
                IsMentor = false;
                if (isScan)
                    fk.IsSelected = true;
                else
                    ee.IsSelected = true;

                fc.IsEnabled = false;
                fj.AllowEditing = false;
                fj.IsEnabled = false;
                // A null AllConditions is bound as-is and never seeded. A null igMain makes this
                // line throw, and the layout is then left half-applied, with only the log entry.
                eh.DataContext = igMain.AllConditions;
                if (igMain.AllConditions != null)
                {
                    // An empty list is seeded with two placeholder sets, SCANED then SCANS, in
                    // that order, so the selector always has entries.
                    if (igMain.AllConditions.Count <= 0)
                    {
                        ConditionSet newSet = new ConditionSet();
                        newSet.Name = Constants.SCANED;
                        ConditionSet ScanSet = new ConditionSet();
                        ScanSet.Name = Constants.SCANS;

                        igMain.AllConditions.Add(newSet);
                        igMain.AllConditions.Add(ScanSet);
                    }
                }
                ep.DataContext = igMain.AllConditions;
                ep.IsEditable = false;
                ep.DisplayMemberPath = Constants.NEW_SCAN;
                eg.Visibility = Visibility.Visible;
                ew.Content = Constants.ADD_ORDER;
                ev.Visibility = System.Windows.Visibility.Visible;
                ex.Visibility = System.Windows.Visibility.Visible;
                fa.Visibility = System.Windows.Visibility.Visible;
                es.Visibility = System.Windows.Visibility.Collapsed;
                ep.SelectedItem = null;
                eq.Visibility = System.Windows.Visibility.Visible;
                eq.Text = string.Empty;
                eg.IsEnabled = true;
                ey.Visibility = System.Windows.Visibility.Collapsed;
                fg.Text = cy;
                fd.SelectedItem = null;
                fe.SelectedItem = null;
                fe.Text = Constants.SEGMENTWISE;
                fk.Visibility = System.Windows.Visibility.Visible;
                er.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in IsUser" + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the selected collection, or the fallback dx, for editing and then unlocks the
        /// editing controls.
        /// </summary>
        private void btnnEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                fa.IsEnabled = false;
                ew.IsEnabled = true;
                isModify = true;
                // Used to open New Scan from existing for edit 
                if (eh.SelectedItem != null || dx != null)
                {
                    ConditionCollection existingCondition = eh.SelectedItem as ConditionCollection;

                    if (existingCondition == null && dx != null)
                        existingCondition = dx;

                    if (existingCondition != null)
                    {
                        // A non-mentor editing a BULLRUN scan is warned first. No or Cancel
                        // restores the list view and aborts, while Yes clears eq and loads the
                        // logic.
                        if (existingCondition.Logic.ToUpper().Contains(Constants.BULLRUN) && IsMentor != true)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Existing scan may removed during edit process. Please save the new scan else you can lose your existing scan.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);


                            if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
                            {
                                eh.IsEnabled = true;
                                ev.Visibility = Visibility.Collapsed;
                                ex.Visibility = Visibility.Collapsed;
                                ez.IsEnabled = false;
                                ew.IsEnabled = false;
                                return;
                            }
                            eq.Text = string.Empty;
                            // On the Yes path the existing logic is loaded here and then loaded
                            // again below, and isModify is reset to false in between.
                            btnnLoadExistingLogic_Click(this, null);
                            isModify = false;
                        }
                    }

                    btnnLoadExistingLogic_Click(this, null);
                }

                ev.Visibility = Visibility.Collapsed;
                ex.Visibility = Visibility.Collapsed;
                fa.Visibility = Visibility.Collapsed;
                ez.IsEnabled = true;
                fc.IsEnabled = true;
                fj.AllowEditing = true;
                fj.IsEnabled = true;
                fb.IsEnabled = true;
                fb.Visibility = System.Windows.Visibility.Visible;
                eh.IsEnabled = false;
                ei.IsEnabled = true;
                eq.IsEnabled = true;
                // Only mentors may change the set selection while editing.
                if (!IsMentor)
                {
                    ep.IsEnabled = false;
                }
                else
                {
                    ep.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in Btn edit Click" + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the logic of the scan the edit opens (the scan picked in the tree, else dx) into the form: the condition grid
        /// gets a fresh copy of each of its conditions, as the tree's selection handler builds them for dr when no item is
        /// handed to it.
        /// </summary>
        private void btnnLoadExistingLogic_Click(object sender, RoutedEventArgs e)
        {
            dr = eh.SelectedItem as ConditionCollection ?? dx ?? dr;
            TreeViewMain_SelectedItemChanged(sender, null);
        }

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
                    // The right text follows the same rule against GeneralList, with the same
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
                    conditionGrid.OperatorValue = fe.Text;
                    // When nothing is picked in fg, the typed text becomes the right operand as a
                    // new Study with only a name, so free-typed values reach the grid.
                    conditionGrid.RightOperand = (fg.SelectedIndex > -1 ? fg.SelectedItem as Study : new Study { DisplayName = fg.Text });

                    Condition item = conditionGrid;
                    // The title is built from the operands and operator set just above. It must
                    // run before TempConditionName copies it at the end of this block.
                    item.SetConditionTitle();
                    ComparisionOperator temp;
                    // TryParse guards the Parse below, so operator text that is not a
                    // ComparisionOperator name leaves Operator at its current
                    // value instead of throwing.
                    if (Enum.TryParse(fe.Text, out temp))
                    {
                        item.Operator = (ComparisionOperator)Enum.Parse(typeof(ComparisionOperator), fe.Text);
                    }
                    item.TempConditionName = item.DisplayName;
                    //Comparison for Candle stick and P/E  band indicator
                    if ((item.LeftOperand.studyType == StudyType.Candlestick))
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
                    if (ConditionManager.LstCrossOverRestrictedStudy.Count(condition => Equals(condition.DisplayName, fe.Text.Trim())) > 0)
                    {
                        if (Equals(fe.Text, Refresource.StrNearest_Resistence))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(((String.Format(Refresource.TxtCrossOver_CrossUnder_NotApplied, item.LeftOperand.DisplayName))).Trim(), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            this.fg.Focus();
                            return;
                        }
                    }
                    // This repeats the check above when fg has a selected item, with the message
                    // naming the right study. It runs only when the first check did not already
                    // return.
                    if (fg.SelectedItem != null)
                    {
                        if (ConditionManager.LstCrossOverRestrictedStudy.Count(condition => Equals(condition.DisplayName, fe.Text.Trim())) > 0)
                        {
                            if (Equals(fe.Text, Refresource.StrNearest_Resistence))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(((String.Format(Refresource.TxtCrossOver_CrossUnder_NotApplied, item.RightOperand.DisplayName))).Trim(), Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                this.fg.Focus();
                                return;
                            }
                        }
                    }
                    // This applies only to left studies outside the Volume and candlestick
                    // categories. The first comparison is exact and the second ignores case and
                    // surrounding spaces, so both spellings are excluded.
                    if (!Equals(item.LeftOperand.studyType.ToString(), Refresource.strVolume))
                    {
                        if (!Equals(item.LeftOperand.studyType.ToString().Trim().ToLower(), Refresource.strVolume.ToLower()))
                        {
                            if (!Equals(item.LeftOperand.studyType.ToString().Trim().ToLower(), Refresource.strScannerCandleStick.ToLower()))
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
                    if (Equals(item.LeftOperand.Parameters.Trim().ToLower(), Refresource.strDivide_D_20) || Equals(item.LeftOperand.Parameters.Trim().ToLower(), Refresource.srt20Days_Avg) || Equals(item.LeftOperand.Parameters.Trim().ToLower(), Refresource.strDivide_By_20))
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
                            this.fi.SelectItem(0);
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
                        Condition.FillGridConditionOperators(condition);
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
    }
}
