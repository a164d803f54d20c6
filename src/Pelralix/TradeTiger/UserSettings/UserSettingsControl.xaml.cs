/*
 * Drives a WPF user-settings panel. When the control loads, it shows, hides and pre-checks options
 * according to the logged-in user's id, user type, product type and module access, reading checked
 * states through fields that all hold Global.UserSettings.Reference. Other handlers pass edits in
 * three text boxes to a numeric check bounded by 1 and 99999, toggle a market-watch column with
 * Space, call ap or aq on two button clicks, and rebuild the shortcut list shown in et. Three
 * checkbox panels each have a header checkbox that either sets all its children or reflects
 * whether they are all checked, and each such change can update SB and its caption. Every try
 * block here catches any exception and logs it through GeneralEvents rather than letting it
 * escape.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.UserSettings
{
    /// <summary>
    /// Interaction logic for UserSettingsControl.xaml    
    /// </summary>
    public partial class UserSettingsControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// The settings the control loads into the panel and saves from it: the program's user
        /// settings (UserSettings.Reference), read under the names the control's members use.
        /// </summary>
        private static Global.UserSettings currentSettings = Global.UserSettings.Reference;
        /// <summary>
        /// The constructor sets all five of these instance fields to Global.UserSettings.Reference,
        /// the same value the static currentSettings is given. ApplyDefaults reads its checkbox
        /// states through m_UserSettingsLocal.
        /// </summary>
        private Global.UserSettings ae;
        private Global.UserSettings _userSettings;
        private Global.UserSettings liveSettings;
        private Global.UserSettings m_UserSettingsLocal;
        private Global.UserSettings ttsettingsState;

        public UserSettingsControl()
        {
            InitializeComponent();
            ae = _userSettings = liveSettings = m_UserSettingsLocal = ttsettingsState = Global.UserSettings.Reference;
        }

        /// <summary>
        /// Defaults are applied on Loaded, after the XAML elements exist. Loaded is raised each
        /// time the control enters the visual tree, so the visibility and checked states are set
        /// again on every load.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyDefaults();
        }

        #endregion

        #region shortcut's

        /// <summary>
        /// Rebuilds the shortcut list in et for the current user type. For TLUser or Branch users,
        /// it takes the first shortcut in userSettingsLocal whose MenuType matches the
        /// ClientSelection menu name and keeps it in at. It appends that shortcut only when the
        /// collection doesn't already contain it, so repeat calls add no duplicate. For any other
        /// user type, it removes whatever at currently holds from the collection.
        /// </summary>
        public void AddRemoveClientSelection(Global.UserSettings userSettingsLocal)
        {
            try
            {
                if (UserInfo.UserType.Equals(Global.Constants.UserType.TLUser) || UserInfo.UserType.Equals(Global.Constants.UserType.Branch))
                {
                    ShortCuts shortCutTemp = userSettingsLocal.ShortCutsColleciton.FirstOrDefault(x => x.MenuType.Equals(Constants.MenuType.ClientSelection.ToString()));
                    at = shortCutTemp;

                    if (!userSettingsLocal.ShortCutsColleciton.Contains(at))
                    {
                        userSettingsLocal.ShortCutsColleciton.Add(at);
                    }
                }
                else
                {
                    bool isRemove = userSettingsLocal.ShortCutsColleciton.Remove(at);
                }

                // Clearing ItemsSource before assigning the same collection again makes et rebuild
                // its items. Assigning the identical reference alone would not count as a change
                // to the property. SelectedIndex 0 then selects the first entry.
                et.ItemsSource = null;
                et.ItemsSource = userSettingsLocal.ShortCutsColleciton;
                et.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                // A failure at any step is logged and not rethrown, so et keeps whatever state it
                // had reached before the exception.
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Builds the text as it would read with the current selection removed: the part before the
        /// caret plus the part after the caret and the selected length. For example, text "12345"
        /// with caret 1 and selection 2 gives "1" + "45" = "145". That text, the caret index and
        /// the key event go to BindingHelper.CheckNumeric with bounds 1 and 99999. An empty box
        /// returns first, so that key is never passed to the check.
        /// </summary>
        private void txtKey1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(eg.Text))
            {
                return;
            }
            BindingHelper.CheckNumeric(eg.Text.Substring(0, eg.CaretIndex) + eg.Text.Substring(eg.CaretIndex + eg.SelectionLength), eg.CaretIndex, e, 1, 99999);
        }

        /// <summary>
        /// Same check as txtKey1_PreviewKeyDown, applied to the text of eh.
        /// </summary>
        private void txtKey2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(eh.Text))
            {
                return;
            }
            BindingHelper.CheckNumeric(eh.Text.Substring(0, eh.CaretIndex) + eh.Text.Substring(eh.CaretIndex + eh.SelectionLength), eh.CaretIndex, e, 1, 99999);
        }

        /// <summary>
        /// Same check as txtKey1_PreviewKeyDown, applied to the text of ei.
        /// </summary>
        private void txtKey3_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(ei.Text))
            {
                return;
            }
            BindingHelper.CheckNumeric(ei.Text.Substring(0, ei.CaretIndex) + ei.Text.Substring(ei.CaretIndex + ei.SelectionLength), ei.CaretIndex, e, 1, 99999);
        }

        /// <summary>
        /// Sets the visibility and checked state of the panel's options from UserInfo and
        /// Constants; it only writes element state and saves nothing. It branches on UserId, then
        /// on product type, then on module access. A single try covers all three, so an exception
        /// partway leaves the later elements in whatever state they already had.
        /// </summary>
        private void ApplyDefaults()
        {
            try
            {
                // GD depends only on the Dealer id and the DummyEXCOrderExecution flag; for every
                // other user id its visibility is not touched here.
                if (UserInfo.UserId == Constants.User.Dealer)
                {
                    if (Global.Constants.DummyEXCOrderExecution)
                    {
                        GD.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        GD.Visibility = Visibility.Collapsed;
                    }
                }

                // Only a Dealer who is also a TLUser gets il shown and CD, DD and ED filled from
                // settings. A Dealer with another user type is not a Client either, so it falls to
                // the last branch, where CD, DD and ED are cleared.
                if (UserInfo.UserId == Constants.User.Dealer && UserInfo.UserType == Constants.UserType.TLUser)
                {
                    il.Visibility = Visibility.Visible;
                    tiDynamicRep.Visibility = Visibility.Collapsed;

                    // CD shows IsAdvanceOrderEnabled only when CanChangeAdvanceOrderValidity
                    // allows it. Otherwise CD is collapsed and forced unchecked, so no earlier
                    // check remains on it.
                    if (UserInfo.CanChangeAdvanceOrderValidity())
                    {
                        CD.Visibility = Visibility.Visible;
                        CD.IsChecked = m_UserSettingsLocal.IsAdvanceOrderEnabled;
                    }
                    else
                    {
                        CD.Visibility = Visibility.Collapsed;
                        CD.IsChecked = false;
                    }
                    DD.IsChecked = m_UserSettingsLocal.IsPreOrderEnabled;
                    ED.IsChecked = m_UserSettingsLocal.IsAdminOrderEnabled;
                }
                else if (Global.UserInfo.UserId == Constants.User.Client)
                {
                    il.Visibility = Visibility.Collapsed;
                    // fb is also assigned DynamicRep after this if/else, so its checked state is
                    // loaded even when tiDynamicRep is collapsed.
                    if (Global.Constants.EnableDynamicRepresentation)
                    {
                        tiDynamicRep.Visibility = Visibility.Visible;
                        fb.IsChecked = m_UserSettingsLocal.DynamicRep;
                    }
                    else
                    {
                        tiDynamicRep.Visibility = Visibility.Collapsed;
                    }
                    fb.IsChecked = m_UserSettingsLocal.DynamicRep;
                }
                else
                {
                    // Any user id other than the two above: CD, DD and ED are unchecked, and both
                    // il and tiDynamicRep are collapsed.
                    CD.IsChecked = false;
                    DD.IsChecked = false;
                    ED.IsChecked = false;
                    tiDynamicRep.Visibility = Visibility.Collapsed;
                    il.Visibility = Visibility.Collapsed;
                }

                // tiMessenger is set only for the Standard product type; under other product types
                // it keeps its current visibility. Branch users get Hidden, which keeps the
                // element's layout space, unlike the Collapsed used elsewhere in this method.
                if (Global.Constants.TTProductType == Constants.ProductType.Standard)
                {
                    if (Global.UserInfo.UserType == Constants.UserType.Branch)
                    {
                        tiMessenger.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        tiMessenger.Visibility = Visibility.Visible;
                    }
                }
                // Because && binds tighter than ||, tabIgnite shows when any one of Helpline,
                // Messenger, E_Mail or Chart is in DicModule with the value true. ContainsKey runs
                // before each lookup, so an absent module counts as false instead of throwing. For
                // example, only Chart mapped to true gives Visible, while only Helpline mapped to
                // false gives Collapsed.
                if (Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.Helpline) && Global.UserInfo.DicModule[Global.Constants.eAccessModule.Helpline]
                    || (Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.Messenger) && Global.UserInfo.DicModule[Global.Constants.eAccessModule.Messenger]
                        || (Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.E_Mail) && Global.UserInfo.DicModule[Global.Constants.eAccessModule.E_Mail]
                            || Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.Chart) && Global.UserInfo.DicModule[Global.Constants.eAccessModule.Chart])))
                {
                    tabIgnite.Visibility = Visibility.Visible;
                }
                else
                {
                    tabIgnite.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, e.Print());
            }
        }

        /// <summary>
        /// Calls ap with this control only when ap is non-null; otherwise the click has no effect.
        /// </summary>
        private void btnUpdatePB_Click(object sender, RoutedEventArgs e)
        {
            if (ap != null)
            {
                ap(this);
            }
        }

        /// <summary>
        /// Only Space acts here. IsToAdd is flipped on the selected item object itself, not on the
        /// list.
        /// </summary>
        private void lbMarketWatchColumns_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Space toggles IsToAdd on the first selected column only. Nothing is toggled
                // when no item is selected.
                MktWatchColumn selectedWatchColumn = co.SelectedItems.Count > 0 ? co.SelectedItems[0] as MktWatchColumn : null;
                if (selectedWatchColumn != null)
                {
                    if (selectedWatchColumn.IsToAdd)
                    {
                        selectedWatchColumn.IsToAdd = false;
                    }
                    else
                    {
                        selectedWatchColumn.IsToAdd = true;
                    }
                }
            }
        }

        #region InActiveTime TextBox

        private void txtInActiveMinutes_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Marking the preview event handled makes the paired bubbling MouseRightButtonUp arrive
        /// already handled, so ordinary handlers on the box and its ancestors skip it.
        /// </summary>
        private void txtInActiveMinutes_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        #endregion       

        #endregion

        /// <summary>
        /// Calls aq with no arguments only when aq is non-null; otherwise the click has no effect.
        /// </summary>
        private void btnUpdateFundamental_Click(object sender, RoutedEventArgs e)
        {
            if (aq != null)
            {
                aq();
            }
        }

        /// <summary>
        /// Runs when a child checkbox of hb is clicked. A check turns TB on only if every other
        /// checkbox child of hb is also checked. The scan compares by Name to skip the sender and
        /// stops at the first unchecked box. An uncheck always clears TB and SB and restores the
        /// "Select All Columns" caption.
        /// </summary>
        private void chkCallWatch_Click(object sender, RoutedEventArgs e)
        {
            #region chkCallWatch_Click

            try
            {
                CheckBox cbxCallWatchHeader = sender as CheckBox;

                if (null == cbxCallWatchHeader)
                {
                    return;
                }

                // Each (bool) cast on IsChecked throws InvalidOperationException when the value is
                // null; the catch below then logs it.
                if ((bool)(cbxCallWatchHeader.IsChecked))
                {
                    bool isSelectAll = true;
                    foreach (UIElement control in this.hb.Children)
                    {
                        CheckBox cbxTemp = control as CheckBox;
                        if (null != cbxTemp)
                        {
                            if (cbxCallWatchHeader.Name != cbxTemp.Name)
                            {
                                if ((bool)(!cbxTemp.IsChecked))
                                {
                                    isSelectAll = false;
                                    break;
                                }
                            }
                        }
                    }

                    // SB is only ever turned on in this branch, never off. For example, a client
                    // with every hb box checked and IC, MC, GC, HC and SC checked ends with TB and
                    // SB both on. With one hb box unchecked, TB goes off and SB keeps its previous
                    // state.
                    TB.IsChecked = isSelectAll;
                    // Clients also need HC checked before SB turns on; other user types ignore HC.
                    if (UserInfo.UserType == Constants.UserType.Client)
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)HC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                    else
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                }
                else
                {
                    TB.IsChecked = false;
                    SB.IsChecked = false;
                    SB.Content = "Select All Columns";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }

            #endregion
        }

        /// <summary>
        /// Copies TB's state to every checkbox child of hb. Turning TB off clears SB. Turning it on
        /// sets SB only when IC, MC, GC and SC are all checked, plus HC for clients. TB itself is
        /// not tested, because this branch runs only while TB is checked.
        /// </summary>
        private void chkCallMain_Click(object sender, RoutedEventArgs e)
        {
            #region chkCallMain_Click

            try
            {
                foreach (UIElement control in this.hb.Children)
                {
                    CheckBox cbxTemp = control as CheckBox;
                    if (null != cbxTemp)
                    {
                        cbxTemp.IsChecked = TB.IsChecked;
                    }
                }

                if ((bool)(!TB.IsChecked))
                {
                    SB.IsChecked = false;
                    SB.Content = "Select All Columns";
                }
                else
                {
                    if (UserInfo.UserType == Constants.UserType.Client)
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)HC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                    else
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }

            #endregion
        }

        /// <summary>
        /// Same pattern as chkCallMain_Click, but for hh with MC as the header its children follow.
        /// The SB test checks IC, TB, GC and SC, plus HC for clients.
        /// </summary>
        private void chkCommMain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (UIElement control in this.hh.Children)
                {
                    CheckBox cbxTemp = control as CheckBox;
                    if (null != cbxTemp)
                    {
                        cbxTemp.IsChecked = MC.IsChecked;
                    }
                }

                if ((bool)(!MC.IsChecked))
                {
                    SB.IsChecked = false;
                    SB.Content = "Select All Columns";
                }
                else
                {
                    if (UserInfo.UserType == Constants.UserType.Client)
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)HC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                    else
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }
        }

        /// <summary>
        /// Same pattern as chkCallWatch_Click, but for hh: MC is set from whether every other
        /// checkbox child of hh is checked. An uncheck clears MC and SB.
        /// </summary>
        private void chkCommWatch_Click(object sender, RoutedEventArgs e)
        {
            #region chkCommWatch_Click

            try
            {
                CheckBox cbxCallWatchHeader = sender as CheckBox;

                if (null == cbxCallWatchHeader)
                {
                    return;
                }

                if ((bool)(cbxCallWatchHeader.IsChecked))
                {
                    bool isSelectAll = true;
                    foreach (UIElement control in this.hh.Children)
                    {
                        CheckBox cbxTemp = control as CheckBox;
                        if (null != cbxTemp)
                        {
                            if (cbxCallWatchHeader.Name != cbxTemp.Name)
                            {
                                if ((bool)(!cbxTemp.IsChecked))
                                {
                                    isSelectAll = false;
                                    break;
                                }
                            }
                        }
                    }

                    MC.IsChecked = isSelectAll;
                    if (UserInfo.UserType == Constants.UserType.Client)
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)HC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                    else
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                }
                else
                {
                    MC.IsChecked = false;
                    SB.IsChecked = false;
                    SB.Content = "Select All Columns";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }

            #endregion
        }

        /// <summary>
        /// Same pattern as chkCallMain_Click, but for hf with IC as the header its children follow.
        /// </summary>
        private void chkDerMain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (UIElement control in this.hf.Children)
                {
                    CheckBox cbxTemp = control as CheckBox;
                    if (null != cbxTemp)
                    {
                        cbxTemp.IsChecked = IC.IsChecked;
                    }
                }

                if ((bool)(!IC.IsChecked))
                {
                    SB.IsChecked = false;
                    SB.Content = "Select All Columns";
                }
                else
                {
                    // Here the SB check for clients looks at MC, TB, GC, HC and SC. For other users it
                    // looks at MC, TB, GC and SC.
                    if (UserInfo.UserType == Constants.UserType.Client)
                    {
                        if ((bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)HC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                    else
                    {
                        if ((bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }
        }

        /// <summary>
        /// Same pattern as chkCallWatch_Click, but for hf: IC is set from whether every other
        /// checkbox child of hf is checked. SB turns on only when all the headers are checked,
        /// including HC for clients.
        /// </summary>
        private void chkDerWatch_Click(object sender, RoutedEventArgs e)
        {
            #region chkDerWatch_Click

            try
            {
                CheckBox cbxCallWatchHeader = sender as CheckBox;

                if (null == cbxCallWatchHeader)
                {
                    return;
                }

                if ((bool)(cbxCallWatchHeader.IsChecked))
                {
                    bool isSelectAll = true;
                    foreach (UIElement control in this.hf.Children)
                    {
                        CheckBox cbxTemp = control as CheckBox;
                        if (null != cbxTemp)
                        {
                            if (cbxCallWatchHeader.Name != cbxTemp.Name)
                            {
                                if ((bool)(!cbxTemp.IsChecked))
                                {
                                    isSelectAll = false;
                                    break;
                                }
                            }
                        }
                    }

                    IC.IsChecked = isSelectAll;
                    if (UserInfo.UserType == Constants.UserType.Client)
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)HC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                    else
                    {
                        if ((bool)IC.IsChecked
                                    && (bool)MC.IsChecked
                                    && (bool)TB.IsChecked
                                    && (bool)GC.IsChecked
                                    && (bool)SC.IsChecked)
                        {
                            SB.IsChecked = true;
                            SB.Content = "Unselect All Columns";
                        }
                    }
                }
                else
                {
                    IC.IsChecked = false;
                    SB.IsChecked = false;
                    SB.Content = "Select All Columns";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageToLog(this, ex.Print());
            }

            #endregion
        }
    }
}
