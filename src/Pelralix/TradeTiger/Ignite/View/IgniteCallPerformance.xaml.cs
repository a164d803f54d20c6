/*
 * Code-behind for a grid of call performance records whose from-date defaults to one month before
 * today. The grid restores a saved layout when it loads. A double-click on a data row, or a
 * hyperlink click, asks the business objects to raise a call log request. Changing either combo
 * box calls EqtyIntradaySeg on the IgniteCallPerformsVM taken from DataContext.
 */
namespace Pelralix.TradeTiger.Ignite.View
{
    using DevExpress.Xpf.Grid;
    using Global;
    using Model;
    using Pelralix.TradeTiger.Ignite.ViewModel;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for IgniteCallPerformance.xaml
    /// </summary>
    public partial class IgniteCallPerfor : UserControl
    {
        /// <summary>
        /// Cached view model taken from DataContext; only a double-click refreshes it after the
        /// first read.
        /// </summary>
        private IgniteCallPerformsVM _IgniteCallPerfVM;

        public IgniteCallPerfor()
        {
            this.InitializeComponent();
            // Today's date at midnight, minus one calendar month.
            dtpFromDate.DateTime = DateTime.Now.Date.AddMonths(-1);
        }
        
        private void grdDetail_Loaded(object sender, RoutedEventArgs e)
        {
            IgniteGlobalMethods.RestoreGridLayout("IgniteCallPerformGridSettings", grdDetail);
        }

        private void grdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clicks that do not land on a data row give a negative handle and are ignored.
                if (grdDetailView.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle >= 0)
                {
                    _IgniteCallPerfVM = DataContext as IgniteCallPerformsVM;
                    if (_IgniteCallPerfVM != null)
                    {
                        IgniteBusinessObjects.IgcBusinessObjects.RaiseOnCallLogRequest(_IgniteCallPerfVM.SelectedIgniteCallPerf);
                    }
                }                
            }
            catch (Exception ds)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ds.Message);
            }
        }

        private void cmbTradeWise_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Fetched lazily, because DataContext may not be set yet when the constructor runs.
            if (_IgniteCallPerfVM == null)
            {
                _IgniteCallPerfVM = DataContext as IgniteCallPerformsVM;
            }
            if (_IgniteCallPerfVM != null)
            {
                _IgniteCallPerfVM.EqtyIntradaySeg();
            }
        }

        private void cmbAssetWise_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_IgniteCallPerfVM == null)
            {
                _IgniteCallPerfVM = DataContext as IgniteCallPerformsVM;
            }
            if (_IgniteCallPerfVM != null)
            {
                _IgniteCallPerfVM.EqtyIntradaySeg();
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the grid's current row item, a per-call IgniteCallPerformanceVM rather than
                // the container view model.
                IgniteCallPerformanceVM callPerformanceVM = grdDetail.CurrentItem as IgniteCallPerformanceVM;
                if (callPerformanceVM != null)
                {
                    // Unlike the double-click path, this sets CallRequestId before raising the
                    // request.
                    IgniteBusinessObjects.CallRequestId = callPerformanceVM.IgniteCallID;
                    IgniteBusinessObjects.IgcBusinessObjects.RaiseOnCallLogRequest(callPerformanceVM);
                }
            }
            catch (Exception ds)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, this, ds.Message);
            }
        }
    }
}
