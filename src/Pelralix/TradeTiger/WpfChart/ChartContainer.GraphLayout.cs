/*
 * Saves a chart's pane layout to a ".sct" file and rebuilds it from one, writes a ".cid"
 * custom-interval file, and exports the chart as an image. SaveGraphLayout copies each live
 * cCanvasInfo in DicCanvasCollection, with its study from DicStudies, into a SerializedCanvasInfo
 * in DicSerializationInfo, then binary-serializes that dictionary. LoadGraphLayout and
 * DefaultGraphTemplate read the dictionary back and delete the current panes. They then rebuild
 * one pane, study and set of colours per saved entry, skipping news, corporate-action, screener
 * and graphic-explorer entries. DefaultGraphTemplate also restores patterns and graph-key settings
 * from the data explorer entry. Studies are matched to panes through the pane's BName text, so
 * every save and load must use the same key.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.WpfChart.PatternFinder;
    using ActiproSoftware.Windows.Controls.Docking;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.WpfChart.Tools;
    
    public partial class ChartContainer : UserControl
    {
        #region DefaultGraphTemplate

        /// <summary>
        /// Applies a saved ".sct" template to this chart. The file is read before any pane is
        /// touched, so a missing or unreadable file is logged and leaves the current layout intact.
        /// After that, every existing pane is removed and rebuilt from the file. Graph-key settings
        /// come from the data explorer entry, and the graph key and period tag are then set up. Any
        /// exception ends the whole method in the catch block, which only logs it, so a failure
        /// partway through can leave the chart partly rebuilt.
        /// </summary>
        public void DefaultGraphTemplate(string filename)
        {
            try
            {
                var converter = new BrushConverter();
                // Fetched up front because the data explorer entry overwrites its PriceType,
                // GraphDataType and Interval. If the control has no graph key, this object is
                // stored as the key at the end.
                GraphKey graphKey = GraphKeyControl.GetEditRow(this);
                Dictionary<string, SerializedCanvasInfo> DicSerializationInfo1 = null;
                using (Stream stream = File.Open(filename + ".sct", FileMode.Open))
                {
                    var formatter = new BinaryFormatter();
                    // Type names in the stream are resolved through ChartFileBinder during
                    // deserialization.
                    formatter.Binder = new ChartFileBinder();
                    DicSerializationInfo1 = (Dictionary<string, SerializedCanvasInfo>)formatter.Deserialize(stream);
                    stream.Close();
                    formatter = null;
                }
                // Each old pane's row definition and canvas contents are removed while
                // DicCanvasCollection still holds them; clearing the dictionary first would lose
                // the references needed to take them off the chart.
                foreach (KeyValuePair<string, cCanvasInfo> item in DicCanvasCollection)
                {
                    cCanvasInfo canvasInfo = item.Value;
                    generalCanvasSettings.RemoveCanvasRowDefination(this, canvasInfo);
                    generalCanvasSettings.DeleteContent(canvasInfo.GeneralCanvas);
                    generalCanvasSettings.DeleteContent(canvasInfo.YAxisCanvas);
                    generalCanvasSettings.DeleteContent(canvasInfo.XAxisCanvas);
                    generalCanvasSettings.DeleteContent(canvasInfo.GridCanvas);
                }
                // Reset here and incremented once for each pane restored below.
                IndicatorCounter = 0;
                DicCanvasCollection.Clear();
                foreach (var item in DicSerializationInfo1)
                {

                    // The five nested checks skip entries keyed by the NewsWindow,
                    // OtherNewsWindow, CorporateAction, ScreenerList or GraphicExplorer names. The
                    // comparison ignores case, so a key spelled in lower case is skipped just the
                    // same.
                    if (!string.Equals(item.Key, MyConstant.GraphType.NewsWindow.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.Equals(item.Key, MyConstant.GraphType.OtherNewsWindow.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            if (!string.Equals(item.Key, MyConstant.GraphType.CorporateAction.ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                if (!string.Equals(item.Key, MyConstant.GraphType.ScreenerList.ToString(), StringComparison.OrdinalIgnoreCase))
                                {
                                    if (!string.Equals(item.Key, MyConstant.GraphType.GraphicExplorer.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Creates the pane from the saved key, chartType, window
                                        // type text and uniqueID.
                                        cCanvasInfo cvsInfo = generalCanvasSettings.InsertCanvasRowDefination(item.Key, item.Value.chartType, item.Value.WindowType.ToString(), item.Value.uniqueID);
                                        IndicatorCounter++;
                                        // Only the study type and StudyUniqueID are taken from the
                                        // saved IStudy. The factory builds a fresh study, and the
                                        // saved ID is copied onto it so the study keeps its
                                        // identity across the reload.
                                        IStudy Study = StudiesFactory.CreateStudy(item.Value.IStudy.Study);
                                        Study.StudyUniqueID = item.Value.IStudy.StudyUniqueID;
                                        AddNewStudy(Study, false);
                                        // Dictionary.Add throws if DicStudies already holds this
                                        // label text. The exception stops the rebuild at this pane
                                        // and is logged by the outer catch.
                                        DicStudies.Add(cvsInfo.BName.Text, Study);
                                        cvsInfo.GraphTypes = item.Value.uniqueID;
                                        // Each fast-moving brush was saved as its string form and
                                        // is parsed back here in order. A string BrushConverter
                                        // cannot parse throws and ends the rebuild in the catch
                                        // block.
                                        for (int i = 0; i < item.Value.GraphSetting.lstFastBrush.Count; i++)
                                        {
                                            Brush clr = converter.ConvertFromString(item.Value.GraphSetting.lstFastBrush[i]) as Brush;
                                            cvsInfo.SourceCandleStick.LstFastMovingBrush.Add(clr);
                                        }
                                        generalCanvasSettings.SetTopLabelText(this, cvsInfo.BName);
                                        // Whichever branch runs, GraphType receives the saved
                                        // ChartType (capital C). The lowercase chartType feeds the
                                        // pane's ChartType, which mirrors how SaveGraphLayout
                                        // fills the two fields.
                                        if (Study.DisplayType == Pelralix.TradeTiger.Global.Constants.DisplayType.Overlayed && Study.Study != Pelralix.TradeTiger.Global.Constants.StudyType.AverageDirectionalMovementIndex)
                                        {
                                            cvsInfo.GraphType = item.Value.ChartType;
                                        }
                                        else
                                        {
                                            cvsInfo.GraphType = item.Value.ChartType;
                                        }
                                        cvsInfo.isNormalPricePlot = item.Value.isNormalPricePlot;
                                        cvsInfo.GridSplitterLineStyle = item.Value.GridSplitterLineStyle;
                                        cvsInfo.PriceAxisStyle = item.Value.PriceAxisStyle;
                                        cvsInfo.TopLabelVisibility = item.Value.TopLabelVisibility;
                                        cvsInfo.TopLabelFont = item.Value.TopLabelFont;
                                        cvsInfo.ChartStyle = item.Value.ChartStyle;
                                        // These three border and splitter brushes are not read
                                        // from the file. They come from the current
                                        // GeneralChartSettings integer colours, converted through
                                        // Int32ToBrush and getBrushFromString.
                                        cvsInfo.GridSplitterColor = ColorHelper.getBrushFromString(GraphKeyControl.Int32ToBrush(GeneralChartSettings.GridSplitterColor));
                                        cvsInfo.PriceAxisBorderColor = ColorHelper.getBrushFromString(GraphKeyControl.Int32ToBrush(GeneralChartSettings.PriceAxisBorderColor));
                                        cvsInfo.TopLabelBorderColor = ColorHelper.getBrushFromString(GraphKeyControl.Int32ToBrush(GeneralChartSettings.TopLableBorderColor));
                                        // These strings are Brush.ToString output from
                                        // SaveGraphLayout. A solid red brush, for example, is
                                        // saved as "#FFFF0000", which BrushConverter parses back
                                        // into a brush.
                                        cvsInfo.SourceCandleStick.ChartForeColor = converter.ConvertFromString(item.Value.GraphColor) as Brush;
                                        cvsInfo.SourceCandleStick.ChartForeColor2 = converter.ConvertFromString(item.Value.GraphColor2) as Brush;
                                        cvsInfo.SourceCandleStick.ChartForeColorDown1 = converter.ConvertFromString(item.Value.GraphColorDown1) as Brush;
                                        // Keys come from the deserialized dictionary and
                                        // DicCanvasCollection was cleared above, so Add cannot
                                        // meet a duplicate here.
                                        DicCanvasCollection.Add(item.Key, cvsInfo);
                                        // Only the data explorer pane, matched case-insensitively,
                                        // carries pattern data and the graph-key settings.
                                        if (string.Equals(item.Key, Constants.DataExplorerWindow, StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (!string.IsNullOrEmpty(item.Value.PatternLstPattern))
                                            {
                                                ApplyPattern(item.Value.PatternLstPattern);
                                            }
                                            if (item.Value.DicPatternList != null)
                                            {
                                                // The saved pattern dictionary replaces the current
                                                // one. lstCandleStickPattern is then rebuilt from
                                                // its keys so both hold the same pattern names.
                                                DicPatternList = item.Value.DicPatternList;
                                                lstCandleStickPattern.Clear();
                                                foreach (KeyValuePair<string, IPattern> item1 in DicPatternList)
                                                {
                                                    lstCandleStickPattern.Add(item1.Key);
                                                }
                                            }
                                            // The chained assignment gives oChartType and the
                                            // pane's ChartType the same saved value.
                                            oChartType = cvsInfo.ChartType = item.Value.chartType;

                                            graphKey.PriceType = item.Value.graphKey.PriceType;
                                            graphKey.GraphDataType = item.Value.graphKey.GraphDataType;
                                            graphKey.Interval = item.Value.graphKey.Interval;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // GetGraphKey is called up to three times. A key equal to DataExplorerWindow is
                // compared case-sensitively here, unlike the earlier checks, and gets no period
                // tag.
                if (GraphKeyControl.GetGraphKey(this) != null)
                {
                    if (!GraphKeyControl.GetGraphKey(this).Equals(Constants.DataExplorerWindow))
                    {
                        if (!string.IsNullOrEmpty(GraphKeyControl.GetGraphKey(this)))
                        {
                            int ret = 0;
                            // PreviousGraphKeyInterval changes only when Interval parses as an
                            // integer; a non-numeric interval leaves the old value.
                            if (int.TryParse(graphKey.Interval, out ret))
                            {
                                PreviousGraphKeyInterval = Convert.ToInt32(graphKey.Interval);
                            }
                            // The graph key itself must be numeric: "15" sets a period of 15. A
                            // key such as "abc" throws here, after the panes are rebuilt but
                            // before the Y-axis and grid rows are recalculated.
                            HelperControl.SetPeriodInTag(this, Convert.ToInt32(GraphKeyControl.GetGraphKey(this)));
                        }
                    }
                }
                else
                {
                    // With no key yet, the edit-row object filled above becomes the graph key and
                    // the period tag gets its default.
                    GraphKeyControl.SetGraphKey(this, graphKey);
                    HelperControl.SetDefaultPeriodInTag(this);
                }
                    
                // Y-axis values are recalculated and chart data cleared before each restored
                // pane's grid row is adjusted.
                generalCanvasSettings.CalculateYaxisValues(this);
                chartData.ClearData();
                foreach (var item in DicCanvasCollection)
                {
                    cCanvasInfo cvsInfo = item.Value;
                    generalCanvasSettings.AdjustGeneralGridRow(this, cvsInfo);
                }


            }
            catch (Exception e)
            {
                GeneralException.LogError(GeneralEvents.Reference, GeneralParams.NULLPARAMS, e);
            }
        }
        #endregion

        #region SaveCustomIntervalData

        /// <summary>
        /// Writes a two-element object array, ChartDataInfo and the graph-key string, to filename
        /// plus ".cid". FileMode.Create overwrites any existing file. There is no try/catch, so I/O
        /// errors, and a SerializationException from a non-serializable type, reach the caller.
        /// </summary>
        public void SaveCustomIntervalData(string filename)
        {
            BinaryFormatter FormatStream;
            Object[] obj ={ ChartDataInfo, GraphKeyControl.GetGraphKey(this) }; ;
            using (Stream stream = File.Open(filename + ".cid", FileMode.Create, FileAccess.Write))
            {
                FormatStream = new BinaryFormatter();
                FormatStream.Serialize(stream, obj);
                stream.Close();
                FormatStream = null;
            }
        }
        #endregion

        #region Load Graph
        /// <summary>
        /// Rebuilds the pane layout from a ".sct" file using the same read, teardown and per-entry
        /// steps as DefaultGraphTemplate. It does not reset IndicatorCounter or restore patterns or
        /// graph-key settings. It finishes by adding all grid rows, setting the range from the
        /// crosshair period, recalculating the Y axis and applying the default period tag.
        /// Exceptions are logged and swallowed.
        /// </summary>
        public void LoadGraphLayout(string filename)
        {

            try
            {
                var converter = new BrushConverter();
                Dictionary<string, SerializedCanvasInfo> DicSerializationInfo1 = null;
                using (Stream stream = File.Open(filename + ".sct", FileMode.Open))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Binder = new ChartFileBinder();
                    DicSerializationInfo1 = (Dictionary<string, SerializedCanvasInfo>)formatter.Deserialize(stream);
                    stream.Close();
                    formatter = null;
                }
                foreach (KeyValuePair<string, cCanvasInfo> item in DicCanvasCollection)
                {
                    cCanvasInfo canvasInfo = item.Value;
                    generalCanvasSettings.RemoveCanvasRowDefination(this, canvasInfo);
                    generalCanvasSettings.DeleteContent(canvasInfo.GeneralCanvas);
                    generalCanvasSettings.DeleteContent(canvasInfo.YAxisCanvas);
                    generalCanvasSettings.DeleteContent(canvasInfo.XAxisCanvas);
                    generalCanvasSettings.DeleteContent(canvasInfo.GridCanvas);
                }
                DicCanvasCollection.Clear();
                foreach (var item in DicSerializationInfo1)
                {

                    // The same five case-insensitive exclusions as in DefaultGraphTemplate,
                    // combined into one condition.
                    if (!string.Equals(item.Key, MyConstant.GraphType.NewsWindow.ToString(), StringComparison.OrdinalIgnoreCase) && !string.Equals(item.Key, MyConstant.GraphType.OtherNewsWindow.ToString(), StringComparison.OrdinalIgnoreCase) &&
                       !string.Equals(item.Key, MyConstant.GraphType.CorporateAction.ToString(), StringComparison.OrdinalIgnoreCase) && !string.Equals(item.Key, MyConstant.GraphType.ScreenerList.ToString(), StringComparison.OrdinalIgnoreCase) &&
                       !string.Equals(item.Key, MyConstant.GraphType.GraphicExplorer.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        cCanvasInfo cvsInfo = generalCanvasSettings.InsertCanvasRowDefination(item.Key, item.Value.chartType, item.Value.WindowType.ToString(), item.Value.uniqueID);
                        // Overwritten for every restored entry, so after the loop it holds the
                        // last entry's value. SaveGraphLayout writes one shared oIntervalType into
                        // every entry, so files it produced give the same value throughout.
                        oIntervalType = item.Value.graphIntervalType;
                        IStudy Study = StudiesFactory.CreateStudy(item.Value.IStudy.Study);
                        Study.StudyUniqueID = item.Value.IStudy.StudyUniqueID;
                        AddNewStudy(Study, false);
                        DicStudies.Add(cvsInfo.BName.Text, Study);
                        cvsInfo.GraphTypes = item.Value.uniqueID;
                        for (int i = 0; i < item.Value.GraphSetting.lstFastBrush.Count; i++)
                        {
                            Brush clr = converter.ConvertFromString(item.Value.GraphSetting.lstFastBrush[i]) as Brush;
                            cvsInfo.SourceCandleStick.LstFastMovingBrush.Add(clr);
                        }
                        generalCanvasSettings.SetTopLabelText(this, cvsInfo.BName);
                        if (Study.DisplayType == Pelralix.TradeTiger.Global.Constants.DisplayType.Overlayed && Study.Study != Pelralix.TradeTiger.Global.Constants.StudyType.AverageDirectionalMovementIndex)
                        {
                            cvsInfo.GraphType = item.Value.ChartType;
                        }
                        else
                        {
                            cvsInfo.GraphType = item.Value.ChartType;
                        }
                        cvsInfo.isNormalPricePlot = item.Value.isNormalPricePlot;
                        cvsInfo.GridSplitterLineStyle = item.Value.GridSplitterLineStyle;
                        cvsInfo.PriceAxisStyle = item.Value.PriceAxisStyle;
                        cvsInfo.TopLabelVisibility = item.Value.TopLabelVisibility;
                        // Unlike DefaultGraphTemplate, every restored pane gets its saved
                        // chartType here, not only the data explorer pane.
                        cvsInfo.ChartType = item.Value.chartType;
                        cvsInfo.TopLabelFont = item.Value.TopLabelFont;
                        cvsInfo.ChartStyle = item.Value.ChartStyle;
                        cvsInfo.GridSplitterColor = ColorHelper.getBrushFromString(GraphKeyControl.Int32ToBrush(GeneralChartSettings.GridSplitterColor));
                        cvsInfo.PriceAxisBorderColor = ColorHelper.getBrushFromString(GraphKeyControl.Int32ToBrush(GeneralChartSettings.PriceAxisBorderColor));
                        cvsInfo.TopLabelBorderColor = ColorHelper.getBrushFromString(GraphKeyControl.Int32ToBrush(GeneralChartSettings.TopLableBorderColor));
                        cvsInfo.SourceCandleStick.ChartForeColor = converter.ConvertFromString(item.Value.GraphColor) as Brush;
                        cvsInfo.SourceCandleStick.ChartForeColor2 = converter.ConvertFromString(item.Value.GraphColor2) as Brush;
                        cvsInfo.SourceCandleStick.ChartForeColorDown1 = converter.ConvertFromString(item.Value.GraphColorDown1) as Brush;
                        DicCanvasCollection.Add(item.Key, cvsInfo);
                    }
                }
                // Grid rows are added only after every pane is in DicCanvasCollection.
                AddAllGridRows();
                // The range is one more than the crosshair period, so a CrossHairPeriod of 20
                // passes 21.
                chartData.SetRangeFromTargetTag(GeneralChartSettings.CrossHairPeriod + 1);
                generalCanvasSettings.CalculateYaxisValues(this, true, false);
                HelperControl.SetDefaultPeriodInTag(this);
            }
            catch (Exception e)
            {
                GeneralException.LogError(GeneralEvents.Reference, GeneralParams.NULLPARAMS, e);
            }
        }
        #endregion

        #region SaveLayout
        /// <summary>
        /// Collects every pane into DicSerializationInfo and writes it to filename plus ".sct". The
        /// file is opened only after the collection loop and the realtime pattern step, so an
        /// exception in either is logged and leaves any existing file as it was.
        /// DicSerializationInfo is not cleared here: each pane's entry is replaced by key, and
        /// whatever else the dictionary already holds is written too.
        /// </summary>
        public void SaveGraphLayout(string filename)
        {
            try
            {
                foreach (KeyValuePair<string, cCanvasInfo> item in DicCanvasCollection)
                {
                    SerializedCanvasInfo cvsInfo = new SerializedCanvasInfo();
                    // The pane's GraphType goes into ChartType and its ChartType into chartType;
                    // the load methods reverse this mapping.
                    cvsInfo.ChartType = item.Value.GraphType;
                    cvsInfo.chartType = item.Value.ChartType;
                    cvsInfo.graphIntervalType = oIntervalType;
                    // DicStudies must have an entry for the pane's BName text, or the indexer
                    // throws KeyNotFoundException and the save stops before anything is written.
                    cvsInfo.IStudy = DicStudies[item.Value.BName.Text];
                    cvsInfo.uniqueID = item.Value.GraphTypes;
                    cvsInfo.WindowType = item.Value.WindowType;
                    cvsInfo.GridSplitterLineStyle = item.Value.GridSplitterLineStyle;
                    cvsInfo.PriceAxisStyle = item.Value.PriceAxisStyle;
                    cvsInfo.TopLabelVisibility = item.Value.TopLabelVisibility;
                    cvsInfo.TopLabelFont = item.Value.TopLabelFont;
                    cvsInfo.isNormalPricePlot = item.Value.isNormalPricePlot;
                    cvsInfo.ChartStyle = item.Value.ChartStyle;

                    // Colours are stored as strings from Brush.ToString so the load methods can
                    // parse them with BrushConverter. A null brush here throws and aborts the
                    // save.
                    cvsInfo.GraphColor = item.Value.SourceCandleStick.ChartForeColor.ToString();
                    cvsInfo.GraphColor2 = item.Value.SourceCandleStick.ChartForeColor2.ToString();
                    cvsInfo.GraphColorDown1 = item.Value.SourceCandleStick.ChartForeColorDown1.ToString();
                    cvsInfo.StudyName = DicStudies[item.Value.BName.Text].Name;
                    foreach (var itemFast in item.Value.SourceCandleStick.LstFastMovingBrush)
                    {
                        // Null brushes are skipped, so the saved list can be shorter than the live
                        // one. For example, red, null, blue is saved as two strings, and blue
                        // moves to index 1 on reload.
                        if (itemFast != null)
                            cvsInfo.GraphSetting.lstFastBrush.Add(itemFast.ToString());
                    }
                    // The indexer adds a new entry or replaces the one already stored under this
                    // pane key.
                    DicSerializationInfo[item.Key] = cvsInfo;
                }

                // For realtime data with a non-empty graph key, ApplyPatternRealtime receives the
                // same filename before the layout file is written.
                if (GraphKeyControl.GetEditRow(this).GraphDataType.Equals(Constants.GraphDataType.Realtime))
                {
                    if (!string.IsNullOrEmpty(GraphKeyControl.GetGraphKey(this)))
                    {
                        ApplyPatternRealtime(filename);
                    }
                }

                // FileMode.Create truncates an existing file. No binder is needed when writing.
                using (Stream stream = File.Open(filename + ".sct", FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(stream, DicSerializationInfo);
                    stream.Close();
                    formatter = null;
                }
            }
            catch (Exception e)
            {
                GeneralException.LogError(GeneralEvents.Reference, GeneralParams.NULLPARAMS, e);
            }
        }
        #endregion

        #region SaveAsImage
        /// <summary>
        /// Menu handler that asks for a file name and saves the chart image. Cancelling the dialog
        /// does nothing. FilterIndex is 1-based, so the five cases follow the filter order: picking
        /// PNG gives index 4 and ImageFormat.Png. The format comes from the chosen filter, not from
        /// the extension typed into the name.
        /// </summary>
        public void mnuSaveAsImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
                saveDialog.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|PNG (*.png)|*.png|TIFF (*.tif)|*.tif";
                saveDialog.RestoreDirectory = true;
                saveDialog.Title = "Save Chart As Image";
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    switch (saveDialog.FilterIndex)
                    {
                        case 1:
                            SaveAsImage(saveDialog.FileName, ImageFormat.Bmp);
                            break;
                        case 2:
                            SaveAsImage(saveDialog.FileName, ImageFormat.Jpeg);
                            break;
                        case 3:
                            SaveAsImage(saveDialog.FileName, ImageFormat.Gif);
                            break;
                        case 4:
                            SaveAsImage(saveDialog.FileName, ImageFormat.Png);
                            break;
                        case 5:
                            SaveAsImage(saveDialog.FileName, ImageFormat.Tiff);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralException.LogError(GeneralEvents.Reference, GeneralParams.NULLPARAMS, ex);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Declares a ContextMenu backed by chartContextMenu, which hides the inherited
        /// FrameworkElement.ContextMenu. Code holding the control as a FrameworkElement reaches the
        /// inherited property instead.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get { return this.chartContextMenu; }
            set { this.chartContextMenu = value; }
        }
        /// <summary>
        /// Like most properties below, this reads and writes its backing field directly, with no
        /// checks or change notification.
        /// </summary>
        public cCanvasInfo ocCanvasInfo
        {
            get { return this.currentCanvasInfo; }
            set { this.currentCanvasInfo = value; }
        }
        public ChartBuffer ChartBuffer
        {
            get { return this.chartBuffer; }
            set { this.chartBuffer = value; }
        }
        public WPFGeneralChartSettings GeneralChartSettings
        {
            get { return this.generalChartSettings; }
            set { this.generalChartSettings = value; }
        }
        /// <summary>
        /// Every set stores the tick. The Y-axis last-traded price is repainted only when
        /// CurrentTickFlag is raised, and the flag is cleared first. A set made during
        /// PaintLTPOfYAxis therefore does not repaint again, and later ticks do nothing until the
        /// flag is raised again.
        /// </summary>
        public Tick CurrentTick
        {
            get { return this.lastTick; }
            set
            {
                this.lastTick = value;
                if (this.CurrentTickFlag)
                {
                    this.CurrentTickFlag = false;
                    PaintLTPOfYAxis();
                }
            }
        }
        public ToolWindow ParentWindow
        {
            get { return this.parentToolWindow; }
            set { this.parentToolWindow = value; }
        }
        /// <summary>
        /// ChartType is backed by strGraphKey.
        /// </summary>
        public string ChartType
        {
            get { return this.strGraphKey; }
            set { this.strGraphKey = value; }
        }
        public Canvas SelectedCanvas
        {
            get { return this.selectedCanvas; }
            set { this.selectedCanvas = value; }
        }
        public string GraphKeyXYRangeDays
        {
            get { return this.selectedCanvasKey; }
            set { this.selectedCanvasKey = value; }
        }
        /// <summary>
        /// The setter swaps the whole dictionary; the load methods iterate and clear whichever
        /// instance is current at the time.
        /// </summary>
        public Dictionary<string, cCanvasInfo> DicCanvasCollection
        {
            get { return this.dicCanvasInfo; }
            set { this.dicCanvasInfo = value; }
        }
        /// <summary>
        /// This is the dictionary SaveGraphLayout fills and serializes; the load methods
        /// deserialize into a local dictionary and do not assign it here.
        /// </summary>
        public Dictionary<string, SerializedCanvasInfo> DicSerializationInfo
        {
            get { return this.dicSerializedCanvasInfo; }
            set { this.dicSerializedCanvasInfo = value; }
        }
        /// <summary>
        /// lstTools exposes the gz list itself, so callers that add or remove items change the
        /// control's own list.
        /// </summary>
        public List<ITools> lstTools
        {
            get { return this.gz; }
            set { this.gz = value; }
        }
        /// <summary>
        /// txtBScripName, txtBBid and txtBOffer read and write strFormatKey, strFormatValue and
        /// strFormatType respectively.
        /// </summary>
        public string txtBScripName
        {
            get { return this.strFormatKey; }
            set { this.strFormatKey = value; }
        }
        public string txtBBid
        {
            get { return this.strFormatValue; }
            set { this.strFormatValue = value; }
        }
        public string txtBOffer
        {
            get { return this.strFormatType; }
            set { this.strFormatType = value; }
        }

        /// <summary>
        /// GridSplitterLineStyle and PriceAxisStyle are backed by horizontalGridStyle and
        /// verticalGridStyle, and TopLabelVisibility by gridVisibility.
        /// </summary>
        public Pelralix.TradeTiger.Global.WPFChartConstants.lineStyle GridSplitterLineStyle
        {
            get { return this.horizontalGridStyle; }
            set { this.horizontalGridStyle = value; }
        }
        public Pelralix.TradeTiger.Global.WPFChartConstants.lineStyle PriceAxisStyle
        {
            get { return this.verticalGridStyle; }
            set { this.verticalGridStyle = value; }
        }
        public Visibility TopLabelVisibility
        {
            get { return this.gridVisibility; }
            set { this.gridVisibility = value; }
        }
        public System.Drawing.Font TopLabelFont
        {
            get { return this.chartFont; }
            set { this.chartFont = value; }
        }

        /// <summary>
        /// GridSplitterColor reads and writes the fontBrush field.
        /// </summary>
        public Brush GridSplitterColor
        {
            get { return this.fontBrush; }
            set { this.fontBrush = value; }
        }

        /// <summary>
        /// generalCanvas returns activeCanvas.
        /// </summary>
        public Canvas generalCanvas
        {
            get
            {
                return this.activeCanvas;
            }
            set
            {
                this.activeCanvas=value;
            }
        }

        /// <summary>
        /// Date, LTQ, Close, LTP, PrevClose, TickAvg and Volume pass straight through to
        /// startTicks, endTicks, minValue, maxValue, valueRange, scaleFactor and pixelHeight, in
        /// that order.
        /// </summary>
        public long Date
        {
            get
            {
                return startTicks;
            }
            set
            {
                startTicks=value;
            }
        }

        public long LTQ
        {
            get
            {
                return endTicks;
            }
            set
            {
                endTicks=value;
            }
        }

        public float Close
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue=value;
            }
        }

        public float LTP
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue=value;
            }
        }

        public float PrevClose
        {
            get
            {
                return valueRange;
            }
            set
            {
                valueRange=value;
            }
        }
        public float TickAvg
        {
            get
            {
                return scaleFactor;
            }
            set
            {
                scaleFactor=value;
            }
        }


        public float Volume
        {
            get
            {
                return pixelHeight;
            }
            set
            {
                pixelHeight=value;
            }
        }


        #endregion
    }
}
