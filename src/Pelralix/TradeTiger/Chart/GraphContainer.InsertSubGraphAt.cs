/*
 * Adds indicator and study graphs to the chart container and keeps the container's layout, data
 * window and study lists in step with each addition. InsertSubGraphAt picks a name for the new
 * GraphDesigner from the study (reusing the master, first-add or now-Qfl graph's key in three
 * cases), places it at the target graph's top and pushes lower graphs down for a self graph. It
 * then copies colours and area state, registers it in graphInstContainer, runs study-specific
 * setup, refreshes data and layout, and logs a user activity record. InsertIndexGraphAt and
 * InsertSubGraph are shorter variants keyed by the graph type or study name; InsertSubGraph stacks
 * the new graph below every visible self graph. SetRecordForIchimokuAdd moves graphData's record
 * window back, and CalcYPercent converts between pixels and percent of the bottom-spacer graph's
 * usable height. Each insert ends with the same sequence: RefreshBaseData, SetAreaProperty,
 * HSEnable set true, then ResizeNow.
 */
namespace Pelralix.TradeTiger.Chart
{
    #region NameSpaces & References

    using Pelralix.TradeTiger.Global.UserActivity;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.CustomMessageBox;
    using System.Windows;
    using Pelralix.TradeTiger.Data;

    #endregion NameSpaces & References

    /// <summary>
    /// GraphContainer class
    ///     draws the graph area
    ///     uses the winformchartconstant
    ///     changes in data to the respective graph sitation done here
    ///     helps in vertical/horizontal scaling and data clicking
    ///     zooms in or out sets highs and lows
    ///     handles some of the resize events
    ///     sets the mouse and the focus events
    ///     handles the refresh - paint - mouse events
    ///     sets the graph visibility, scale
    ///     navigattion over data and gets the highest and lowest
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Insearts the graphstudy at the particular part of the container
        /// </summary>
        /// <param name="GraphStudyType">Type of the graph study</param>
        /// <param name="Params">param of object</param>
        /// <param name="InsertAtGraphName">Name of the graph to insert</param>
        /// <param name="isSelfGraph">if true = it is normal indicator</param>
        /// <param name="GCaption">graph caption</param>
        /// <param name="UpColor">up color</param>
        /// <param name="DownColor">down color</param>
        /// <param name="StudyColor">study color</param>
        /// <param name="isOwnScalling">if true = fix scalling</param>
        /// <param name="OE4Color">optional param color</param>
        /// <param name="LegDropSluggishColor">optional param color</param>
        public void InsertSubGraphAt(WinFormChartConstant.GraphType GraphStudyType, Object Params, string InsertAtGraphName, bool isSelfGraph, string GCaption, Pen UpColor, Pen DownColor, Pen StudyColor, bool isOwnScalling, Pen OE4Color = null, Pen LegDropSluggishColor = null)
        {
            // Any exception in the whole insert goes to the exception event and is not rethrown,
            // so steps already done, such as registering the designer, stay in place while later
            // refresh and logging steps are skipped.
            try
            {
                StringBuilder sIndex = null;
                // Each lookup gives the first key whose designer carries that flag, or null when
                // none does; these keys let some studies take an existing graph's name instead of
                // a fresh one.
                string objMasterGraph = graphInstContainer.Keys.FirstOrDefault(p => graphInstContainer[p].isMasterGraph);
                string firstAddGraph = graphInstContainer.Keys.FirstOrDefault(p => graphInstContainer[p].isFirstAddGraph);
                string nowQflGraph = graphInstContainer.Keys.FirstOrDefault(p => graphInstContainer[p].isNowQflGraph);
                // Params must implement IStudy: another type throws InvalidCastException here, and
                // a null Params throws NullReferenceException at the first Study check below; both
                // end in the catch.
                IStudy objStudy = (IStudy)Params;

                // The first branch that matches sets the name (sIndex). A HeikinAshi study takes
                // the master graph's key only when a master graph exists; otherwise it falls
                // through to the later checks.
                if (objMasterGraph != null && graphInstContainer.ContainsKey(objMasterGraph) && objStudy.Study == WinFormChartConstant.HeikinAshi)
                {
                    sIndex = new StringBuilder().Append(objMasterGraph);
                }
                else if (firstAddGraph != null && graphInstContainer.ContainsKey(firstAddGraph) && objStudy.Study == Constants.DtrISTool)
                {
                    sIndex = new StringBuilder().Append(firstAddGraph);
                }
                else if (objStudy.Study == Constants.HeikinAshi)
                {
                    // The name is the study's parameter display string, so two HeikinAshi studies
                    // with equal parameters get the same name.
                    sIndex = new StringBuilder().Append((((HeikinAshi)objStudy)).GetParamDisplayString());
                }
                else if (objStudy.Study == WinFormChartConstant.RenkoChart)
                {
                    sIndex = new StringBuilder().Append((((RenkoChart)objStudy)).GetParamDisplayString());
                }
                else if (objStudy.Study == WinFormChartConstant.IVPlusChart)
                {
                    // These branches use a fixed name with no counter, so repeated inserts of
                    // IVPlusChart, PSAR or ExtendedRei produce the same name.
                    sIndex = new StringBuilder().Append(objStudy.Study);
                }
                else if (objStudy.Study == WinFormChartConstant.PSARStudy)
                {
                    sIndex = new StringBuilder().Append(WinFormChartConstant.PSARStudy);
                    // The caller's caption is replaced for PSAR and for ExtendedRei below.
                    GCaption = WinFormChartConstant.ParaboloidSARStudy;
                }
                else if (objStudy.Study == WinFormChartConstant.ExtendedRei)
                {
                    sIndex = new StringBuilder().Append(WinFormChartConstant.ExtendedRei);
                    GCaption = WinFormChartConstant.ExtendedReiStudy;
                }
                else
                {
                    // Default naming appends the shared counter avb after an atomic increment, so
                    // concurrent callers get distinct suffixes; with avb at 4 and a study named X,
                    // the name is X5 and avb becomes 5.
                    sIndex = new StringBuilder().Append(objStudy.Study).Append(Interlocked.Increment(ref avb).ToString());
                }

                // The new graph starts at the target graph's top Y (LTy). A self graph starts with
                // height 1 and no parent name, while an overlay takes the target's height and
                // records InsertAtGraphName as its parent.
                int inInsertGraphHeight = graphInstContainer[InsertAtGraphName].LTy;
                int inheight = isSelfGraph ? 1 : graphInstContainer[InsertAtGraphName].getheight;
                GraphDesigner newGraph = new GraphDesigner(this, isSelfGraph, isOwnScalling, GraphStudyType, sIndex.ToString(), graphData, inInsertGraphHeight, inheight, isSelfGraph == true ? string.Empty : InsertAtGraphName, GCaption, Params, UpColor, DownColor);
                if (GraphStudyType == WinFormChartConstant.GraphType.CompareChart)
                {
                    // The designer is marked as a compare chart; its GraphInstance is later cast
                    // to CompareChart and given a data buffer.
                    newGraph.m_blnCompareAdded = true;
                }

                // Read before any graph is shifted; it is used only below, as the key whose
                // changeInHeight an overlay copies.
                string sInsertBeforeGraph = MaxYBefore(this, newGraph.gname);
                // For a self graph, every designer whose top is at or below the insertion point
                // moves down by the new graph's height. With a new height of 80, a designer at LTy
                // 300 moves to 380. The new graph is not registered yet, so it does not move
                // itself.
                if (isSelfGraph)
                {
                    var ar = graphInstContainer.Values;
                    foreach (GraphDesigner d in ar)
                    {
                        if (d.LTy >= newGraph.LTy)
                        {
                            d.LTy = d.LTy + newGraph.getheight;
                        }
                    }
                }

                // An overlay or self graph placed on an area-adjusted graph takes over that
                // adjustment and the below-graph flag, so it lines up with its target.
                if (graphInstContainer[InsertAtGraphName].isAreaAdjusted)
                {
                    newGraph.isAreaAdjusted = true;
                    newGraph.changeInHeight = graphInstContainer[InsertAtGraphName].changeInHeight;
                    if (graphInstContainer[InsertAtGraphName].isBelowGr)
                    {
                        newGraph.isBelowGr = true;
                    }
                }

                // Both the current colours and the Main copies are set; OE4Color and
                // LegDropSluggishColor stay null when the caller omits them.
                newGraph.STUDYCOLOR = StudyColor;
                newGraph.OE4COLOR = OE4Color;
                newGraph.UPCOLOR = UpColor;
                newGraph.DOWNCOLOR = DownColor;
                newGraph.MainStudyColor = StudyColor;
                newGraph.MainOE4Color = OE4Color;
                newGraph.MainLegDropSluggishColor = LegDropSluggishColor;
                if (newGraph.GraphStudyType == WinFormChartConstant.GraphType.TrendIndicator)
                {
                    // Trend indicators also keep separate Direct and Trend copies of the same
                    // pens.
                    newGraph.DirectUPCOLOR = UpColor;
                    newGraph.DirectDOWNCOLOR = DownColor;
                    newGraph.TrendSTUDYCOLOR = StudyColor;
                    newGraph.TrendOE4COLOR = OE4Color;
                    newGraph.TrendLegDropSluggishColor = LegDropSluggishColor;
                }
                if (newGraph.isSelfGraph == false)
                {
                    // For overlays this overrides any changeInHeight copied from the target above
                    // with the value of the graph returned by MaxYBefore.
                    newGraph.changeInHeight = graphInstContainer[sInsertBeforeGraph].changeInHeight;
                }

                // Registration tests the built name (sIndex) against the constants, not the study
                // type. Only these three cases register under an existing graph's key; all others
                // use the new name.
                if (objMasterGraph != null && graphInstContainer.ContainsKey(objMasterGraph) && sIndex.ToString() == WinFormChartConstant.HeikinAshi)
                {
                    graphInstContainer.AddGraphDesigner(objMasterGraph, newGraph);
                }
                else if (firstAddGraph != null && graphInstContainer.ContainsKey(firstAddGraph) && sIndex.ToString() == Constants.DtrISTool)
                {
                    graphInstContainer.AddGraphDesigner(firstAddGraph, newGraph);
                }
                else if (nowQflGraph != null && graphInstContainer.ContainsKey(nowQflGraph) && sIndex.ToString() == WinFormChartConstant.IVPlusChart)
                {
                    graphInstContainer.AddGraphDesigner(nowQflGraph, newGraph);
                }
                else
                {
                    graphInstContainer.AddGraphDesigner(sIndex.ToString(), newGraph);
                }

                // DtrISTool needs pivot values for this chart's exchange and scrip. Without them
                // the method returns here and skips LoadObjects, the refreshes, the study list and
                // the activity log.
                if (sIndex.ToString() == Constants.DtrISTool)
                {
                    DATR objDatr = new DATR();
                    // The registered designer's GraphInstance is assumed to be an IStudy.
                    IStudy objInnerStudy = (IStudy)newGraph.GraphInstance;
                    if (!PivotLevels.DicPivotValues.ContainsKey(new GraphKey(this.GraphKey.Exchange, this.GraphKey.ScripName)))
                    {
                        return;
                    }
                    PivotData objPivotValue = PivotLevels.DicPivotValues[new GraphKey(this.GraphKey.Exchange, this.GraphKey.ScripName)];

                    // Only a DailyAverageTrueRange study gets its ATR and fixed high and low set;
                    // otherwise objDatr stays the fresh DATR created above when passed to
                    // MakeATRString.
                    if (objInnerStudy.Study == Constants.StudyType.DailyAverageTrueRange)
                    {
                        objDatr = (DATR)objInnerStudy;
                        bool isATRRoughSet = objDatr.Parameters.SetParameter(DATR.ATRRough, new StudyParameterValue(typeof(float), objPivotValue.ATR));
                        // The height is set before Bottom is read, so FixedHigh becomes rcDatr.Top
                        // plus 757.
                        rcDatr.Height = 757;
                        bool isFixedHighSet = objDatr.Parameters.SetParameter(DATR.FixedHigh, new StudyParameterValue(typeof(int), rcDatr.Bottom));

                        // With YVal left at -1, CalcYPercent returns rcDatr.Top as a percent of
                        // the bottom-spacer graph's usable height, and that percent is stored as
                        // FixedLow.
                        int inKeyValue = CalcYPercent(rcDatr.Top, -1);
                        bool isFixedLowSet = objDatr.Parameters.SetParameter(DATR.FixedLow, new StudyParameterValue(typeof(int), inKeyValue));

                        objDatr.ATRExact = objPivotValue.ATR;

                    }

                    string strDATRChange = MakeATRString(objDatr, objPivotValue.ATR);

                    // At most one LetterNew is created here. An existing one just gets the new ATR
                    // text and colour. A new one is built through ToolContainer.AddTool from the
                    // clipboard text and added to lstTools only if no tool with unqiueId
                    // "letterObjectID" is there.
                    LetterNew letterTool = this.lstTools.FirstOrDefault(p => p is LetterNew) as LetterNew;
                    if (letterTool == null)
                    {
                        this.letobj = (LetterNew)ToolContainer.AddTool(Constants.DtrISTool, 0, DataModeFields.BSE_MOD_REALTIME, null, true, Constants.DtrISTool, GripsHelper.SetGripsBounds(), true, System.Windows.Forms.Clipboard.GetText(), strDATRChange, rcDatr.Bottom, 0, GetGraphDesigner(Constants.ChartBottomSpacer).gname, ColorList.NewColor(UpColor), "", "");
                        if (lstTools.Count(p => p.unqiueId == "letterObjectID") == 0 && letobj != null)
                        {
                            lstTools.Add(letobj);
                        }
                    }
                    else
                    {
                        letterTool.ScripName = strDATRChange;
                        letterTool.LineColor = ColorList.NewColor(UpColor);
                    }
                }
                // Runs after registration so the study form, base data and connection see the new
                // graph.
                ofrmStudy.LoadObjects();
                RefreshBaseData();
                bool isreturn = RefreshConnection2(false, null, false, false, true);
                if (GraphStudyType == WinFormChartConstant.GraphType.CompareChart)
                {
                    // A compare chart shares this container's ChartBaseData. When its compare key
                    // has a script, a copy of this chart's key with that script and scrip type
                    // requests a buffer from BufferProxy, and SetNewBuffer runs only when that
                    // buffer is null or in EOD mode.
                    CompareChart gc = (CompareChart)(newGraph.GraphInstance);
                    gc.ChartBaseData = ChartBaseData;
                    if (gc != null)
                    {
                        if (gc.CompareGraphKey.Script != null)
                        {
                            GraphKey graphKey = new GraphKey(this.GraphKey.ToString());
                            graphKey.Script = gc.CompareGraphKey.Script.ToString();
                            graphKey.GraphScripType = gc.CompareGraphKey.GraphScripType;
                            ChartBuffer chartBuffer = BufferProxy.Instance.InsertBufferCompareChart(this, graphKey);
                            if (chartBuffer == null || chartBuffer.m_Mode == DataModeFields.BSE_MOD_EOD)
                            {
                                SetNewBuffer(chartBuffer, false);
                            }
                        }
                    }
                }

                // For Ichimoku in realtime mode, the record window is moved back first and the
                // information message is shown after it.
                if (GraphStudyType == WinFormChartConstant.GraphType.Ichimoku)
                {
                    if (GraphKey.Mode == DataModeFields.BSE_MOD_REALTIME)
                    {
                        SetRecordForIchimokuAdd();
                    }
                }

                if (GraphStudyType == WinFormChartConstant.GraphType.Ichimoku)
                {
                    if (this.GraphKey.Mode == DataModeFields.BSE_MOD_REALTIME)
                    {
                        CustomMessageBox.MessageBoxResult showMessage = MSC.MessageBoxHost.Show(Messages.PlotIChimokuMessage, UAEnvironment.MainWindow, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
                    }
                }

                // Layout is recalculated after all study-specific setup so the new graph's area
                // and scrolling are included.
                SetAreaProperty();
                this.HSEnable = true;
                this.ResizeNow();


                // Off the UI thread, the study is queued to OSCStudy's list with BeginInvoke,
                // without waiting. On the UI thread it goes to the GraphBaseContainer three
                // parents up, if that ancestor is one; a null parent there throws into the catch
                // and skips the activity log.
                if (this.InvokeRequired)
                {
                    IAsyncResult result = this.BeginInvoke(
                    new MethodInvoker(() =>
                    {
                        OSCStudy.AddStudyInList(newGraph.GraphInstance as Pelralix.TradeTiger.Indicators.IStudy);
                    }));
                }
                else
                {
                    GraphBaseContainer vContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                    if (vContainer != null)
                    {
                        vContainer.AddStudy(newGraph.GraphInstance as IStudy);
                    }
                }

                // The activity record holds the built name rather than the caption, and the
                // parameter values only when a GraphInstance exists.
                var userActivityData = UserActivity.CreateData<UATStudyData>(UAT.StudyAdd);
                userActivityData.Exchange = this.GraphKey.Exchange;
                userActivityData.ScripName = this.GetScripName(this.GraphKey);
                userActivityData.StudyType = sIndex.ToString();
                userActivityData.IsOwnScaling = isOwnScalling;
                userActivityData.IsSelfGraph = newGraph.isSelfGraph;
                userActivityData.isVisible = newGraph.isVisible;
                userActivityData.Parameter = newGraph.GraphInstance != null ? (newGraph.GraphInstance as IStudy).GetParameterValues() : null;
                UserActivity.LogActivity(userActivityData);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireExceptionEvent(this, new ExceptionEventArgs("Adding graph study MethodName- InsertSubGraphAt " + ":", ex.GetBaseException(), "MESSAGE", ex.Message));
            }
        }



        /// <summary>
        /// Sets the record for ichimoku add
        /// </summary>
        public void SetRecordForIchimokuAdd()
        {
            // When GraphRecordSet is past RecordSetNo, it moves back by the difference to equal
            // RecordSetNo; 500 and 320 give a difference of 180 and a result of 320. Otherwise it
            // moves back 150 when above 160, so 200 becomes 50, and it becomes 0 otherwise, 160
            // included. In both cases EndRecord is set to the last index of the base data plus the
            // buffer.
            try
            {
                int m_diffColumn = 0;
                if (graphData.GraphRecordSet > graphData.RecordSetNo)
                {
                    m_diffColumn = graphData.GraphRecordSet - graphData.RecordSetNo;

                    // Base data and buffer counts are added to get the index of the last record;
                    // with both empty it becomes -1.
                    graphData.EndRecord = ChartBaseData.Count + this.ChartBuffer.Count - 1;
                    graphData.GraphRecordSet = graphData.GraphRecordSet - m_diffColumn;
                    // After the subtraction GraphRecordSet equals RecordSetNo, so this check keeps
                    // it from going negative.
                    if (graphData.RecordSetNo < 0)
                    {
                        graphData.GraphRecordSet = 0;
                    }

                }
                else
                {
                    graphData.EndRecord = ChartBaseData.Count + this.ChartBuffer.Count - 1;
                    if (graphData.GraphRecordSet > 160)
                    {
                        graphData.GraphRecordSet = graphData.GraphRecordSet - 150;
                    }
                    else
                    {
                        graphData.GraphRecordSet = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireExceptionEvent(this, new ExceptionEventArgs("Set record for ichimoku add MethodName- SetRecordForIchimokuAdd " + ":", ex.GetBaseException(), "MESSAGE", ex.Message));
            }
        }


        /// <summary>
        /// Calcs the y percent
        /// </summary>
        /// <param name="yPerc">y percent value</param>
        /// <param name="YVal">optional param</param>
        /// <returns>return y val</returns>
        public int CalcYPercent(int yPerc, int YVal = -1)
        {
            // Works on the bottom-spacer graph: the usable height is its rectangle height less its
            // label height and the bid panel height.
            float temp;
            Rectangle rc = graphInstContainer[GetGraphDesigner(Constants.ChartBottomSpacer).gname].GraphRectangle;
            temp = rc.Height - graphInstContainer[GetGraphDesigner(Constants.ChartBottomSpacer).gname].recClientAreaLabel.Height - Constants.BidPanelHeight;
            // A YVal of -1 selects pixels-to-percent, so -1 cannot be converted as a real percent.
            // If the usable height is zero the float result is infinite or NaN and Convert.ToInt32
            // throws OverflowException, which is not caught here.
            if (YVal == -1)
            {
                // The division is done in float and then rounded; with a usable height of 500, a
                // yPerc of 125 returns 25.
                return Convert.ToInt32((yPerc / temp) * 100);
            }
            else
            {
                // Percent to pixels: with a usable height of 500, a YVal of 25 gives 125. The
                // result is kept at least one pixel below the label height and is truncated, not
                // rounded.
                float y = (YVal / 100f) * temp;
                y = (y < (graphInstContainer[GetGraphDesigner(Constants.ChartBottomSpacer).gname].recClientAreaLabel.Height + 1)) ? graphInstContainer[GetGraphDesigner(Constants.ChartBottomSpacer).gname].recClientAreaLabel.Height + 1 : y;
                return ((int)y);
            }
        }


        /// <summary>
        /// Insearts the index graph at the particular location
        /// </summary>
        /// <param name="GraphStudyType">Study type</param>
        /// <param name="Params">param value</param>
        /// <param name="InsertAtGraphName">graph name</param>
        /// <param name="isSelfGraph">selft graph</param>
        /// <param name="GCaption">graph caption</param>
        /// <param name="UpColor">up color</param>
        /// <param name="DownColor">down color</param>
        /// <param name="isOwnScalling">own scalling</param>
        public void InsertIndexGraphAt(WinFormChartConstant.GraphType GraphStudyType, object Params, string InsertAtGraphName, bool isSelfGraph, string GCaption, Pen UpColor, Pen DownColor, bool isOwnScalling)
        {
            // Uses the same placement as InsertSubGraphAt, but the name is the graph type's enum
            // name and no colours, area state or activity log are set.
            try
            {
                string stGraphType = GraphStudyType.ToString();
                int inInsertGraphHeight = graphInstContainer[InsertAtGraphName].LTy;
                int inheight = isSelfGraph ? 1 : graphInstContainer[InsertAtGraphName].getheight;
                GraphDesigner newGraph = new GraphDesigner(this, isSelfGraph, isOwnScalling, GraphStudyType, stGraphType, graphData, inInsertGraphHeight, inheight, isSelfGraph == true ? string.Empty : InsertAtGraphName, GCaption, Params, UpColor, DownColor);
                // A self graph pushes every designer at or below its top down by its height before
                // it is registered.
                if (isSelfGraph)
                {
                    var ar = graphInstContainer.Values;
                    foreach (GraphDesigner d in ar)
                    {
                        if (d.LTy >= newGraph.LTy)
                        {
                            d.LTy = d.LTy + newGraph.getheight;
                        }
                    }
                }

                graphInstContainer.AddGraphDesigner(stGraphType, newGraph);

                // Only Nifty and Sensex get the data and layout refresh here; other types are
                // registered without it.
                switch (GraphStudyType)
                {
                    case WinFormChartConstant.GraphType.Nifty:
                        {
                            RefreshBaseData();
                            SetAreaProperty();
                            this.HSEnable = true;
                            this.ResizeNow();
                        }
                        break;

                    case WinFormChartConstant.GraphType.Sensex:
                        {
                            RefreshBaseData();
                            SetAreaProperty();
                            this.HSEnable = true;
                            this.ResizeNow();
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireExceptionEvent(this, new ExceptionEventArgs("Inserting sub graph  MethodName- InsertIndexGraphAt " + ":", ex.GetBaseException(), "MESSAGE", ex.Message));
            }
        }



        /// <summary>
        /// Insearts the sub graph
        /// </summary>
        /// <param name="GraphStudyType">Graph study type</param>
        /// <param name="Params">params</param>
        /// <param name="GCaption">graph caption</param>
        /// <param name="UpColor">up color</param>
        /// <param name="DownColor">down color</param>
        /// <param name="isOwnScalling">own scaling flag</param>
        /// <returns>name of the inserted graph, empty if the volume graph exists, null on error</returns>
        public string InsertSubGraph(WinFormChartConstant.GraphType GraphStudyType, object Params, string GCaption, Pen UpColor, Pen DownColor, bool isOwnScalling)
        {
            // Holds the registered type name, or null when the catch runs.
            string func_return_value;
            try
            {
                string type = string.Empty;
                // With no Params the caption is the name; otherwise the study's name is used, and
                // a non-IStudy Params throws into the catch.
                if (Params == null)
                {
                    type = GCaption;
                }
                else
                {
                    type = ((IStudy)Params).Study;
                }

                // A chart holds at most one Volume and one VolumePlus graph; a second request
                // returns an empty string and adds nothing.
                if (GraphStudyType == WinFormChartConstant.GraphType.Volume)
                {
                    if (graphInstContainer.Values != null && graphInstContainer.Values.Where(p => p.GraphStudyType == WinFormChartConstant.GraphType.Volume).ToList().Count > 0)
                    {
                        return string.Empty;
                    }
                }
                else if (GraphStudyType == WinFormChartConstant.GraphType.VolumePlus)
                {
                    if (graphInstContainer.Values != null && graphInstContainer.Values.Where(p => p.GraphStudyType == WinFormChartConstant.GraphType.VolumePlus).ToList().Count > 0)
                    {
                        return string.Empty;
                    }
                }

                // The new graph's top is 1 plus the heights of every visible self graph, so it
                // stacks below them. Visible heights of 300 and 100 plus one hidden graph give
                // 401.
                int inInsertGraphHeight = 1;

                foreach (GraphDesigner gdesign in graphInstContainer.Values)
                {
                    if (gdesign.isSelfGraph)
                    {
                        inInsertGraphHeight += gdesign.isVisible ? gdesign.getheight : 0;
                    }
                }

                // Always a self graph with initial height 1 and no parent name.
                GraphDesigner newGraph = new GraphDesigner(this, true, isOwnScalling, GraphStudyType, type, graphData, inInsertGraphHeight, 1, string.Empty, GCaption, Params, UpColor, DownColor);

                // An OBV graph is renamed and registered with an underscore suffix; the value
                // returned below is still type, not that suffixed name.
                if (newGraph.gname == Constants.OBV)
                {
                    newGraph.gname = Constants.OBV + Constants.UnderScore;
                    graphInstContainer.AddGraphDesigner(Constants.OBV + Constants.UnderScore, newGraph);
                }
                else
                {
                    graphInstContainer.AddGraphDesigner(type, newGraph);
                }
                RefreshBaseData();
                SetAreaProperty();
                this.HSEnable = true;
                this.ResizeNow();
                func_return_value = type;
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.FireExceptionEvent(this, new ExceptionEventArgs("Insearts the sub graph MethodName- InsertSubGraph " + ":", ex.GetBaseException(), "MESSAGE", ex.Message));
                func_return_value = null;
            }

            return func_return_value;
        }

    }
}
