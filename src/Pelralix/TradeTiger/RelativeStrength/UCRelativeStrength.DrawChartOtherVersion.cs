/*
 * Rebuilds the relative strength bar chart for the selected contract, choosing one of three
 * layouts from ChangesRSICompareButtonClick. Value 1 ranks the rows of bv around the selected
 * stock by RSIDifference. Values 0 and 2 interleave paired points for FirstStockName and
 * SecondStockName, taken from GetCompareData over cr. Value 3 ranks the rows of cr around the
 * selected stock. Every path clears the points of the series held in ds, then refills them in a
 * fixed order and calls UpdateRangByNoOfDays on dr. The finally block calls EnableControls(true)
 * on every exit.
 */
using DevExpress.Xpf.Charts;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// Interaction logic for UCRelativeStrength.xaml
    /// </summary>
    public partial class UCRelativeStrength : UserControl
    {
        /// <summary>
        /// Reads shared state (bv, cr, FirstStockName, SecondStockName, SelectedDateRange,
        /// ChangesRSICompareButtonClick, RelativeStrengthTypeSelection) and writes cs, ct, cu, cv,
        /// dc, ca and db, so those inputs must be set before calling. It returns nothing and
        /// reports problems only through message boxes and the log.
        /// </summary>
        private void DrawRelativeStrengthChart()
        {
            // Any exception in the body reaches the outer catch and is logged instead of
            // propagating to the caller. Examples are a contract string without a '|' or a failed
            // diagram cast in layout 1.
            try
            {
                #region Declarations

                // dc is reset before any branch, so a run that finds no selected stock leaves zero
                // rather than the previous stock's rounded value.
                dc = 0;
                // The contract string is split on '|': for "A|B" the company code is "A" and the
                // scrip code is "B". With no '|', the index [1] throws IndexOutOfRangeException,
                // which lands in the outer catch.
                string SelectedContract = GetSelectedContract();
                string buyerCompanyCode = SelectedContract.Split('|')[0];
                string buyerScripCode = SelectedContract.Split('|')[1];

                // series is a local alias of ds, so points added below go straight onto that
                // series; when ds is null, layouts 1, 0 and 2 add nothing.
                BarSideBySideSeries2D series = ds;

                // remove all points on graph
                if (series != null)
                {
                    // Clearing first means each call redraws from scratch instead of appending to
                    // the previous chart.
                    series.Points.Clear();
                }

                #endregion

                // Value 1 is the single-stock ranking over bv; other values go to the switch
                // below. Values outside 0, 2 and 3 leave a cleared chart with no points.
                if (ChangesRSICompareButtonClick == 1)
                {
                    dg.IsEnabled = true;
                    dl.IsEnabled = false;
                    // SingleStockByDate records the layout drawn: 1 here, 2 for both compare cases
                    // and 3 for the range case.
                    SingleStockByDate = 1;
                    di.IsEnabled = true;
                    dd.Visibility = Visibility.Visible;

                    // Copy entire List
                    cs = new List<RSIDataSelective>(bv);
                    cu = new List<RSIDataSelective>();
                    cv = new List<RSIDataSelective>();

                    // selectedValues holds the RSIDifference of every row matching both codes, but
                    // only its first element serves as the pivot below. When it is empty,
                    // FirstOrDefault returns 0, so the pivot becomes zero.
                    List<decimal> selectedValues = cs.Where(x => x.strBuyerCompanyCode == buyerCompanyCode &&
                                                                 x.strBuyerScripCode == buyerScripCode)
                                                     .Select(x => x.RSIDifference).ToList();

                    // An empty match shows an alert but does not return, so execution goes on. ct
                    // then comes out empty as well because it uses the same filter, and the else
                    // branch further down shows a second alert.
                    if (selectedValues.Count <= 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgres = CustomMessageBox.CustomMessageBox.Show("No data found for " + FirstStockName + " : " + SelectedDateRange, "Relative Strength", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        GeneralEvents.Reference.LogToFile(this, "Alert box shown, message: No data found for " + FirstStockName + " : " + SelectedDateRange);
                    }

                    // selected stock
                    ct = cs.Where(x => x.strBuyerCompanyCode == buyerCompanyCode &&
                                       x.strBuyerScripCode == buyerScripCode).ToList<RSIDataSelective>();

                    // stocks above and below the selected stock
                    cu = cs.Where(x => x.strBuyerScripCode != buyerScripCode &&
                                       x.RSIDifference > selectedValues.FirstOrDefault()).ToList<RSIDataSelective>();
                    // These neighbour filters exclude rows by scrip code only, so a row with the
                    // selected scrip under another company code is dropped as well. A row whose
                    // RSIDifference equals the pivot exactly lands in neither cu nor cv.
                    cv = cs.Where(x => x.strBuyerScripCode != buyerScripCode &&
                                       x.RSIDifference < selectedValues.FirstOrDefault()).ToList<RSIDataSelective>();

                    // Both lists are sorted ascending, so drawing cv, then ct, then cu lays the
                    // bars out by RSIDifference. For a pivot of 1.5 and others at 2.0, -1.0 and
                    // 0.2, the order is -1.0, 0.2, the selected stock, then 2.0.
                    cu = cu.OrderBy(x => x.RSIDifference).ToList<RSIDataSelective>();
                    cv = cv.OrderBy(x => x.RSIDifference).ToList<RSIDataSelective>();

                    // Only the first selected row sets dc, but every row in ct is drawn.
                    if (ct.Count > 0)
                    {
                        // Math.Round to two digits uses round-half-to-even by default, so 0.125
                        // becomes 0.12 and 0.375 becomes 0.38.
                        dc = Math.Round(ct[0].NetChangeOverClosePrice, 2);

                        //lower
                        foreach (var item in cv)
                        {
                            // Each bar takes the security code as its argument and the rounded
                            // NetChangeOverClosePrice as its height. The tag carries the code, the
                            // tick time, the same rounded value and the RSIDifference as text.
                            SeriesPoint point = new SeriesPoint();
                            point.Argument = item.SecurityCode;
                            SeriesTag tag = new SeriesTag();
                            tag.strTime = item.SecurityCode;
                            tag.TickTime = item.TickTime;
                            tag.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                            tag.Volume2 = item.RSIDifference.ToString();
                            point.Tag = tag;
                            point.Value = Math.Round(item.NetChangeOverClosePrice, 2);

                            if (series != null)
                            {
                                if (series.Points != null)
                                {
                                    series.Points.Add(point);
                                }
                            }
                        }

                        //selected
                        foreach (var item in ct)
                        {
                            // The selected stock's rows are added between the lower and upper
                            // groups, which places them at the pivot position.
                            SeriesPoint point = new SeriesPoint();
                            point.Argument = item.SecurityCode;
                            SeriesTag tag = new SeriesTag();
                            tag.strTime = item.SecurityCode;
                            tag.TickTime = item.TickTime;
                            tag.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                            tag.Volume2 = item.RSIDifference.ToString();
                            point.Tag = tag;
                            point.Value = Math.Round(item.NetChangeOverClosePrice, 2);

                            if (series != null)
                            {
                                if (series.Points != null)
                                {
                                    series.Points.Add(point);
                                }
                            }
                        }

                        //upper
                        foreach (var item in cu)
                        {
                            // Upper rows come last in ascending order, continuing the ranking from
                            // the lower group and the selected stock.
                            SeriesPoint point = new SeriesPoint();
                            point.Argument = item.SecurityCode;
                            SeriesTag tag = new SeriesTag();
                            tag.strTime = item.SecurityCode;
                            tag.TickTime = item.TickTime;
                            tag.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                            tag.Volume2 = item.RSIDifference.ToString();
                            point.Tag = tag;
                            point.Value = Math.Round(item.NetChangeOverClosePrice, 2);

                            if (series != null)
                            {
                                if (series.Points != null)
                                {
                                    series.Points.Add(point);
                                }
                            }
                        }

                        // The direct cast throws InvalidCastException when the diagram of dr is
                        // not an XYDiagram2D, and the outer catch then logs it.
                        RetrieveDataRange((XYDiagram2D)dr.Diagram, 5);
                        // The argument counts only neighbours, not the selected rows: 3 lower and
                        // 4 upper neighbours give (4 + 3) * 30 = 210.
                        UpdateRangByNoOfDays(dr, (cu.Count + cv.Count) * 30);

                        GeneralEvents.Reference.LogToFile(this, "RelativeStrength: Updating series for " + FirstStockName + ", " + SelectedDateRange);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgres = CustomMessageBox.CustomMessageBox.Show("No data found for selected date range " + FirstStockName + " : " + SelectedDateRange, "Relative Strength", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        GeneralEvents.Reference.LogToFile(this, "Alert box shown, message: No data found for " + FirstStockName + " : " + SelectedDateRange);
                    }
                }
                else
                {
                    // The names are captured once here; case 2 compares these locals while case 0
                    // reads the properties again.
                    string secondStock = SecondStockName;
                    string firstStock = FirstStockName;

                    // Every layout other than 1 starts with di disabled and dd hidden; case 3
                    // turns them back on.
                    di.IsEnabled = false;
                    dd.Visibility = Visibility.Hidden;

                    if (series != null && series.Points != null)
                    {
                        series.Points.Clear();
                    }

                    switch (ChangesRSICompareButtonClick)
                    {
                        // Case 0 replaces ChangesRSICompareButtonClick with
                        // RelativeStrengthTypeSelection, so the next call follows that selection
                        // rather than repeating this compare.
                        case 0:
                            {
                                dl.IsEnabled = true;
                                // The finally block still calls EnableControls(true) on every
                                // exit, so the controls end enabled once the method returns.
                                EnableControls(false);
                                dg.IsEnabled = false;
                                dh.IsEnabled = false;
                                IsCompareMode = true;
                                ChangesRSICompareButtonClick = RelativeStrengthTypeSelection;
                                SingleStockByDate = 2;

                                if (SecondStockName != FirstStockName)
                                {
                                    // compareData is the same list object as cr; the two Where
                                    // calls build new lists, each matched by exact security code.
                                    List<RSIDataSelective> compareData = cr;
                                    List<RSIDataSelective> firstStockData = compareData.Where(x => x.SecurityCode == FirstStockName).ToList<RSIDataSelective>();
                                    List<RSIDataSelective> secondStockData = compareData.Where(x => x.SecurityCode == SecondStockName).ToList<RSIDataSelective>();

                                    // GetCompareData pairs the two stocks' rows, and each returned
                                    // entry becomes two bars below: the first stock's, then the
                                    // second's.
                                    List<RSICompareData> compareList = GetCompareData(firstStockData, secondStockData);
                                    ListColorPicker = new List<ColorPicker>();

                                    foreach (var item in compareList)
                                    {
                                        double firstValue = Math.Round(Convert.ToDouble(item.FirstValue), 2);
                                        double secondValue = Math.Round(Convert.ToDouble(item.SecondValue), 2);

                                        List<ColorPicker> listColor = new List<ColorPicker>();
                                        ColorPicker colorPicker = new ColorPicker();
                                        colorPicker.TickTime = item.FirstTickTime;
                                        colorPicker.Value = secondValue;
                                        listColor.Add(colorPicker);

                                        if (series != null && series.Points != null)
                                        {
                                            SeriesPoint point = new SeriesPoint();
                                            // The argument joins the security code, cp and the
                                            // tick time, so each stock and tick gets its own slot.
                                            // With three compare entries, the series gets six
                                            // points alternating first stock, second stock.
                                            point.Argument = item.FirstSecurityCode + cp + item.FirstTickTime;
                                            SeriesTag tag = new SeriesTag();
                                            tag.strTime = item.FirstSecurityCode;
                                            tag.TickTime = item.FirstTickTime;
                                            tag.Value = firstValue;
                                            tag.Volume2 = item.FirstDifference.ToString();
                                            point.Tag = tag;
                                            point.Value = firstValue;
                                            series.Points.Add(point);

                                            SeriesPoint point2 = new SeriesPoint();
                                            point2.Argument = item.SecondSecurityCode + cp + item.SecondTickTime;
                                            SeriesTag tag2 = new SeriesTag();
                                            tag2.strTime = item.SecondSecurityCode;
                                            tag2.TickTime = item.SecondTickTime;
                                            tag2.Value = secondValue;
                                            tag2.Volume2 = item.SecondDifference.ToString();
                                            point2.Tag = tag2;
                                            point2.Value = secondValue;
                                            series.Points.Add(point2);
                                        }
                                    }

                                    // The count covers every row of both stocks, not just the
                                    // pairs returned by GetCompareData: 10 and 8 rows give (10 +
                                    // 8) * 30 = 540.
                                    UpdateRangByNoOfDays(dr, (firstStockData.Count + secondStockData.Count) * 30);
                                    // db is written only in this case, not in case 2.
                                    db = SecondStockName;

                                    GeneralEvents.Reference.LogToFile(this, "RelativeStrength: Updating compare series for " + SecondStockName + ", " + FirstStockName + ", " + SelectedDateRange);
                                }
                                else
                                {
                                    // When both names match, nothing is drawn and the series stays
                                    // empty after the earlier clear.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgres = CustomMessageBox.CustomMessageBox.Show("Please select two different stocks to compare", "Relative Strength", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                                break;
                            }

                        // Case 2 draws the same interleaved compare as case 0. It differs only in
                        // its control states, calls no EnableControls before the finally block and
                        // leaves db unchanged.
                        case 2:
                            {
                                dg.IsEnabled = true;
                                dl.IsEnabled = false;
                                IsCompareMode = true;
                                ChangesRSICompareButtonClick = RelativeStrengthTypeSelection;
                                SingleStockByDate = 2;

                                // The check uses the locals captured before the switch rather than
                                // the properties.
                                if (secondStock != firstStock)
                                {
                                    ListColorPicker = new List<ColorPicker>();

                                    List<RSIDataSelective> compareData = cr;
                                    List<RSIDataSelective> firstStockData = compareData.Where(x => x.SecurityCode == FirstStockName).ToList<RSIDataSelective>();
                                    List<RSIDataSelective> secondStockData = compareData.Where(x => x.SecurityCode == SecondStockName).ToList<RSIDataSelective>();

                                    List<RSICompareData> compareList = GetCompareData(firstStockData, secondStockData);
                                    ListColorPicker = new List<ColorPicker>();

                                    foreach (var item in compareList)
                                    {
                                        double firstValue = Math.Round(Convert.ToDouble(item.FirstValue), 2);
                                        double secondValue = Math.Round(Convert.ToDouble(item.SecondValue), 2);

                                        List<ColorPicker> listColor = new List<ColorPicker>();
                                        ColorPicker colorPicker = new ColorPicker();
                                        colorPicker.TickTime = item.FirstTickTime;
                                        colorPicker.Value = secondValue;
                                        listColor.Add(colorPicker);

                                        if (series != null && series.Points != null)
                                        {
                                            SeriesPoint point = new SeriesPoint();
                                            point.Argument = item.FirstSecurityCode + cp + item.FirstTickTime;
                                            SeriesTag tag = new SeriesTag();
                                            tag.strTime = item.FirstSecurityCode;
                                            tag.TickTime = item.FirstTickTime;
                                            tag.Value = firstValue;
                                            tag.Volume2 = item.FirstDifference.ToString();
                                            point.Tag = tag;
                                            point.Value = firstValue;
                                            series.Points.Add(point);

                                            SeriesPoint point2 = new SeriesPoint();
                                            point2.Argument = item.SecondSecurityCode + cp + item.SecondTickTime;
                                            SeriesTag tag2 = new SeriesTag();
                                            tag2.strTime = item.SecondSecurityCode;
                                            tag2.TickTime = item.SecondTickTime;
                                            tag2.Value = secondValue;
                                            tag2.Volume2 = item.SecondDifference.ToString();
                                            point2.Tag = tag2;
                                            point2.Value = secondValue;
                                            series.Points.Add(point2);
                                        }
                                    }

                                    // The same range formula as case 0, counting all rows of both
                                    // stocks.
                                    UpdateRangByNoOfDays(dr, (firstStockData.Count + secondStockData.Count) * 30);

                                    GeneralEvents.Reference.LogToFile(this, "RelativeStrength: Updating compare series by date for " + SecondStockName + ", " + FirstStockName);
                                }
                                else
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgres = CustomMessageBox.CustomMessageBox.Show("Please select a different stock to compare", "Relative Strength", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                                break;
                            }

                        // Case 3 ranks the rows of cr instead of bv. Its own try lets a failure
                        // here be logged under a separate label.
                        case 3:
                            {
                                dl.IsEnabled = false;
                                dg.IsEnabled = false;

                                if (ChangesRSICompareButtonClick != RelativeStrengthTypeSelection)
                                {
                                    ChangesRSICompareButtonClick = RelativeStrengthTypeSelection;
                                }

                                SingleStockByDate = 3;
                                di.IsEnabled = true;
                                dd.Visibility = Visibility.Visible;

                                try
                                {
                                    List<RSIDataSelective> otherStocksData = cr;
                                    // This filter drops only rows matching both the company and
                                    // the scrip code, unlike layout 1, which drops any row with
                                    // the selected scrip code.
                                    otherStocksData = otherStocksData.Where(x => !(x.strBuyerCompanyCode == buyerCompanyCode &&
                                                                                   x.strBuyerScripCode == buyerScripCode)).ToList<RSIDataSelective>();

                                    List<RSIDataSelective> allData = cr;
                                    ct = allData.Where(x => x.strBuyerCompanyCode == buyerCompanyCode &&
                                                            x.strBuyerScripCode == buyerScripCode).ToList<RSIDataSelective>();

                                    // When the selected stock is absent from cr, nothing is drawn
                                    // and no alert is shown, so the chart stays cleared.
                                    if (ct.Count > 0)
                                    {
                                        // ca is assigned from the first selected row here, before
                                        // the IsHigherThanSelected and IsLowerThanSelected filters
                                        // run on the next lines.
                                        ca = ct[0].RSIDifference;

                                        cu = otherStocksData.Where(IsHigherThanSelected).OrderBy(x => x.RSIDifference).ToList<RSIDataSelective>();
                                        cv = otherStocksData.Where(IsLowerThanSelected).OrderBy(x => x.RSIDifference).ToList<RSIDataSelective>();

                                        dc = Math.Round(ct[0].NetChangeOverClosePrice, 2);

                                        if (series != null || series.Points != null)
                                        {
                                            //lower
                                            foreach (var item in cv)
                                            {
                                                // Bars follow the same lower, selected, upper order
                                                // as layout 1, with the same argument, tag and
                                                // rounded height per row.
                                                SeriesPoint point = new SeriesPoint();
                                                point.Argument = item.SecurityCode;
                                                SeriesTag tag = new SeriesTag();
                                                tag.strTime = item.SecurityCode;
                                                tag.TickTime = item.TickTime;
                                                tag.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                                                tag.Volume2 = item.RSIDifference.ToString();
                                                point.Tag = tag;
                                                point.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                                                series.Points.Add(point);
                                            }

                                            //selected
                                            foreach (var item in ct)
                                            {
                                                SeriesPoint point = new SeriesPoint();
                                                point.Argument = item.SecurityCode;
                                                SeriesTag tag = new SeriesTag();
                                                tag.strTime = item.SecurityCode;
                                                tag.TickTime = item.TickTime;
                                                tag.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                                                tag.Volume2 = item.RSIDifference.ToString();
                                                point.Tag = tag;
                                                point.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                                                series.Points.Add(point);
                                            }

                                            //upper
                                            foreach (var item in cu)
                                            {
                                                SeriesPoint point = new SeriesPoint();
                                                point.Argument = item.SecurityCode;
                                                SeriesTag tag = new SeriesTag();
                                                tag.strTime = item.SecurityCode;
                                                tag.TickTime = item.TickTime;
                                                tag.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                                                tag.Volume2 = item.RSIDifference.ToString();
                                                point.Tag = tag;
                                                point.Value = Math.Round(item.NetChangeOverClosePrice, 2);
                                                series.Points.Add(point);
                                            }
                                        }

                                        // Here the cast uses as with a null check, so a diagram of
                                        // another type skips RetrieveDataRange instead of
                                        // throwing.
                                        XYDiagram2D diagram = dr.Diagram as XYDiagram2D;
                                        if (diagram != null)
                                        {
                                            RetrieveDataRange(diagram, 10);
                                        }

                                        // This range adds a fixed 90 and counts both the selected
                                        // rows and all other rows of cr: 1 selected and 6 others
                                        // give 90 + 7 * 30 = 300.
                                        UpdateRangByNoOfDays(dr, 90 + (ct.Count + otherStocksData.Count) * 30);
                                        EnableControls(true);

                                        GeneralEvents.Reference.LogToFile(this, "RelativeStrength: Updating series by range for " + SecondStockName + ", " + FirstStockName);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The inner catch logs the failure and re-enables controls,
                                    // then break leaves the switch, so the outer catch does not
                                    // run for this failure.
                                    GeneralEvents.Reference.LogException("Exception : DrawRelativeStrengthChart range view ", ex);
                                    EnableControls(true);
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch logs the exception under its own label and re-enables controls
                // before the finally block runs.
                GeneralEvents.Reference.LogException(" Exception : SetRelativeStrengthSingleton ", ex);
                EnableControls(true);
            }
            finally
            {
                // The finally block runs after every path, including both catches, so
                // EnableControls(true) is always the last call. After a caught failure it runs a
                // second time.
                EnableControls(true);
            }
        }
    }
}
