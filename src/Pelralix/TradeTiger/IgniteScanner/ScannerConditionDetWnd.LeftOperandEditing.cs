/*
 * Checks the text typed into the left-operand combo box against ConditionManager.ConditionList.
 * Once a known study is chosen, it rebuilds the shared ConditionManager lists and the fe combo's
 * operator source to suit that study's category. cmbNewLeftOp_LostFocus does the lookup and stores
 * the match in the leftOperations field, which cmbNewLeftOp_PreviewKeyDown later reads instead of
 * looking the text up again. ConditionManager.GeneralList and ComparisionOperator are shared
 * collections that both handlers clear or edit in place. Both handlers catch every exception and
 * only log it through GeneralEvents.Reference.WriteError.
 */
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
        /// This is an Event fired when Left operand combo lost focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNewLeftOp_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a ComboBox skips all validation and list updates, but the
                // ApplySelectedOperator check after this block still runs.
                ComboBox tx = sender as ComboBox;
                if (!Equals(tx, null))
                {
                    // The assignment inside Equals stores the lookup result in the leftOperations
                    // field on every call, so unmatched or empty text sets it to null and later
                    // code, including cmbNewLeftOp_PreviewKeyDown, then sees no left operand.
                    // Matching is exact and case-sensitive on DisplayName.
                    if (Equals(leftOperations = ConditionManager.ConditionList.FirstOrDefault(s => Equals(s.DisplayName, tx.Text)), null))
                    {
                        if (!string.IsNullOrEmpty(tx.Text))
                        {
                            // Empty text and the ScannerConstant.go value are both let through
                            // without an error; any other unmatched text is rejected.
                            if (!Equals(ScannerConstant.go, tx.Text))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult mbresult = CustomMessageBox.CustomMessageBox.Show(Refresource.StrInvalidScanParam, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                // Clearing both Text and SelectedIndex leaves the combo with no
                                // selection, and Focus puts the user back in it to choose again.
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
                            // GeneralList is emptied before any study is added, so each
                            // left-operand change starts the list from nothing.
                            ConditionManager.GeneralList.Clear();
                            // Each category test trims and lower-cases studyCategory and
                            // lower-cases the resource text, so differences in case or surrounding
                            // spaces do not change the outcome; volume, TI, candlestick and Gann
                            // categories skip this block.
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
                            // A left operand listed in LstInsideOperatorStudy gets the Ranges
                            // operator offered; the Contains check keeps it from being added twice
                            // when focus is lost repeatedly.
                            if (ConditionManager.LstInsideOperatorStudy.Count(s => Equals(s.DisplayName, leftOperations.DisplayName)) > 0)
                            {
                                if (!ConditionManager.ComparisionOperator.Contains(Refresource.strRanges))
                                {
                                    ConditionManager.ComparisionOperator.Add(Refresource.strRanges);
                                }
                                // fe.Text here still holds the operator chosen before this call,
                                // because it is reset to strPlease_Select only further down.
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
                                // For any other study Ranges is withdrawn, and fe and ff are reset
                                // so that a previously chosen Ranges operator cannot stay
                                // selected.
                                if (ConditionManager.ComparisionOperator.Contains(Refresource.strRanges))
                                {
                                    ConditionManager.ComparisionOperator.Remove(Refresource.strRanges);
                                    fe.Text = Refresource.strPlease_Select;
                                    this.ff.Text = Refresource.strPlease_Select;
                                }
                            }
                            // Gann studies are merged only when LstGannHiLowStudy holds at least
                            // one entry whose category equals strGann exactly, a case-sensitive
                            // test unlike the lower-cased checks above.
                            if (ConditionManager.LstGannHiLowStudy.Count(s => s.studyCategory == Refresource.strGann) > 0)
                            {
                                // A GannHilo left operand gets every Gann study not already listed
                                // by display name, except those whose parameters equal the
                                // operand's own.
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
                                    // For other left operands a Gann study is added only if its
                                    // parameters differ from the operand's, it is not yet listed,
                                    // SelectedIOperator is not Ranges, and its own category is
                                    // GannHilo.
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
                            // This runs after the Ranges handling, so its reset of fe.Text and
                            // ff.Text overrides the one done above; for candlestick operands fe is
                            // disabled and fixed to the candlestick condition text.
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
                            // ItemsSource is set to null before the new collection is assigned, so
                            // the combo drops its current items and rebinds; PE band operands use
                            // ComparisionOperatorForPEBand.
                            if (leftOperations.GetStudyCategory() == StudyType.PeBand)
                            {
                                this.fe.ItemsSource = null;
                                this.fe.ItemsSource = ConditionManager.ComparisionOperatorForPEBand;
                            }
                            else
                            {
                                // The reference check skips rebinding, and so resetting fe's
                                // items, when ComparisionOperator is already its source.
                                if (fe.ItemsSource != ConditionManager.ComparisionOperator)
                                {
                                    this.fe.ItemsSource = null;
                                    this.fe.ItemsSource = ConditionManager.ComparisionOperator;
                                }
                            }
                        }
                    }
                }
                // cmbBarFromDateAxis.ItemsSource is read as a List<string>; a source of any other
                // type gives null and is treated like having no categories.
                List<string> categories = cmbBarFromDateAxis.ItemsSource as List<string>;
                // ApplySelectedOperator runs for a PE band operand, or whenever there is at most
                // one category. For example, a one-item list always applies it, while a three-item
                // list applies it only for PE band. It also runs when leftOperations is null,
                // because the category test alone then decides.
                if ((leftOperations != null && leftOperations.GetStudyCategory() == StudyType.PeBand) || ((categories == null) || (categories != null && categories.Count <= 1)))
                {
                    ApplySelectedOperator();
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace and then swallowed, so
                // a failure leaves the combos and shared lists in whatever state they had reached.
                GeneralEvents.Reference.WriteError(this, "Error while executing - " + ex.Message + " Details - " + ex.StackTrace + " Faulty Object - ");
            }
        }

        /// <summary>
        /// Rejects unknown left-operand text while keys are pressed, before the key reaches the
        /// text box.
        /// </summary>
        private void cmbNewLeftOp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Tab, Space, Delete, Backspace and Escape are never checked, so the user can
                // still leave the box or erase text.
                if (!Equals(e.Key, Key.Tab) && !Equals(e.Key, Key.Space) && !Equals(e.Key, Key.Delete) && !Equals(e.Key, Key.Back) && !Equals(e.Key, Key.Escape))
                {
                    ComboBox tx = sender as ComboBox;
                    // Only keys whose original source is a TextBox are validated. PreviewKeyDown
                    // tunnels before the keystroke changes the text, so the check sees the text as
                    // it was before this key; for example, the first key typed into an empty box
                    // never raises an error.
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
                            // Marking the event handled discards the key, so nothing more is typed
                            // into the rejected text.
                            e.Handled = true;
                            return;
                        }
                    }
                    else
                    {
                        // GeneralList is cleared here, and leftOperations is the value stored by
                        // the last cmbNewLeftOp_LostFocus lookup, not the text currently typed.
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
                // As in the focus handler, the exception is only logged, so the key is processed
                // normally afterwards unless it was already marked handled.
                GeneralEvents.Reference.WriteError(this, "Error while executing - " + ex.Message + " Details - " + ex.StackTrace + " Faulty Object - ");
            }
        }
    }
}
