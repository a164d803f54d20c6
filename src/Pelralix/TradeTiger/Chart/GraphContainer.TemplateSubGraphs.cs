/*
 * Rebuilds a chart sub-graph from a saved graph object and registers its designer with the
 * container. The pane key is resolved first. When the object's tag holds a study and the chart is
 * real-time wise, a switch on the graph type creates a fresh study from the data feed, copies the
 * template's settings into it, passes it to the chart configuration when it reports itself
 * real-time wise, and derives the sub-graph name. Pens built from the object's colours, alphas and
 * widths then go with that name to UpdateDesigner, whose result is stored in graphInstContainer
 * and wired to its panes. Without a study, the container's shared default pens are used instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region InsertSubGraphFromTemplate
        /// <summary>
        /// Returns the name under which the designer was stored. In the OI module branches it
        /// returns the designer's own name before storing, and it returns an empty string when a
        /// module or real-time check fails or any exception escapes. stdName is the base handed to
        /// GenerateSubGraphNameFromTemplate. Most cases swap it for the new study's own name only
        /// when it equals the price action signal name; a few cases always use the study's default
        /// or standard name. fileName is read only by the OI support case, which uses it to find a
        /// saved pane file.
        /// </summary>
        public string InsertSubGraphFromTemplate(GraphObject ObjGraphObject, string stdName = "gr", string fileName = "")
        {
            // The lower and centre pens start black and are given the template's colours, alphas
            // and widths once a study is rebuilt; the directional pen is created at that point.
            // The branch with no study uses the container's default pens instead.
            Pen lowerLinePen = new Pen(Color.Black);
            Pen centerLinePen = new Pen(Color.Black);
            // Assigned only in the study branch, after the switch. The branch without a study
            // never touches it and passes defaultDirectionalPen to UpdateDesigner instead.
            Pen directionalPen = null;

            // Everything below runs inside one try, so a failure at any step is logged by the
            // catch at the end and turns into an empty return value. Because of this, a partly
            // configured study or a half-wired designer is never reported back to the caller as a
            // success.
            try
            {
                // The key comes from the object's pane name and goes unchanged to both
                // UpdateDesigner calls. It is separate from the key derived later from the
                // designer's own PaneName, which is used to look up the creator and parent panes.
                string panelKey = this.GetPanelkey(ObjGraphObject.PaneName);
                // Stays null until a switch case fills it. The momentum, trend indicator and
                // default cases, and the non-cash PEBand path, never set it. Those fall through to
                // the fallback after the switch, which builds the name from the object's standard
                // name and adds no chart index suffix.
                StringBuilder subGraphName = null;

                IStudy templateStudy = null;
                // The cast below throws InvalidCastException when the tag is not an IStudy. This
                // inner catch logs it and leaves templateStudy null, so the method carries on into
                // the branch without a study instead of giving up through the outer catch.
                try
                {
                    if (ObjGraphObject.objTag != null)
                    {
                        // A tag whose text contains strChangeStdNameKey is never cast. It reaches
                        // the branch without a study, where its full text is compared with
                        // strChangeStdName.
                        if (!ObjGraphObject.objTag.ToString().Contains(Constants.strChangeStdNameKey))
                        {
                            templateStudy = (IStudy)ObjGraphObject.objTag;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.AddLogEvent(
                        GeneralEvents.Reference,
                        this,
                        string.Concat(Constants.strInsertSubGraphFromTemplate, ex.Message, Constants.stackTrace, ex.StackTrace));
                }

                // Study branch: the tag is a study that serves as a template. Every setting read
                // in the switch re-casts ObjGraphObject.objTag to IStudy instead of reading
                // templateStudy, and a few cases cast it further to a concrete study type.
                if (templateStudy != null)
                {
                    bool isRealTimeFeed = templateStudy.GetIsRealTimeWiseChart();
                    // A graph that fails this check returns an empty string straight away, before
                    // any pen is configured, any designer is built or anything is stored in
                    // graphInstContainer.
                    if (this.IsRealtimeWiseChart(ObjGraphObject))
                    {
                        // Most cases follow one pattern. A new study comes from
                        // DataFeed.CreateStudyObject and gets the feed's axis capabilities. Named
                        // settings are copied from the template with Helper.ConvertTo to the
                        // target type. AddToGraphProps runs only when the new study reports
                        // GetIsRealTimeWiseChart, and then the name is built. The new study is not
                        // what UpdateDesigner receives, since that call gets
                        // ObjGraphObject.objTag. Apart from AddToGraphProps and a few helper
                        // calls, nothing takes the new study out of the method.
                        switch (ObjGraphObject.objWinFormGraphType)
                        {
                            // TZICandle and TZIPlus share one body, so both build a study of the
                            // TZI chart types and copy the same list of display and period
                            // settings.
                            case WinFormChartConstant.GraphType.TZICandle:
                            case WinFormChartConstant.GraphType.TZIPlus:
                                // With the TZI module disabled, the method returns an empty string
                                // at once and creates neither a study nor a designer.
                                if (UserInfo.IsModuleEnabled(Constants.eAccessModule.TZI))
                                {
                                    IStudy tziStudy = DataFeed.CreateStudyObject(Constants.StudyType.TZIChartTypes);
                                    tziStudy.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                    // Flag settings go straight to ConvertTo as bool. dBaseLevel
                                    // and G_name are first turned into text with Convert.ToString,
                                    // and the period and multiplier values are converted to int or
                                    // decimal. Each read goes back to the template's Settings, so
                                    // the template study is only read here, never written.
                                    tziStudy.Settings.SetSetting("bShowHighLow", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowHighLow")));
                                    tziStudy.Settings.SetSetting("bShowClose", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowClose")));
                                    tziStudy.Settings.SetSetting("bShowOpen", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowOpen")));
                                    tziStudy.Settings.SetSetting("dBaseLevel", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("dBaseLevel"))));
                                    tziStudy.Settings.SetSetting("bShowDayHighLow", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowDayHighLow")));
                                    tziStudy.Settings.SetSetting("bShowPrevClose", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowPrevClose")));
                                    tziStudy.Settings.SetSetting("bShowZigzag", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowZigzag")));
                                    tziStudy.Settings.SetSetting("bShowRenko", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowRenko")));
                                    tziStudy.Settings.SetSetting("bShowThreeLine", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowThreeLine")));
                                    tziStudy.Settings.SetSetting("bShowRenko2", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowRenko2")));
                                    tziStudy.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                    tziStudy.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod")));
                                    // The stored average type is passed to ParseAverageType as
                                    // text, and the result is boxed to object before ConvertTo
                                    // turns it into Constants.AverageType. Every later case that
                                    // copies an average-type key follows the same route.
                                    tziStudy.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                    tziStudy.Settings.SetSetting("nAvgPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nAvgPeriod")));
                                    tziStudy.Settings.SetSetting("nEMAPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nEMAPeriod")));
                                    tziStudy.Settings.SetSetting("bShowPercent", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("bShowPercent")));
                                    tziStudy.Settings.SetSetting("nNumBoxes", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nNumBoxes")));
                                    tziStudy.Settings.SetSetting("nOldDataDays", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nOldDataDays")));
                                    tziStudy.Settings.SetSetting("multiplier", Helper.ConvertTo(typeof(decimal), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("multiplier")));

                                    // Only a study that reports itself real-time wise is
                                    // registered in the graph properties of ObjGraphObject. A
                                    // study that does not report this is configured and then
                                    // dropped when the case ends.
                                    if (tziStudy.GetIsRealTimeWiseChart())
                                    {
                                        ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, tziStudy);
                                    }

                                    // The rename applies when stdName equals either the price
                                    // action signal name or the TZI chart name. For example, the
                                    // default "gr" is kept as is, while a stdName equal to
                                    // SubGraphName.TZIChart is replaced by tziStudy.StandardName.
                                    if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal) || string.Equals(stdName, SubGraphName.TZIChart))
                                    {
                                        stdName = tziStudy.StandardName;
                                    }

                                    // GenerateSubGraphNameFromTemplate returns a StringBuilder,
                                    // and the suffix derived from chartIndex is appended to it in
                                    // place. Two charts built from the same template therefore
                                    // differ only in that suffix. Most later cases end with this
                                    // same expression.
                                    subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                    break;
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            // PEBand has two paths. For an exchange that matches neither cash
                            // exchange constant, no band is built and the case only refreshes or
                            // removes an existing PE chart. For a cash exchange, a new PE band is
                            // configured from the template.
                            case WinFormChartConstant.GraphType.PEBand:
                                // Both comparisons must fail for this block to run. A scrip on
                                // either cash exchange skips it and falls through to the band
                                // construction below.
                                if (this.currentScrip.Exchange != Constants.strCashExchange1 && this.currentScrip.Exchange != Constants.strCashExchange2)
                                {
                                    // Off the UI thread, RefreshPEChart is marshalled to the
                                    // control's thread with the blocking Invoke. The case then
                                    // breaks, so neither the message box nor the removal below
                                    // runs on this path.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new MethodInvoker(RefreshPEChart));
                                        break;
                                    }

                                    // On the UI thread, the message box blocks until it is
                                    // dismissed. The container's keys are then searched for the
                                    // exact text "FrmPEChart : 1", and FirstOrDefault gives null
                                    // when no key matches.
                                    CustomMessageBox.CustomMessageBox.Show("Script of PE Chart is AlReady opened.");
                                    string peChartKey = graphInstContainer.Keys.FirstOrDefault(key => key == "FrmPEChart : 1");

                                    // With no matching key, nothing is removed. Like the removal
                                    // path, this leaves subGraphName null for the fallback name
                                    // after the switch.
                                    if (string.IsNullOrEmpty(peChartKey))
                                    {
                                        break;
                                    }

                                    // After the removal, execution still continues past the
                                    // switch. Pens are built and a designer is stored under the
                                    // fallback name taken from the object's standard name.
                                    this.RemoveGraph(peChartKey);
                                    break;
                                }

                                // The created object is cast straight to PEBand. If the feed
                                // returned any other type, the InvalidCastException would reach
                                // the outer catch and the method would return an empty string.
                                PEBand pEBand = (PEBand)DataFeed.CreateStudyObject(Constants.StudyType.PeBandType);
                                pEBand.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                // The earnings text is copied as a string. The price dictionary
                                // below is read from the template's DictPrice setting by direct
                                // cast, so a value of another type throws there.
                                pEBand.Settings.SetSetting("StrEarningsXML", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("StrEarningsXML"))));
                                Dictionary<int, float> DictPrice = Helper.CreateGenericObjectDictionary<int, float>();
                                DictPrice = (Dictionary<int, float>)((IStudy)ObjGraphObject.objTag).Settings.GetSetting("DictPrice");
                                pEBand.Settings.SetSetting("DictPrice", Helper.ConvertTo(typeof(Dictionary<int, float>), DictPrice));
                                // SetMyInstrumentSpecific takes the new band together with the
                                // template cast to PEBand. A tag of any other study type throws at
                                // this cast.
                                GraphHandling.SetMyInstrumentSpecific(pEBand, (PEBand)ObjGraphObject.objTag);

                                if (pEBand.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, pEBand);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = pEBand.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Only isRealTimeFeed is taken from the template here. The name comes
                            // from a constant, with period 20, simple averaging, multiplier 2 and
                            // the constant upper band, so these values do not follow the saved
                            // template.
                            case WinFormChartConstant.GraphType.ExhaustionCandle:
                                IStudy ExhaustCandle = DataFeed.CreateStudyObject(Constants.StudyType.ExhaustCandleType);
                                ExhaustCandle.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                ExhaustCandle.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Research.TZIChartTypes.Exhaustion_Candle_SubGraphName));
                                ExhaustCandle.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), 20));
                                ExhaustCandle.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), Constants.AverageType.Simple));
                                ExhaustCandle.Settings.SetSetting("nMult", Helper.ConvertTo(typeof(float), 2));
                                ExhaustCandle.Settings.SetSetting("nUpperBand", Helper.ConvertTo(typeof(float), WinFormChartConstant.ExhaustCandleUpperBand.ToString()));
                                ExhaustCandle.Settings.SetSetting("isRealTimeFeed", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isRealTimeFeed"))));

                                if (ExhaustCandle.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ExhaustCandle);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ExhaustCandle.StandardName;
                                }

                                // This records the study's own StandardName even when stdName was
                                // kept. The boring candle and IV analysis cases make the same
                                // call, each with their own study's name.
                                ChartConfigReaderWriter.SetEx_Candle_And_Boring_Candle_Std_Name(ObjGraphObject, ExhaustCandle.StandardName);

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Average copies only period, average type and name. The period is
                            // turned into text first and then converted to int.
                            case WinFormChartConstant.GraphType.Average:
                                IStudy ma = DataFeed.CreateStudyObject(Constants.StudyType.Ma);
                                ma.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                ma.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                ma.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                ma.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));

                                if (ma.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ma);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ma.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Bollinger copies the same three values as Average plus nMult, which
                            // is converted to float here, while the HL marker case converts its
                            // nMult to int.
                            case WinFormChartConstant.GraphType.Bollingar:
                                IStudy bb = DataFeed.CreateStudyObject(Constants.StudyType.BollingarBand);
                                bb.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                bb.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                bb.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                bb.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                bb.Settings.SetSetting("nMult", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMult"))));

                                if (bb.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, bb);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = bb.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // No template settings are copied for a compare chart. AddToGraphProps
                            // runs before the row reset, so the registered study is the same
                            // object whose rows are then reset.
                            case WinFormChartConstant.GraphType.CompareChart:
                                IStudy cmp = DataFeed.CreateStudyObject(Constants.StudyType.CompareChartType);
                                cmp.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                if (cmp.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, cmp);
                                }

                                // The as-cast yields null when the created study is not a
                                // CompareChart. In that case the reset is skipped and no exception
                                // is raised.
                                CompareChart objCompareChart = cmp as CompareChart;
                                if (objCompareChart != null)
                                {
                                    objCompareChart.ReSetRows(0);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = cmp.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // KST copies four rate-of-change periods and a moving-average period,
                            // with the average type stored under i_cMAType rather than maType.
                            case WinFormChartConstant.GraphType.KST:
                                IStudy kst = DataFeed.CreateStudyObject(Constants.StudyType.KappaStick);
                                kst.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                kst.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                kst.Settings.SetSetting("i_nROCPeriod1", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nROCPeriod1"))));
                                kst.Settings.SetSetting("i_nROCPeriod2", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nROCPeriod2"))));
                                kst.Settings.SetSetting("i_nROCPeriod3", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nROCPeriod3"))));
                                kst.Settings.SetSetting("i_nROCPeriod4", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nROCPeriod4"))));
                                kst.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod"))));
                                kst.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));

                                if (kst.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, kst);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = kst.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // MACD copies three period and average-type pairs: the fast pair under
                            // nPeriod and i_cMAType, the slow pair and the signal pair.
                            // isMacdLineRequired goes to ConvertTo without the text step the other
                            // values take.
                            case WinFormChartConstant.GraphType.MACD:
                                IStudy macd = DataFeed.CreateStudyObject(Constants.StudyType.Macd);
                                macd.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                macd.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                macd.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                macd.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));
                                macd.Settings.SetSetting("nSlowPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSlowPeriod"))));
                                macd.Settings.SetSetting("cSlowMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("cSlowMAType")))));
                                macd.Settings.SetSetting("nSignalPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSignalPeriod"))));
                                macd.Settings.SetSetting("cSignalMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("cSignalMAType")))));
                                macd.Settings.SetSetting("isMacdLineRequired", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isMacdLineRequired")));

                                if (macd.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, macd);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = macd.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The histogram copies the same three period and average-type pairs as
                            // MACD but has no isMacdLineRequired setting.
                            case WinFormChartConstant.GraphType.MACDHistogram:
                                IStudy macdHistogram = DataFeed.CreateStudyObject(Constants.StudyType.MacdHistogram);
                                macdHistogram.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                macdHistogram.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                macdHistogram.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                macdHistogram.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));
                                macdHistogram.Settings.SetSetting("nSlowPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSlowPeriod"))));
                                macdHistogram.Settings.SetSetting("cSlowMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("cSlowMAType")))));
                                macdHistogram.Settings.SetSetting("nSignalPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSignalPeriod"))));
                                macdHistogram.Settings.SetSetting("cSignalMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("cSignalMAType")))));

                                if (macdHistogram.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, macdHistogram);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = macdHistogram.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // ROC copies its name, period, moving-average period and average type,
                            // all taken through text first.
                            case WinFormChartConstant.GraphType.ROC:
                                IStudy roc = DataFeed.CreateStudyObject(Constants.StudyType.Roc);
                                roc.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                roc.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                roc.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                roc.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod"))));
                                roc.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));

                                if (roc.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, roc);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = roc.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // RSI copies period and band values unconditionally. Optional keys are
                            // checked for null one by one, and a fixed fallback is written when a
                            // key is missing, so the new study receives every key whether or not
                            // the template has it.
                            case WinFormChartConstant.GraphType.RSI:
                                IStudy rsi = DataFeed.CreateStudyObject(Constants.StudyType.Rsi);
                                rsi.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                rsi.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                rsi.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                rsi.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod"))));
                                rsi.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));
                                rsi.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                rsi.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand") != null)
                                {
                                    rsi.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand"))));
                                }
                                else
                                {
                                    // A missing upperHighBand gets the RSI middle band constant.
                                    // The other optional band keys below fall back to a fixed text
                                    // value.
                                    rsi.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), WinFormChartConstant.strRsiMidBand));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    rsi.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    rsi.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    rsi.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    rsi.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand") != null)
                                {
                                    rsi.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand"))));
                                }
                                else
                                {
                                    rsi.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                // The test is written the other way round from the band keys, null
                                // first, but the result is the same. A missing key gets a fixed
                                // text value and a present one is copied through text.
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    rsi.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    rsi.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (rsi.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, rsi);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = rsi.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Stochastic uses the Sd study type. Besides its own periods and bands
                            // it handles only the percent bands and the buy/sell label flag, and
                            // it has no upperHighBand or upperLowBand keys.
                            case WinFormChartConstant.GraphType.Stochastic:
                                IStudy stochastic = DataFeed.CreateStudyObject(Constants.StudyType.Sd);
                                stochastic.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                stochastic.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                stochastic.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                stochastic.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                stochastic.Settings.SetSetting("i_nSlowPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nSlowPeriod"))));
                                stochastic.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                stochastic.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    stochastic.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    stochastic.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    stochastic.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    stochastic.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    stochastic.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    stochastic.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }
                                if (stochastic.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, stochastic);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = stochastic.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // ADX copies period, average type and both bands unconditionally. It
                            // then handles the same optional keys as Stochastic, with the same
                            // null checks and fallbacks.
                            case WinFormChartConstant.GraphType.ADX:
                                IStudy adx = DataFeed.CreateStudyObject(Constants.StudyType.Adx);
                                adx.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                adx.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                adx.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                adx.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                adx.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                adx.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    adx.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    adx.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    adx.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    adx.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    adx.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    adx.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (adx.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, adx);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = adx.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The double average copies two separate period and average-type
                            // pairs, numbered 1 and 2, and each type goes through
                            // ParseAverageType.
                            case WinFormChartConstant.GraphType.DoubleAverage:
                                IStudy doubleAverage = DataFeed.CreateStudyObject(Constants.StudyType.DaChart);
                                doubleAverage.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                doubleAverage.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                doubleAverage.Settings.SetSetting("i_nPeriod1", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nPeriod1"))));
                                doubleAverage.Settings.SetSetting("i_cMAType1", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType1")))));
                                doubleAverage.Settings.SetSetting("i_nPeriod2", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nPeriod2"))));
                                doubleAverage.Settings.SetSetting("i_cMAType2", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType2")))));

                                if (doubleAverage.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, doubleAverage);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = doubleAverage.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Parabolic SAR converts its two values to double straight from the
                            // stored objects, without the text step most other cases use.
                            case WinFormChartConstant.GraphType.ParabolicSar:
                                IStudy parabolicSar = DataFeed.CreateStudyObject(Constants.StudyType.ParabolicSar);
                                parabolicSar.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                parabolicSar.Settings.SetSetting("nxM", Helper.ConvertTo(typeof(double), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nxM")));
                                parabolicSar.Settings.SetSetting("nStep", Helper.ConvertTo(typeof(double), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nStep")));

                                if (parabolicSar.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, parabolicSar);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = parabolicSar.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Unlike RSI, CCI treats nUpperband and nLowerband as optional and
                            // falls back to the CCI constants when they are missing. nPeriod and
                            // nMAPeriod are converted straight to int.
                            case WinFormChartConstant.GraphType.CCI:
                                IStudy cci = DataFeed.CreateStudyObject(Constants.StudyType.CCI);
                                cci.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                cci.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));
                                cci.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod")));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband") != null)
                                {
                                    cci.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), WinFormChartConstant.strCciUpperBand));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband") != null)
                                {
                                    cci.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), WinFormChartConstant.strCciLowerBand));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand") != null)
                                {
                                    cci.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand"))));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), WinFormChartConstant.strMidBandDefault));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    cci.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    cci.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand") != null)
                                {
                                    cci.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand"))));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    cci.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    cci.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (cci.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, cci);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = cci.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // ATR is built from the true range study type and copies only its name
                            // and moving-average period.
                            case WinFormChartConstant.GraphType.ATR:
                                IStudy atr = DataFeed.CreateStudyObject(Constants.StudyType.TrueRangeType);
                                atr.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                atr.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));
                                atr.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod")));

                                if (atr.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, atr);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = atr.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // SuperTrend converts its multiplier to float, while the TZI case
                            // converts a setting with the same key to decimal.
                            case WinFormChartConstant.GraphType.SuperTrend:
                                IStudy superTrend = DataFeed.CreateStudyObject(Constants.StudyType.SuperTrend);
                                superTrend.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                superTrend.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));
                                superTrend.Settings.SetSetting("AtrPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("AtrPeriod")));
                                superTrend.Settings.SetSetting("multiplier", Helper.ConvertTo(typeof(float), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("multiplier")));
                                superTrend.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));

                                if (superTrend.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, superTrend);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = superTrend.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The IV analysis study is named first, its standard name is recorded,
                            // and then the IV chart is added to the object's pane under the new
                            // name.
                            case WinFormChartConstant.GraphType.XLTIVAnalysis:
                                IStudy ivAnalysis = DataFeed.CreateStudyObject(Constants.StudyType.XLTIVAnalysis);
                                ivAnalysis.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                ivAnalysis.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));
                                ivAnalysis.Settings.SetSetting("nSlowPeriod", Helper.ConvertTo(typeof(double), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSlowPeriod")));
                                ivAnalysis.Settings.SetSetting("nSignalPeriod", Helper.ConvertTo(typeof(double), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSignalPeriod")));

                                if (ivAnalysis.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ivAnalysis);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ivAnalysis.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));

                                ChartConfigReaderWriter.SetEx_Candle_And_Boring_Candle_Std_Name(ObjGraphObject, ivAnalysis.StandardName);

                                // This changes the container's shared defaultLowerLinePen field,
                                // not a local pen. Any later use of that field, including the
                                // branch without a study, sees the new colour until it is set
                                // again.
                                defaultLowerLinePen.Color = ObjGraphObject.LowerLineColorProp;
                                this.AddIVChart(ObjGraphObject.ChartPane, subGraphName.ToString(), defaultLowerLinePen);
                                // LoadIVChart is passed true together with the exchange and symbol
                                // of this.Scrip, not currentScrip. The TrendingOI and PEBand cases
                                // read currentScrip instead.
                                ChartConfigReaderWriter.LoadIVChart(true, this.Scrip.Exchange, this.Scrip.Symbol);
                                break;
                            // The semaphore study copies its name and a TrendThreshold converted
                            // to double.
                            case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
                                IStudy zigZagSemafor = DataFeed.CreateStudyObject(Constants.StudyType.MTF_ZigZagSemaphore);
                                zigZagSemafor.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                zigZagSemafor.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));
                                zigZagSemafor.Settings.SetSetting("TrendThreshold", Helper.ConvertTo(typeof(double), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("TrendThreshold")));

                                if (zigZagSemafor.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, zigZagSemafor);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = zigZagSemafor.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Gann Hi-Lo copies its name and an int period.
                            case WinFormChartConstant.GraphType.GannHilo:
                                IStudy gann_Hilo = DataFeed.CreateStudyObject(Constants.StudyType.Gann_Hilo);
                                gann_Hilo.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                gann_Hilo.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));
                                gann_Hilo.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));

                                if (gann_Hilo.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, gann_Hilo);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = gann_Hilo.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // BB-MACD has no fast period. It copies the slow and signal pairs and
                            // an nMult converted to double.
                            case WinFormChartConstant.GraphType.BBMACD:
                                IStudy bbmacd = DataFeed.CreateStudyObject(Constants.StudyType.BB_MACD);
                                bbmacd.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                bbmacd.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                bbmacd.Settings.SetSetting("nSlowPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSlowPeriod"))));
                                bbmacd.Settings.SetSetting("cSlowMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("cSlowMAType")))));
                                bbmacd.Settings.SetSetting("nSignalPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nSignalPeriod"))));
                                bbmacd.Settings.SetSetting("cSignalMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("cSignalMAType")))));
                                bbmacd.Settings.SetSetting("nMult", Helper.ConvertTo(typeof(double), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMult"))));

                                if (bbmacd.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, bbmacd);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = bbmacd.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // CMO copies period and both bands unconditionally. It falls back to
                            // the shared middle band constant for upperHighBand, which matches CCI
                            // rather than RSI.
                            case WinFormChartConstant.GraphType.CMO:
                                IStudy cmo = DataFeed.CreateStudyObject(Constants.StudyType.CMO);
                                cmo.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                cmo.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                cmo.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                cmo.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                cmo.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand") != null)
                                {
                                    cmo.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand"))));
                                }
                                else
                                {
                                    cmo.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), WinFormChartConstant.strMidBandDefault));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    cmo.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    cmo.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    cmo.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    cmo.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand") != null)
                                {
                                    cmo.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand"))));
                                }
                                else
                                {
                                    cmo.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    cmo.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    cmo.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (cmo.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, cmo);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = cmo.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // AGO copies no template settings. Only the real-time registration and
                            // the naming steps run.
                            case WinFormChartConstant.GraphType.AGO:
                                IStudy ago = DataFeed.CreateStudyObject(Constants.StudyType.AGO);

                                if (ago.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ago);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ago.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The HL marker converts nMult and invFontSize to int and ShowHLPath
                            // to bool, the last one without the text step.
                            case WinFormChartConstant.GraphType.HLMarker:
                                IStudy HLMarker = DataFeed.CreateStudyObject(Constants.StudyType.HLMarkerType);
                                HLMarker.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                HLMarker.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                HLMarker.Settings.SetSetting("TrendThreshold", Helper.ConvertTo(typeof(double), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("TrendThreshold"))));
                                HLMarker.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod"))));
                                HLMarker.Settings.SetSetting("nMult", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMult"))));
                                HLMarker.Settings.SetSetting("invFontSize", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("invFontSize"))));
                                HLMarker.Settings.SetSetting("ShowHLPath", Helper.ConvertTo(typeof(bool), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("ShowHLPath")));

                                if (HLMarker.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, HLMarker);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = HLMarker.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // ADV, and OBV below, copy only the name setting.
                            case WinFormChartConstant.GraphType.ADV:
                                IStudy adv = DataFeed.CreateStudyObject(Constants.StudyType.ADV);
                                adv.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                adv.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));

                                if (adv.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, adv);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = adv.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            case WinFormChartConstant.GraphType.OBV:
                                IStudy obv = DataFeed.CreateStudyObject(Constants.StudyType.OBV);
                                obv.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                obv.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));

                                if (obv.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, obv);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = obv.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // OI support copies the template with CopySupRes, but only when the
                            // created study really is an OISupportResistance. The template side is
                            // cast directly and throws if it is of another type.
                            case WinFormChartConstant.GraphType.OISupportResistance:
                                IStudy OIsupresis = DataFeed.CreateStudyObject(Constants.StudyType.OISupportResistance);
                                OIsupresis.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                OISupportResistance objOISupportResistance = OIsupresis as OISupportResistance;
                                if (objOISupportResistance != null)
                                {
                                    GraphHandling.CopySupRes(objOISupportResistance, (OISupportResistance)ObjGraphObject.objTag);
                                }

                                // The file name is used only when it is given. Every space in it
                                // is replaced with the eOiSupRes constant and ".trt" is appended,
                                // so "a b" becomes "a", that constant, "b", then ".trt".
                                if (!string.IsNullOrEmpty(fileName))
                                {
                                    string ifileName = fileName.Replace(Constants.SpaceConstant, Constants.eOiSupRes);
                                    Dictionary<string, List<ResultData>> myPanes = GraphHandling.getCurrnetPaneDetails(this, string.Concat(ifileName, ".trt"));

                                    // Both objects must be present. Each of the six strike keys
                                    // must exist in both dictionaries, and each pane list must
                                    // hold at least one entry. A missing key throws
                                    // KeyNotFoundException and an empty list makes First throw,
                                    // and either one ends in the outer catch with an empty return
                                    // value.
                                    if (myPanes != null && objOISupportResistance != null)
                                    {
                                        // Only the first saved result for each strike is appended.
                                        // Any results the study already holds for that strike stay
                                        // in place in front of it.
                                        objOISupportResistance.StrikeResults["StrikePrice1"].Add(myPanes["StrikePrice1"].First());
                                        objOISupportResistance.StrikeResults["StrikePrice2"].Add(myPanes["StrikePrice2"].First());
                                        objOISupportResistance.StrikeResults["StrikePrice3"].Add(myPanes["StrikePrice3"].First());
                                        objOISupportResistance.StrikeResults["StrikePrice4"].Add(myPanes["StrikePrice4"].First());
                                        objOISupportResistance.StrikeResults["StrikePrice5"].Add(myPanes["StrikePrice5"].First());
                                        objOISupportResistance.StrikeResults["StrikePrice6"].Add(myPanes["StrikePrice6"].First());
                                    }
                                }
                                if (OIsupresis.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, OIsupresis);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = OIsupresis.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Trending OI copies four flags, three of them read from the
                            // isSpotLine key, and then copies screener data with CopyScreenerOI
                            // when the created study is a TrendingOI.
                            case WinFormChartConstant.GraphType.TrendingOI:
                                IStudy trendingOI = DataFeed.CreateStudyObject(Constants.StudyType.TrendingOpenInterest);
                                trendingOI.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                trendingOI.Settings.SetSetting("isSpotPrice", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isSpotPrice"))));
                                trendingOI.Settings.SetSetting("isSpotLine", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isSpotLine"))));
                                trendingOI.Settings.SetSetting("isBasedOnSpotPriceActive", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isSpotLine"))));
                                trendingOI.Settings.SetSetting("isBasedOnSpotPriceActiveForAllCalls", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isSpotLine"))));

                                TrendingOI trendingOIInstance = trendingOI as TrendingOI;
                                if (trendingOIInstance != null)
                                {
                                    GraphHandling.CopyScreenerOI(trendingOIInstance, (TrendingOI)ObjGraphObject.objTag);
                                }
                                // The option chain column count is fixed at three at this point,
                                // whatever the template held.
                                trendingOIInstance.OptionChainColumnCount = 3;
                                if (trendingOI.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, trendingOI);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = trendingOI.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));

                                // The instrument name is trimmed. Either cash exchange is mapped
                                // to its paired derivative exchange, and any other exchange is
                                // used unchanged to look up expiries and the option chain.
                                string instrumentName = this.GetInstrumentName(this.currentScrip).Trim();
                                string exchangeKey = this.currentScrip.Exchange;
                                if (exchangeKey == Constants.strCashExchange1)
                                {
                                    exchangeKey = Constants.strDerivativeExchange1;
                                }
                                else if (exchangeKey == Constants.strCashExchange2)
                                {
                                    exchangeKey = Constants.strDerivativeExchange2;
                                }

                                // Only the first space-separated token of the instrument name is
                                // used as the symbol. For example, "ABC FUT" gives "ABC".
                                List<string> expiryList = Helper.GetExpiryList(exchangeKey, instrumentName.Split(new char[] { ' ' })[0]);
                                // An expiry is set only when the list exists and holds at least
                                // one entry. The first entry is taken and converted with the
                                // expiry date format constant, and otherwise Expiry and ExpiryDate
                                // keep whatever values they had.
                                if (expiryList != null)
                                {
                                    if (expiryList.Count > 0)
                                    {
                                        trendingOIInstance.Expiry = expiryList[0];
                                        trendingOIInstance.ExpiryDate = Helper.ConvertToExpiryDate(trendingOIInstance.Expiry, WinFormChartConstant.strExpiryDateFormat);
                                    }
                                }

                                // The view is fixed to call OI and call change OI, with put OI and
                                // put change OI hidden and three strikes.
                                trendingOIInstance.ShowCallOI = true;
                                trendingOIInstance.ShowPutOI = false;
                                trendingOIInstance.ShowCallChangeOI = true;
                                trendingOIInstance.ShowPutChangeOI = false;
                                trendingOIInstance.StrikeCount = 3;

                                string symbolName = instrumentName.Split(new char[] { ' ' })[0];
                                float lastTradedPrice = this.LastTradedPrice;
                                // The chain is fetched with the last traded price as text and the
                                // study's StrikeGap, and it is loaded only when one comes back.
                                // The subscription below runs either way, using whatever call, put
                                // and underlying tokens the instance holds.
                                trendingOIInstance.OptionChain = Helper.GetOptionChain(exchangeKey, symbolName, trendingOIInstance.Expiry, lastTradedPrice.ToString(), trendingOIInstance.StrikeGap);
                                if (trendingOIInstance.OptionChain != null)
                                {
                                    trendingOIInstance.LoadOptionChain();
                                }
                                this.SubscribeOptionChain(trendingOIInstance.CallTokens, trendingOIInstance.PutTokens, trendingOIInstance.UnderlyingToken);
                                break;
                            // MFI copies its moving-average settings, name and bands. It then
                            // handles the percent bands and the buy/sell label flag with the same
                            // null fallbacks as Stochastic.
                            case WinFormChartConstant.GraphType.MFI:
                                IStudy mfi = DataFeed.CreateStudyObject(Constants.StudyType.MFI);
                                mfi.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                mfi.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod"))));
                                mfi.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                mfi.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                mfi.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                mfi.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    mfi.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    mfi.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    mfi.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    mfi.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    mfi.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    mfi.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (mfi.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, mfi);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = mfi.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // PVT copies only its name. Heikin-Ashi below copies no settings at
                            // all.
                            case WinFormChartConstant.GraphType.PVT:
                                IStudy pvt = DataFeed.CreateStudyObject(Constants.StudyType.PriceVolumeTrend);
                                pvt.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                pvt.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));

                                if (pvt.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, pvt);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = pvt.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            case WinFormChartConstant.GraphType.HeikinAshi:
                                IStudy ha = DataFeed.CreateStudyObject(Constants.StudyType.HeikenAshi);
                                ha.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                if (ha.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ha);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ha.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // EOM copies its moving-average period, average type and name.
                            case WinFormChartConstant.GraphType.EOM:
                                IStudy eom = DataFeed.CreateStudyObject(Constants.StudyType.EOM);
                                eom.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                eom.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod"))));
                                eom.Settings.SetSetting("maType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("maType")))));
                                eom.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));

                                if (eom.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, eom);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = eom.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The created object is cast straight to DATR. It copies the show flag
                            // as an int, the min and max periods, the percentage as a float, and
                            // the historical and daily day counts.
                            case WinFormChartConstant.GraphType.DATR:
                                DATR DailyATR = (DATR)DataFeed.CreateStudyObject(Constants.StudyType.DailyATR);
                                DailyATR.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                DailyATR.Settings.SetSetting("ShowAvgTrueRange", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("ShowAvgTrueRange"))));
                                DailyATR.Settings.SetSetting("MinPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("MinPeriod"))));
                                DailyATR.Settings.SetSetting("MaxPeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("MaxPeriod"))));
                                DailyATR.Settings.SetSetting("Percentage", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("Percentage"))));
                                DailyATR.Settings.SetSetting("HistoricalDays", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("HistoricalDays"))));
                                DailyATR.Settings.SetSetting("DailyDays", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("DailyDays"))));

                                if (DailyATR.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, DailyATR);
                                }

                                // Unlike most cases, stdName is replaced by the study's default
                                // name whatever the caller passed, so the name always follows the
                                // DATR study.
                                stdName = DailyATR.GetDefaultName();
                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));

                                // The daily ATR is added with the object's centre line colour
                                // taken directly, not with the centre pen, which is only
                                // configured after the switch.
                                this.AddDailyATR(ObjGraphObject.CenterLineColorProp, DailyATR);
                                break;
                            // The pivot study copies both calculation settings. The open, high,
                            // low and close values are copied only when the single-calculation
                            // setting on the new study equals the OP field name.
                            case WinFormChartConstant.GraphType.PivotStudy:
                                PivotStudy PivotStudy = (PivotStudy)DataFeed.CreateStudyObject(Constants.StudyType.PivotStudy);
                                PivotStudy.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                PivotStudy.Settings.SetSetting("PivotCalculation", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("PivotCalculation"))));
                                PivotStudy.Settings.SetSetting("PivotCalculationforMultiple", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("PivotCalculationforMultiple"))));
                                if (Convert.ToString(PivotStudy.Settings.GetSetting("PivotCalculation")) == Constants.AbbrDataFields.OP.ToString())
                                {
                                    PivotStudy.Settings.SetSetting("OP", Helper.ConvertTo(typeof(decimal), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("OP"))));
                                    PivotStudy.Settings.SetSetting("H", Helper.ConvertTo(typeof(decimal), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("H"))));
                                    PivotStudy.Settings.SetSetting("L", Helper.ConvertTo(typeof(decimal), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("L"))));
                                    PivotStudy.Settings.SetSetting("C", Helper.ConvertTo(typeof(decimal), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("C"))));
                                }

                                // LoadIntraDayRefStyle takes the template cast to PivotStudy, so a
                                // tag of another type throws here and ends in the outer catch.
                                GraphHandling.LoadIntraDayRefStyle(PivotStudy, (PivotStudy)ObjGraphObject.objTag);

                                if (PivotStudy.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, PivotStudy);
                                }

                                // The name comes from the pivot study's default name, and stdName
                                // is ignored in this case.
                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(PivotStudy.GetDefaultName()).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Ichimoku is fetched with DataFeed.GetIchimoku instead of
                            // CreateStudyObject. It copies four int periods and applies the
                            // template's style with LoadIchimokuStyle.
                            case WinFormChartConstant.GraphType.Ichimoku:
                                Ichimoku Ichimoku = DataFeed.GetIchimoku();
                                Ichimoku.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                Ichimoku.Settings.SetSetting("lagLinePeriod", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("lagLinePeriod"))));
                                Ichimoku.Settings.SetSetting("multiple", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("multiple"))));
                                Ichimoku.Settings.SetSetting("slow", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("slow"))));
                                Ichimoku.Settings.SetSetting("fast", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("fast"))));

                                GraphHandling.LoadIchimokuStyle(Ichimoku, (Ichimoku)ObjGraphObject.objTag);

                                if (Ichimoku.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, Ichimoku);
                                }

                                // As with the pivot study, the name comes from the study's default
                                // name rather than from stdName.
                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(Ichimoku.GetDefaultName()).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The boring candle copies one threshold and always builds its name
                            // from its own StandardName. It records that name with the same helper
                            // the exhaustion candle uses.
                            case WinFormChartConstant.GraphType.BoringCandle:
                                IStudy BoringCandle = DataFeed.CreateStudyObject(Constants.StudyType.BoringCandleType);
                                BoringCandle.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                BoringCandle.Settings.SetSetting("iNoMarketThreshold", Helper.ConvertTo(typeof(int), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("iNoMarketThreshold"))));

                                if (BoringCandle.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, BoringCandle);
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(BoringCandle.StandardName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));

                                ChartConfigReaderWriter.SetEx_Candle_And_Boring_Candle_Std_Name(ObjGraphObject, BoringCandle.StandardName);
                                break;
                            // Trix copies its name, period, moving-average period and i_cMAType.
                            // The two periods are converted straight to int without the text step.
                            case WinFormChartConstant.GraphType.Trix:
                                IStudy Trix = DataFeed.CreateStudyObject(Constants.StudyType.Tri);
                                Trix.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                Trix.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                Trix.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));
                                Trix.Settings.SetSetting("nMAPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nMAPeriod")));
                                Trix.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));

                                if (Trix.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, Trix);
                                }
                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = Trix.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The high/low moving average copies separate high and low periods and
                            // one shared average type.
                            case WinFormChartConstant.GraphType.MovingAverageHighLow:
                                IStudy MA_HighLow = DataFeed.CreateStudyObject(Constants.StudyType.MovingAverageOfHighLow);
                                MA_HighLow.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                MA_HighLow.Settings.SetSetting("Period_Of_High", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("Period_Of_High")));
                                MA_HighLow.Settings.SetSetting("Period_Of_Low", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("Period_Of_Low")));
                                MA_HighLow.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));

                                if (MA_HighLow.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, MA_HighLow);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = MA_HighLow.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Elder Ray Bull, and Bear below, each copy only the name and an int
                            // period.
                            case WinFormChartConstant.GraphType.ElderRayBull:
                                IStudy ElderRayBull = DataFeed.CreateStudyObject(Constants.StudyType.Elder_Ray_Bull);
                                ElderRayBull.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                ElderRayBull.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                ElderRayBull.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));

                                if (ElderRayBull.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ElderRayBull);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ElderRayBull.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            case WinFormChartConstant.GraphType.ElderRayBear:
                                IStudy ElderRayBear = DataFeed.CreateStudyObject(Constants.StudyType.Elder_Ray_Bear);
                                ElderRayBear.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                ElderRayBear.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name"))));
                                ElderRayBear.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));

                                if (ElderRayBear.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, ElderRayBear);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = ElderRayBear.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Vortex copies only its period.
                            case WinFormChartConstant.GraphType.Vortex:
                                IStudy Vortex = DataFeed.CreateStudyObject(Constants.StudyType.Vortex);
                                Vortex.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                Vortex.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));

                                if (Vortex.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, Vortex);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = Vortex.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Williams %R treats both bands as optional, with the Williams
                            // overbought, oversold and middle constants as fallbacks. The
                            // remaining optional keys get the fixed fallback used elsewhere.
                            case WinFormChartConstant.GraphType.WilliamR:
                                IStudy WilliamR = DataFeed.CreateStudyObject(Constants.StudyType.WilliamR);
                                WilliamR.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                WilliamR.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband") != null)
                                {
                                    WilliamR.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), WinFormChartConstant.strWilliamROverbought));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband") != null)
                                {
                                    WilliamR.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), WinFormChartConstant.strWilliamROversold));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand") != null)
                                {
                                    WilliamR.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand"))));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), WinFormChartConstant.strWilliamRMidBand));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    WilliamR.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    WilliamR.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand") != null)
                                {
                                    WilliamR.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand"))));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    WilliamR.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    WilliamR.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (WilliamR.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, WilliamR);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = WilliamR.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The ultimate oscillator copies three periods, short, medium and
                            // long, stored under i_nPeriod1, Medium_Period and i_nPeriod2.
                            case WinFormChartConstant.GraphType.UltimateOscillator:
                                IStudy UltimateOscillator = DataFeed.CreateStudyObject(Constants.StudyType.UltimateOscillator);
                                UltimateOscillator.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                UltimateOscillator.Settings.SetSetting("i_nPeriod1", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nPeriod1")));
                                UltimateOscillator.Settings.SetSetting("Medium_Period", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("Medium_Period")));
                                UltimateOscillator.Settings.SetSetting("i_nPeriod2", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_nPeriod2")));

                                if (UltimateOscillator.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, UltimateOscillator);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = UltimateOscillator.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // StochRSI copies period, average type and name. It falls back to the
                            // StochRSI overbought, oversold and middle constants for the three
                            // band keys.
                            case WinFormChartConstant.GraphType.StochRSI:
                                IStudy StochRSI = DataFeed.CreateStudyObject(Constants.StudyType.StochasticRSI);
                                StochRSI.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                StochRSI.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));
                                StochRSI.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));
                                StochRSI.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));

                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband") != null)
                                {
                                    StochRSI.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nUpperband"))));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("nUpperband", Helper.ConvertTo(typeof(float), WinFormChartConstant.strStochRsiOverbought));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband") != null)
                                {
                                    StochRSI.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nLowerband"))));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("nLowerband", Helper.ConvertTo(typeof(float), WinFormChartConstant.strStochRsiOversold));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand") != null)
                                {
                                    StochRSI.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperHighBand"))));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("upperHighBand", Helper.ConvertTo(typeof(float), WinFormChartConstant.strStochRsiMidBand));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand") != null)
                                {
                                    StochRSI.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentHighBand"))));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("percentHighBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand") != null)
                                {
                                    StochRSI.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("percentLowBand"))));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("percentLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand") != null)
                                {
                                    StochRSI.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("upperLowBand"))));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("upperLowBand", Helper.ConvertTo(typeof(float), "false"));
                                }
                                if (((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired") == null)
                                {
                                    StochRSI.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), "false"));
                                }
                                else
                                {
                                    StochRSI.Settings.SetSetting("isBuySellLabelRequired", Helper.ConvertTo(typeof(bool), Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("isBuySellLabelRequired"))));
                                }

                                if (StochRSI.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, StochRSI);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = StochRSI.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The template is cast straight to DonchianChannel. Apart from
                            // nPeriod, the channel takes the template's pens, alpha quotients and
                            // thicknesses by direct assignment rather than through Settings.
                            case WinFormChartConstant.GraphType.DonchianChannel:
                                DonchianChannel ExdonchianChannel = (DonchianChannel)ObjGraphObject.objTag;
                                DonchianChannel donchianChannel = (DonchianChannel)DataFeed.CreateStudyObject(Constants.StudyType.DonchianChannel);
                                donchianChannel.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                donchianChannel.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ExdonchianChannel.Settings.GetSetting("nPeriod")));
                                // The pens are assigned by reference, so the new channel and the
                                // template share the same Pen instances, and a change made through
                                // one is seen by the other.
                                donchianChannel.Shadding.Pen = ExdonchianChannel.Shadding.Pen;
                                donchianChannel.LowerlineProp.Pen = ExdonchianChannel.LowerlineProp.Pen;
                                donchianChannel.CenterlineProp.Pen = ExdonchianChannel.CenterlineProp.Pen;
                                donchianChannel.UpperlineProp.Pen = ExdonchianChannel.UpperlineProp.Pen;
                                donchianChannel.Shadding.AlphaQuotient = ExdonchianChannel.Shadding.AlphaQuotient;
                                donchianChannel.LowerlineProp.AlphaQuotient = ExdonchianChannel.LowerlineProp.AlphaQuotient;
                                donchianChannel.CenterlineProp.AlphaQuotient = ExdonchianChannel.CenterlineProp.AlphaQuotient;
                                donchianChannel.UpperlineProp.AlphaQuotient = ExdonchianChannel.UpperlineProp.AlphaQuotient;
                                donchianChannel.UpperlineProp.Thickness = ExdonchianChannel.UpperlineProp.Thickness;
                                donchianChannel.LowerlineProp.Thickness = ExdonchianChannel.LowerlineProp.Thickness;
                                donchianChannel.CenterlineProp.Thickness = ExdonchianChannel.CenterlineProp.Thickness;
                                // The shading thickness is cast to int, which drops any fraction.
                                // For example, a thickness of 1.7 becomes 1.
                                donchianChannel.Shadding.Thickness = (int)ExdonchianChannel.Shadding.Thickness;

                                if (donchianChannel.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, donchianChannel);
                                }

                                if (string.Equals(stdName, (string)SubGraphName.PriceActionSignal))
                                {
                                    // The Donchian rename uses the study's default name rather
                                    // than StandardName.
                                    stdName = donchianChannel.GetDefaultName();
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // VWAP copies no template settings.
                            case WinFormChartConstant.GraphType.VWAP:
                                IStudy VWAP = DataFeed.CreateStudyObject(Constants.StudyType.VWAP);
                                VWAP.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                if (VWAP.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, VWAP);
                                }

                                if (string.Equals(stdName, (string)SubGraphName.PriceActionSignal))
                                {
                                    stdName = VWAP.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // Traditional VWAP copies no settings either, but is loaded with the
                            // start date the user chose, read from the graph object.
                            case WinFormChartConstant.GraphType.VWAPTraditional:
                                IStudy vwapTraditional = DataFeed.CreateStudyObject(Constants.StudyType.VWAPTraditional);
                                vwapTraditional.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                if (vwapTraditional.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, vwapTraditional);
                                }

                                if (string.Equals(stdName, (string)SubGraphName.PriceActionSignal))
                                {
                                    stdName = vwapTraditional.StandardName;
                                }

                                GraphHandling.LoadTraditonalVWAP((VWAPTraditional)vwapTraditional, ChartConfigReaderWriter.GetUserSelectedStartDate(ObjGraphObject));

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The Keltner channel is built from the revised Keltner study type.
                            // MultiplyFactor is converted to int, so a fraction in the template is
                            // not carried over as a fraction.
                            case WinFormChartConstant.GraphType.KeltnerChannel:
                                IStudy KetlinerChannel = DataFeed.CreateStudyObject(Constants.StudyType.RevisedKeltnerChannel);
                                KetlinerChannel.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                KetlinerChannel.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("G_name")));
                                KetlinerChannel.Settings.SetSetting("nPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("nPeriod")));
                                KetlinerChannel.Settings.SetSetting("strName", Helper.ConvertTo(typeof(string), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("strName")));
                                KetlinerChannel.Settings.SetSetting("i_cMAType", Helper.ConvertTo(typeof(Constants.AverageType), (object)this.ParseAverageType(Convert.ToString(((IStudy)ObjGraphObject.objTag).Settings.GetSetting("i_cMAType")))));
                                KetlinerChannel.Settings.SetSetting("AtrPeriod", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("AtrPeriod")));
                                KetlinerChannel.Settings.SetSetting("MultiplyFactor", Helper.ConvertTo(typeof(int), ((IStudy)ObjGraphObject.objTag).Settings.GetSetting("MultiplyFactor")));

                                if (KetlinerChannel.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, KetlinerChannel);
                                }

                                if (string.Equals(stdName, (String)SubGraphName.PriceActionSignal))
                                {
                                    stdName = KetlinerChannel.StandardName;
                                }

                                subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(stdName).Append(Helper.GetSubGraphSuffix(chartIndex.ToString()));
                                break;
                            // The three momentum cases each copy a name and two colour texts. None
                            // of them sets subGraphName, so each is stored under the fallback name
                            // after the switch, with no chart index suffix.
                            case WinFormChartConstant.GraphType.LorlafenMomentum:
                                IStudy momentumTemplate = (IStudy)ObjGraphObject.objTag;
                                IStudy momentumStudy = DataFeed.CreateStudyObject(Constants.StudyType.LorlafenMomentum);
                                momentumStudy.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                momentumStudy.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), momentumTemplate.Settings.GetSetting("G_name")));
                                momentumStudy.Settings.SetSetting("ebColor", Helper.ConvertTo(typeof(string), momentumTemplate.Settings.GetSetting("ebColor")));
                                momentumStudy.Settings.SetSetting("lbColor", Helper.ConvertTo(typeof(string), momentumTemplate.Settings.GetSetting("lbColor")));

                                if (momentumStudy.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, momentumStudy);
                                }
                                break;
                            case WinFormChartConstant.GraphType.LorlafenShortMomentum:
                                IStudy shortMomentumTemplate = (IStudy)ObjGraphObject.objTag;
                                IStudy shortMomentumStudy = DataFeed.CreateStudyObject(Constants.StudyType.LorlafenShortMomentum);
                                shortMomentumStudy.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                shortMomentumStudy.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), shortMomentumTemplate.Settings.GetSetting("G_name")));
                                shortMomentumStudy.Settings.SetSetting("ebColor", Helper.ConvertTo(typeof(string), shortMomentumTemplate.Settings.GetSetting("ebColor")));
                                shortMomentumStudy.Settings.SetSetting("lbColor", Helper.ConvertTo(typeof(string), shortMomentumTemplate.Settings.GetSetting("lbColor")));

                                if (shortMomentumStudy.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, shortMomentumStudy);
                                }
                                break;
                            case WinFormChartConstant.GraphType.LorlafenLongMomentum:
                                IStudy longMomentumTemplate = (IStudy)ObjGraphObject.objTag;
                                IStudy longMomentumStudy = DataFeed.CreateStudyObject(Constants.StudyType.LorlafenLongMomentum);
                                longMomentumStudy.SetXYAxisCapabilities(DataFeed.GetAxisCapabilities());

                                longMomentumStudy.Settings.SetSetting("G_name", Helper.ConvertTo(typeof(string), longMomentumTemplate.Settings.GetSetting("G_name")));
                                longMomentumStudy.Settings.SetSetting("ebColor", Helper.ConvertTo(typeof(string), longMomentumTemplate.Settings.GetSetting("ebColor")));
                                longMomentumStudy.Settings.SetSetting("lbColor", Helper.ConvertTo(typeof(string), longMomentumTemplate.Settings.GetSetting("lbColor")));

                                if (longMomentumStudy.GetIsRealTimeWiseChart())
                                {
                                    ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, longMomentumStudy);
                                }
                                break;
                            // With the trend indicator module disabled, the method returns an
                            // empty string. When it is enabled, a study is created and registered,
                            // but no template settings are copied and no name is built.
                            case WinFormChartConstant.GraphType.TrendIndicator:
                                if (UserInfo.IsModuleEnabled(Constants.eAccessModule.TrendIndicator))
                                {
                                    IStudy trendIndicator = (IStudy)ObjGraphObject.objTag;
                                    IStudy trendIndicatorStudy = DataFeed.CreateStudyObject(Constants.StudyType.TrendIndicator);

                                    if (trendIndicatorStudy.GetIsRealTimeWiseChart())
                                    {
                                        ChartConfigReaderWriter.AddToGraphProps(ObjGraphObject, trendIndicatorStudy);
                                    }
                                    break;
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            // Any other graph type creates no study and continues to the pen setup
                            // and the fallback name.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        return String.Empty;
                    }

                    // An alpha of zero on the object counts as unset while the colour itself has
                    // some opacity. For example, alpha 0 with a colour of A=200 gives 200, and
                    // alpha 0 with A=0 stays 0, which draws fully transparent.
                    int centerLineAlpha;
                    if (ObjGraphObject.CenterLineAlpha == 0 && ObjGraphObject.CenterLineColorProp.A > 0)
                    {
                        centerLineAlpha = ObjGraphObject.CenterLineColorProp.A;
                    }
                    else
                    {
                        centerLineAlpha = ObjGraphObject.CenterLineAlpha;
                    }
                    // The resolved alpha is written back, so the object keeps the effective value
                    // and later reads see it.
                    ObjGraphObject.CenterLineAlpha = centerLineAlpha;
                    centerLinePen.Color = Color.FromArgb(centerLineAlpha, ObjGraphObject.CenterLineColorProp);

                    float centerLineWidth;
                    // A thickness of zero is replaced by 1 and written back to the object. Any
                    // non-zero value, including a negative one, is used as is.
                    if (ObjGraphObject.CenterLineThickness != 0f)
                    {
                        centerLineWidth = ObjGraphObject.CenterLineThickness;
                    }
                    else
                    {
                        ObjGraphObject.CenterLineThickness = 1f;
                        centerLineWidth = 1f;
                    }
                    centerLinePen.Width = centerLineWidth;

                    // The lower line follows the same alpha rule as the centre line: use the
                    // colour's own alpha when the stored one is zero and the colour is not fully
                    // transparent.
                    int lowerLineAlpha;
                    if (ObjGraphObject.LowerLineAlpha == 0 && ObjGraphObject.LowerLineColorProp.A > 0)
                    {
                        lowerLineAlpha = ObjGraphObject.LowerLineColorProp.A;
                    }
                    else
                    {
                        lowerLineAlpha = ObjGraphObject.LowerLineAlpha;
                    }
                    ObjGraphObject.LowerLineAlpha = lowerLineAlpha;
                    lowerLinePen.Color = Color.FromArgb(lowerLineAlpha, ObjGraphObject.LowerLineColorProp);

                    // The lower line width also defaults to 1 when zero, and the default is
                    // written back to the object.
                    float lowerLineWidth;
                    if (ObjGraphObject.LowerLineThickness != 0f)
                    {
                        lowerLineWidth = ObjGraphObject.LowerLineThickness;
                    }
                    else
                    {
                        ObjGraphObject.LowerLineThickness = 1f;
                        lowerLineWidth = 1f;
                    }
                    lowerLinePen.Width = lowerLineWidth;

                    Pen directionalColorPen;
                    // With no directional colour, the pen uses the global default line colour,
                    // fully opaque and 1 wide. None of the object's directional alpha or thickness
                    // fields is read or changed in that case.
                    if (!ObjGraphObject.DirectionalColor.HasValue)
                    {
                        directionalColorPen = new Pen(Color.FromArgb(255, GlobalChartSettings.chartSettingValues.DefaultLineColor), 1f);
                    }
                    else
                    {
                        int directionalAlpha;
                        // With a directional colour, the alpha and width follow the same
                        // zero-means-unset rules as the other two lines, and both resolved values
                        // are written back.
                        if (ObjGraphObject.DirectionalAlpha == 0 && ObjGraphObject.DirectionalColor.Value.A > 0)
                        {
                            directionalAlpha = ObjGraphObject.DirectionalColor.Value.A;
                        }
                        else
                        {
                            directionalAlpha = ObjGraphObject.DirectionalAlpha;
                        }
                        ObjGraphObject.DirectionalAlpha = directionalAlpha;

                        Color directionalColor = Color.FromArgb(directionalAlpha, ObjGraphObject.DirectionalColor.Value);
                        float directionalWidth;
                        if (ObjGraphObject.DirectionalThickness != 0f)
                        {
                            directionalWidth = ObjGraphObject.DirectionalThickness;
                        }
                        else
                        {
                            ObjGraphObject.DirectionalThickness = 1f;
                            directionalWidth = 1f;
                        }
                        directionalColorPen = new Pen(directionalColor, directionalWidth);
                    }
                    directionalPen = directionalColorPen;

                    // This fallback covers cases that never set a name. It uses the object's
                    // standard name with no chart index suffix, so it can differ from a name built
                    // inside a case.
                    if (subGraphName == null)
                    {
                        subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(ObjGraphObject.GetStandardName());
                    }
                    // The designer receives the template tag itself, not the study built in the
                    // switch, along with the configured pens and the object's own selection state.
                    GraphDesigner graphDesigner = this.UpdateDesigner(ObjGraphObject.IsRealTimeWiseGraph, ObjGraphObject.IsPaneResized, ObjGraphObject.objWinFormGraphType, subGraphName.ToString(), graphData,
                                                        ObjGraphObject.ChartPane, ObjGraphObject.ParentGraphPane, panelKey, ObjGraphObject.CenterLineProp, ObjGraphObject.objTag, centerLinePen, lowerLinePen,
                                                        ObjGraphObject.isSelected, directionalPen);

                    // These checks come after the designer is built but before it is stored.
                    // Without the OI support or trending OI module key, the designer's name is
                    // returned and nothing is added to graphInstContainer.
                    if (graphDesigner.GraphType == WinFormChartConstant.GraphType.OISupportResistance)
                    {
                        if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.OISupportResistance))
                        {
                            return graphDesigner.SubGraphName;
                        }
                    }
                    if (graphDesigner.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                    {
                        if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TrendingOI))
                        {
                            return graphDesigner.SubGraphName;
                        }
                    }

                    // These checks test only the start of the name, so one designer can match more
                    // than one prefix, and each matching block runs in order.
                    if (graphDesigner.SubGraphName.StartsWith(SubGraphName.MultiLineStudy))
                    {
                        // Each prefixed study gets its line pens rebuilt from the object's colours
                        // with the default pen width, replacing whatever UpdateDesigner set.
                        graphDesigner.Line1Pen = new Pen(ObjGraphObject.Line1Color);
                        graphDesigner.Line2Pen = new Pen(ObjGraphObject.Line2Color);
                        graphDesigner.Line3Pen = new Pen(ObjGraphObject.Line3Color);
                        graphDesigner.Line4Pen = new Pen(ObjGraphObject.Line4Color);
                        graphDesigner.Line5Pen = new Pen(ObjGraphObject.Line5Color);
                        // The legend text is cleaned in two passes, removal first and then
                        // replacement. The replacement therefore runs on text that has already had
                        // the removal applied.
                        graphDesigner.LegendText = graphDesigner.LegendText.Replace(WinFormChartConstant.strLegendRemoveText, "");
                        graphDesigner.LegendText = graphDesigner.LegendText.Replace(WinFormChartConstant.strLegendOldText, WinFormChartConstant.strLegendNewText);
                    }
                    if (graphDesigner.SubGraphName.StartsWith(SubGraphName.CloudStudy))
                    {
                        graphDesigner.Line1Pen = new Pen(ObjGraphObject.Line1Color);
                        graphDesigner.Line2Pen = new Pen(ObjGraphObject.Line2Color);
                        graphDesigner.Line3Pen = new Pen(ObjGraphObject.Line3Color);
                        graphDesigner.Line4Pen = new Pen(ObjGraphObject.Line4Color);
                        graphDesigner.Line5Pen = new Pen(ObjGraphObject.Line5Color);
                        // The shade colours are nullable and are read with Value. A cloud study
                        // object without a shade colour throws InvalidOperationException here,
                        // which the outer catch turns into an empty return value.
                        graphDesigner.Shade1Pen = new Pen(ObjGraphObject.Shade1Color.Value);
                        graphDesigner.Shade2Pen = new Pen(ObjGraphObject.Shade2Color.Value);
                        graphDesigner.Shade3Pen = new Pen(ObjGraphObject.Shade3Color.Value);
                        graphDesigner.Shade4Pen = new Pen(ObjGraphObject.Shade4Color.Value);
                    }
                    if (graphDesigner.SubGraphName.StartsWith(SubGraphName.LevelStudy))
                    {
                        graphDesigner.Level1Pen = new Pen(ObjGraphObject.Level1Color);
                        graphDesigner.Level2Pen = new Pen(ObjGraphObject.Level2Color);
                        graphDesigner.Level3Pen = new Pen(ObjGraphObject.Level3Color);
                        graphDesigner.Level4Pen = new Pen(ObjGraphObject.Level4Color);
                        graphDesigner.Level5Pen = new Pen(ObjGraphObject.Level5Color);
                    }

                    // This key comes from the designer's pane name, which may differ from the key
                    // computed from the object at the start.
                    string pane = this.GetPanelkey(graphDesigner.PaneName);
                    // The designer is stored before its panes are set. The lookup in the
                    // non-real-time branch below reads pane data from the container after this
                    // call.
                    graphInstContainer.SetGraph(subGraphName.ToString(), graphDesigner);

                    // A real-time graph takes its parent pane from the object and uses the
                    // object's chart pane as its creator. Otherwise, both panes are copied from
                    // the designer already stored under the pane key.
                    if (ObjGraphObject.IsRealTimeWiseGraph)
                    {
                        graphDesigner.ParentGraphPane = ObjGraphObject.ParentGraphPane;
                        graphDesigner.CreatorGraphPane = ObjGraphObject.ChartPane;
                    }
                    else
                    {
                        graphDesigner.CreatorGraphPane = graphInstContainer[pane].CreatorGraphPane;
                        graphDesigner.ParentGraphPane = graphInstContainer[pane].ParentGraphPane;
                    }
                }
                else
                {
                    // Branch without a study: the tag is null, not an IStudy, or text that
                    // contains the change-name key.
                    if (ObjGraphObject.objTag != null)
                    {
                        // Only a tag whose text exactly equals strChangeStdName takes this path.
                        // It rebuilds the graph through the menu handlers instead of building a
                        // designer here.
                        if (ObjGraphObject.objTag.ToString() == Constants.strChangeStdName)
                        {
                            // Each listed type has its menu item cleared before the matching click
                            // handler is called, with the graph object as sender and null event
                            // arguments. Any other type does nothing here but still returns below.
                            switch (ObjGraphObject.objWinFormGraphType)
                            {
                                case WinFormChartConstant.GraphType.Weighted:
                                    mnuGraph_WeightedAverage.Checked = false;
                                    mnuGraph_WeightedAverage_Click(ObjGraphObject, null);
                                    break;
                                case WinFormChartConstant.GraphType.Volatility:
                                    mnuGraph_Volatility.Checked = false;
                                    mnuGraph_Volatility_Click(ObjGraphObject, null);
                                    break;
                                case WinFormChartConstant.GraphType.PutCallRatio:
                                    mnuGraph_PutCallRatio.Checked = false;
                                    mnuGraph_PutCallRatio_Click(ObjGraphObject, null);
                                    break;
                                case WinFormChartConstant.GraphType.OI:
                                    mnuGraph_OI.Checked = false;
                                    mnuGraph_OI_Click(ObjGraphObject, null);
                                    break;
                                case WinFormChartConstant.GraphType.DeliveryPercentage:
                                    mnuGraph_DeliveryPercentage.Checked = false;
                                    mnuGraph_DeliveryPercentage_Click(ObjGraphObject, null);
                                    break;
                                case WinFormChartConstant.GraphType.DeliveryQuantity:
                                    mnuGraph_DeliveryQuantity.Checked = false;
                                    mnuGraph_DeliveryQuantity_Click(ObjGraphObject, null);
                                    break;
                            }
                            // The standard name is returned without building or storing a designer
                            // in this method.
                            return ObjGraphObject.GetStandardName();
                        }
                    }

                    // Branch without a study and without the change-name tag: the name always
                    // comes from the object's standard name, with no chart index suffix.
                    if (subGraphName == null)
                    {
                        subGraphName = WinFormGlobalData.GetInstance().GenerateSubGraphNameFromTemplate(ObjGraphObject.GetStandardName());
                    }
                    // These lines change the container's shared default pens, not local copies, so
                    // the new colours stay in place for any later code that uses those fields.
                    defaultCenterLinePen.Color = ObjGraphObject.CenterLineColorProp;
                    defaultLowerLinePen.Color = ObjGraphObject.LowerLineColorProp;
                    Color directionalLineColor;
                    // With no directional colour, the global default line colour is used. Unlike
                    // the study branch, only the colour is changed, and the pen's existing alpha
                    // and width are left as they are.
                    if (!ObjGraphObject.DirectionalColor.HasValue)
                    {
                        directionalLineColor = GlobalChartSettings.chartSettingValues.DefaultLineColor;
                    }
                    else
                    {
                        directionalLineColor = ObjGraphObject.DirectionalColor.Value;
                    }
                    defaultDirectionalPen.Color = directionalLineColor;

                    // This designer is always created as selected, where the study branch passes
                    // the object's own isSelected value.
                    GraphDesigner graphDesigner1 = this.UpdateDesigner(ObjGraphObject.IsRealTimeWiseGraph, ObjGraphObject.IsPaneResized, ObjGraphObject.objWinFormGraphType, subGraphName.ToString(),
                                                        graphData, ObjGraphObject.ChartPane, ObjGraphObject.ParentGraphPane, panelKey, ObjGraphObject.CenterLineProp, ObjGraphObject.objTag,
                                                        defaultCenterLinePen, defaultLowerLinePen, true, defaultDirectionalPen);
                    string Ipane = this.GetPanelkey(graphDesigner1.PaneName);

                    // It is stored first and then wired to panes with the same real-time rule as
                    // the study branch, again reading the stored entry under the designer's pane
                    // key.
                    graphInstContainer.SetGraph(subGraphName.ToString(), graphDesigner1);
                    if (ObjGraphObject.IsRealTimeWiseGraph)
                    {
                        graphDesigner1.ParentGraphPane = ObjGraphObject.ParentGraphPane;
                        graphDesigner1.CreatorGraphPane = ObjGraphObject.ChartPane;
                    }
                    else
                    {
                        graphDesigner1.CreatorGraphPane = graphInstContainer[Ipane].CreatorGraphPane;
                        graphDesigner1.ParentGraphPane = graphInstContainer[Ipane].ParentGraphPane;
                    }
                }
                // By this point both branches have made sure subGraphName is not null, so this
                // returns the name under which the designer was stored.
                return subGraphName.ToString();
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including casts, missing dictionary keys and
                // helper failures, is logged with its message and stack trace, and the caller gets
                // an empty string.
                LogManager.AddLogEvent(
                    GeneralEvents.Reference,
                    this,
                    string.Concat(Constants.strInsertSubGraphFromTemplate, ex.Message, Constants.stackTrace, ex.StackTrace));
                return String.Empty;
            }
        }
        #endregion
    }
}
