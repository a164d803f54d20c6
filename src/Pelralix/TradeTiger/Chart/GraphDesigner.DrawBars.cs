/*
 * Draws an indicator pane's bar series, and a centered message for panes whose studies have no
 * usable records. DrawBars paints the background and horizontal lines, then copies each output
 * series of the pane's study under a lock and keeps the records with positive Close. It draws one
 * vertical line per kept record after the first, scaled between the pane's minimum and maximum,
 * and adjusts the shared addition field for each record. OperationShortNameMsg walks the parent's
 * graphs at this pane's position and prints their short names after the message. Both methods
 * report exceptions through GeneralEvents.Reference.OnMessage and never rethrow them.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.DataModel;
using System.Drawing;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner : IDisposable
    {
        #region Methods
        /// <summary>
        /// Builds a comma-separated list of names for the studies at this pane's position and
        /// prints it after msg, centered in the pane. Any exception, for example from First() on an
        /// empty Output, is reported through OnMessage and nothing is drawn.
        /// </summary>
        private void OperationShortNameMsg(Graphics g, string msg = "No Record Found")
        {
            try
            {
                // opsname gathers the joined names and cnt counts them; flag2 is set once any
                // matching study has a partly populated series.
                string opsname = "";
                int cnt = 0;
                var gc = this.parent;
                bool flag2 = false;
                if (gc != null)
                {
                    foreach (var pair in gc.graphInstContainer)
                    {
                        // Only graphs stacked at the same position as this designer belong to the
                        // message.
                        if (pair.Value.position != this.position)
                        {
                            continue;
                        }
                        var objIndicator = pair.Value.param as IStudy;
                        // The container key is the fallback name, replaced by the operation's
                        // _shortName when that is not null.
                        string shortname = pair.Key;
                        if (objIndicator != null)
                        {
                            if (objIndicator.Operation._shortName != null)
                            {
                                shortname = objIndicator.Operation._shortName;
                            }
                        }
                        // Entries whose param is not an IStudy are skipped, so they add no name
                        // and do not raise cnt.
                        if (objIndicator == null)
                        {
                            continue;
                        }
                        var data = objIndicator.Output;
                        var firstdata = data.First();
                        // Counts the records of the first output series that have a positive
                        // Close.
                        int count = firstdata.Value.FindAll(s => s.Close > 0).Count();
                        firstdata = data.First();
                        if (firstdata.Value.Count() != 0)
                        {
                            firstdata = data.First();
                            // A non-empty series with some non-positive Close values sets flag2.
                            // For example, 5 records of which 3 have Close > 0 give 3 != 5, so the
                            // flag is set. Because the check below tests flag2 once, that one
                            // study stops the message for every study at this position.
                            if (firstdata.Value.Count() != count)
                            {
                                flag2 = true;
                                continue;
                            }
                        }
                        // An empty short name, including an empty key with no _shortName, falls
                        // back to the study's StudyName.
                        if (string.IsNullOrEmpty(shortname))
                        {
                            shortname = objIndicator.StudyName;
                        }
                        if (opsname.Equals(""))
                        {
                            opsname = shortname;
                        }
                        else
                        {
                            opsname = opsname + "," + shortname;
                        }
                        cnt = cnt + 1;
                    }
                }
                // The message is drawn only when no matching study has a partly populated series;
                // a study with an empty series still passes this check.
                if (!flag2)
                {
                    msg = msg + ":" + opsname;
                    Font aWFont = MiscTools.SetFont();
                    // The brush alpha shrinks as more studies are listed: one study gives 80, two
                    // give 40, three give 26 by integer division.
                    SolidBrush private_brSolid = MiscTools.GetBrush((byte)(80 / cnt), MiscTools.GetIndicatorNoRecordDataColor());
                    SizeF minLabel = g.MeasureString(msg, aWFont);
                    // x centers the measured text across the pane's width, and y sits at half the
                    // client area's height below top.
                    float x = width / 2f - minLabel.Width / 2f;
                    float y = top + recClientArea.Height / 2;
                    MiscFunc.Print(g, msg, aWFont, private_brSolid, x, y);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnMessage(this, string.Concat(
                    ex.Message,
                    "Exception occured in the method OperationShortNameMsg of GraphDesigner class - ",
                    name,
                    ex.StackTrace));
            }
        }
        /// <summary>
        /// Draws the study's output series as vertical lines, one per record after the first of
        /// each series. The x position moves one barWidth per record, and the y position comes from
        /// the record's Open and Close on the pane's value scale. indName is used only in error
        /// messages.
        /// </summary>
        private void DrawBars(Graphics g, string indName)
        {
            try
            {
                this.DrawBackground(g);
                float barWidth = this.parent.BarWidth;
                // The cast throws when IndicatorParams is not an IStudy; the catch blocks below
                // report that.
                var indicator = (IStudy)this.IndicatorParams;
                if (indicator.Output == null)
                {
                    return;
                }
                // The dictionary is copied so the loops walk a fixed set of keys, but each list in
                // it is the same list object as in Output, which is why each one is locked before
                // it is read.
                var data = new Dictionary<string, List<ResultData>>(indicator.Output);
                float startingPos = 0f;
                float stratingPosFractional = 0f;
                // Only the first series is checked; an empty first series stops drawing even if
                // later series have records.
                if (data[data.Keys.First()].Count == 0)
                {
                    return;
                }
                bool isDigitalValue = this.IsDigitalValue;
                if (this.isSelfGraph)
                {
                    // Self graphs and digital-value panes both draw horizontal lines between
                    // maxValue and minValue, differing only in the third flag.
                    this.DrawHorInLine(g, false, false, Convert.ToSingle(this.maxValue.ToString()), Convert.ToSingle(this.minValue.ToString()));
                }
                else if (isDigitalValue)
                {
                    this.DrawHorInLine(g, false, true, Convert.ToSingle(this.maxValue.ToString()), Convert.ToSingle(this.minValue.ToString()));
                }
                // The background and lines are already painted when a negative bar width stops
                // drawing here.
                if (barWidth < 0f)
                {
                    return;
                }
                // drawStyle holds the pens and the study's plot line type; the non-digital loop
                // only checks that it is non-null and non-empty before drawing.
                var drawStyle = EZToolsForm.InitIntArray();
                EZToolsForm.AssignArr(drawStyle, this.greenPen);
                EZToolsForm.AssignArr(drawStyle, this.redPen);
                EZToolsForm.AssignArr(drawStyle, MiscFunc.LineType(indicator.Operation._plotStyle));
                float numZero = 0f;
                float numZero2 = 0f;
                // numZero3 is pixels per value unit: the pane height less the label height,
                // divided by the value range. For example, 200 px less 20 px over a range of 90
                // gives 2 px per unit.
                float numZero3 = (this.height - this.recClientAreaLabel.Height) / float.Parse((this.maxValue - this.minValue).ToString());
                if (isDigitalValue)
                {
                    // Digital panes use whole-number bounds. A non-positive minimum becomes 0.01
                    // so its ceiling is 1, and the maximum is rounded up. For example, min -3 and
                    // max 9.2 give bounds 1 and 10, and 180 px over 9 units gives 20 px per unit.
                    float minimum = this.minValue;
                    if (minimum <= 0f)
                    {
                        minimum = 0.01f;
                    }
                    numZero = Convert.ToSingle(Math.Ceiling(Convert.ToDouble(minimum)).ToString());
                    numZero2 = Convert.ToSingle(Math.Ceiling(Convert.ToDouble(this.maxValue)).ToString());
                    numZero3 = (this.height - this.recClientAreaLabel.Height) / float.Parse((numZero2 - numZero).ToString());
                    foreach (string indName2 in data.Keys)
                    {
                        List<ResultData> list;
                        lock (data[indName2])
                        {
                            // The list is copied inside the lock so the filtering and drawing
                            // below work on a stable snapshot.
                            list = data[indName2].ToList<ResultData>();
                        }
                        List<ResultData> list2 = list.Where(record => record.Close > 0).ToList();
                        if (list2.Count<ResultData>() <= 0)
                        {
                            continue;
                        }
                        // The first record's TTDateTime, cast to int, gives the starting bar
                        // index, shifted left by CandlesRemoved. Index 50 with 20 removed starts
                        // at 30; with 60 removed it starts at 0.
                        int num = (int)list2.ElementAt(0).TTDateTime;
                        if (this.graphData.CandlesRemoved == 0)
                        {
                            num = (int)list2.ElementAt(0).TTDateTime;
                        }
                        else if (this.graphData.CandlesRemoved < num)
                        {
                            num -= this.graphData.CandlesRemoved;
                        }
                        else
                        {
                            num = 0;
                        }
                        // The baseline y starts at offset plus grid spacing and is raised by the
                        // first record's rounded Close above the lower bound. The bars that follow
                        // are measured from this point.
                        stratingPosFractional = this.offset + this._gridSpacing;
                        float stratingPosVolumeBased;
                        if (Convert.ToSingle(Math.Ceiling(Convert.ToDouble(list2.First<ResultData>().Close)).ToString()) - float.Parse(numZero.ToString()) != 0f)
                        {
                            stratingPosVolumeBased = (Convert.ToSingle(Math.Ceiling(Convert.ToDouble(list2.First<ResultData>().Close)).ToString()) - float.Parse(numZero.ToString())) * numZero3;
                        }
                        else
                        {
                            stratingPosVolumeBased = 0f;
                        }
                        stratingPosFractional -= stratingPosVolumeBased;
                        if (!float.IsNaN(stratingPosFractional))
                        {
                            // Starts half a bar to the left of the first record's slot; each
                            // following record first moves one barWidth to the right, so its line
                            // falls on its own slot.
                            startingPos = this.xOffset + (float)num * barWidth - barWidth / 2f;
                            int num2 = num;
                            num = num2 + 1;
                            // The first record only sets the baseline and is not drawn; every
                            // later record draws one line.
                            list2.Skip(1).ToList<ResultData>().ForEach(delegate (ResultData record)
                            {
                                startingPos += barWidth;
                                this.itemCount = record.Open;
                                this.prevItemCount = record.Close;

                                // The line runs vertically from the y of Close to the y of Open,
                                // both measured from the baseline with the digital scale.
                                g.DrawLine(greenPen, startingPos, stratingPosFractional - ((float)this.prevItemCount - numZero) * numZero3, startingPos, stratingPosFractional - ((float)this.itemCount - numZero) * numZero3);

                                int num3 = 0;

                                int num4 = 0;
                                // When onActual is set, the offsets come from the main candlestick
                                // graph's height at the record's High and Low, plus and minus 20.
                                // Otherwise both stay 0.
                                if (this.onActual)
                                {
                                    FinalGraphs finalGraphs = FinalGraphs.Instance(MiscFunc.GetCandleStickMainGraphObject());
                                    if (finalGraphs != null)
                                    {
                                        GraphDesigner gd = MiscFunc.GetCandleStickMainGraph(finalGraphs);
                                        if (gd != null)
                                        {
                                            num3 = (int)MiscFunc.CalY(gd.height, record.High) + 20;
                                            num4 = (int)MiscFunc.CalY(gd.height, record.Low) - 20;
                                        }
                                    }
                                }
                                int num5 = (int)MiscFunc.CalY(this.height, this.itemCount) - num4;
                                int num6 = (int)MiscFunc.CalY(this.height, this.itemCount) - num3;
                                if (this.graphInstance != null)
                                {
                                    // The guard reads the graph instance's errorFontSize, but the
                                    // value added is this designer's own errorFontSize.
                                    if (this.graphInstance.errorFontSize > 0f)
                                    {
                                        this.addition += this.errorFontSize;
                                    }
                                    // Open above Close subtracts the High-based distance plus 540
                                    // from addition; otherwise the Low-based distance plus 570 is
                                    // added.
                                    if (this.itemCount > record.Close)
                                    {
                                        this.addition -= (float)(num6 + 540);
                                    }
                                    else
                                    {
                                        this.addition += (float)(num5 + 570);
                                    }
                                }
                            });
                        }
                    }
                    // The digital branch returns here, so the plain-scale loop below runs only for
                    // non-digital panes.
                    return;
                }

                foreach (string indName3 in data.Keys)
                {
                    List<ResultData> list3;
                    lock (data[indName3])
                    {
                        list3 = data[indName3].ToList<ResultData>();
                    }
                    List<ResultData> list4 = list3.Where(record => record.Close > 0).ToList();
                    if (list4.Count<ResultData>() <= 0)
                    {
                        continue;
                    }
                    // The start index follows the same CandlesRemoved shift as in the digital
                    // branch.
                    int num3 = (int)list4.ElementAt(0).TTDateTime;
                    if (this.graphData.CandlesRemoved == 0)
                    {
                        num3 = (int)list4.ElementAt(0).TTDateTime;
                    }
                    else if (this.graphData.CandlesRemoved < num3)
                    {
                        num3 -= this.graphData.CandlesRemoved;
                    }
                    else
                    {
                        num3 = 0;
                    }
                    stratingPosFractional = this.offset + this._gridSpacing;

                    float stratingPosVolumeBased;
                    // The plain scale uses the unrounded first Close above minValue; a Close equal
                    // to minValue leaves the baseline unraised.
                    float resvar = list4.First<ResultData>().Close - float.Parse(this.minValue.ToString());
                    if (resvar == 0)
                    {
                        stratingPosVolumeBased = 0;

                    } else {
                        stratingPosVolumeBased = (list4.First<ResultData>().Close - float.Parse(this.minValue.ToString())) * numZero3;
                    }
                    stratingPosFractional -= stratingPosVolumeBased;
                    if (!float.IsNaN(stratingPosFractional))
                    {
                        startingPos = this.xOffset + (float)num3 * barWidth - barWidth / 2f;
                        int num2 = num3;
                        num3 = num2 + 1;
                        list4.Skip(1).ToList<ResultData>().ForEach(delegate (ResultData record)
                        {
                            startingPos += barWidth;
                            this.itemCount = record.Open;
                            this.prevItemCount = record.Close;
                            if (drawStyle != null)
                            {
                                if (drawStyle.Length != 0)
                                {
                                    // The line uses minValue as its lower bound instead of a
                                    // rounded value, with the same baseline-relative formula as
                                    // the digital branch.
                                    g.DrawLine(this.greenPen, startingPos, stratingPosFractional - ((float)this.prevItemCount - this.minValue) * numZero3, startingPos, stratingPosFractional - ((this.itemCount) - this.minValue) * numZero3);
                                }
                            }
                            // The pane's own y for the record's Open, less 10, sets how much
                            // addition is reduced, together with 20 more.
                            int num4 = ((int)MiscFunc.CalY(this.height, record.Open)) - 10;
                            if (this.graphInstance != null)
                            {
                                if (this.graphInstance.errorFontSize > 0f)
                                {
                                    this.addition += this.errorFontSize;
                                }
                                this.addition -= (float)(num4 - 20);
                            }
                        });
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnMessage(this, string.Concat("Exception occured in the method DrawBars of GraphDesigner class - ", indName, ex.StackTrace));
            }
            catch (Exception ex2)
            {
                GeneralEvents.Reference.OnMessage(this, string.Concat("Exception occured in the method DrawBars of GraphDesigner class - ", indName, ex2.StackTrace));
            }
        }
        #endregion
    }
}
