using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using WinFormChartConstants = Pelralix.TradeTiger.Chart.WinFormChartConstant;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Various grpahs (indictors and overlays) that are to be plotted
    /// on the basis that they are inherited from the graphDesigner class
    /// 
    /// The parent control that will house any number of graphs subsequently
    /// plots then seperartely on the basis of the mode in which it is to
    /// plot (relative or regular)
    /// </summary>
    public partial class GraphDesigner : IDisposable
    {
        /// <summary>
        /// Draws one line per value series of a study for the bar at index. Series keyed
        /// "Indicator" or "IndyName" and empty series are skipped. Each drawn line is placed one
        /// label height below the previous one, using the running vert total.
        /// </summary>
        public void DrawDataWindowPR(Graphics dc, GraphDesigner gr, int index)
        {
            // index is the bar under the cursor, matched against each point's Day.
            int a = index;

            // One brush variable is shared by all series. The inner finally disposes it after each
            // key, so every iteration creates its own brush before drawing.
            SolidBrush sbr = null;

            try
            {
                int vert = 0;

                // Only studies expose ValuesCollection. Any other graph draws nothing here.
                if (gr is IStudy)
                {
                    IStudy i = (IStudy)gr;
                    foreach (string k in i.ValuesCollection.Keys)
                    {
                        try
                        {
                            if (k.Equals("Indicator") || k.Equals("IndyName")) { continue; }
                            if (i.ValuesCollection[k].Count <= 0) { continue; }

                            // These bounds assume the series is stored in ascending Day order, so
                            // First and Last give its range.
                            int last = i.ValuesCollection[k].Last().Day;
                            int first = i.ValuesCollection[k].First().Day;

                            string s1 = k;

                            // A bar after the last Day, or before the first Day, is skipped.
                            // With first = 10 and last = 50, indexes 10 through 50 are drawn.
                            if (a > last || a < first)
                            {
                                continue;
                            }
                            else
                            {
                                if (parent.iscurrency)
                                {
                                    sbr = new SolidBrush(this.GraphColor);

                                    // Last() on the matching points throws
                                    // InvalidOperationException when no point has Day == index.
                                    // That can happen inside the range if the series has gaps.
                                    // The general catch below logs it, and
                                    // drawing continues with the next key.
                                    dc.DrawString(s1.ToString() + ": " + i.ValuesCollection[k].Where(x => x.Day == a).Select(x => x.Value.ToString("N2")).Last().ToString(), this.fontLabel, sbr, (this.parent.Width - this.parent.DataWindowXAddition), (this.DataWindowYAddition + this.fontLabel.Height + this.FontHeight + vert));
                                }
                                else
                                {
                                    sbr = new SolidBrush(this.GraphColor);

                                    dc.DrawString(s1.ToString() + ": " + i.ValuesCollection[k].Where(x => x.Day == a).Select(x => x.Value.ToString("N2")).Last().ToString(), this.fontLabel, sbr, (this.parent.Width - this.parent.DataWindowXAddition), (this.DataWindowYAddition + this.fontLabel.Height + this.FontHeight + vert));
                                }
                            }

                            // vert grows by one label height per drawn series and offsets the
                            // next line.
                            vert += this.fontLabel.Height;
                        }
                        catch (ArgumentNullException ex)
                        {
                            GeneralEvents.Reference.TransmitErrorStack(this, "Error While Initializing DrawDataWindowPR" + ex.ToString());
                        }
                        catch (FormatException ex)
                        {
                            GeneralEvents.Reference.TransmitErrorStack(this, "Error While Initializing DrawDataWindowPR" + ex.ToString());
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.TransmitErrorStack(this, "Error While Initializing DrawDataWindowPR" + ex.ToString());
                        }
                        finally
                        {
                            if (sbr != null)
                            {
                                sbr.Dispose();
                            }
                        }
                    }
                }
            }
            catch (FormatException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While Initializing DrawDataWindowPR" + ex.ToString());
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While Initializing DrawDataWindowPR" + ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While Initializing DrawDataWindowPR" + ex.ToString());
            }
        }

        /// <summary>
        /// Draws the bar's time in the data window, one label height lower when the graph sits at
        /// YPosition 1. The label is drawn only if the pane is taller than a label plus 8 pixels of
        /// margin.
        /// </summary>
        private void DrawTimeInDataWindow(Graphics a, int index)
        {
            try
            {
                // Without loaded stock data there is no time axis to read.
                if (parent.StockValues == null)
                {
                    return;
                }

                // This guards the Time lookup. An index at or beyond the bar count draws nothing
                // rather than throwing.
                if (parent.StockValues.OHLCV.Time.Count > index)
                {
                    if (this.YPosition == 1)
                    {
                        if (fontLabel.Height + 8 < this.MaxHeight)
                        {
                            var time = parent.StockValues.OHLCV.Time[index];
                            // Time holds tick counts, which are converted to a DateTime for
                            // display.
                            var toDateTime = time.TickCountToDateTime();
                            // The colour comes from the theme engine, so time text follows the
                            // active theme. The using block disposes the brush after each draw.
                            using (Brush b1 = new SolidBrush(ApplicationHelper.Reference.ThemeEngine.GetColorByName(WinFormChartConstants.DATAWINDOW_TIME_STR_COLOR)))
                                a.DrawString(toDateTime.ToString(), this.fontLabel, b1, (this.parent.Width - this.parent.DataWindowXAddition), (this.DataWindowYAddition + (this.fontLabel.Height * 2) + this.FontHeight));
                        }
                    }
                    else
                    {
                        if (fontLabel.Height + 8 < this.MaxHeight)
                        {
                            var time = parent.StockValues.OHLCV.Time[index];
                            var toDateTime = time.TickCountToDateTime();
                            using (Brush b1 = new SolidBrush(ApplicationHelper.Reference.ThemeEngine.GetColorByName(WinFormChartConstants.DATAWINDOW_TIME_STR_COLOR)))
                                a.DrawString(toDateTime.ToString(), this.fontLabel, b1, (this.parent.Width - this.parent.DataWindowXAddition), (this.DataWindowYAddition + this.FontHeight));
                        }
                    }
                }
            }
            catch (FormatException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawTimeInDataWindow") + "," + ex.Message + "-" + ex.StackTrace);
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawTimeInDataWindow") + "," + ex.Message + "-" + ex.StackTrace);
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawTimeInDataWindow") + "," + ex.ToString());
            }
        }

        /// <summary>
        /// Method to draw Nifty and Sensex values on data window
        /// </summary>
        /// <param name="a">Graphcs object</param>
        private void DrawNiftySensex(Graphics a, int index)
        {
            //Draws Nifty and Sensex Values on data window 
            List<Pen> lpen = new List<Pen> { redPen, greenPen };

            SolidBrush sbr0 = null;
            SolidBrush sbr1 = null;

            try
            {
                // sbr0 takes the first pen's colour. Nifty always uses it, and so does Sensex when
                // the overlay is not its own graph.
                sbr0 = new SolidBrush(lpen.ElementAt(0).Color);

                // The two GraphType checks are independent. A graph matches at most one of them,
                // so only one value line is drawn per call.
                if (GraphType == WinFormChartConstants.GraphType.Nifty)
                {

                    if (isSelfGraph)
                    {
                        if (fontLabel.Height + 8 < this.MaxHeight)
                        {
                            // index goes straight into lstNiftyData with no bounds or null check.
                            // An index outside the list throws ArgumentOutOfRangeException, which
                            // is caught and logged by the general catch.
                            float niftyclose = Convert.ToSingle(parent.lstNiftyData[index].CloseValue);
                            // Round-tripping through a string keeps the float value. The number is
                            // then shown with "N2", meaning two decimals with group separators.
                            var num = Convert.ToSingle(niftyclose.ToString());

                            // Both branches draw the same text, so iscurrency currently has no
                            // visible effect here.
                            if (parent.iscurrency)
                            {
                                a.DrawString("NIFTY: " + num.ToString("N2"), this.fontLabel,
                                    sbr0, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition));
                            }
                            else
                            {
                                a.DrawString("NIFTY: " + num.ToString("N2"), this.fontLabel,
                                    sbr0, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition));

                            }
                        }
                    }
                    else
                    {
                        if (fontLabel.Height + 8 < this.MaxHeight)
                        {
                            float niftyclose = Convert.ToSingle(parent.lstNiftyData[index].CloseValue);
                            var num = Convert.ToSingle(niftyclose.ToString());

                            if (parent.iscurrency)
                            {
                                a.DrawString("NIFTY: " + num.ToString("N2"), this.fontLabel,
                                    sbr0, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition + 80));
                            }
                            else
                            {
                                a.DrawString("NIFTY: " + num.ToString("N2"), this.fontLabel,
                                    sbr0, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition + 80));
                            }
                        }
                    }
                }

                if (GraphType == WinFormChartConstants.GraphType.Sensex)
                {
                    if (isSelfGraph)
                    {
                        // Only this path checks lstSensexData for null. The path that is not its
                        // own graph indexes the list without that check.
                        if (fontLabel.Height + 8 < this.MaxHeight && parent.lstSensexData != null)
                        {
                            float sensexclose = Convert.ToSingle(parent.lstSensexData[index].CloseValue);
                            var num = Convert.ToSingle(sensexclose.ToString());

                            // sbr1 takes the second pen's colour, but only the Sensex self graph
                            // uses it.
                            sbr1 = new SolidBrush(lpen.ElementAt(1).Color);

                            if (parent.iscurrency)
                            {
                                a.DrawString("SENSEX: " + num.ToString("N2"), this.fontLabel,
                                    sbr1, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition));
                            }
                            else
                            {
                                a.DrawString("SENSEX: " + num.ToString("N2"), this.fontLabel,
                                    sbr1, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition));
                            }
                        }
                    }
                    else
                    {
                        if (fontLabel.Height + 8 < this.MaxHeight)
                        {
                            float sensexclose = Convert.ToSingle(parent.lstSensexData[index].CloseValue);
                            var num = Convert.ToSingle(sensexclose.ToString());

                            if (parent.iscurrency)
                            {
                                a.DrawString("SENSEX: " + num.ToString("N2"), this.fontLabel,
                                    sbr0, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition + 90));
                            }
                            else
                            {
                                a.DrawString("SENSEX: " + num.ToString("N2"), this.fontLabel,
                                    sbr0, (this.parent.Width - this.parent.DataWindowXAddition),
                                    (this.DataWindowYAddition + 90));
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawNiftySensex") + ex.ToString());
            }
            catch (FormatException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawNiftySensex") + ex.ToString());
            }
            catch (OverflowException ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawNiftySensex") + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TransmitErrorStack(this, "Error While" + "-" + ("Initializing DrawNiftySensex") + ex.ToString());
            }
            finally
            {
                if (sbr0 != null)
                {
                    sbr0.Dispose();
                }

                if (sbr1 != null)
                {
                    sbr1.Dispose();
                }
            }
        }
    }
}
