/*
 * Copies the values shown in this window's controls into the shared
 * GlobalChartSettings.chartSettingValues object, with one method each for the rectangle box, fib
 * time, fib arc and measure tool settings. Each method reads thicknesses, check states, a Tag from
 * one of two paired check controls, and the colors of control backgrounds, and writes them
 * directly into the global settings. The fib time and fib arc methods then pass the updated
 * settings, along with a series, to a Graph method. Each method wraps its work in one try block
 * that logs any exception and does not rethrow it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Writes the rectangle box values into the shared settings one field at a time. An
        /// exception partway through leaves the earlier fields updated and the later ones at their
        /// previous values.
        /// </summary>
        void SaveRectangleBoxSetting()
        {
            try
            {
                GlobalChartSettings.chartSettingValues.rectangleDrawingBoxThickness = (double)qd.Value;
                // IsChecked is a nullable bool, so .Value throws if it is null. The catch below
                // logs that exception, and the remaining assignments are skipped.
                GlobalChartSettings.chartSettingValues.rectangleBoxColorChangeAccToDirection = ND.IsChecked.Value;
                
                // Comparing with true treats a null IsChecked the same as false. So qf's Tag is
                // stored whenever qe is not checked, even when neither control is checked.
                if (qe.IsChecked == true)
                {
                    // Convert.ToInt32 returns 0 for a null Tag, and a Tag holding a non-numeric
                    // string throws into the catch.
                    GlobalChartSettings.chartSettingValues.rectangleLineBoxInterior = Convert.ToInt32(qe.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.rectangleLineBoxInterior = Convert.ToInt32(qf.Tag);

                    if (GlobalChartSettings.chartSettingValues.rectangleBoxLineColor != null)
                        GlobalChartSettings.chartSettingValues.rectangleBoxLineColor =
                            GlobalChartSettings.chartSettingValues.rectangleBoxLineColor.ToString();
                }

                GlobalChartSettings.chartSettingValues.rectangleDrawingEffect = MD.IsChecked.Value;
                
                Color colorBox, colorInterior;

                // Each background brush is reduced to a Color, and its four channels, including
                // alpha, are passed to SetColor. This keeps the transparency a user picked.
                colorBox = ColorCode.BrushToColor(pz.Background);
                colorInterior = ColorCode.BrushToColor(qa.Background);

                GlobalChartSettings.chartSettingValues.rectangleBoxColor = ColorCode.SetColor(colorBox.A, colorBox.R, colorBox.G, colorBox.B);
                GlobalChartSettings.chartSettingValues.rectangleBoxTransparentFillColor = ColorCode.SetColor(colorInterior.A, colorInterior.R, colorInterior.G, colorInterior.B);

                // For a fractional Value, Convert.ToInt32 rounds to the nearest integer with ties
                // going to even, so 2.5 becomes 2 and 3.5 becomes 4.
                GlobalChartSettings.chartSettingValues.rectanglePriceRoundFigure = Convert.ToInt32(qb.Value);
                GlobalChartSettings.chartSettingValues.rectangleShowLabel = LD.IsChecked.Value;
            }
            catch (Exception ex)
            {
                // Logs the message and the stack trace and then swallows the exception, so the
                // caller gets no signal that the save stopped early.
                Kernel_Log.Log.LogError(GeneralEvents.Reference, this, ErrorMsgText.SavingMeasureToolSettingError + SysException.GetExceptionMessage(ex) +
                                        SysException.GetStackTrace(ex));   
            }
        }

        /// <summary>
        /// Saves the fib time values using the same pattern as the rectangle method, then passes
        /// the updated settings to NoOfLines together with tempFibTimeSeries.
        /// </summary>
        private void SaveFibTimeSettings()
        {
            try
            {
                GlobalChartSettings.chartSettingValues.fibTimeLineThickness = (double)pr.Value;
                GlobalChartSettings.chartSettingValues.fibTimeShowLabel = KD.IsChecked.Value;
                GlobalChartSettings.chartSettingValues.fibTimeLineDashStyle = G; 

                // A null or false IsChecked on ps selects pt's Tag instead.
                if (ps.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.fibTimeLineFixedColor =
                        Convert.ToInt32(ps.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.fibTimeLineFixedColor =
                        Convert.ToInt32(pt.Tag);

                    if (GlobalChartSettings.chartSettingValues.fibTimeLineColor != null)
                        GlobalChartSettings.chartSettingValues.fibTimeLineColor = GlobalChartSettings.chartSettingValues.fibTimeLineColor.ToString();
                }
                GlobalChartSettings.chartSettingValues.fibTimeColorAccToDirection = JD.IsChecked.Value;
                GlobalChartSettings.chartSettingValues.fibTimeShowPrice = ID.IsChecked.Value;

                // Only one color control is read here, and its alpha channel is kept as it is.
                Color color = ColorCode.BrushToColor(pp.Background);
                GlobalChartSettings.chartSettingValues.fibTimeFillColor = ColorCode.SetColor(color.A, color.R, color.G, color.B);

                // Runs last so that it receives the settings object with every field above already
                // written. If any earlier assignment throws, this call never happens.
                Chart.Src.Graph.NoOfLines(GlobalChartSettings.chartSettingValues, tempFibTimeSeries);
            }
            catch (Exception ex)
            {
                Kernel_Log.Log.LogError(GeneralEvents.Reference, this, ErrorMsgText.SavingFibTimeZoneSettingError + SysException.GetExceptionMessage(ex) +
                                        SysException.GetStackTrace(ex));
            }
        }

        /// <summary>
        /// Saves the fib arc values in the same order as the fib time method, then passes the
        /// settings to NoOfCircles together with tempFibArcSeries.
        /// </summary>
        private void SaveFibArcSettings()
        {
            try
            {
                GlobalChartSettings.chartSettingValues.fibArcLineThickness = (double)om.Value;
                GlobalChartSettings.chartSettingValues.fibArcShowLabel = ED.IsChecked.Value;
                GlobalChartSettings.chartSettingValues.fibArcLineDashStyle = I;

                if (oo.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.fibArcLineFixedColor =
                        Convert.ToInt32(oo.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.fibArcLineFixedColor =
                        Convert.ToInt32(op.Tag);

                    if (GlobalChartSettings.chartSettingValues.fibArcLineColor != null)
                        GlobalChartSettings.chartSettingValues.fibArcLineColor = GlobalChartSettings.chartSettingValues.fibArcLineColor.ToString();
                }
                GlobalChartSettings.chartSettingValues.fibArcColorAccToDirection = DD.IsChecked.Value;
                // Three independent check states, each stored as its own flag, so any combination,
                // including none, can be saved.
                GlobalChartSettings.chartSettingValues.fibArc1 = CD.IsChecked.Value;
                GlobalChartSettings.chartSettingValues.fibArc2 = BD.IsChecked.Value;
                GlobalChartSettings.chartSettingValues.fibArc3 = AD.IsChecked.Value;

                Color color = ColorCode.BrushToColor(ok.Background);
                GlobalChartSettings.chartSettingValues.fibArcFillColor = ColorCode.SetColor(color.A, color.R, color.G, color.B);

                // Receives the fully updated settings, and is skipped if an earlier line throws.
                Chart.Src.Graph.NoOfCircles(GlobalChartSettings.chartSettingValues, tempFibArcSeries);
            }
            catch (Exception ex)
            {
                Kernel_Log.Log.LogError(GeneralEvents.Reference, this, ErrorMsgText.SavingFibArcSettingError + SysException.GetExceptionMessage(ex) +
                                        SysException.GetStackTrace(ex));
            }
        }

        /// <summary>
        /// Saves the measure tool values. Unlike the fib methods, it makes no Graph call, so any
        /// redraw has to come from elsewhere.
        /// </summary>
        private void SaveMeasureToolSettings()
        {
            try
            {
                GlobalChartSettings.chartSettingValues.measureToolLineThickness = (double)oz.Value;
                GlobalChartSettings.chartSettingValues.measureToolShowAngle = HD.IsChecked.Value;

                if (pa.IsChecked == true)
                {
                    GlobalChartSettings.chartSettingValues.measureToolFixedColor =
                        Convert.ToInt32(pa.Tag);
                }
                else
                {
                    GlobalChartSettings.chartSettingValues.measureToolFixedColor =
                        Convert.ToInt32(pb.Tag);

                    if (GlobalChartSettings.chartSettingValues.measureToolLineColor != null)
                        GlobalChartSettings.chartSettingValues.measureToolLineColor = GlobalChartSettings.chartSettingValues.measureToolLineColor.ToString();
                }
                GlobalChartSettings.chartSettingValues.measureToolTextColorAccordingDir = FD.IsChecked.Value;
                GlobalChartSettings.chartSettingValues.measureToolShowBar = GD.IsChecked.Value;
                
                Color color = ColorCode.BrushToColor(ow.Background);
                GlobalChartSettings.chartSettingValues.measureToolFillColor = ColorCode.SetColor(color.A, color.R, color.G, color.B);

                // Uses the same round-half-to-even conversion as the rectangle price setting, so a
                // value of 0.5 becomes 0.
                GlobalChartSettings.chartSettingValues.measureToolPriceRoundFigure = Convert.ToInt32(ox.Value);
            }
            catch (Exception ex)
            {
                Kernel_Log.Log.LogError(GeneralEvents.Reference, this, ErrorMsgText.SavingMeasureToolSettingError + SysException.GetExceptionMessage(ex) +
                                        SysException.GetStackTrace(ex));					
            }
        }
    }
}
