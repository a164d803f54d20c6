/*
 * Builds a GraphTemplate snapshot of the chart's current analysis study setup so it can be saved
 * or reapplied later. The chart-level settings and the full data range are captured first,
 * followed by the candlestick pattern selection. Each GraphDesigner in graphInstContainer is then
 * turned into either a GraphObject in arr_New or, for price-relative designers, a
 * PriceRelativeObject in arr_NewPR. Any exception is logged and swallowed, and whatever has been
 * filled in so far is returned.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        public GraphTemplate GetMyAnalysisStudyTemplates()
        {
            // Created before the try so the method never returns null: if the full constructor
            // below throws, this empty template is returned, and if a later step throws, the
            // partly filled template is returned.
            GraphTemplate defaultTemplate = new GraphTemplate();
            try
            {
                // The row count passed is one more than ChartDataInfo.noOfRowsPerPage, so a value
                // of 50 is stored as 51.
                defaultTemplate = new GraphTemplate(GRM.GetGraphType(this.GetChartGraphInfo()), (int)this.ChartMode, this.Get2ndaryMode(),
                    this.GetYUnitType(), azc, atf, atg, (ChartDataInfo.noOfRowsPerPage + 1), IsLoadChartContainer,
                    GlobalDataAccessor.Instance.GetDataAccessor(), this.GetXYUnitValue(), this.GetChartScriptSubscriptionStart(),
                    new bool?(azi), new bool?(bdo.Checked), Constants.ifChartRenderedSuccessfully, true, true, true);
                defaultTemplate.myDataRange = this.GetMyAllChartData();

                // The CandleStick is created on demand so that reading its pattern dictionary
                // below cannot hit a null reference, and the new instance stays in the field for
                // later use.
                if (oCandleStick == null)
                {
                    oCandleStick = new CandleStick(this);
                }
                defaultTemplate.dicSelectedPatternTemp = this.oCandleStick.dicSelectedPattern;

                // The two GraphType checks in this loop are complementary, so each designer adds
                // exactly one entry, either to arr_New or to arr_NewPR.
                foreach (GraphDesigner graphDesigner in graphInstContainer.Values)
                {
                    // The chart group type is looked up by designer name and is passed into every
                    // GraphObject overload below.
                    string xyChartGroupType = this.GetGraphWPFBrokenChart(graphDesigner.Name);
                    if (graphDesigner.GraphType != WinFormChartConstant.GraphType.PR)
                    {
                        GraphObject objGraphObject;
                        // Picks a GraphObject constructor by which candle pens exist. A candle
                        // border pen wins first, then a pair of up and down pens. Otherwise no
                        // candle colours are stored.
                        if (graphDesigner.Pencil_Color_CandleBorder != null)
                        {
                            // The border overload stores the border pen's colour, width and alpha,
                            // but not the up and down candle colours.
                            objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.ScriptName, graphDesigner.MappingAxis,
                                                graphDesigner.IsShowInWindow, graphDesigner.GraphType, xyChartGroupType,
                                                graphDesigner.Param, graphDesigner.trackID, graphDesigner.Slot,
                                                graphDesigner.Pencil_Color_First.GetColor(), graphDesigner.Pencil_Color_Second.GetColor(),
                                                graphDesigner.IsDoubleColor, graphDesigner.Pencil_Color_First.Width, graphDesigner.Pencil_Color_Second.Width,
                                                graphDesigner.Pencil_Color_First.GetColor().A, graphDesigner.Pencil_Color_Second.GetColor().A,
                                                graphDesigner.Pencil_Color_CandleBorder.GetColor(),
                                                graphDesigner.Pencil_Color_CandleBorder.Width, graphDesigner.Pencil_Color_CandleBorder.GetColor().A,
                                                graphDesigner.changeInHeight, Convert: false);
                        }
                        else if (graphDesigner.Pencil_Color_CandleUp != null)
                        {
                            // Up and down colours are only stored when both pens exist; an up pen
                            // without a down pen falls through to the same no-candle-colour form
                            // as the final else.
                            if (graphDesigner.Pencil_Color_CandleDown != null)
                            {
                                objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.ScriptName, graphDesigner.MappingAxis,
                                                    graphDesigner.IsShowInWindow, graphDesigner.GraphType, xyChartGroupType,
                                                    graphDesigner.Param, graphDesigner.trackID, graphDesigner.Slot,
                                                    graphDesigner.Pencil_Color_First.GetColor(), graphDesigner.Pencil_Color_Second.GetColor(),
                                                    graphDesigner.IsDoubleColor, graphDesigner.Pencil_Color_First.Width, graphDesigner.Pencil_Color_Second.Width,
                                                    graphDesigner.Pencil_Color_First.GetColor().A, graphDesigner.Pencil_Color_Second.GetColor().A,
                                                    graphDesigner.changeInHeight,
                                                    graphDesigner.Pencil_Color_CandleUp.GetColor(),
                                                    graphDesigner.Pencil_Color_CandleDown.GetColor());
                            }
                            else
                            {
                                // A null colour, zero width and zero alpha stand for the absent
                                // candle border.
                                objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.ScriptName, graphDesigner.MappingAxis,
                                  graphDesigner.IsShowInWindow, graphDesigner.GraphType, xyChartGroupType,
                                  graphDesigner.Param, graphDesigner.trackID, graphDesigner.Slot,
                                  graphDesigner.Pencil_Color_First.GetColor(), graphDesigner.Pencil_Color_Second.GetColor(),
                                  graphDesigner.IsDoubleColor, graphDesigner.Pencil_Color_First.Width, graphDesigner.Pencil_Color_Second.Width,
                                  graphDesigner.Pencil_Color_First.GetColor().A, graphDesigner.Pencil_Color_Second.GetColor().A, default(Color?),
                                  default(float), 0, graphDesigner.changeInHeight, Convert: false);
                            }
                        }
                        else
                        {
                            objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.ScriptName, graphDesigner.MappingAxis,
                                                     graphDesigner.IsShowInWindow, graphDesigner.GraphType, xyChartGroupType,
                                                     graphDesigner.Param, graphDesigner.trackID, graphDesigner.Slot,
                                                     graphDesigner.Pencil_Color_First.GetColor(), graphDesigner.Pencil_Color_Second.GetColor(),
                                                     graphDesigner.IsDoubleColor, graphDesigner.Pencil_Color_First.Width, graphDesigner.Pencil_Color_Second.Width,
                                                     graphDesigner.Pencil_Color_First.GetColor().A, graphDesigner.Pencil_Color_Second.GetColor().A, default(Color?),
                                                     default(float), 0, graphDesigner.changeInHeight, Convert: false);
                        }


                        defaultTemplate.arr_New.Add(objGraphObject);


                    }
                    // Price-relative designers are saved with chart-level MA and trend settings
                    // rather than the designer's own pens, keeping only its track ID.
                    if (graphDesigner.GraphType == WinFormChartConstant.GraphType.PR)
                    {
                        PriceRelativeObject obj = new PriceRelativeObject();

                        // The display form of the moving average selected in awb is stored as the
                        // period text.
                        obj.SetMAPeriodValue(WinFormChartHelper.GetDisplaySelectedValue((MovingAverage)awb).ToString());

                        // The minutes value is parsed through its string form with Convert.ToByte,
                        // which throws for anything non-numeric or above 255; that exception ends
                        // the loop through the catch below.
                        if (Convert.ToByte(BaseGraphObject.GetMAPeriodMinutesValue((MovingAverage)awb).ToString()) != 0)
                        {

                            // A value of 5 is stored as a period of 5.
                            obj.SetMaPeriod(Convert.ToByte(BaseGraphObject.GetMAPeriodMinutesValue((MovingAverage)awb).ToString()));
                        }
                        else
                        {
                            // A value of 0 falls back to a period of 3.
                            obj.SetMaPeriod((byte)3);
                        }

                        // The trend colours come from the UpPR and DownPR fields, while the
                        // analysed-plot pen colours below come from the DefaultColor defaults.
                        obj.SetNewUpTrendColor(UpPR.Color);
                        obj.SetNewDownTrendColor(DownPR.Color);

                        obj.SetAnalyzedDataPlotUpTrendPenColor(DefaultColor.GetAnalyzedPlot_PositiveTrendColor());
                        obj.SetAnalyzedDataPlotDownTrendPenColor(DefaultColor.GetAnalyzedPlot_NegativeTrendColor());

                        // Unlike the GraphObject entries, which use each designer's ScriptName,
                        // the script name here comes from the chart's scrip watch container.
                        obj.SetScriptName(this.GetChartScripWatchContainer().ToString());
                        obj.Caption = captionPR;
                        // The track ID links this entry back to its designer, since the other
                        // values are shared by all price-relative entries.
                        obj.SetTrackID(graphDesigner.trackID);

                        defaultTemplate.arr_NewPR.Add(obj);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Message and stack trace are logged and the exception is not rethrown, so callers
                // get no sign that the template may be incomplete.
                GeneralEvents.Reference.LogError(this, "GraphContainer.cs: " + "GetMyAnalysisStudyTemplates() :" + " - " + Ex.Message + " : " + Ex.StackTrace);
            }
            // After a mid-loop failure this can hold only the designers processed before the
            // exception.
            return defaultTemplate;
        }


    }
}
