/*
 * Shows the market-watch items in a DevExpress grid as a heat map and keeps a shared value range
 * in the static MinMaxHolder. AddItemsInHitmap binds the grid, seeds that range from the items'
 * PerChange values and starts a timer. On each tick the timer calls UpdateWpfGrid, which moves
 * onto the grid's UI thread. It refreshes the rows and resets the range from the first and last
 * visible rows of the Heading24 column. Mouse clicks report the focused row's exchange and scrip
 * code through OnMouseUpOnMarketWatch.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Timers;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for HitMap.xaml
    /// </summary>
    public partial class HitMap : UserControl
    {
        /// <summary>
        /// Row handle tracked by cvHitMap_FocusedRowChanged. Until focus first changes it stays 0,
        /// so clicks report the first row.
        /// </summary>
        int focusedRowHandle;
        /// <summary>
        /// Periodic refresh timer. It fires on a worker thread, not the UI thread.
        /// </summary>
        Timer _triggerTimer;
        public static readonly RoutedCommand OpenGnMD = new RoutedCommand("OpenGnMD", typeof(HitMap));
        public HitMap()
        {
            InitializeComponent();
            this.CommandBindings.Add(new CommandBinding(OpenGnMD, OnOpenGnMD));
            // Assumes the grid defines at least four columns. With fewer, indexing the column
            // collection fails in the constructor.
            grid.CurrentColumn = grid.Columns[3];
        }

        private void cvHitMap_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A left-button release reports the focused row with isMarketDepth set. The click's
            // own event args are replaced by a fresh left-button argument.
            RaiseMouseUpOnMarketWatch(Convert.ToString(grid.GetCellValue(focusedRowHandle, "Heading1")), Convert.ToString(grid.GetCellValue(focusedRowHandle, "ScripCode")), false, false, false, true, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
        }

        private void cvHitMap_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click sets isWpfChart and isMouseDoubleClick. Only exchange and scrip code
            // reach handlers, because RaiseMouseUpOnMarketWatch does not forward the flags.
            RaiseMouseUpOnMarketWatch(Convert.ToString(grid.GetCellValue(focusedRowHandle, "Heading1")), Convert.ToString(grid.GetCellValue(focusedRowHandle, "ScripCode")), false, true, true, false, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
        }

        private void OnOpenGnMD(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void RaiseMouseUpOnMarketWatch(string exchange, string scripCode, bool isNew, bool isWpfChart, bool isMouseDoubleClick, bool isMarketDepth, MouseButtonEventArgs e)
        {
            if (OnMouseUpOnMarketWatch != null)
                OnMouseUpOnMarketWatch(this, new MarketWatchItem { Exchange = exchange, ScripCode = scripCode }, e);
        }

        /// <summary>
        /// Occures When Left Mouse Button was Released on a cell in Current MarketWatch Window
        /// </summary>
        public event Action<HitMap, MarketWatchItem, MouseButtonEventArgs> OnMouseUpOnMarketWatch;

        private void grid_CustomColumnSort(object sender, DevExpress.Xpf.Grid.CustomColumnSortEventArgs e)
        {
           
        }
        public void AddItemsInHitmap(MarketWatchControl marketWatchControl)
        {
            grid.ItemsSource = marketWatchControl.marketWatchItems;
           
            // Every item is cast to Tick in the loop, so an item of another type throws
            // InvalidCastException.
            List<float> listOfScripNetChange = new List<float>();
            foreach (Tick t in marketWatchControl.marketWatchItems)
            {
                listOfScripNetChange.Add(t.PerChange);
            }
            // Max and Min throw InvalidOperationException on an empty list, so binding an empty
            // watch list fails here before any timer starts.
            MinMaxHolder.max = listOfScripNetChange.Max();
            MinMaxHolder.min = listOfScripNetChange.Min();
            if (GeneralSettings.Instance.IsHeatMapSpecific)
            {
                _triggerTimer = new Timer();
                this._triggerTimer.Elapsed += new ElapsedEventHandler(this._triggerTimer_Elapsed);
                // The setting is in seconds and Timer wants milliseconds. For example, 5 becomes
                // 5000 ms.
                _triggerTimer.Interval =GeneralSettings.Instance.HeatMapUpdationInterval*1000;
                this._triggerTimer.Enabled = true;   
            }
            else
            {
                _triggerTimer = new Timer();
                this._triggerTimer.Elapsed += new ElapsedEventHandler(this._triggerTimer_Elapsed);
                _triggerTimer.Interval = 1000;
                this._triggerTimer.Enabled = true;
            }

        }
        private void _triggerTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            
            try
            {
                _triggerTimer.Stop();
                
                UpdateWpfGrid(grid);
                if (GeneralSettings.Instance.IsHeatMapSpecific)
                {
                   
                    // The interval is reread on every tick, so a change to the heat-map setting
                    // takes effect on the next cycle.
                    _triggerTimer.Interval = GeneralSettings.Instance.HeatMapUpdationInterval * 1000;
                }
                else
                {
                    _triggerTimer.Interval = 1000;
                }
                this._triggerTimer.Enabled = true;
            }
            catch (ArgumentException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            catch (InvalidOperationException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            catch (NotSupportedException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            catch (FormatException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
        }
        
        public void UpdateWpfGrid(GridControl grid)
        {
            try
            {
                // When called from the timer's worker thread, the work is marshalled with a
                // synchronous Invoke, because the grid may only be touched on its dispatcher
                // thread.
                if (grid.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    object op = grid.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                    {
                        grid.RefreshData();
                        // The first visible row is taken as the maximum and the last as the
                        // minimum. These are the true extremes only while rows are sorted
                        // descending by Heading24.
                        MinMaxHolder.max = Convert.ToDouble(grid.GetCellValue(0, "Heading24"));
                        MinMaxHolder.min = Convert.ToDouble(grid.GetCellValue(grid.VisibleRowCount - 1, "Heading24"));
                        // A second refresh runs after MinMaxHolder changes, so the rows are
                        // refreshed again with the updated range in place.
                        grid.RefreshData();
                    }));

                }
                else
                {
                    grid.RefreshData();
                    MinMaxHolder.max = Convert.ToDouble(grid.GetCellValue(0, "Heading24"));
                    MinMaxHolder.min = Convert.ToDouble(grid.GetCellValue(grid.VisibleRowCount - 1, "Heading24"));
                    grid.RefreshData();
                }

            }
            catch (ArgumentException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            catch (InvalidOperationException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            catch (NotSupportedException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            catch (FormatException ex)
            { GeneralEvents.Reference.LogError(this, "Exception" + ex.Message + " " + ex.InnerException); }
            
        }
        /// <summary>
        /// Unlike UpdateWpfGrid this has no dispatcher check, so the caller must already be on the
        /// grid's UI thread. Any exception is logged and swallowed.
        /// </summary>
        public void marketWatchItems_ListChanged()
        {
            try
            {
                MinMaxHolder.max = Convert.ToDouble(grid.GetCellValue(0, "Heading24"));
                MinMaxHolder.min = Convert.ToDouble(grid.GetCellValue(grid.VisibleRowCount - 1, "Heading24"));
                grid.RefreshData();
            }
            catch (Exception ex) { GeneralEvents.Reference.LogError(this, ex.Message); }
        }

        private void cvHitMap_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            focusedRowHandle = grid.View.FocusedRowHandle;
        }

    }

}
