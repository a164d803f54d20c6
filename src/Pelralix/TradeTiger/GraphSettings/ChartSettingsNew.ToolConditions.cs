/*
 * Handles several UI events of the chart settings window. A mouse move fills sz with fixed tip
 * text, and a command filter lets a numeric editor accept increase, decrease and delete. Two key
 * handlers forward arrow-key presses on lv and lx to GraphSetting.UpdateValueByArrowKeys. A combo
 * selection handler rebuilds the items of rx and shows or hides the rr, rs, ru, rv, rw group and
 * the sw and sx widths, reading the selected tool and mode from graphcontainer and the tool type
 * from the window's Tag. Every handler passes exceptions to
 * GeneralEvents.Reference.HandleException rather than letting them reach WPF.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using ToolType = Pelralix.TradeTiger.Global.Constants.ToolType;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Rebuilds the note text on every mouse move over the note, so sz always shows the same
        /// fixed lines whatever was there before.
        /// </summary>
        private void tNote_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Each line is followed by Environment.NewLine, so the built string ends with a
                // line break that the assignment below strips.
                StringBuilder noteText = new StringBuilder();
                noteText.Append("450 Tips to press more");
                noteText.Append(Environment.NewLine);
                noteText.Append("Teachable Fact for Price Action:");
                noteText.Append(Environment.NewLine);
                noteText.Append("1.Learn to follow the trend in right time");
                noteText.Append(Environment.NewLine);
                noteText.Append("2.Learn to trade with right Risk-to-Reward");
                noteText.Append(Environment.NewLine);
                // TrimEnd with the newline's characters removes any run of trailing carriage
                // returns and line feeds, so the last tip line has no blank line after it.
                sz.Text = noteText.ToString().TrimEnd(Environment.NewLine.ToArray<char>());

            }
            catch (Exception ex) { GeneralEvents.Reference.HandleException(this, ex.ToString()); }

        }
        
        /// <summary>
        /// Forces CanExecute to true for the numeric up/down increase and decrease commands and for
        /// Delete, so the editor accepts them; any other command keeps whatever CanExecute value it
        /// already had.
        /// </summary>
        private void txtEntryType_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (e.Command == NumericUpDownCommands.IncreaseValue || e.Command == NumericUpDownCommands.DecreaseValue || e.Command == ApplicationCommands.Delete)
                    e.CanExecute = true;
            }
            catch (Exception ex) { GeneralEvents.Reference.HandleException(this, ex.ToString()); }
        }        

        /// <summary>
        /// Reacts to a new choice in rq. For Gann square or window tools it rebuilds rx and returns
        /// early; for any other tool it only toggles the condition controls based on whether rq is
        /// at index 2.
        /// </summary>
        private void zcmbToolsContion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // These counters start at zero and are not changed anywhere in this method, so
                // each switch below takes its disabled branch.
                int Closecnt = 0;
                int IntraDayIndCnt = 0;
                int RangeBreakCnt = 0;
                // Without a graph container nothing is changed at all; SelectedTool is read
                // without a null check, so a missing tool ends in the catch block.
                if (this.graphcontainer != null)
                {
                    // Gann square and Gann window share one path that rebuilds the rx choices from
                    // the label selected in rq.
                    if (this.graphcontainer.SelectedTool.ToolType == ToolType.GannSquare || this.graphcontainer.SelectedTool.ToolType == ToolType.GannWindow)
                    {
                        // Three candidate items are created each time, all disabled; which of them
                        // are added depends on the rq label below.
                        ComboBoxEditItem cmbitemC = new ComboBoxEditItem();
                        cmbitemC.Content = "Equal To";
                        cmbitemC.Value = "Close";
                        cmbitemC.IsEnabled = false;

                        ComboBoxEditItem cmbitemRB = new ComboBoxEditItem();
                        cmbitemRB.Content = "Range Break";
                        cmbitemRB.Value = "RangeBreak";
                        cmbitemRB.IsEnabled = false;


                        ComboBoxEditItem cmbitemIDI = new ComboBoxEditItem();
                        cmbitemIDI.Content = "Intra Day Indicator";
                        cmbitemIDI.Value = "IntraDayInd";
                        cmbitemIDI.IsEnabled = false;

                        // rx is emptied and its popup closed before any early return, so when rq
                        // has no selection rx is left empty and the visibility of the other
                        // controls is not touched.
                        rx.Items.Clear();
                        rx.ClosePopup();


                        if (this.rq.SelectedItem == null)
                            return;

                        ComboBoxItem selectedGannItem = this.rq.SelectedItem as ComboBoxItem;
                        if (selectedGannItem != null && selectedGannItem.Content != null)
                        {
                            // Matching is on the exact content text of the rq item, so any label
                            // change in the markup must be copied here character for character.
                            // With "Square of 9" nothing is added and rx stays empty; with "Square
                            // of 24" only the intra-day and range-break items are added.
                            switch (selectedGannItem.Content.ToString())
                            {
                                case "Square of 9":
                                    break;
                                case "Squre of 52":
                                case "Squre of 144":
                                case "Master Chart(360)":
                                    rx.Items.Add(cmbitemC);
                                    rx.Items.Add(cmbitemIDI);
                                    rx.Items.Add(cmbitemRB);
                                    break;
                                case "Square of 24":
                                    rx.Items.Add(cmbitemIDI);
                                    rx.Items.Add(cmbitemRB);
                                    break;

                            }
                        }


                        // Outside live mode each item runs through the counter switch; in live
                        // mode every item is simply disabled.
                        if (this.graphcontainer.ChartMode != WinFormChartConstant.Mode.LIVE)
                        {
                            foreach (ComboBoxEditItem item in rx.Items)
                            {
                                switch ((string)item.Value)
                                {
                                    case "Close":
                                        if (Closecnt > 0)
                                        {
                                            item.IsEnabled = true;
                                            item.IsSelected = true;
                                        }
                                        else
                                        {
                                            item.IsEnabled = false;
                                            item.IsSelected = false;
                                        }
                                        break;
                                    case "RangeBreak":
                                        if (RangeBreakCnt > 0)
                                        {
                                            item.IsEnabled = true;
                                            item.IsSelected = true;
                                        }
                                        else
                                        {
                                            item.IsEnabled = false;
                                            item.IsSelected = false;
                                        }
                                        break;
                                    case "IntraDayInd":
                                        if (IntraDayIndCnt > 0)
                                        {
                                            item.IsEnabled = true;
                                            item.IsSelected = true;
                                        }
                                        else
                                        {
                                            item.IsEnabled = false;
                                            item.IsSelected = false;
                                        }
                                        break;
                                }

                                // This assignment runs after the switch for every item, so each
                                // item ends this loop disabled whatever the switch set.
                                item.IsEnabled = false;
                            }


                        }
                        else if (this.graphcontainer.ChartMode == WinFormChartConstant.Mode.LIVE)
                        {
                            foreach (ComboBoxEditItem item in rx.Items)
                            {
                                item.IsEnabled = false;

                            }
                        }

                        // This pass runs in both modes after the mode-specific loop, applying the
                        // same counter rules again and again ending with each item disabled.
                        foreach (ComboBoxEditItem item in rx.Items)
                        {
                            switch ((string)item.Value)
                            {
                                case "Close":
                                    if (Closecnt > 0)
                                    {
                                        item.IsEnabled = true;
                                        item.IsSelected = true;
                                        
                                    }
                                    else
                                    {
                                        item.IsEnabled = false;
                                        item.IsSelected = false;
                                    }
                                    break;
                                case "RangeBreak":
                                    if (RangeBreakCnt > 0)
                                    {
                                        item.IsEnabled = true;
                                        item.IsSelected = true;
                                    }
                                    else
                                    {
                                        item.IsEnabled = false;
                                        item.IsEnabled = false;
                                    }
                                    break;
                                case "IntraDayInd":
                                    if (IntraDayIndCnt > 0)
                                    {
                                        item.IsEnabled = true;
                                        item.IsSelected = true;
                                    }
                                    else
                                    {
                                        item.IsEnabled = false;
                                        item.IsSelected = false;
                                    }
                                    break;
                            }

                            item.IsEnabled = false;

                        }
                        // A direct cast is used here, so an rq item that is not a ComboBoxItem
                        // throws and is handled by the catch block; the earlier null return means
                        // this is only reached with a selection.
                        ComboBoxItem cmboitem=(ComboBoxItem)rq.SelectedItem;
                        if (cmboitem != null)
                        {
                            // Labels not listed here, such as "Square of 9" and "Squre of 52",
                            // leave the visibility of rr, rs, ru, rv and rw as it already was.
                            switch (cmboitem.Content.ToString())
                            {
                                case "Custom":
                                case "Master(360)":
                                case "Expiry":
                                case "IPO":
                                case "Listed":
                                    // These labels hide the whole condition group, and sw and sx
                                    // keep their current widths.
                                    this.rr.Visibility = System.Windows.Visibility.Collapsed;
                                    this.ru.Visibility = System.Windows.Visibility.Collapsed;
                                    this.rs.Visibility = System.Windows.Visibility.Collapsed;
                                    this.rv.Visibility = System.Windows.Visibility.Collapsed;
                                    this.rw.Visibility = System.Windows.Visibility.Collapsed;
                                    break;
                                case "Square of 24":
                                    // Square of 24 opens the sw and sx columns to 120 and shows
                                    // the condition group.
                                    sw.Width = 120;
                                    sx.Width = 120;
                                    this.rr.Visibility = System.Windows.Visibility.Visible;
                                    this.rs.Visibility = System.Windows.Visibility.Visible;
                                    this.rw.Visibility = System.Windows.Visibility.Visible;
                                    // rw decides which value editor is shown: at index 0 the text
                                    // box rv replaces the numeric editor ru, at any other index ru
                                    // replaces rv.
                                    if (this.rw.SelectedIndex == 0)
                                    {
                                        this.rv.Visibility = System.Windows.Visibility.Visible;
                                        this.ru.Visibility = System.Windows.Visibility.Collapsed;
                                    }
                                    else
                                    {
                                        this.ru.Visibility = System.Windows.Visibility.Visible;
                                        this.rv.Visibility = System.Windows.Visibility.Collapsed;
                                    }
                                    if (this.graphcontainer.SelectedTool.ToolType == ToolType.GannSquare || this.graphcontainer.SelectedTool.ToolType == ToolType.GannWindow)
                                    {
                                        // Both editors get defaults, rv the text 36 and ru the
                                        // value 1, even though only one of them is visible.
                                        this.rv.Text = "36";
                                        ru.Value = 1;
                                    }
                            break;
                            }
                        }
                        // Returning here keeps the general index-based logic below from overriding
                        // the Gann layout just set.
                        return;
            
                    }

                    // For every other tool, rq index 2 is the choice that opens the condition
                    // controls.
                    if (this.rq.SelectedIndex == 2)
                    {
                        // The window's Tag must hold a Chart.Indicator; any other value makes the
                        // cast throw, which the catch block handles. For horizontal line, trend
                        // line and Gann fan the rm column is shrunk to zero width.
                        if (((Chart.Indicator)this.Tag).toolType == ToolType.HorizontalLine || ((Chart.Indicator)this.Tag).toolType == ToolType.TrendLine || ((Chart.Indicator)this.Tag).toolType == ToolType.GannFan)
                        {
                                this.rm.Width = new GridLength(0);
                        }
                        this.rs.Visibility = System.Windows.Visibility.Visible;
                        this.rw.Visibility = System.Windows.Visibility.Visible;
                        // rw is reset to its first entry, so rv is the editor shown here, and ru
                        // is not made visible anywhere on this path.
                        this.rw.SelectedIndex = 0;
                        this.rr.Visibility = System.Windows.Visibility.Visible;
                        this.rv.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.rs.Visibility = System.Windows.Visibility.Collapsed;
                        this.rw.Visibility = System.Windows.Visibility.Collapsed;
                        this.rr.Visibility = System.Windows.Visibility.Collapsed;
                        this.ru.Visibility = System.Windows.Visibility.Collapsed;
                        this.rv.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    // This second check on the same index also sets the sw and sx column widths:
                    // zero hides the columns when the index is not 2, 120 opens them when it is,
                    // and it repeats the visibility settings of the block above.
                    if (this.rq.SelectedIndex != 2)
                    {
                        this.sw.Width = 0;
                        this.sx.Width = 0;
                        this.rr.Visibility = System.Windows.Visibility.Collapsed;
                        this.ru.Visibility = System.Windows.Visibility.Collapsed;
                        this.rs.Visibility = System.Windows.Visibility.Collapsed;
                        this.rv.Visibility = System.Windows.Visibility.Collapsed;
                        this.rw.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        this.sw.Width = 120;
                        this.sx.Width = 120;
                        this.rr.Visibility = System.Windows.Visibility.Visible;
                        this.rs.Visibility = System.Windows.Visibility.Visible;
                        this.rv.Visibility = System.Windows.Visibility.Visible;
                        this.rw.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.HandleException(this, ex.ToString()); }
            
            
        }

        /// <summary>
        /// Forwards key presses on lv to the shared arrow-key helper, passing 4 as the last
        /// argument when GlobalChartSettings.isCurrency is set and 2 otherwise.
        /// </summary>
        private void txtDATRFirVal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GlobalChartSettings.isCurrency)
                {
                    GraphSetting.UpdateValueByArrowKeys(lv, e, 4);
                }
                else
                {
                    GraphSetting.UpdateValueByArrowKeys(lv, e, 2);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.HandleException(this, ex.ToString()); }
        }

        /// <summary>
        /// Same as the handler for lv, applied to lx with the same choice of 4 or 2 from
        /// GlobalChartSettings.isCurrency.
        /// </summary>
        private void txtDATRFSecVal_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GlobalChartSettings.isCurrency)
                {
                    GraphSetting.UpdateValueByArrowKeys(lx, e, 4);
                }
                else
                {
                    GraphSetting.UpdateValueByArrowKeys(lx, e, 2);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.HandleException(this, ex.ToString()); }
        }
    }            
}
