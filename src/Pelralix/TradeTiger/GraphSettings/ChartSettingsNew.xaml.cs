/*
 * Holds the validation and control-state logic of a chart settings window. One validator checks
 * the entry, stop and target lines of the selected long or short trade tool. Small routines show,
 * hide, enable or check the window's controls. The constructor fills and binds the window's lists,
 * rewrites the graph key when needed, and stores it together with the retracement lines and the
 * sender. Each method catches its own exceptions and logs them through GeneralEvents. On failure
 * it returns false, an empty string or nothing instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphicSettings;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using FontFamily = System.Drawing.FontFamily;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew : Window
    {
        #region "FUNCTIONS"
        /// <summary>
        /// Validate entry, stop, target position
        /// </summary>
        private bool ValidateEntryStopTargetPosition()
        {
            // Returns true when every applicable check passes, or when no tool is selected.
            // Returns false when there is no graph container, when a check fails, or when anything
            // throws.
            try
            {
                if (graphcontainer != null)
                {
                    // These start as empty instances, not null, so the null checks below always
                    // pass. A caption that is not found leaves that line with its default Val,
                    // and the zero checks then treat it as unset.
                    Target1New tEntry = new Target1New();
                    Target1New tStop = new Target1New();
                    Target1New tTarget = new Target1New();
                    // Lines are tied to this chart by their SelectedExpiry, so only lines whose
                    // SelectedExpiry equals this key string are picked up.
                    string idtothisgraph = graphcontainer.GraphKey.ToString();
                    // Day-trading and option-trading charts are searched in oToolHolder, and every
                    // other mode in lstTools. Both branches apply the same caption matching.
                    switch (graphcontainer.ChartMode)
                    {
                        case WinFormChartConstant.Mode.DayTrading:
                        case WinFormChartConstant.Mode.OptionTrading:
                            foreach (Target1New t1n in graphcontainer.oToolHolder.OfType<Target1New>())
                            {
                                if (t1n.Caption != null)
                                {
                                    // The three caption tests are independent and a later match
                                    // overwrites an earlier one. If several lines share a caption
                                    // and key, the last one in collection order is used.
                                    if (t1n.Caption == Constants.ET)
                                    {
                                        if (t1n.SelectedExpiry == idtothisgraph) tEntry = t1n;
                                    }
                                    if (t1n.Caption == Constants.TGT)
                                    {
                                        if (t1n.SelectedExpiry == idtothisgraph) tTarget = t1n;
                                    }
                                    if (t1n.Caption == Constants.STL)
                                    {
                                        if (t1n.SelectedExpiry == idtothisgraph) tStop = t1n;
                                    }
                                }
                            }
                            break;
                        default:
                            foreach (Target1New t1n in graphcontainer.lstTools.OfType<Target1New>())
                            {
                                if (t1n.Caption != null)
                                {
                                    if (t1n.Caption == Constants.ET)
                                    {
                                        if (t1n.SelectedExpiry == idtothisgraph) tEntry = t1n;
                                    }
                                    if (t1n.Caption == Constants.TGT)
                                    {
                                        if (t1n.SelectedExpiry == idtothisgraph) tTarget = t1n;
                                    }
                                    if (t1n.Caption == Constants.STL)
                                    {
                                        if (t1n.SelectedExpiry == idtothisgraph) tStop = t1n;
                                    }
                                }
                            }
                            break;
                    }

                    // With no selected tool neither the long block nor the short block runs, and
                    // the method returns true.
                    if (graphcontainer.SelectedTool != null)
                    {
                        if (graphcontainer.SelectedTool.ToolType == Constants.ToolType.EntryStopTargetLong)
                        {
                            if (tStop != null && tEntry != null)
                            {
                                if (tEntry.Val != 0 && tStop.Val != 0)
                                {
                                    // For a long trade the entry must not sit below the stop. A
                                    // zero Val on either line counts as unset and skips this
                                    // check, so a line that has not been placed never blocks
                                    // saving.
                                    if (tEntry.Val < tStop.Val)
                                    {
                                        // Each failing check shows a message, resets rx to the
                                        // text of its first item, focuses it and returns false.
                                        // Only the first failure found is reported.
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msg =
                                            CustomMessageBox.CustomMessageBox.Show("Incorrect Stop Loss Position For Long Trade.");
                                        rx.Text = rx.Items[0].ToString();
                                        rx.Focus();
                                        return false;
                                    }
                                }
                            }

                            if (tEntry != null && tTarget != null)
                            {
                                // Example: on a long trade, entry 100 with target 95 fails because
                                // the target lies below the entry. The zero test comes after the
                                // comparison here, but it still skips unset lines.
                                if (tEntry.Val > tTarget.Val)
                                {
                                    if (tTarget.Val != 0 && tEntry.Val != 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msg =
                                            CustomMessageBox.CustomMessageBox.Show("Incorrect Stop Loss Position For Long Trade.");
                                        rx.Text = rx.Items[0].ToString();
                                        rx.Focus();
                                        return false;
                                    }
                                }
                            }

                            // The as-cast gives null when the selected tool is not a
                            // ZoneRectangleNew, and that skips this check. Example: entry 105 with
                            // SLY 100 fails only while rx shows the ET caption.
                            ZoneRectangleNew tZoneRec = graphcontainer.SelectedTool as ZoneRectangleNew;
                            if (tEntry != null)
                            {
                                if (tEntry.Val != 0 && tZoneRec != null)
                                {
                                    if (tEntry.Val > tZoneRec.SLY)
                                    {
                                        if (rx.Text.Equals(Constants.ET))
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult msg =
                                                CustomMessageBox.CustomMessageBox.Show("Please select correct Position type.");
                                            rx.Text = rx.Items[0].ToString();
                                            rx.Focus();
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The selected tool's ToolType is read once per block, and it can match at
                    // most one of the long and short types, so at most one block runs.
                    if (graphcontainer.SelectedTool != null)
                    {
                        if (graphcontainer.SelectedTool.ToolType == Constants.ToolType.EntryStopTargetShort)
                        {
                            if (tStop != null && tEntry != null)
                            {
                                // This mirrors the long checks. On a short trade, entry 100 with
                                // stop 95 fails because the stop lies below the entry. Entry 100
                                // with target 105 fails because the target lies above it.
                                if (tEntry.Val > tStop.Val)
                                {
                                    if (tEntry.Val != 0 && tStop.Val != 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msg =
                                            CustomMessageBox.CustomMessageBox.Show("Incorrect Stop Loss Position For Short Trade.");
                                        rx.Text = rx.Items[0].ToString();
                                        rx.Focus();
                                        return false;
                                    }
                                }
                            }
                            if (tEntry != null && tTarget != null)
                            {
                                if (tEntry.Val < tTarget.Val)
                                {
                                    if (tTarget.Val != 0 && tEntry.Val != 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult msg =
                                            CustomMessageBox.CustomMessageBox.Show("Incorrect Stop Loss Position For Short Trade.");
                                        rx.Text = rx.Items[0].ToString();
                                        rx.Focus();
                                        return false;
                                    }
                                }
                            }

                            ZoneRectangleNew tZoneRec = graphcontainer.SelectedTool as ZoneRectangleNew;
                            if (tEntry != null)
                            {
                                if (tEntry.Val != 0 && tZoneRec != null)
                                {
                                    // The zone check here fails when the entry lies below SLY, the
                                    // reverse of the long case. Again it applies only while rx
                                    // shows the ET caption.
                                    if (tEntry.Val < tZoneRec.SLY)
                                    {
                                        if (rx.Text.Equals(Constants.ET))
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult msg =
                                                              CustomMessageBox.CustomMessageBox.Show("Please select correct Position type.");
                                            rx.Text = rx.Items[0].ToString();
                                            rx.Focus();
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    // Without a graph container there is nothing to check against, and that is
                    // reported as a failed validation.
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception during validation is logged and treated as a failed validation, not
                // as a pass.
                GeneralEvents.Reference.FireLogFileThreadEvent(null, "Error in ValidateEntryStopTargetPosition():" + ex.ToString());
                return false;
            }
        }//End of ValidateEntryStopTargetPosition()

        /// <summary>
        /// Set Entry Stop Target selection Vibility Based On Execucation Type
        /// </summary>
        public void SetVisibilityBasedOnExeType()
        {
            try
            {
                // Compares the app identifier with one AppIDs value. On a match the four controls
                // se, dn, dp and dq are collapsed; otherwise all four are shown.
                if (Constants.AppID == Constants.AppIDs.TradeTiger)
                {
                    se.Visibility = Visibility.Collapsed;
                    dn.Visibility = Visibility.Collapsed;
                    dp.Visibility = Visibility.Collapsed;
                    dq.Visibility = Visibility.Collapsed;
                }
                else
                {
                    se.Visibility = Visibility.Visible;
                    dn.Visibility = Visibility.Visible;
                    dp.Visibility = Visibility.Visible;
                    dq.Visibility = Visibility.Visible;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, ex.ToString());
            }
        }

        /// <summary>
        /// Get display name of the selected combobox value
        /// </summary>
        public string GetDisplayName(string dispName)
        {
            try
            {
                // Takes the text before the first '-'. For example, "ABC-5-Min" gives "ABC", and
                // text without '-' is returned whole. A null argument throws inside the try and
                // yields an empty string.
                return dispName.Split(new char[] { '-' })[0];
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, e.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Get division key of the selected combobox value
        /// </summary>
        public string GetIntervalName(string dispName)
        {
            try
            {
                // Null input returns null, which differs from the empty string returned after an
                // error.
                if (dispName != null)
                {
                    string[] strSplit = dispName.Split(new[] { '-' });
                    // Example: "ABC-5-Min" splits into three parts and returns "5-Min", while
                    // "ABC-Day" returns "Day". Parts beyond the third are dropped. Input with no
                    // '-' has one part, so indexing [1] throws and the catch returns an empty
                    // string.
                    if (strSplit.Length > 2)
                    {
                        return strSplit[1] + "-" + strSplit[2];
                    }

                    return strSplit[1];
                }

                return null;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, e.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Enable/Disable option types
        /// </summary>
        public void EnableDisableOptionTypes(List<string> liOptionTypes)
        {
            try
            {
                // Controls are only enabled here. Types absent from the list keep their current
                // state, and strings matching no case are ignored. A null list throws and is
                // logged.
                foreach (string optionType in liOptionTypes)
                {
                    switch (optionType)
                    {
                        case Constants.CALL:
                            sh.IsEnabled = true;
                            break;
                        case Constants.PUT:
                            si.IsEnabled = true;
                            break;
                        case Constants.FUTURE:
                            sg.IsEnabled = true;
                            break;
                        case Constants.EQ:
                            sf.IsEnabled = true;
                            break;
                    }
                }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, e.ToString());
            }
        }

        /// <summary>
        /// Defaultselecting option type
        /// </summary>
        public void DefaultselectOption(string option)
        {
            try
            {
                // Checks at most one control per call and unchecks nothing. A null or unmatched
                // option matches no case and changes nothing.
                switch (option)
                {
                    case Constants.CALL:
                        sh.IsChecked = true;
                        break;
                    case Constants.PUT:
                        si.IsChecked = true;
                        break;
                    case Constants.FUTURE:
                        sg.IsChecked = true;
                        break;
                    case Constants.EQUITY:
                        sf.IsChecked = true;
                        break;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, e.ToString());
            }
        }

        /// <summary>
        /// Enable tab visibility
        /// </summary>
        private void EnableTabVisibility(TabItem SelectedTab)
        {
            try
            {
                // Collapses a fixed set of tabs and shows eg and cs on every call. rl is made
                // visible only when it is the tab passed in; otherwise it is left as it was. Any
                // other tab argument gives the same result.
                ct.Visibility = Visibility.Collapsed;
                gg.Visibility = Visibility.Collapsed;
                eg.Visibility = Visibility.Visible;
                fd.Visibility = Visibility.Collapsed;
                gs.Visibility = Visibility.Collapsed;
                hh.Visibility = Visibility.Collapsed;
                hn.Visibility = Visibility.Collapsed;
                mr.Visibility = Visibility.Collapsed;
                iq.Visibility = Visibility.Collapsed;
                ly.Visibility = Visibility.Collapsed;
                md.Visibility = Visibility.Collapsed;
                if (SelectedTab == rl)
                {
                    rl.Visibility = Visibility.Visible;
                }
                cs.Visibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, ex.ToString());
            }
        }

        #endregion 


        /// <summary>
        /// Init
        /// </summary>
        public ChartSettingsNew(object sender, string graphKey, Dictionary<float, string> retLines)
        {
            try
            {
                // InitializeComponent must run first because the later steps touch the named
                // controls it creates.
                InitializeComponent();
                CultureInfo cult;
                try
                {
                    // Font loading has its own try, so a failure while enumerating installed fonts
                    // is logged without stopping construction. hp lists the System.Drawing font
                    // families and shows each one by its Name property.
                    lstFont = new List<FontFamily>();
                    foreach (FontFamily font in System.Drawing.FontFamily.Families)
                    {
                        lstFont.Add(font);
                    }
                    hp.ItemsSource = lstFont;
                    hp.DisplayMemberPath = "Name";

                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FireLogFileThreadEvent(this, "Error in ChartSettings() ChartBooks:" + ex.ToString());
                }
                LstLevels = new ObservableCollection<PFLevelData>();
                octmpChartBks.Clear();
                rd.DataContext = octmpChartBks;
                // WPF throws when ItemsSource is set on a control whose Items collection is not
                // empty, so Items is cleared first. The same order is used for rf below.
                rd.Items.Clear();
                rd.ItemsSource = octmpChartBks;
                qz.ItemsSource = Constants.lstVExchange;
                // Setting DataContext to the window itself lets XAML bindings resolve against this
                // instance's properties.
                DataContext = this;
                GetStkRowlst();
                // Three option type constants are appended to liOptionTypes on each construction.
                liOptionTypes.Add(Constants.PIVOT);
                liOptionTypes.Add(Constants.FIBONACCI);
                liOptionTypes.Add(Constants.CLASSIC);
                TabItemHide();
                // If the fifth '$'-separated part of the key is exactly "0", it is replaced with
                // "1", so "a$b$c$d$0$e" becomes "a$b$c$d$1$e". A null or empty key skips this. A
                // key with fewer than five parts throws here, and the outer catch logs it,
                // skipping every later step of construction.
                if (!string.IsNullOrEmpty(graphKey))
                {
                    if (graphKey.Split(new char[] { '$' })[4].Equals("0"))
                    {
                        string[] keyParts = graphKey.Split(new char[] { '$' });
                        keyParts[4] = keyParts[4].Replace('0', '1');
                        graphKey = string.Join("$", keyParts);
                    }
                }
                GraphKeys = graphKey;
                RetracementPercLines = retLines;

                // Routes paste operations into gx through OnPaste.
                DataObject.AddPastingHandler(gx, new DataObjectPastingEventHandler(OnPaste));
                senderobj = sender;

                // A new CultureInfo built from the installed UI culture's name is writable, so its
                // short date pattern can be replaced with the app's format before the culture is
                // handed to sd.
                cult = new CultureInfo(CultureInfo.InstalledUICulture.Name);
                cult.DateTimeFormat.ShortDatePattern = Constants.DATE_FORMAT_STRING;
                sd.MaskCulture = cult;

                rf.Items.Clear();
                rf.ItemsSource = octmpChartPages;
                rf.DataContext = octmpChartPages;
                ra.SelectedIndex = 0;
                // For any app identifier other than the AppIDs value checked here, an extra
                // "Intraday" entry is appended to dc.
                if (Constants.AppID != Constants.AppIDs.TradeTiger)
                {
                    ComboBoxItem newnext = new ComboBoxItem();
                    newnext.Content = "Intraday";
                    int gcinj = dc.Items.Add(newnext);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogFileThreadEvent(this, "Error in ChartSettings():" + ex.ToString());

            }
        }


    }
}
