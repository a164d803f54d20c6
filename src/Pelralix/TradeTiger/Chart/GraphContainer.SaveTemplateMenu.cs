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
        public void mnuGraph_SaveTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // In ATC mode the handler returns before any folder is created, any dialog is
                // shown or any activity is recorded.
                if (this.ChartMode == WinFormChartConstant.Mode.ATC)
                {
                    return;
                }
                // The target folder is the global root plus the reference folder plus a subfolder
                // picked by graph type. An intraday chart resolves to
                // "<root><Reference>Template\Intraday\", and every other graph type goes to
                // "Template\EOD\".
                StringBuilder sb = CombinePath(GlobalFolders.UserSettings, FoldersPath.Reference);
                StringBuilder templateFolderPath = sb.Append(GRM.GetGraphType(this.GetChartGraphInfo()) == Constants.GraphDataType.Intraday ? @"Template\Intraday\" : @"Template\EOD\");
                var dir = templateFolderPath.ToString();
                var d = new DirectoryInfo(dir);
                // The folder is created when missing so the dialog can open inside it. Create also
                // builds any missing parent folders.
                if (!d.Exists)
                    d.Create();
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                // The filter only narrows what the dialog lists. The chosen name is used exactly
                // as the user typed it.
                saveFileDialog1.Filter = "EXT (*.EXT)|*.EXT";
                saveFileDialog1.InitialDirectory = d.FullName;
                saveFileDialog1.Title = "Save Template";


                // If the dialog is cancelled, no file is written and no activity is recorded.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The last three arguments carry the previous, current and next secondary
                        // modes. GetMyAnalysisStudyTemplates passes true for all three instead.
                        GraphTemplate defaultTemplate = new GraphTemplate(GRM.GetGraphType(this.GetChartGraphInfo()), this.GraphIntervalType, this.GraphKey.Interval,
                            axu, azc, atf, atg, (this.GetNoOfDays() + 1), IsLoadChartContainer,
                            CompSettings.CompMenuInfo, this.IsPrevClose, this.IsTickAvg,
                            new bool?(azi), new bool?(bidAskPanelToolStripMenuItem.Checked), Constants.ifChartRenderedSuccessfully, this.IsPrevOpen, this.IsPrevHigh, this.IsPrevLow);
                        // The data range is stored with the template, so the file holds more than
                        // display settings.
                        defaultTemplate.NOofDaysinXYRange = this.GetNoOfDays();

                        // The candle stick helper is created on demand so its selected-pattern
                        // dictionary exists before the template takes it.
                        if (oCandleStick == null)
                        {
                            oCandleStick = new CandleStick(this);
                        }
                        defaultTemplate.dicSelectedPatternTemp = this.oCandleStick.dicSelectedPattern;

                        // Each designer lands in exactly one list. PR designers go to arr_NewPR
                        // and all other types go to arr_New, because the two tests below are
                        // complementary.
                        foreach (GraphDesigner graphDesigner in graphInstContainer.Values)
                        {
                            string xyChartGroupType = this.GetGraphWPFBrokenChart(graphDesigner.Name);
                            if (graphDesigner.GraphType != WinFormChartConstant.GraphType.PR)
                            {
                                GraphObject objGraphObject;
                                // The branch order decides which constructor wins. The name test
                                // comes first, so a pattern graph always gets Convert true and no
                                // border pen, even when it has one. The type tests for TZI, trend
                                // and trending OI come before the generic pen-presence tests.
                                if (graphDesigner.Name.Contains("A.QPI.B")) //CandleStick Pattern
                                {
                                    objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                                 graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                                 graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                                 graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                                 graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                                 graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A, null,
                                                                 default(float), 0, graphDesigner.changeInHeight);

                                }
                                else if (graphDesigner.GraphType == WinFormChartConstant.GraphType.TZICandle || graphDesigner.GraphType == WinFormChartConstant.GraphType.TZIPlus) 
                                {
                                    // TZI graphs also carry paging and the four breakout arrow
                                    // colours. These are passed by name because they follow
                                    // optional parameters.
                                    objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                                 graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                                 graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                                 graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                                 graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                                 graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A,
                                                                 graphDesigner.AdxPen.Color,
                                                                 graphDesigner.AdxPen.Width, graphDesigner.AdxPen.Color.A,
                                                                 graphDesigner.changeInHeight,
                                                                 strongDZColor: graphDesigner.StrongDZCColor,
                                                                 strongSZColor: graphDesigner.StrongSZColor,
                                                                 testingDZColor: graphDesigner.TestingDZCColor,
                                                                 testingSZColor: graphDesigner.TestingSZColor
                                                                 );
                                }
                                else if (graphDesigner.GraphType == WinFormChartConstant.GraphType.TrendIndicator)
                                {
                                    // Trend indicator graphs add OHLC pens, trend arrow fills with
                                    // their opacities, and the up-arrow colour on top of the
                                    // border pen. The arguments are positional, so their order
                                    // must match the constructor.
                                    objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                                 graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                                 graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                                 graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                                 graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                                 graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A,
                                                                 graphDesigner.AdxPen.Color,
                                                                 graphDesigner.AdxPen.Width, graphDesigner.AdxPen.Color.A,
                                                                 graphDesigner.changeInHeight, false, false, null,
                                                                 graphDesigner.LegRallyStrongPen,
                                                                 graphDesigner.LegDropStrongPen,
                                                                 graphDesigner.LegDropSluggishPen,
                                                                 graphDesigner.LegRallySluggishPen,
                                                                 graphDesigner.BasePen,
                                                                 graphDesigner.StrongDZCColor,
                                                                 graphDesigner.StrongSZColor,
                                                                 graphDesigner.TestingDZCColor,
                                                                 graphDesigner.TestingSZColor,
                                                                 //For Trend Indicator Start
                                                                 graphDesigner.UpTrendColor,
                                                                 graphDesigner.DownTrendColor,
                                                                 graphDesigner.OverBoughtUpTrendColor,
                                                                 graphDesigner.OverSoldDownTrendColor,
                                                                 //For Trend Indicator End
                                                                 graphDesigner.SideWayTrendColor
                                                                 );
                                }
                                else if (graphDesigner.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                                {
                                    // Trending OI always reads the candle up and down pens without
                                    // the null checks used by the generic branches, so both pens
                                    // must be set for this type.
                                    objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                                 graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                                 graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                                 graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                                 graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                                 graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A,
                                 graphDesigner.changeInHeight,
                                                                 graphDesigner.LightGreenPen.Color,
                                                                 graphDesigner.LightRedPen.Color
                                                                 );
                                }
                                else if (graphDesigner.AdxPen != null)
                                {
                                    objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                        graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                        graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                        graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                        graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                        graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A,
                                                        graphDesigner.AdxPen.Color,
                                                        graphDesigner.AdxPen.Width, graphDesigner.AdxPen.Color.A,
                                                        graphDesigner.changeInHeight);
                                }
                                else if (graphDesigner.LightGreenPen != null)
                                {
                                    // An up pen without a down pen falls back to the plain
                                    // constructor, so the up colour alone is not saved.
                                    if (graphDesigner.LightRedPen != null)
                                    {
                                        objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                            graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                            graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                            graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                            graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                            graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A,
                                                            graphDesigner.changeInHeight,
                                                            graphDesigner.LightGreenPen.Color,
                                                            graphDesigner.LightRedPen.Color);
                                    }
                                    else
                                    {
                                        objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                          graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                          graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                          graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                          graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                          graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A, default(Color?),
                                          default(float), 0, graphDesigner.changeInHeight);
                                    }
                                }
                                else
                                {
                                    objGraphObject = new GraphObject(graphDesigner.Name, graphDesigner.GCAPTION, graphDesigner.IsSelfGraph,
                                                             graphDesigner.IsOwnScalling, graphDesigner.GraphType, xyChartGroupType,
                                                             graphDesigner.Param, graphDesigner.Position, graphDesigner.Proportion,
                                                             graphDesigner.GreenPen.Color, graphDesigner.RedPen.Color,
                                                             graphDesigner.IsVisible, graphDesigner.GreenPen.Width, graphDesigner.RedPen.Width,
                                                             graphDesigner.GreenPen.Color.A, graphDesigner.RedPen.Color.A, default(Color?),
                                                             default(float), 0, graphDesigner.changeInHeight);
                                }

                                //For Volume Weighted Average Price
                                if (graphDesigner.GraphType == WinFormChartConstant.GraphType.VWAPTraditional)
                                {
                                    // The as-cast expects Param to be a VWAPTraditional
                                    // whenever the graph type says so. The calculation type is
                                    // saved only for this type.
                                    VWAPTraditional vwapTraditional = graphDesigner.Param as VWAPTraditional;
                                    objGraphObject.SetTclculationType(vwapTraditional.Input);
                                }

                                // The OHLC colours are assigned after construction for every
                                // non-PR object, whichever branch built it. Each of these pens
                                // must therefore be non-null.
                                objGraphObject.HighColor = graphDesigner.Pencil_Color_High.GetColor();
                                objGraphObject.CloseColor = graphDesigner.Pencil_Color_Close.GetColor();
                                objGraphObject.OpenColor = graphDesigner.Pencil_Color_Open.GetColor();
                                objGraphObject.LowColor = graphDesigner.Pencil_Color_Low.GetColor();

                                defaultTemplate.arr_New.Add(objGraphObject);

                                if (objGraphObject.GraphType == WinFormChartConstant.GraphType.CompareChart)
                                {
                                    object strOC = objGraphObject.GetCallingObjNameOfCompareChart;
                                }

                                bool IsIndicatorOnPriceChart = objGraphObject.GetChartTypObjectHeight;
                            }

                            if (graphDesigner.GraphType == WinFormChartConstant.GraphType.PR)
                            {
                                PriceRelativeObject obj = new PriceRelativeObject();

                                // PR settings come from the shared awb moving average, not from
                                // the designer. Only the track ID is taken per designer.
                                obj.SetMAPeriodValue(((MovingAverage)awb).AvgType.ToString());


                                // A minutes value of zero falls back to a period of 3.
                                // Convert.ToByte on the string throws for anything outside 0 to
                                // 255 or anything non-numeric. The inner catch then logs it, the
                                // save is dropped, and the activity step still runs.
                                if (Convert.ToByte(((MovingAverage)awb).AvgPeriod.ToString()) != 0)
                                {

                                    obj.SetMaPeriod(Convert.ToByte(((MovingAverage)awb).AvgPeriod.ToString()));
                                }
                                else
                                {
                                    obj.SetMaPeriod((byte)3);
                                }

                                // The up and down colours come from the container's UpPR and
                                // DownPR pens. The analysed-plot colours always take the defaults.
                                obj.SetNewUpTrendColor(UpPR.Color);
                                obj.SetNewDownTrendColor(DownPR.Color);

                                obj.SetAnalyzedDataPlotUpTrendPenColor(DefaultColor.GetUpDefaultColor());
                                obj.SetAnalyzedDataPlotDownTrendPenColor(DefaultColor.GetDownDefaultColor());

                                obj.SetScriptName(this.GetScripDisplayName().ToString());
                                obj.Caption = captionPR;
                                obj.SetTrackID(graphDesigner.Position);

                                defaultTemplate.arr_NewPR.Add(obj);


                            }

                        }


                        // The analysed-script status is set only when the holder's container is a
                        // GraphBaseContainer. Otherwise the template is written without it.
                        GraphBaseContainer wpfChartContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                        if (wpfChartContainer != null)
                        {

                            // BeginInvoke queues the work and returns at once. The file below is
                            // written without waiting for the queued call.
                            if (this.InvokeRequired)
                            {
                                this.BeginInvoke(new MethodInvoker(() => GetLoadChartContainer(wpfChartContainer, defaultTemplate)));
                            }
                            else
                            {

                                // The collections are checked in order, and the first non-empty
                                // one decides the status. A chart with items in several
                                // collections is tagged by the earliest match. If all are empty,
                                // no status is set.
                                if (wpfChartContainer.ChartContentContainer.ContentPanel.Controls.GetLength().ToString().GetIntValue() > 0)
                                {
                                    LWQM.SetAnalysedScriptName(defaultTemplate, Constants.ifChartRenderedSuccessfully);
                                }
                                else if (wpfChartContainer.ChartContentContainer.TwoDChart().GetLength().ToString().GetIntValue() > 0)
                                {
                                    LWQM.SetAnalysedScriptName(defaultTemplate, Constants.ErrorOccuredInDataLoadingOf_3D);
                                }
                                else if (wpfChartContainer.ChartContentContainer.CandleTickChart().GetLength().ToString().GetIntValue() > 0)
                                {
                                    LWQM.SetAnalysedScriptName(defaultTemplate, Constants.ErrorOccuredInDataLoadingOf_CandleTick);
                                }
                                else if (wpfChartContainer.ChartContentContainer.RangeBarChart().GetLength().ToString().GetIntValue() > 0)
                                {
                                    LWQM.SetAnalysedScriptName(defaultTemplate, Constants.ErrorOccuredInDataLoadingOf_Range);
                                }
                            }
                        }

                        // FileMode.Create truncates an existing file of the same name, so saving
                        // over a template replaces it entirely. The template is serialized only
                        // after every object and status has been filled in.
                        using (Stream stream = File.Open(saveFileDialog1.FileName, FileMode.Create, FileAccess.Write))
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            // The file is BinaryFormatter output of GraphTemplate. Loading it
                            // needs the same serializable type shape.
                            bf.Serialize(stream, defaultTemplate);
                            stream.Close();
                        }
                    }
                    catch (InvalidOperationException Ex)
                    {
                        GeneralEvents.Reference.LogError(this, "GraphContainer.cs: " + "mnuGraph_SaveTemplate_Click() :" + " - " + Ex.Message + " : " + Ex.StackTrace);
                    }
                    catch (Exception Ed)
                    {
                        GeneralEvents.Reference.LogError(this, "GraphContainer.cs: " + "mnuGraph_SaveTemplate_Click() :" + " - " + Ed.Message + " : " + Ed.StackTrace);
                    }
                    try
                    {
                        // invokefrom is a field. When the sender matches neither case, it keeps
                        // whatever value an earlier call left there.
                        if (sender == null)
                            invokefrom = "BackendCode";
                        else if (sender.ToString().Contains("ActiproSoftware.Docking.WindowsControl"))
                            invokefrom = "Active Var Panel";
                        UATSaveLoadChart clsUAT = new UATSaveLoadChart(10811);
                        clsUAT.Exchange = GeneralHelper.GetExchangeSegment(this.GetChartBaseScriptInfo());
                        clsUAT.ScripName = this.GetChartScriptInfo(this.GetChartBaseScriptInfo());
                        clsUAT.ChartInvokFrom = invokefrom;
                        // The full path chosen in the dialog is recorded, whether or not the write
                        // above succeeded.
                        clsUAT.FileName = saveFileDialog1.FileName;
                        bool upd = ThreadPool.QueueUserWorkItem(new WaitCallback(s =>
                        {
                        }));
                    }
                    catch (Exception Ex)
                    {
                        GeneralEvents.Reference.LogError(this, "GraphContainer.cs: " + "mnuGraph_SaveTemplate_Click() :" + " - " + Ex.Message + " : " + Ex.StackTrace);
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(this, "GraphContainer.cs: " + "mnuGraph_SaveTemplate_Click() :" + " - " + Ex.Message + " : " + Ex.StackTrace);
            }
        }
    }
}
