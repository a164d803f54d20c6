/*
 * Shows a DevExpress grid of Ignite hits bound to an IgniteHitsVM and turns tab, combo box, mouse
 * and context menu events into calls on that view model. Changing the interval tab records the
 * previous and new active tab on MClient.MainVM, passes MainVM to MClient.Enqueue, clears the grid
 * and writes a caption into the grid's Tag. The caption is built from the interval and the current
 * hit count. The view model field is filled by the constructor or the ViewModel property, and
 * several handlers fall back to DataContext while it is still null. Chart and close are blocked
 * for the selected row while its IsIchartCmdReceived is true.
 */
#region Imports
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion Imports

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for IgniteHitListWatch.xaml
    /// </summary>
    public partial class IgniteHitListWatch : UserControl
    {
        #region Variables

        /// <summary>
        /// Shared by every handler; it stays null when the parameterless constructor is used until
        /// ViewModel is set or a handler copies it from DataContext.
        /// </summary>
        private IgniteHitsVM objIgHitsVM;

        #endregion

        #region Constructors

        public IgniteHitListWatch()
        {
            InitializeComponent();
            // The tab handler is attached in code rather than XAML, so both constructors get it;
            // the view model constructor chains here first.
            this.tbcSelector.TabCntOrderType.SelectionChanged += tbcSelector_SelectionChanged;
        }
        /// <summary>
        /// Sets the field and the DataContext together, so bindings and handlers use the same view
        /// model from the start.
        /// </summary>
        public IgniteHitListWatch(IgniteHitsVM vm)
            : this()
        {
            this.objIgHitsVM = vm;
            this.DataContext = this.objIgHitsVM;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The setter replaces only the field; DataContext keeps whatever it held before.
        /// </summary>
        public IgniteHitsVM ViewModel
        {
            get { return objIgHitsVM; }
            set { objIgHitsVM = value; }
        }
        #endregion

        #region Event handlers
        private void tbcSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                TabControl tab_control = sender as TabControl;
                // The previous tab is recorded before the sender is checked, so it is updated even
                // when the cast below fails.
                MClient.MainVM.PreviousIgniteTab = MClient.MainVM.ActiveIgniteTab;
                if (tab_control != null)
                {
                    var item = tab_control.SelectedItem as TabItem;
                    // The header is parsed and written back as text, so a header of "05" is stored
                    // as "5"; a non-numeric header throws and the exception is logged in the catch
                    // block below.
                    MClient.MainVM.ActiveIgniteTab = Convert.ToString(int.Parse(item.Header.ToString()));
                    int intSelectedIndex = MClient.GetTimeInterval(MClient.MainVM, MClient.MainVM.ActiveIgniteTab);

                    // MainVM already holds the new ActiveIgniteTab when it is passed here.
                    MClient.Enqueue(MClient.MainVM, Constants.eAccessModule.Ignite, eIgnitetabs.IgniteLevelWatch);
                    // The grid is emptied on every tab change; the Tag caption carries the hit
                    // count only when there are hits.
                    this.grdIndra.ItemsSource = null;
                    if ((objIgHitsVM != null) && (objIgHitsVM.IgniteHL.Count > 0))
                    {
                        // For example, interval 3 with 12 hits gives "Time Interval-3-Hits Count
                        // -12-"; with no hits the else branch gives "Time Interval-3".
                        this.grdIndra.Tag = "Time Interval-" + intSelectedIndex + "-Hits Count -" + objIgHitsVM.IgniteHL.Count + "-";
                    }
                    else
                    {
                        this.grdIndra.Tag = "Time Interval-" + intSelectedIndex;
                    }                    
                }

            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        /// <summary>
        /// Closes the hit list through the view model, but only for a selected row whose
        /// IsIchartCmdReceived is false.
        /// </summary>
        private void Button_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (objIgHitsVM == null)
                    objIgHitsVM = this.DataContext as IgniteHitsVM;

                if (objIgHitsVM == null)
                    return;


                // SelectedIgniteHL is read without a null check; a NullReferenceException is
                // caught and logged below.
                if (this.objIgHitsVM.SelectedIgniteHL.IsIchartCmdReceived == false)
                {
                    this.objIgHitsVM.OnIgHitListClose(null);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }

        }
        private void grdIndra_Loaded(object sender, RoutedEventArgs e)
        {
            // Grid settings from MIgnite are applied only after the grid has loaded.
            MIgnite.GetGridSettings(this.grdIndra).ApplySettings(this.grdIndra);
        }

        private void grdIndra_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only a double-click on a data row opens the chart; clicks outside any data row
                // give a negative row handle.
                if (this.tblIndra.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle >= 0)
                {
                    if (objIgHitsVM == null)
                        objIgHitsVM = this.DataContext as IgniteHitsVM;

                    if (objIgHitsVM != null)
                    {
                        if (this.objIgHitsVM.SelectedIgniteHL.IsIchartCmdReceived == false)
                        {
                            this.objIgHitsVM.ShowChart(null);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
        }
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                TabControl objTab = sender as TabControl;
                if (objTab != null)
                {
                    // SelectedIndex is zero-based, so the first tab gives "Time Interval-1".
                    int intSelIndex = objTab.SelectedIndex + 1;
                    string strHelp = "Time Interval-" + intSelIndex;
                    string str = objTab.SelectedItem.ToString();

                    // Only the three listed headers clear the grid; any other item leaves the grid
                    // and its Tag unchanged.
                    switch (str)
                    {
                        case "Normal":
                            this.grdIndra.ItemsSource = null;
                            this.grdIndra.Tag = strHelp;
                            break;
                        case "Intra Day":
                            this.grdIndra.ItemsSource = null;
                            // Only "Intra Day" adds the hit count, e.g. the second tab with 4 hits
                            // gives "Time Interval-2-Hits Count -4-".
                            if ((objIgHitsVM != null) && (objIgHitsVM.IgniteHL.Count > 0))
                            {
                                strHelp = strHelp + "-Hits Count -" + objIgHitsVM.IgniteHL.Count + "-";
                            }
                            this.grdIndra.Tag = strHelp;
                            break;
                        case "ShortTerm":
                            this.grdIndra.ItemsSource = null;
                            this.grdIndra.Tag = strHelp;
                            break;
                        default:
                            break;
                    }

                }
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the field as it stands, with no fallback to DataContext as in the other
                // handlers.
                this.objIgHitsVM.OnIgHitListClose(null);
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void mnuIndrPop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.objIgHitsVM.ShowPopupMethod(null);
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void mnuIndrChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.objIgHitsVM.ShowChart(null);

            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void mnuIndrRpt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid itself is passed so the view model can build the report from it.
                this.objIgHitsVM.ViewIndraReport(grdIndra);
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void cntxIntr_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (objIgHitsVM == null)
                    objIgHitsVM = this.DataContext as IgniteHitsVM;

                if (objIgHitsVM == null)
                    return;

                // Setting Handled to true stops the menu from opening when no row is selected.
                e.Handled = this.objIgHitsVM.SelectedIgniteHL == null;

                if (this.objIgHitsVM.SelectedIgniteHL == null)
                    return;

                // Close and chart are disabled for a row whose IsIchartCmdReceived is true, the
                // same rule that Button_Click and the double-click apply.
                if (this.objIgHitsVM.SelectedIgniteHL.IsIchartCmdReceived == true)
                {
                    this.mnuIndrClose.IsEnabled = false;
                    this.mnuIndrChart.IsEnabled = false;
                }
                else
                {
                    this.mnuIndrClose.IsEnabled = true;
                    this.mnuIndrChart.IsEnabled = true;
                }


            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void grd2_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (objIgHitsVM == null)
                    objIgHitsVM = this.DataContext as IgniteHitsVM;

                if (objIgHitsVM == null)
                    return;
                // As with the main grid, the menu is suppressed when no hit is selected.
                e.Handled = this.objIgHitsVM.SelectedIgniteHL == null;
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }
        private void grd3_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (objIgHitsVM == null)
                    objIgHitsVM = this.DataContext as IgniteHitsVM;

                if (objIgHitsVM == null)
                    return;
                e.Handled = this.objIgHitsVM.SelectedIgniteHL == null;
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void cmbIntraday_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The interval here comes from the tab index plus one, not from
                // MClient.GetTimeInterval as in the tab handler.
                int intSelect = tbcSelector.TabCntOrderType.SelectedIndex + 1;

                //Clear the grid here
                this.grdIndra.ItemsSource = null;
                if (this.objIgHitsVM.IgniteHL.Count > 0)
                {
                    this.grdIndra.Tag = "Time Interval-" + intSelect + "-Hits Count -" + objIgHitsVM.IgniteHL.Count + "-";
                }
                else
                {
                    this.grdIndra.Tag = "Time Interval-" + intSelect;
                }
                // Marking the event handled stops the bubbling SelectionChanged from reaching
                // handlers on ancestor elements.
                e.Handled = true;
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (objIgHitsVM == null)
                    objIgHitsVM = this.DataContext as IgniteHitsVM;

                if (objIgHitsVM == null)
                    return;

                //Clear the grid here
                this.grdIndra.ItemsSource = null;
                if (this.objIgHitsVM.IgniteHL.Count > 0)
                {
                    // For example, 7 hits give "Short Term-Hits Count -7-"; with none the Tag is
                    // just "Short Term".
                    this.grdIndra.Tag = "Short Term-Hits Count -" + objIgHitsVM.IgniteHL.Count + "-";
                }
                else
                {
                    this.grdIndra.Tag = "Short Term";
                }
                e.Handled = true;
            }
            #region catch
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, ex.ToString());
            }
            #endregion catch
        }
        #endregion Event handlers
    }
}
