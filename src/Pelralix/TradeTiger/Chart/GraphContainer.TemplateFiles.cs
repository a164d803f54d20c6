/*
 * Loads chart data and saved chart templates into a GraphContainer, and lays out its graph
 * designers along a shared bar axis. LoadGraphFromlstFile reads a chart format file, copies its
 * identity fields onto GraphKey, and appends only newer items to the data holder that
 * GraphKeyHandler returns for that key. LoadGraphTemplate deserializes a template, upgrades older
 * study property sets, and sets menu visibility, marshalling to the UI thread through Invoke when
 * needed. It then queues ProcessTemplateData on the thread pool. SetClientArea shifts StartIndex
 * values so historical designers sit back to back, then gives each its slot and the total bar
 * count. Failures are logged through GeneralMessageContainer and not rethrown.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using System.Windows.Forms;
    
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Maps a mouse x coordinate to an index into the chart's data. It divides the offset from
        /// the control's left edge by atl, floors it, and adds graphData.Count. For example, mouseX
        /// 250, Location.X 50, atl 10 and 100 items give floor(20) + 100 = 120. Any exception is
        /// logged and yields 0.
        /// </summary>
        private int CalculateGraphDataIndex(int mouseX)
        {
            try
            {
                int index;
                int count = 0;
                // A missing key, or one no longer in graphInstContainer, is replaced by the key of
                // the designer that GetGraphDesigner("") returns, so the active key always names a
                // live designer.
                if ((this.ActiveGraphKey == null) || !this.graphInstContainer.ContainsKey(this.ActiveGraphKey))
                {
                    this.ActiveGraphKey = this.GetGraphDesigner("").GraphKey;
                }
                count = this.graphData.Count;
                index = ((int) Math.Floor((mouseX - base.Location.X) / this.atl)) + count;
                // Negative results, from a pointer left of the control, are clamped to the first
                // index.
                index = (index < 0) ? 0 : index;
                // The type check reads GraphKey, not ActiveGraphKey. Candle and currency charts
                // are also capped at the last entry of lstPriceDataFut, so the index can be used
                // on that list directly.
                if (((this.GraphKey.GraphDataType == Constants.GraphDataType.GeneralCandle) || (this.GraphKey.GraphDataType == Constants.GraphDataType.Currency)) && (index >= this.lstPriceDataFut.Count))
                {
                    index = this.lstPriceDataFut.Count - 1;
                }
                return index;
            }
            catch (Exception exception)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Exception in calculateGraphDataIndex: " + UDataNConversion.ToString(exception));
                return 0;
            }
        }

        /// <summary>
        /// Loads a chart from a saved chart format file into this container's GraphKey and the
        /// shared data holder. The key is registered with GraphKeyHandler before anything is read.
        /// Any exception is logged, and the fields set before the failure keep their new values.
        /// </summary>
        public void LoadGraphFromlstFile(string FileName)
        {
            try
            {
                GraphKeyHandler.Instance.CheckAndAddKeysToList(this, this.GraphKey, false, null);
                GDataChrtFormat format = this.ReadChartFormatFile(FileName);
                List<GraphDataItem> gDataItemList = LoadGDIListFromFile(format);
                // In the TTPRO_Create build, formats whose Exchange is "Right" or "Round" are
                // refused with an alert. The method returns before GraphKey or the data holder are
                // touched.
                if (Constants.AppID == Constants.AppIDs.TTPRO_Create)
                {
                    if ((format.Exchange == "Right") || (format.Exchange == "Round"))
                    {
                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("For the Loaded Template Point & figure type (Right and Round Type)/Range bar are available only in TTPRO", "Alert");
                        return;
                    }
                }
                this.GraphKey.CompanyName = format.CompanyName;
                this.GraphKey.Exchange = format.Exchange;
                this.GraphKey.GraphDataType = format.GRAPHChartData_TYPE;
                this.GraphKey.InstrumentIdentifier = format.InstrumentIdentifier;
                this.ChartDataInfo = format.ChartDataInfo;
                this.ScripCode = format.ScripCode;
                this.GraphKey.ToDate = this.ChartDataInfo.ToDate;
                this.GraphKey.FromDate = this.ChartDataInfo.FromDate;
                if (this.GraphKey.GraphDataType == Constants.GraphDataType.Currency)
                {
                    // A bar count that is already set is kept. Only a zero count is derived from
                    // the date range, plus one.
                    if (this.GraphKey.BarCount == 0)
                    {
                        this.GraphKey.BarCount = this.CalculateBarCount(this.ChartDataInfo.ToDate, this.ChartDataInfo.FromDate, this.GraphKey.CompanyName) + 1;
                    }
                }
                // With no title and no company name, identity is taken from the file name. The
                // first two characters of the last path segment become Exchange, and the rest up
                // to the first dot becomes ScripCode. For example, "...\NSABC.lst" gives Exchange
                // "NS" and ScripCode "ABC".
                if (this.GraphKey.GraphTitle == null)
                {
                    if (this.GraphKey.CompanyName == null)
                    {
                        this.GraphKey.CompanyName = "GraphTitle";
                        string[] strArray = FileName.Split(new char[] { '\\' });
                        this.GraphKey.Exchange = strArray[strArray.Length - 1].Substring(0, 2);
                        string[] strArray2 = UDataNConversion.ToString(strArray[strArray.Length - 1].Substring(2)).Split(new char[] { '.' });
                        this.ScripCode = strArray2[0];
                        if (this.GraphKey.GraphDataType == Constants.GraphDataType.Currency)
                        {
                            // CompanyName is already "GraphTitle" at this point, so
                            // CalculateBarCount receives that value rather than a company name
                            // from the file.
                            if (this.GraphKey.BarCount == 0)
                            {
                                this.GraphKey.BarCount = this.CalculateBarCount(this.ChartDataInfo.ToDate, this.ChartDataInfo.FromDate, this.GraphKey.CompanyName) + 1;
                            }
                        }
                    }
                }
                // The flag is reset on every load, so a currency flag from a previous chart does
                // not carry over. Only the two listed company names set it.
                this.iscurrency = false;
                if ((this.GraphKey.CompanyName == "JPYINR") || (this.GraphKey.CompanyName == "USDINR"))
                {
                    this.iscurrency = true;
                }
                // The holder comes from GraphKeyHandler for this key, so other users of the same
                // key see the appended items.
                this.CurrentDataHolder = GraphKeyHandler.Instance.GetGraphDataHolder(this, this.GraphKey);
                if (this.CurrentDataHolder.GraphData.Data_Items.Count > 0)
                {
                    // Only items strictly newer than the holder's latest TimeStamp are appended,
                    // which keeps a reload from duplicating data. For example, with a holder
                    // maximum of 1000 and file items 900, 1000 and 1100, only 1100 is added. If
                    // LoadGDIListFromFile returned null, this step or AddRange throws, and the
                    // display fields below are left unset.
                    int maxTimeStamp = this.CurrentDataHolder.GraphData.Data_Items.Max(item => item.TimeStamp);
                    gDataItemList = gDataItemList.Where(item => item.TimeStamp > maxTimeStamp).ToList<GraphDataItem>();
                }
                this.CurrentDataHolder.GraphData.Data_Items.AddRange(gDataItemList);
                if (this.IsLoadChartContainer)
                {
                    this.CurrentDataHolder.PrintTitle = "Graph Container";
                }
                // The display and comparison settings are copied only after the data has been
                // appended.
                this.StockNameLbl = format.CompanyAlias;
                this.Name_NameValue = format.Name;
                this.DisplayFference = format.DifferenceValue;
                this.DisplayPerFference = format.PercentageValue;
                this.CompareType = format.CompareType;
                this.Linkname = format.Linkname;
                this.CompareBasedOn = format.CompareBasedOn;
                this.gIndicatorType = format.IndicatorType;
            }
            catch (InvalidOperationException exception)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in LoadGraphFromLstFile: " + exception.Message + " Stack Trace: " + exception.StackTrace);
            }
            catch (Exception exception2)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in LoadGraphFromLstFile: " + exception2.Message + " Stack Trace: " + exception2.StackTrace);
            }
        }

        /// <summary>
        /// Builds a new GraphData from the items stored in a chart format object. Intraday,
        /// GeneralCandle and Currency formats copy each element through the indexer. Any other type
        /// returns an empty GraphData.
        /// </summary>
        public static GraphData LoadGraphDataFromFile(GDataChrtFormat objGDataChrtFormat)
        {
            try
            {
                GraphData data = new GraphData();
                switch (objGDataChrtFormat.GRAPHChartData_TYPE)
                {
                    case Constants.GraphDataType.Intraday:
                        for(int x = 0; x < objGDataChrtFormat.Count; x = x + 1)
                        {
                            // A failing element, such as one that is not a GraphDataItem, is
                            // logged and skipped, so one bad entry does not stop the rest from
                            // loading.
                            try
                            {
                                GraphDataItem item = (GraphDataItem)objGDataChrtFormat[x];
                                data.Data_Items.Add(item);
                            }
                            catch (Exception exception)
                            {
                                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #LoadGraphDataFromFile: " + exception.Message + " Stack Trace: " + exception.StackTrace);
                            }
                        }
                        return data;

                    case Constants.GraphDataType.GeneralCandle:
                    case Constants.GraphDataType.Currency:
                        for (int x = 0; x < objGDataChrtFormat.Count; x = x + 1)
                        {
                            try
                            {
                                GraphDataItem item = (GraphDataItem)objGDataChrtFormat[x];
                                data.Data_Items.Add(item);
                            }
                            catch (Exception exception)
                            {
                                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #LoadGraphDataFromFile: " + exception.Message + " Stack Trace: " + exception.StackTrace);
                            }
                        }
                        return data;
                }
                return data;
            }
            catch (Exception exception2)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #LoadGraphDataFromFile: " + exception2.Message + " Stack Trace: " + exception2.StackTrace);
                // Only a failure outside the per-item loop returns null, so callers must handle
                // both an empty result and a null one.
                return null;
            }
        }

        /// <summary>
        /// Same per-element copy as LoadGraphDataFromFile, but returns a plain list, which is the
        /// input LoadGraphFromlstFile filters by TimeStamp. Unknown data types give an empty list.
        /// An outer failure gives null.
        /// </summary>
        public static List<GraphDataItem> LoadGDIListFromFile(GDataChrtFormat objGDataChrtFormat)
        {
            try
            {
                List<GraphDataItem> list = new List<GraphDataItem>();
                switch (objGDataChrtFormat.GRAPHChartData_TYPE)
                {
                    case Constants.GraphDataType.Intraday:
                        for(int x = 0; x < objGDataChrtFormat.Count; x = x + 1)
                        {
                            try
                            {
                                GraphDataItem item = (GraphDataItem)objGDataChrtFormat[x];
                                list.Add(item);
                            }
                            catch (Exception exception)
                            {
                                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #LoadGDIListFromFile: " + exception.Message + " Stack Trace: " + exception.StackTrace);
                            }
                        }
                        break;

                    case Constants.GraphDataType.GeneralCandle:
                    case Constants.GraphDataType.Currency:
                        for(int x = 0; x < objGDataChrtFormat.Count; x = x + 1)
                        {
                            try
                            {
                                GraphDataItem item = (GraphDataItem)objGDataChrtFormat[x];
                                list.Add(item);
                            }
                            catch (Exception exception)
                            {
                                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #LoadGDIListFromFile: " + exception.Message + " Stack Trace: " + exception.StackTrace);
                            }
                        }
                        break;
                }
                // The key built here is not returned or stored.
                GraphKey key = new GraphKey();
                key.Exchange = objGDataChrtFormat.Exchange;
                key.CompanyName = objGDataChrtFormat.CompanyName;
                key.GraphDataType = objGDataChrtFormat.GRAPHChartData_TYPE;
                return list;
            }
            catch (Exception exception2)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #LoadGDIListFromFile: " + exception2.Message + " Stack Trace: " + exception2.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Applies a chart template file to this container. The file is deserialized only when
        /// isNewTemplate is set or no template is cached. Otherwise the cached objGraphTemplate is
        /// reused, and only the menu reset and background processing below run. A missing file or a
        /// failed read returns early, so no processing is queued in those cases.
        /// </summary>
        public void LoadGraphTemplate(string Filename, bool isNewTemplate)
        {
            try
            {
                if (isNewTemplate || (this.objGraphTemplate == null))
                {
                    if (!File.Exists(Filename))
                    {
                        GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Graph_Container_Error_001 :- " + Filename);
                        return;
                    }
                    try
                    {
                        Stream serializationStream = File.Open(Filename, FileMode.Open, FileAccess.Read);
                        try
                        {
                            BinaryFormatter formatter = new BinaryFormatter();
                            // ChartFileBinder takes over type resolution during deserialization.
                            // The same formatter is reused later for the companion .lst file.
                            formatter.Binder = new ChartFileBinder();
                            this.objGraphTemplate = (GraphTemplate) formatter.Deserialize(serializationStream);
                            this.ChartSettings = this.objGraphTemplate.ChartSettings;
                            // A template saved without objects gets an empty array, so the Count
                            // and Length calls below always have something to iterate.
                            if (this.objGraphTemplate.arr_New == null)
                            {
                                this.objGraphTemplate.arr_New = new GraphObject[0];
                            }
                            int count = 0;
                            int i = 0;
                            // Updates the menu items from whatever count holds at call time. The
                            // Delivery Perc. item follows the VolumePlus count set just before
                            // each call. The delegate then overwrites count with the Volume count
                            // and sets the Volume item from it.
                            MethodInvoker updateVolumeMenus = delegate
                            {
                                if (count > 0)
                                {
                                    this.mnuVolumePlus.Visible = true;
                                    this.mnuVolumePlus.Text = "Hide Delivery Perc.";
                                }
                                else
                                {
                                    this.mnuVolumePlus.Visible = false;
                                    this.mnuVolumePlus.Text = "Show Delivery Perc.";
                                }
                                count = this.objGraphTemplate.arr_New.Count<GraphObject>(graphObject => graphObject.ChartType == WinFormChartConstant.GraphType.Volume);
                                if (count > 0)
                                {
                                    this.mnuVolume.Visible = true;
                                    this.mnuVolume.Text = "Hide Volume";
                                }
                                else
                                {
                                    this.mnuVolume.Visible = false;
                                    this.mnuVolume.Text = "Show Volume";
                                }
                            };
                            // Shows the bdr control only when at least one template object is a
                            // NewsAndEvents chart.
                            MethodInvoker updateNewsMenu = delegate
                            {
                                if (this.objGraphTemplate.arr_New.Any<GraphObject>(graphObject => graphObject.ChartType == WinFormChartConstant.GraphType.NewsAndEvents))
                                {
                                    this.bdr.Visible = true;
                                }
                                else
                                {
                                    this.bdr.Visible = false;
                                }
                            };
                            // The menu delegates run once per object, so with an empty object
                            // array the volume and news menus keep their previous state.
                            while (i < this.objGraphTemplate.arr_New.Length)
                            {
                                count = this.objGraphTemplate.arr_New.Count<GraphObject>(graphObject => graphObject.ChartType == WinFormChartConstant.GraphType.VolumePlus);
                                // Invoke blocks until the delegate has run on the UI thread, so
                                // the captured count is read before the loop changes it again.
                                if (base.InvokeRequired)
                                {
                                    base.Invoke(updateVolumeMenus);
                                }
                                else
                                {
                                    updateVolumeMenus();
                                }
                                IStudy thisType = this.objGraphTemplate.arr_New[i].Study as IStudy;
                                if (thisType != null)
                                {
                                    // Older study property sets are upgraded in place.
                                    // IsDataConfirm is set to true for MA version 5, DMA version
                                    // 6, Macd version 7, and CMA below version 9. Other versions
                                    // are left as saved.
                                    if (thisType.Study == Constants.StudyType.MA)
                                    {
                                        if (thisType.Properties.Version == 5)
                                        {
                                            thisType.Properties.SetPropertyValue("IsDataConfirm", true);
                                        }
                                    }
                                    if (thisType.Study == Constants.StudyType.DMA)
                                    {
                                        if (thisType.Properties.Version == 6)
                                        {
                                            thisType.Properties.SetPropertyValue("IsDataConfirm", true);
                                        }
                                    }
                                    if (thisType.Study == Constants.StudyType.CMA)
                                    {
                                        if (thisType.Properties.Version < 9)
                                        {
                                            thisType.Properties.SetPropertyValue("IsDataConfirm", true);
                                        }
                                    }
                                    if (thisType.Study == Constants.StudyType.Macd)
                                    {
                                        if (thisType.Properties.Version == 7)
                                        {
                                            thisType.Properties.SetPropertyValue("IsDataConfirm", true);
                                        }
                                    }
                                    if (thisType.Study == Constants.StudyType.Representative_Line)
                                    {
                                        // A Representative_Line without IsAvgEnabled is upgraded
                                        // by copying its IsDataConfirm value into the histogram,
                                        // event and average flags, with IndependantColor set to 0.
                                        // IsDataConfirm must hold a bool, or the cast throws and
                                        // the load ends in the catch below.
                                        if (thisType.Properties.GetPropertyValue("IsAvgEnabled") == null)
                                        {
                                            bool isShowFill = (bool) thisType.Properties.GetPropertyValue("IsDataConfirm");
                                            thisType.Properties.SetPropertyValue("IndependantColor", 0f);
                                            thisType.Properties.SetPropertyValue("IsHistogramEnabled", isShowFill);
                                            thisType.Properties.SetPropertyValue("IsEventEnabled", isShowFill);
                                            thisType.Properties.SetPropertyValue("IsAvgEnabled", isShowFill);
                                        }
                                    }
                                    if (thisType.Study == Constants.StudyType.Graph)
                                    {
                                        if (this.objGraphTemplate.arr_New[i].IsNewsEventGraph)
                                        {
                                            if (File.Exists(Filename))
                                            {
                                                // News-event graphs take their data from a file with
                                                // the same name and a .lst extension. That file is
                                                // read with the same formatter as a list of
                                                // GraphDataItem into rdata. If it does not exist,
                                                // rdata is left as it was.
                                                string path = Path.ChangeExtension(Filename, ".lst");
                                                if (File.Exists(path))
                                                {
                                                    Stream stream2 = File.Open(path, FileMode.Open, FileAccess.Read);
                                                    try
                                                    {
                                                        this.rdata = (List<GraphDataItem>) formatter.Deserialize(stream2);
                                                    }
                                                    finally
                                                    {
                                                        if (stream2 != null)
                                                        {
                                                            stream2.Dispose();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // An object whose Study is not an IStudy is logged and
                                    // skipped, and the loop continues with the next object.
                                    GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in LoadGraphTemplate: AbstractStudy is null");
                                }
                                if (base.InvokeRequired)
                                {
                                    base.Invoke(updateNewsMenu);
                                }
                                else
                                {
                                    updateNewsMenu();
                                }
                                i = i + 1;
                            }
                            // The delivery menus are set from counts over the whole array, taken
                            // after the loop. On the UI thread they are set directly, with the
                            // same result as the delegate.
                            count = this.objGraphTemplate.arr_New.Count<GraphObject>(graphObject => graphObject.ChartType == WinFormChartConstant.GraphType.DeliveryPercentage);
                            MethodInvoker updateDeliveryPercentageMenu = delegate
                            {
                                this.mnuGraph_DeliveryPercentage.Visible = count > 0;
                            };
                            if (base.InvokeRequired)
                            {
                                base.Invoke(updateDeliveryPercentageMenu);
                            }
                            else if (count > 0)
                            {
                                this.mnuGraph_DeliveryPercentage.Visible = true;
                            }
                            else
                            {
                                this.mnuGraph_DeliveryPercentage.Visible = false;
                            }
                            count = this.objGraphTemplate.arr_New.Count<GraphObject>(graphObject => graphObject.ChartType == WinFormChartConstant.GraphType.DeliveryQuantity);
                            MethodInvoker updateDeliveryQuantityMenu = delegate
                            {
                                this.mnuGraph_DeliveryQuantity.Visible = count > 0;
                            };
                            if (base.InvokeRequired)
                            {
                                base.Invoke(updateDeliveryQuantityMenu);
                            }
                            else if (count > 0)
                            {
                                this.mnuGraph_DeliveryQuantity.Visible = true;
                            }
                            else
                            {
                                this.mnuGraph_DeliveryQuantity.Visible = false;
                            }
                            // When no candlestick object is assigned, oCanlde is used, so the
                            // pattern dictionary assignment below has a target.
                            if (this.oCandleStick == null)
                            {
                                this.oCandleStick = this.oCanlde;
                            }
                            if (base.InvokeRequired)
                            {
                                base.Invoke(new MethodInvoker(this.UpdateToolMenuVisibility));
                            }
                            else
                            {
                                // A template saved without PreviousClosePosition defaults to true,
                                // so the tool menu is shown. Off the UI thread this work goes
                                // through UpdateToolMenuVisibility instead.
                                bool? nullable = this.objGraphTemplate.PreviousClosePosition;
                                if (!nullable.HasValue)
                                {
                                    this.objGraphTemplate.PreviousClosePosition = true;
                                }
                                this.toolStripShowToolMenu.Visible = this.objGraphTemplate.PreviousClosePosition.Value;
                            }
                            this.oCandleStick.dicSelectedPattern = this.objGraphTemplate.dicSelectedPatternTemp;
                            if (this.objGraphTemplate.arr_New == null)
                            {
                                this.objGraphTemplate.arr_New = new GraphObject[0];
                            }
                            // arr_NewPR gets the same empty-array default as arr_New before the
                            // template is handed on.
                            if (this.objGraphTemplate.arr_NewPR == null)
                            {
                                this.objGraphTemplate.arr_NewPR = new GraphObject[0];
                            }
                            formatter = null;
                            serializationStream.Close();
                        }
                        finally
                        {
                            if (serializationStream != null)
                            {
                                serializationStream.Dispose();
                            }
                        }
                    }
                    catch (SerializationException exception)
                    {
                        GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in graphContainer/LoadGraphTemplate: " + exception.Message + " Stack Trace: " + exception.StackTrace);
                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Line Type", "Please set Line Type Again.");
                        return;
                    }
                    catch (ArgumentException exception2)
                    {
                        GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in graphContainer/LoadGraphTemplate: " + exception2.Message + " Stack Trace: " + exception2.StackTrace);
                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Line Type", "Please set Line Type Again.");
                        return;
                    }
                    catch (Exception exception3)
                    {
                        GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in graphContainer/LoadGraphTemplate: " + exception3.Message + " Stack Trace: " + exception3.StackTrace);
                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show("Line Type", "Please set Line Type Again.");
                        return;
                    }
                }
                // The hide/unhide menu is emptied on every call, including when the cached
                // template is reused.
                if (base.InvokeRequired)
                {
                    base.Invoke(new MethodInvoker(this.ClearHideUnHideMenu));
                }
                else
                {
                    this.mnuGraph_HideUnHide.DropDownItems.Clear();
                }
                if (this.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                {
                    if (base.InvokeRequired)
                    {
                        base.Invoke(new MethodInvoker(this.ResetParentFixedRange));
                    }
                    else
                    {
                        // The fixed range is reset on the GraphBaseContainer three parent levels
                        // up. If any of those parents is null, the exception goes to the outer
                        // catch and no processing is queued. MyAnalysis mode keeps its range.
                        GraphBaseContainer parent = base.Parent.Parent.Parent as GraphBaseContainer;
                        if (parent != null)
                        {
                            parent.SetFixedRange(null, null);
                        }
                    }
                }
                // ProcessTemplateData runs on a thread-pool thread after this method returns, with
                // objGraphTemplate already set.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessTemplateData));
            }
            catch (Exception exception4)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in LoadGraphTemplate: " + exception4.Message + " Stack Trace: " + exception4.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the current GraphKey to LoadScripLinks and logs any exception instead of
        /// throwing.
        /// </summary>
        public void LoadLinkByScrip()
        {
            try
            {
                this.LoadScripLinks(this.GraphKey);
            }
            catch (Exception exception)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in LoadLinkByScrip: " + UDataNConversion.ToString(exception));
            }
        }

        /// <summary>
        /// Forwards the current GraphKey to LoadExchangeLinks and logs any exception instead of
        /// throwing.
        /// </summary>
        public void LoadLinkByExchange()
        {
            try
            {
                this.LoadExchangeLinks(this.GraphKey);
            }
            catch (Exception exception)
            {
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, this, "Error in LoadLinkByExchange: " + UDataNConversion.ToString(exception));
            }
        }

        /// <summary>
        /// Lays the designers out side by side by StartIndex. It first shifts indexes so the
        /// designer matching GetGraphDesigner("") does not sit at 0, and totals the bar width. It
        /// then closes the first gap between adjacent historical designers. Finally it passes each
        /// valid designer the total, its start and its bar count.
        /// </summary>
        public void SetClientArea()
        {
            try
            {
                int i = 0;
                GraphDesigner designer = null;
                IEnumerator<GraphDesigner> enumerator = (from d in this.graphInstContainer.Values orderby d.StartIndex select d).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        GraphDesigner current = enumerator.Current;
                        // GetGraphDesigner("") is called again for every designer in the loop.
                        if (current.GraphKey == this.GetGraphDesigner("").GraphKey)
                        {
                            if (current.StartIndex == 0)
                            {
                                // When the matching designer starts at 0, every valid instrument's
                                // StartIndex moves up by one. OrderBy sorts its snapshot on the
                                // first MoveNext, so changing StartIndex here does not reorder the
                                // outer loop.
                                foreach (GraphDesigner designer2 in from d in this.graphInstContainer.Values
                                    orderby d.StartIndex
                                    select d)
                                {
                                    if (designer2.IsValidInstrument)
                                    {
                                        designer2.StartIndex = designer2.StartIndex + 1;
                                    }
                                }
                            }
                        }
                        // i becomes the total bar span. For example, historical valid designers
                        // with MaxBarCount 100 and 50, plus one non-historical designer, give 150.
                        i += (current.IsHistoricalGraph && current.IsValidInstrument) ? current.MaxBarCount : 0;
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                GraphDesigner designer3 = null;
                GraphDesigner designer4 = null;
                int num4 = 0;
                enumerator = (from d in this.graphInstContainer.Values orderby d.StartIndex select d).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        designer3 = enumerator.Current;
                        // designer4 is the last qualifying designer and only advances when both it
                        // and the current one are historical and valid. Non-qualifying designers
                        // in between are skipped. If the first designer in order does not qualify,
                        // no gap is ever found.
                        if (designer4 == null)
                        {
                            designer4 = designer3;
                        }
                        else if ((designer4.IsHistoricalGraph && designer4.IsValidInstrument) && (designer3.IsHistoricalGraph && designer3.IsValidInstrument))
                        {
                            // The expected start is the previous start plus its bar count. For
                            // example, a start of 1 with 100 bars expects 101. A designer at 120
                            // gives a gap of 19, and the loop stops, so one call closes only the
                            // first gap.
                            int num5 = designer4.StartIndex + designer4.MaxBarCount;
                            if (designer3.StartIndex != num5)
                            {
                                designer = designer3;
                                num4 = designer3.StartIndex - num5;
                                break;
                            }
                            designer4 = designer3;
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
                if (designer != null)
                {
                    // ToList fixes the set of designers before any StartIndex changes, so the
                    // filter is not re-evaluated during the shift. In the example, each designer
                    // at 120 or later moves back by 19, starting from 101.
                    foreach (GraphDesigner designer5 in (from d in this.graphInstContainer.Values
                        where d.StartIndex >= designer.StartIndex
                        select d).ToList<GraphDesigner>())
                    {
                        designer5.StartIndex -= num4;
                    }
                }
                foreach (GraphDesigner designer6 in from d in this.graphInstContainer.Values
                    orderby d.StartIndex
                    select d)
                {
                    if (designer6.IsValidInstrument)
                    {
                        // Each valid designer receives the same total i with its own start and bar
                        // count. Invalid instruments are not repositioned.
                        designer6.SetLocation(i, designer6.StartIndex, designer6.MaxBarCount);
                    }
                }
            }
            catch (Exception exception)
            {
                // Layout failures are logged and leave any StartIndex changes made so far in
                // place.
                GeneralMessageContainer.Instance.ShowEventLogMessage(GeneralEvents.Reference, null, "Exception at #MDIMain/SetClientArea: " + exception.Message + " Stack Trace: " + exception.StackTrace);
            }
        }
    }
}
