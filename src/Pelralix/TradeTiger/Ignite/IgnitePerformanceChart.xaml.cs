/*
 * Shows one customer's trades as a bar chart with a summary title, and lets the user change trade
 * plan, asset type and distribution and then reload. A caller first calls LoadIgniteData, which
 * stores the customer and date range, picks the combo items and calls LoadTradePortfolio. The
 * get-data button later repeats that load with the stored range and the current combo choices.
 * LoadTradePortfolio adds one bar per record, each with a SeriesTag, and SetDiplayName builds the
 * title from the same list and fills the public totals. The custom draw handler colours and labels
 * each bar, and the mouse handlers show a tooltip from the tag of the bar under the pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Threading;
using System.Data;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;


namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Interaction logic for IgnitePerformanceChart.xaml
    /// </summary>
    public partial class IgnitePerformanceChart : UserControl
    {
        #region Private Varabales

        #region Exposed Veriables

        /// <summary>
        /// SetDiplayName writes these on each load, and callers can read them. Which of them change
        /// depends on the distribution type, and the others keep the values from an earlier call.
        /// </summary>
        public decimal TotalGain;
        public decimal TotalLoss;
        public decimal AvgGain;
        public decimal AvgLoss;
        public decimal Net;



        #endregion
        /// <summary>
        /// LoadIgniteData stores the range and customer here, and btnGetData_Click reuses them.
        /// Until the first LoadIgniteData call they are 0, 0 and empty.
        /// </summary>
        private int frDate;
        private int toDate;
        private string custID = string.Empty;
        private int C;

        #endregion

        /// <summary>
        /// SetDiplayName compares this exactly against "Weekly", "Monthly" and "Yearly"; any other
        /// value gives an empty title.
        /// </summary>
        public string selectedDistributionType = string.Empty;

        /// <summary>
        /// These are the last trade plan and asset type passed to the data store. They change only
        /// when a matching combo item is selected, so a value missing from a combo leaves the
        /// earlier one in place.
        /// </summary>
        public string AssetType = string.Empty;
        public string TradePlan = string.Empty;

        #region Constructor
        public IgnitePerformanceChart()
        {
            // The combos are filled after InitializeComponent, because the named controls exist
            // only once it has run. Asset type offers only F&O, and distribution starts at Weekly,
            // its first item.
            InitializeComponent();
            // Escape pressed while the control has focus asks the host window to close through
            // HandleEsc.
            this.KeyDown += new KeyEventHandler(HandleEsc);
            LoadTradePlanTypeCmb();
            cmbTradePlan.SelectedIndex = 0;
            int index = cmbAssetType.Items.Add("F&O");
            cmbAssetType.SelectedIndex = 0;
            index = cmbDistributionType.Items.Add("Weekly");
            index = cmbDistributionType.Items.Add("Monthly");
            index = cmbDistributionType.Items.Add("Yearly");
            cmbDistributionType.SelectedIndex = 0;
        }

        private void LoadTradePlanTypeCmb()
        {
            try
            {
                // If this call fails, the catch only logs, so the combo stays empty and
                // btnGetData_Click then refuses to load and shows a warning.
                var lstTradePlanType = IgniteCall.GetTradePlanType();
                if (lstTradePlanType != null && lstTradePlanType.Length > 0)
                {
                    for (int i = 0; i < lstTradePlanType.Length; i++)
                    {
                        int index = cmbTradePlan.Items.Add(lstTradePlanType[i]);
                    }
                }
                else
                {
                    // When the service returns no plan types, a single All entry keeps the combo
                    // usable.
                    int index = cmbTradePlan.Items.Add("All");
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogMessage(GeneralEvents.Reference, this, "Exception occured while fetching Trade Plan Type " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void LoadIgniteData(string tradeType, string assetType, int frm, int to, string custID)
        {
            this.frDate = frm;
            this.toDate = to;
            this.custID = custID;
            // Each load starts again from the first distribution, Weekly, whatever was chosen
            // before.
            cmbDistributionType.SelectedIndex = 0;

            //To set selected item in Asset Type
            if (cmbAssetType.Items.Contains(assetType))
            {
                cmbAssetType.SelectedIndex = cmbAssetType.Items.IndexOf(assetType);
                AssetType = Convert.ToString(cmbAssetType.SelectedItem);
            }
            //To set selected item in Trade Type
            if (cmbTradePlan.Items.Contains(tradeType))
            {
                cmbTradePlan.SelectedIndex = cmbTradePlan.Items.IndexOf(tradeType);
                TradePlan = Convert.ToString(cmbTradePlan.SelectedItem);
            }

            // This is read after the reset above, so the title built by this load is the Weekly
            // summary.
            selectedDistributionType = Convert.ToString(cmbDistributionType.SelectedItem);

            this.LoadTradePortfolio(TradePlan, AssetType, frDate, toDate);

        }

        /// <summary>
        /// Draws the customer's trades of that trade plan and asset type between the two dates
        /// (yyyyMMdd) from the shared performance store, one bar a trade, each carrying its
        /// SeriesTag, and shows the summary of the selected distribution as the chart's title.
        /// </summary>
        private void LoadTradePortfolio(string tradePlan, string assetType, int fromDate, int toDate)
        {
            try
            {
                // The shared store does the filtering by customer, plan, asset type and range. A
                // null result makes the foreach throw, and the catch logs it after the old bars
                // have been cleared.
                List<IgnitePerformance> lstIgnitData = IgnitePerfData.RefIgnitePerformance.GetSpecificCustomerPerfData(custID, tradePlan, assetType, fromDate, toDate);
                // Clearing first stops a reload from stacking new bars onto those of the previous
                // load.
                barSeries.Points.Clear();
                foreach (IgnitePerformance perf in lstIgnitData)
                {
                    SeriesPoint point = new SeriesPoint();
                    // The display date becomes the bar's argument and the decimal profit or loss
                    // its height, so losses draw below zero.
                    point.Argument = perf.DisplayOrderDate;
                    point.Value = Convert.ToDouble(perf.ProfitLoss);
                    // The values are kept as text for the label and tooltip. The draw handler
                    // parses ProfitLoss back to a decimal to pick the bar colour, and both
                    // conversions use the current culture.
                    point.Tag = new SeriesTag
                    {
                        ScripName = perf.IgomScripName,
                        TradePlan = perf.IgtTradeType,
                        AssetType = perf.AssetType,
                        EntryPrice = Convert.ToString(perf.IgomExecPrice),
                        ExitPrice = Convert.ToString(perf.IgomSqOffPrice),
                        Qty = Convert.ToString(perf.IgomExecQty),
                        ProfitLoss = Convert.ToString(perf.ProfitLoss),
                        OrderDate = perf.DisplayOrderDate
                    };
                    barSeries.Points.Add(point);
                }
                // The title is built from the same list as the bars, after all of them have been
                // added.
                chartTitle.Content = SetDiplayName(lstIgnitData);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogMessage(GeneralEvents.Reference, "Exception occurred while loading trade portfolio", ex);
            }
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Escape is acted on, and the event is not marked handled.
                if (e.Key == Key.Escape)
                {
                    GeneralEvents.Reference.RaiseCloseWindowHandler(this, "isEscPressed", false);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogMessage(GeneralEvents.Reference, "Exception occurred while handling key event from positions", ex);
            }
        }

        public string SetDiplayName(List<IgnitePerformance> lstIgnitData)
        {
            try
            {
                // A null list gives an empty title and leaves the public totals untouched.
                if (lstIgnitData == null)
                {
                    return string.Empty;
                }

                int gainerscount = 0;
                int loserscount = 0;

                // Each case returns its own text, and an unknown type falls through to the empty
                // string at the end.
                switch (selectedDistributionType)
                {
                    case "Monthly":
                        {
                            // Trades with zero profit or loss count on neither side and add to
                            // neither total. Example: 100, 50, 0 and -30 give 2 gainers, 1 loser,
                            // TotalGain 150, TotalLoss -30, Net 120, AvgGain 75 and AvgLoss -30.
                            gainerscount = lstIgnitData.Count(p => p.ProfitLoss > 0);
                            loserscount = lstIgnitData.Count(p => p.ProfitLoss < 0);
                            TotalGain = lstIgnitData.Where(p => p.ProfitLoss > 0).Select(p => p.ProfitLoss).ToList().Sum();
                            TotalLoss = lstIgnitData.Where(p => p.ProfitLoss < 0).Select(p => p.ProfitLoss).ToList().Sum();
                            Net = TotalGain + TotalLoss;

                            // This guard prevents division by zero. When there are no gainers,
                            // AvgGain is not reassigned and keeps its earlier value.
                            if ((TotalGain > 0) && (gainerscount > 0))
                            {
                                // The average is rounded to two places; for example, 100 over 3
                                // gainers gives 33.33.
                                AvgGain = Math.Round(decimal.Divide(TotalGain, Convert.ToDecimal(gainerscount)), 2);
                            }

                            if ((TotalLoss < 0) && (loserscount > 0))
                            {
                                AvgLoss = Math.Round(decimal.Divide(TotalLoss, Convert.ToDecimal(loserscount)), 2);
                            }

                            // Profit values get a literal plus sign in front, while losses carry
                            // their own minus sign. Each value goes through Utility.Round with the
                            // #.## pattern before formatting.
                            return string.Format("Tot.Prof: [ +{0} ] , Tot.Loss: [ {1} ] , Net.Prof: [ {2} ] , Avg.Prof: [ +{3} ] , Avg.Loss: [ {4} ]", Utility.Round(ref TotalGain, "#.##"), Utility.Round(ref TotalLoss, "#.##"), Utility.Round(ref Net, "#.##"), Utility.Round(ref AvgGain, "#.##"), Utility.Round(ref AvgLoss, "#.##"));
                        }
                    case "Weekly":
                        {
                            // Only the profit side is used here; if no trade made a profit, the
                            // title is empty.
                            gainerscount = lstIgnitData.Count(p => p.ProfitLoss > 0);
                            TotalGain = lstIgnitData.Where(p => p.ProfitLoss > 0).Select(p => p.ProfitLoss).ToList().Sum();

                            if ((TotalGain > 0) && (gainerscount > 0))
                            {
                                AvgGain = Math.Round(decimal.Divide(TotalGain, Convert.ToDecimal(gainerscount)), 2);
                                return string.Format("Total Profit: [ +{0} ] , Avg. Profit: [ +{1} ] ", Utility.Round(ref TotalGain, "#.##"), Utility.Round(ref AvgGain, "#.##"));
                            }

                            return string.Empty;
                        }
                    case "Yearly":
                        {
                            loserscount = lstIgnitData.Count(p => p.ProfitLoss < 0);
                            TotalLoss = lstIgnitData.Where(p => p.ProfitLoss < 0).Select(p => p.ProfitLoss).ToList().Sum();

                            if ((TotalLoss < 0) && (loserscount > 0))
                            {
                                AvgLoss = Math.Round(decimal.Divide(TotalLoss, Convert.ToDecimal(loserscount)), 2);
                                return string.Format("Total Profit: [ +{0} ] , Avg. Profit: [ +{1} ] ", Utility.Round(ref TotalGain, "#.##"), Utility.Round(ref AvgGain, "#.##"));
                            }

                            return string.Empty;
                        }
                    default:
                        break;
                }

                return string.Empty;

            }
            catch (Exception exx)
            {
                // Any failure while building the summary is logged and gives an empty title, while
                // the bars already added stay on the chart.
                ExceptionUtility.LogMessage(GeneralEvents.Reference, "Exception occurred while setting display name for ignite", exx);
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// get custom draw series data to get values for series.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartControl1_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            try
            {
                // Points without a SeriesTag keep the chart's default colour and label.
                SeriesTag seriesTag = e.SeriesPoint.Tag as SeriesTag;

                if (seriesTag == null)
                    return;

                // Zero counts as a loss and draws red, and a null ProfitLoss converts to 0 and is
                // red too. Text that is not a number throws, is logged, and leaves that point with
                // its defaults.
                if (Convert.ToDecimal(seriesTag.ProfitLoss) > 0)
                {
                    e.DrawOptions.Color = Colors.Green;
                }
                else
                {
                    e.DrawOptions.Color = Colors.Red;
                }

                // The label joins the scrip name and the profit or loss text with " : ".
                e.LabelText = string.Concat(seriesTag.ScripName, " : ", seriesTag.ProfitLoss);

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogMessage(GeneralEvents.Reference, "Exception occured while loading ignite performance ", ex);
            }
        }

        private void chartControl1_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                // Hit testing needs the pointer position in chart coordinates, while the popup
                // offsets below are taken relative to this control.
                System.Windows.Point position = e.GetPosition(chartControl1);
                ChartHitInfo info = chartControl1.CalcHitInfo(position);
                if (info != null && info.SeriesPoint != null)
                {
                    SeriesTag seriesTag = info.SeriesPoint.Tag as SeriesTag;
                    // The text is refilled only when the point carries a SeriesTag. The eight
                    // values are passed in this order, so the resource string's placeholders {0}
                    // to {7} receive them in the same order.
                    if (seriesTag != null)
                        txtToolTip.Text = string.Format(Resource.PERFORMANCESELECTEDTOOLTIP,
                                                        seriesTag.ScripName,
                                                        seriesTag.TradePlan,
                                                        seriesTag.AssetType,
                                                        seriesTag.EntryPrice,
                                                        seriesTag.ExitPrice,
                                                        seriesTag.Qty,
                                                        seriesTag.ProfitLoss,
                                                        seriesTag.OrderDate
                        );

                    position = e.GetPosition(this);
                    // The popup is placed 20 pixels to the right of and below the pointer.
                    toolTipForSelectedPerformance.HorizontalOffset = position.X + 20;
                    toolTipForSelectedPerformance.VerticalOffset = position.Y + 20;
                    toolTipForSelectedPerformance.IsOpen = true;

                    // The cursor is an arrow over a bar and a hand elsewhere on the chart.
                    Cursor = Cursors.Arrow;
                }
                else
                {
                    toolTipForSelectedPerformance.IsOpen = false;
                    Cursor = Cursors.Hand;
                }
            }
            catch (Exception ec)
            {
                ExceptionUtility.LogMessage(GeneralEvents.Reference, this, "Exception occured while IgnitePerformanceChart.CustomChart1_MouseMove with details::" + ec.Message + " - " + ec.StackTrace);
            }
        }

        private void chartControl1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // MouseMove no longer fires once the pointer has left the chart, so the popup is
            // closed here.
            toolTipForSelectedPerformance.IsOpen = false;
        }

        /// <summary>
        /// Turns the chart between vertical and horizontal bars.
        /// </summary>
        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
            // The cast requires the chart's diagram to be an XYDiagram2D, and each click flips the
            // current orientation.
            XYDiagram2D diagram = (XYDiagram2D)chartControl1.Diagram;
            diagram.Rotated = !diagram.Rotated;
        }

        private void btnGetData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The plan combo is empty only when LoadTradePlanTypeCmb failed, and then loading
                // is refused with a warning.
                if (cmbTradePlan.Items.Count <= 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select Trade Type.",
                                                                                                                       Constants.ApplicationTitle,
                                                                                                                       CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                                                                       CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                if (cmbAssetType.Items.Count <= 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select Asset Type.",
                                                                                                                            Constants.ApplicationTitle,
                                                                                                                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                                                                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                if (cmbDistributionType.SelectedItem != null)
                {
                    selectedDistributionType = Convert.ToString(cmbDistributionType.SelectedItem);
                }
                if (cmbAssetType.SelectedItem != null)
                {
                    AssetType = Convert.ToString(cmbAssetType.SelectedItem);
                }
                if (cmbTradePlan.SelectedItem != null)
                {
                    TradePlan = Convert.ToString(cmbTradePlan.SelectedItem);
                }
                // Unlike LoadIgniteData, this keeps the distribution the user picked, so the title
                // can be the Monthly or Yearly summary.
                this.LoadTradePortfolio(TradePlan, AssetType, frDate, toDate);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogMessage(GeneralEvents.Reference, "Exception occurred in btnGetData_Click", ex);
            }
        }
    }
}
