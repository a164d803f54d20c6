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
    public partial class CashReportWindow
    {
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
                                        if (gridOtherReports.SelectedItems.Count < 2)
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
                                        if (gridOtherReports.SelectedItems.Count < 2)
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
                                        if (gridOtherReports.SelectedItems.Count < 2)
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
    }
}
