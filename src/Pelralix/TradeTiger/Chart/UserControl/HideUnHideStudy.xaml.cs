/*
 * Builds a dialog listing the chart's studies as checkboxes and writes the chosen visibility back
 * to the chart. InitializeHUStudies must run first: it stores the GraphContainer, adds one box per
 * eligible study with the study's GraphDesigner as its DataContext, and sets the select-all box.
 * Clicks on study boxes keep the select-all box in step, and clicking that box copies its state to
 * every box. Nothing reaches the chart until Apply or Return walks the boxes, hides or unhides
 * each study, refreshes the chart and closes; Cancel or Escape just close. Apart from the
 * constructor and Window_Loaded, each method catches exceptions and only logs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WF = System.Windows.Forms;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart.UserControl
{
    /// <summary>
    /// Interaction logic for HideUnHideStudy.xaml
    /// </summary>
    public partial class HideUnHideStudy : System.Windows.Window
    {
        /// <summary>
        /// Set only by InitializeHUStudies, and Apply dereferences it, so Apply before
        /// initialization throws; the exception is logged and the window stays open.
        /// </summary>
        private GraphContainer graphInstance;

        public HideUnHideStudy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the panel from the container's designers, then sets the select-all box from how
        /// many of the new boxes are checked.
        /// </summary>
        public void InitializeHUStudies(GraphContainer gc1)
        {
            try
            {
                graphInstance = gc1;

                // i numbers the added boxes as chk0, chk1 and so on, and marks the first one for
                // focus; count2 counts checked boxes.
                int i = 0; int count2 = 0;

                // Add List of Visible Studies
                foreach (GraphDesigner gd in graphInstance.graphInstContainer.Values)
                {
                     // Price, Volume and VolumePlus designers get no box; Price is matched by the
                     // name of the designer that GetGraphDesigner returns.
                     if (gd.Name != graphInstance.GetGraphDesigner("Price").Name)
                     {
                         if (gd.GraphType != WinFormChartConstant.GraphType.Volume )
                         {
                                 if (gd.GraphType != WinFormChartConstant.GraphType.VolumePlus)
                                 {
                                     CheckBox cb = new CheckBox();
                                     // A VWAPTraditional study is listed only while
                                     // VWAPPlusVisible is false. Param is cast with as, so a
                                     // VWAPTraditional designer with another Param type throws
                                     // here, which ends the loop with only the boxes added so far.
                                     if (!(gd.GraphType == WinFormChartConstant.GraphType.VWAPTraditional && (gd.Param as Pelralix.TradeTiger.Indicators.VWAPTraditional).VWAPPlusVisible))
                                     {
                                         cb.Name = "chk" + i.ToString();
                                         cb.Content = gd.GCAPTION;
                                         cb.Click += new RoutedEventHandler(chk_Click);
                                         // The box starts at the study's current visibility, and
                                         // DataContext carries the designer to btnApply_Click.
                                         cb.IsChecked = gd.IsVisible;
                                         cb.DataContext = gd;
                                         cb.Margin = new Thickness(5, 5, 5, 5);
                                         if (i == 0)
                                         {
                                             bool isFocused = cb.Focus();
                                         }

                                         stackPanel1.Children.Add(cb); i = i + 1;
                                     }
                                 }
                             }
                         }
               }

                // The box named chkAll is left out of this count.
                foreach (CheckBox chk in stackPanel1.Children.OfType<CheckBox>())
                {
                    if (chk.Name != "chkAll")
                    {
                        if (chk.IsChecked == true)
                        {
                            count2++;
                        }
                    }
                }

                // The select-all box is checked only when the count equals the child count minus
                // one, so one child is treated as not a study box; for example, three study boxes
                // that are all checked, in a panel of four children, give 3 == 3.
                if ((count2 == stackPanel1.Children.Count - 1))
                {
                    chkHideUnhideAllStudies.IsChecked = true;
                }
                else
                {
                    chkHideUnhideAllStudies.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Recounts the checked boxes on each click, leaving out the select-all box by reference,
        /// and checks it only when every other child is checked; for example, two of three checked
        /// gives 2 against 3, so it is cleared.
        /// </summary>
        void chk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int count = 0;

                foreach (CheckBox chk in stackPanel1.Children.OfType<CheckBox>())
                {
                    if (chk != chkHideUnhideAllStudies)
                    {
                        if (chk.IsChecked == true)
                        {
                            count++;
                        }
                    }
                }

                if ((count == stackPanel1.Children.Count - 1))
                {
                    chkHideUnhideAllStudies.IsChecked = true;
                }
                else
                {
                    chkHideUnhideAllStudies.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Applies each study box to the chart, then resets the price panel margins and closes the
        /// window.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (CheckBox chk in stackPanel1.Children.OfType<CheckBox>())
                {
                    if (chk.Name != "Price")
                    {
                        if (chk != chkHideUnhideAllStudies)
                        {
                            // This is the designer attached as DataContext during initialization.
                            GraphDesigner _gd = (GraphDesigner)chk.DataContext;

                            List<GraphDesigner> listA = new List<GraphDesigner>();
                            // Resolves every designer's host through GetRefKey and collects the
                            // designers hosted on this study.
                            foreach(GraphDesigner gd in graphInstance.graphInstContainer.Values)
                            {
                                string stkey = graphInstance.GetRefKey(gd.HOSTGRAPHNAME);
                                // A study that resolves to the price graph gets its HOSTGRAPHNAME
                                // rewritten to the resolved key.
                                if (stkey == graphInstance.GetGraphDesigner("Price").Name)
                                    gd.HOSTGRAPHNAME = stkey;
                                if(stkey == _gd.Name)
                                    listA.Add(gd);
                            }

                            // An unchecked box hides the study whether or not it was already
                            // hidden.
                            if (chk.IsChecked == false)
                            {
                                graphInstance.HideStudy(_gd);
                                graphInstance.graphInstContainer[_gd.Name].IsVisible = false;

                                // For a study whose name contains ATR, letobj is removed from
                                // lstTools and cleared, so no tool object stays listed for the
                                // hidden study.
                                if (_gd.Name.Contains("ATR"))
                                {
                                    if (graphInstance.graphInstContainer[_gd.Name].IsVisible == false)
                                    {
                                        if (graphInstance.letobj != null) graphInstance.lstTools.Remove(graphInstance.letobj);
                                        graphInstance.letobj = null;
                                    }
                                }
                            }
                            else
                            {
                                // A checked box acts only on a study that is hidden; a study that
                                // is already visible is left as it is.
                                if (!_gd.IsVisible)
                                {
                                    graphInstance.UnHideStudy(_gd);

                                    graphInstance.graphInstContainer[_gd.Name].IsVisible = true;
                                    // Each designer whose host resolves to this study is passed to
                                    // HideShowAllOtherStudiesReferncedToRefKey with false. The
                                    // IsVisible test reads the host that was just set to true, so
                                    // every such designer passes it.
                                    foreach (GraphDesigner g2 in graphInstance.graphInstContainer.Values)
                                    {
                                        string stkey = graphInstance.GetRefKey(g2.HOSTGRAPHNAME);
                                        if (stkey == _gd.Name)
                                        {
                                            if (graphInstance.graphInstContainer[stkey].IsVisible == true)
                                                graphInstance.HideShowAllOtherStudiesReferncedToRefKey(g2.Name, stkey, false, g2.GCAPTION);
                                        }
                                    }

                                    if (_gd.Name.Contains("ATR"))
                                    {
                                        if (graphInstance.graphInstContainer[_gd.Name].IsVisible == true)
                                        {
                                            // Gets the trimmed caption and the Param cast with as
                                            // to DATR, which is null when Param is of another
                                            // type.
                                            graphInstance.RefreshATRTrailingStop(_gd.GCAPTION.Trim(), _gd.Param as Pelralix.TradeTiger.Indicators.DATR);
                                        }
                                    }
                                }
                            }

                            // The menu state follows only the volume study's own box.
                            if (_gd.GraphType == WinFormChartConstant.GraphType.Volume)
                                graphInstance.mnuVolume.Checked = Convert.ToBoolean(chk.IsChecked);

                            // These four refresh calls run for every study box, whether or not its
                            // state changed.
                            graphInstance.Setoptionchart();
                            graphInstance.ResetChangesMade(true);
                            graphInstance.SetLegend();
                            graphInstance.configureVolumePanel();
                        }
                    }
                }

                // Margins are reset once, after all boxes; an exception in the loop skips this and
                // the close.
                graphInstance.ResetPricePanelMargins();
                System.Windows.Window.GetWindow(this).Close();
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Closes without touching the chart, so any box changes are lost.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Window.GetWindow(this).Close();
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Copies the select-all state to every box in the panel, including the select-all box
        /// itself; the chart is changed only by Apply.
        /// </summary>
        private void chkHideUnhideAllStudies_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (CheckBox chk in stackPanel1.Children.OfType<CheckBox>())
                {
                    chk.IsChecked = chkHideUnhideAllStudies.IsChecked;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// PreviewKeyDown tunnels down from the window, so Return and Escape act whichever control
        /// has focus. Return runs Apply with null arguments, which Apply never reads, and Escape
        /// closes without applying.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    btnApply_Click(null, null);
                }
                else if (e.Key == Key.Escape)
                {
                    System.Windows.Window.GetWindow(this).Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }

        /// <summary>
        /// Puts keyboard focus on the select-all box once the window has loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(chkHideUnhideAllStudies);
        }
    }
}
