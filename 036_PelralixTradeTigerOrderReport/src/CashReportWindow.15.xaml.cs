using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        #region Private Members
        private const string ExcludedSegment = "EXCLUDED_SEGMENT";
        #endregion

        #region Private Methods
        #endregion

        #region Public Methods
        #endregion

        #region Private Events

        /// <summary>
        /// LaunchWeb is optional. When nothing is attached to it, the link does nothing.
        /// </summary>
        void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (LaunchWeb != null)
            {
                LaunchWeb(string.Concat(LinkUrl), Constants.BrowserOption.None, LinkUrl, Constants.InvestmentInsight);
            }
        }

        /// <summary>
        /// Preview handler, so these shortcuts run before the grid sees the key. Escape closes the
        /// report through the common form action. Alt shortcuts act only when the new order control
        /// is enabled, and each is limited to the reports where the action applies.
        /// </summary>
        void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    Common.CallFormActivity(GeneralEvents.Reference, this, this.ReportName, false);
                    return;
                }
                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Alt:
                        if (Constants.IsNewOrderControl)
                        {
                            // With Alt held down, WPF reports the letter in SystemKey rather than
                            // Key, so the switch reads SystemKey.
                            switch (e.SystemKey)
                            {
                                case Key.M:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        ProcessReportOption(ReportOptions.ModifyOrder);
                                    }
                                    break;
                                case Key.S:
                                    if (this.ReportName == ReportsName.DPSR)
                                    {
                                        ProcessReportOption(ReportOptions.SquareOffAllOffMarket);
                                    }
                                    else if (this.ReportName == ReportsName.NetPosition)
                                    {
                                        // One selected row squares off that position; two or more
                                        // square off all positions.
                                        if (gridReport.SelectedItems.Count < 2)
                                        {
                                            ProcessReportOption(ReportOptions.SquareOffOne);
                                        }
                                        else
                                        {
                                            ProcessReportOption(ReportOptions.SquareOffAll);
                                        }
                                    }
                                    else
                                    {
                                        ProcessReportOption(ReportOptions.BookProfit);
                                    }
                                    break;
                                case Key.C:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        ProcessReportOption(ReportOptions.CancelOrder);
                                    }
                                    break;
                                case Key.V:
                                    ProcessReportOption(ReportOptions.ViewDetail);
                                    break;
                                case Key.D:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        ProcessReportOption(ReportOptions.DuplicateOrder);
                                    }
                                    break;
                                case Key.T:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        ProcessReportOption(ReportOptions.ModifyToMarketOrder);
                                    }
                                    break;
                                case Key.N:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        ProcessReportOption(ReportOptions.NewOrder);
                                    }
                                    break;
                                case Key.W:
                                    ProcessReportOption(ReportOptions.EditWatch);
                                    break;
                                case Key.A:
                                    if (this.ReportName == ReportsName.NetPosition)
                                    {
                                        // Adding to a position needs a single row, so the shortcut
                                        // does nothing when several rows are selected.
                                        if (gridReport.SelectedItems.Count < 2)
                                        {
                                            ProcessReportOption(ReportOptions.AddOrder);
                                        }
                                    }
                                    break;
                                case Key.Q:
                                    if (this.ReportName == ReportsName.NetPosition)
                                    {
                                        ProcessReportOption(ReportOptions.SquareOffOffMarket);
                                    }
                                    break;
                                case Key.E:
                                    if (this.ReportName == ReportsName.Holding)
                                    {
                                        ProcessReportOption(ReportOptions.ExitOffMarket);
                                    }
                                    break;
                                case Key.R:
                                    if (this.ReportName == ReportsName.NetPosition ||
                                        this.ReportName == ReportsName.DPSR)
                                    {
                                        if (gridReport.SelectedItems.Count < 2)
                                        {
                                            ProcessReportOption(ReportOptions.ReverseOrder);
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case ModifierKeys.None:
                        switch (e.Key)
                        {
                            // The minus keys are swallowed with no modifier held, so the grid
                            // never receives them.
                            case Key.OemMinus:
                            case Key.Subtract:
                                e.Handled = true;
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UserControl_PreviewKeyDown-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards load progress for the order book, net position and DPSR reports. Other reports
        /// ignore progress. Note that the argument order is swapped when it is passed to
        /// UpdateProgressBar.
        /// </summary>
        public void UpdateReports(int currRecords, int totalRecords)
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.OrderBook:
                        UpdateProgressBar(totalRecords, currRecords);
                        break;
                    case ReportsName.NetPosition:
                    case ReportsName.DPSR:
                        UpdateProgressBar(totalRecords, currRecords);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateReports-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Integer percentage of loaded records. For example, 37 of 120 gives 3700 / 120 = 30. A
        /// total of zero or less leaves the bar unchanged, so there is no division by zero. The bar
        /// is hidden at 0 and at 100, so it shows only while a load is partway done.
        /// </summary>
        private void UpdateProgressBar(int totalRecords, int currRecords)
        {
            try
            {
                if (totalRecords > 0)
                {
                    // The product currRecords * 100 is computed in int, so it overflows past about
                    // 21 million records.
                    pbStatus.Value = (currRecords * 100 / totalRecords);
                    if (pbStatus.Value == 0 || pbStatus.Value == 100)
                    {
                        pbStatus.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        pbStatus.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateProgressBar-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        #endregion
    }
}
