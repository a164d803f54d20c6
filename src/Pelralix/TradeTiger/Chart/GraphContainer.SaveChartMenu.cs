using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite;

using System.Windows.Interop;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using ActiproSoftware.Windows.Themes;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OrderServices;


namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl,IDisposable
    {
        #region Menu_Save_Chart

        public void mnuGraph_SaveChart_Click(object sender, EventArgs e)
        {
            try
            {
                // In ATC mode nothing is saved and no dialog is shown.
                if (this.ChartMode == WinFormChartConstant.Mode.ATC)
                {

                }
                else
                {
                    // Create chart folder for the session in case it does not exist
                    DirectoryInfo chartDi = new DirectoryInfo(FoldersPath.Reference.ChartsFolder);
                    // The folder is created before the dialog so that InitialDirectory refers to
                    // an existing path.
                    if (!chartDi.Exists)
                    {
                        chartDi.Create();
                    }

                    SaveFileDialog oSaveChartAsFile = new SaveFileDialog();
                    oSaveChartAsFile.Title = "SaveChartAs";
                    oSaveChartAsFile.InitialDirectory = FoldersPath.Reference.ChartsFolder;
                    // The suggested name is the charts folder path followed by exchange type and
                    // display name, with scrip-name separators removed.
                    oSaveChartAsFile.FileName = FoldersPath.Reference.ChartsFolder + this.GraphKey.Exchange + this.GetScripDisplayName().Replace(Constants.SCRIP_SEPARATOR, "");
                    oSaveChartAsFile.Filter = "ChartOnly (*" + MiscConstants.SUPPORT_EXT + ")|*" + MiscConstants.SUPPORT_EXT;
                    if (oSaveChartAsFile.ShowDialog() == DialogResult.OK)
                    {
                        #region Save_Advance_Option
                        // The native format is matched by an exact, case-sensitive comparison of
                        // the extension, so a differently cased extension takes the image-export
                        // branch instead. Only the native format writes the database records and
                        // side files below.
                        if (string.Equals(Path.GetExtension(oSaveChartAsFile.FileName), MiscConstants.SUPPORT_EXT))
                        {
                            DateTime exchTime = Constants.ExchangeTime;
                            //Save Equity Delivery
                            if (dicAdvOptions.Count > 0)
                            {
                                foreach (KeyValuePair<string, ConcurrentDictionary<string, string>> dic in dicAdvOptions)
                                {
                                    string exchId = dic.Key;
                                    switch (exchId)
                                    {

                                        // Each exchange id maps to one study type. Ids not listed
                                        // here are silently not saved. The seed, cash and
                                        // service-charge cases use the Segment and Default data
                                        // types instead of Exchange.
                                        case MiscConstants.EX_DEFAULT:
                                            {
                                                // The concurrent dictionary is copied into a plain
                                                // Dictionary, so a snapshot of the options is passed
                                                // on rather than the live collection.
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Exchange, Constants.StudyType.EquityDelivery, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                        case MiscConstants.EX_FNO:
                                            {
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Exchange, Constants.StudyType.FNO, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                        case MiscConstants.EX_CURR:
                                            {
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Exchange, Constants.StudyType.Currency, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                        case MiscConstants.EX_AGRI:
                                            {
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Exchange, Constants.StudyType.Agri, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                        case MiscConstants.EX_seed:
                                            {
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Segment, Constants.StudyType.Seed, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                        case MiscConstants.EX_CASH:
                                            {
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Segment, Constants.StudyType.CommCash, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                        case MiscConstants.EX_SERV_CHARGES:
                                            {
                                                App.DbAppData.SaveGraphData(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Default, Constants.StudyType.ServiceCharges, new Dictionary<string, string>(dic.Value));
                                                break;
                                            }
                                    }
                                }
                            }

                            //Save Master List Values
                            if (lstdpGraphMaster.Count > 0)
                            {
                                // The database key is exchange type + scrip code + exchange time
                                // formatted with GRAPH_DATE_FORMAT, the same key used for the
                                // advanced options above. Saves at different exchange times
                                // therefore produce separate records.
                                App.DbAppData.SaveGraphSettingsMaster(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Exchange, Constants.StudyType.GraphMaster, lstdpGraphMaster);
                            }

                            // Save Open Interst Lines Data
                            if (graphInstContainer.Count(t => t.Value.GraphType == WinFormChartConstant.GraphType.OISupportResistance) > 0)
                            {
                                foreach (KeyValuePair<string, List<TotalOIData>> kvp in aws)
                                {
                                    // Every list in aws is sorted by Stockprice, highest first,
                                    // not just the list saved below. Sorting in place means the
                                    // live lists keep the new order after the save.
                                    kvp.Value.Sort((oi1, oi2) => decimal.Compare(oi2.Stockprice, oi1.Stockprice));
                                }

                                Dictionary<string, List<TotalOIData>> goss = new Dictionary<string, List<TotalOIData>>();
                                // The indexer needs an entry for this exchange and scrip key in
                                // aws. If it is absent, a KeyNotFoundException skips everything
                                // after this point up to the outermost catch, so no settings file
                                // or activity record is written.
                                goss.Add(this.GraphKey.Exchange + this.GraphKey.ScripCode, aws[this.GraphKey.Exchange + this.GraphKey.ScripCode]);
                                this.SaveOIValues(this.GraphKey.Exchange + this.GraphKey.ScripCode + exchTime.ToString(MiscConstants.GRAPH_DATE_FORMAT), Constants.GraphDataType.Default, Constants.StudyType.OIKeyValue, goss);
                            }

                            // scripData is retrieved here but not referenced again in this method.
                            ScripData scripData = ScripDataController.GetScripDataByExpiry(allMarketData, rtchartdata);

                            // Save open interest indicator data
                            foreach (GraphDesigner oiGraph in this.graphInstContainer.Values)
                            {
                                if (oiGraph.GraphType == WinFormChartConstant.GraphType.OISupportResistance)
                                {
                                    OISupportResistance oiSupportResistance = oiGraph.Param as OISupportResistance;
                                    if (oiSupportResistance != null)
                                    {
                                        // The suffix is appended to the full chosen file name,
                                        // extension included. For example, "X.ext" becomes "X.ext"
                                        // followed by OI_SUPPORT_RESISTANCE_EXT. If several graphs
                                        // of this type exist, each writes to the same path.
                                        this.SaveOISRDataForSaveChart(oiSupportResistance.ResultData, oSaveChartAsFile.FileName + MiscConstants.OI_SUPPORT_RESISTANCE_EXT);
                                    }
                                }
                                if (oiGraph.GraphType == WinFormChartConstant.GraphType.TrendingOI)
                                {
                                    TrendingOI trendingOI = oiGraph.Param as TrendingOI;
                                    if (trendingOI != null)
                                    {
                                        this.SaveOISRDataForSaveChart(trendingOI.ResultData, oSaveChartAsFile.FileName + MiscConstants.TRENDING_OI_EXT);
                                    }
                                }
                            }

                            this.SaveChartDrawings(this, oSaveChartAsFile.FileName);
                        }
                        else
                        {
                            // Non-native file types export only the chart image. The settings file
                            // and activity record are still written afterwards.
                            this.SaveChartImage(oSaveChartAsFile);
                        }
                        #endregion

                        try
                        {
                            // The graph counter is stored one higher than GetGraphCounter returns
                            // for the current date range. DockPosition starts as left and may be
                            // changed below.
                            DataContainer dc = new DataContainer(this.GraphKey.ScripName, this.GraphKey.DataType, this.GraphKey.ExpiryDate, this.GraphKey.Periodicity, this.GraphKey.Interval, graphData.StartRecord, graphData.EndRecord, ChartHelper.GetGraphCounter(ChartDataInfo.StartDate, ChartDataInfo.EndDate, this.GraphKey.Exchange) + 1, IsLoadChartContainer, UserInfo.ClientCode, this.ChartType, this.PriceType, this.IsIntradayChart(), chkAutoScale.Checked, MiscConstants.DOCK_LEFT, Themes.CurrentTheme, this.Font, ChartSettings.Current.ChartBackColor);

                            if (this.InvokeRequired)
                            {
                                // BeginInvoke returns at once. The dock position is set whenever
                                // the UI thread runs this delegate.
                                IAsyncResult result = this.BeginInvoke((MethodInvoker)(() =>
                                {
                                    // The base container is expected three parents up. If that
                                    // ancestor is of another type, the dock position stays at its
                                    // initial left value.
                                    GraphBaseContainer invokedBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                                    if (invokedBaseContainer != null)
                                    {
                                        // The first panel holding any control decides the dock
                                        // position, checked in the order left, right, top, bottom.
                                        if (invokedBaseContainer.ChartContentContainer.LeftToolStripPanel.Controls.Count > 0)
                                        {
                                            dc.DockPosition = MiscConstants.DOCK_LEFT;
                                        }
                                        else if (invokedBaseContainer.ChartContentContainer.RightToolStripPanel.Controls.Count > 0)
                                        {
                                            dc.DockPosition = MiscConstants.DOCK_RIGHT;
                                        }
                                        else if (invokedBaseContainer.ChartContentContainer.TopToolStripPanel.Controls.Count > 0)
                                        {
                                            dc.DockPosition = MiscConstants.DOCK_TOP;
                                        }
                                        else if (invokedBaseContainer.ChartContentContainer.BottomToolStripPanel.Controls.Count > 0)
                                        {
                                            dc.DockPosition = MiscConstants.DOCK_BOTTOM;
                                        }
                                    }
                                }));
                            }
                            else
                            {
                                GraphBaseContainer baseContainer = this.Parent.Parent.Parent as GraphBaseContainer;
                                if (baseContainer != null)
                                {
                                    if (baseContainer.ChartContentContainer.LeftToolStripPanel.Controls.Count > 0)
                                    {
                                        dc.DockPosition = MiscConstants.DOCK_LEFT;
                                    }
                                    else if (baseContainer.ChartContentContainer.RightToolStripPanel.Controls.Count > 0)
                                    {
                                        dc.DockPosition = MiscConstants.DOCK_RIGHT;
                                    }
                                    else if (baseContainer.ChartContentContainer.TopToolStripPanel.Controls.Count > 0)
                                    {
                                        dc.DockPosition = MiscConstants.DOCK_TOP;
                                    }
                                    else if (baseContainer.ChartContentContainer.BottomToolStripPanel.Controls.Count > 0)
                                    {
                                        dc.DockPosition = MiscConstants.DOCK_BOTTOM;
                                    }
                                }
                            }

                            //Save each graph contents(properties)
                            foreach (GraphDesigner gr in this.graphInstContainer.Values)
                            {
                                string graphKey = this.BuildSavedGraphKey(gr.GraphKey);
                                GraphObject go;

                                // The branches are tested in order and the first match wins. The
                                // base graph is checked before any type test. A graph with a
                                // secondary pen is captured before the XLT key test, so the XLT
                                // branch is only reached when GraphSecondaryPen is null.
                                if (gr.Name == MiscConstants.GRAPH_BASEKEY)
                                {
                                    go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, null, 0f, 0, gr.changeInHeight, true, false, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
                                }
                                else if (gr.GraphType == WinFormChartConstant.GraphType.TZICandle)
                                {
                                    go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, gr.AdxPen.Color, gr.AdxPen.Width, gr.AdxPen.Color.A, gr.changeInHeight, false, false, null, gr.LegRallyStrongPen, gr.LegDropStrongPen, gr.LegDropSluggishPen, gr.LegRallySluggishPen, gr.BasePen, null, null, null, null, null, null, null, null, null);
                                }
                                else if (gr.GraphType == WinFormChartConstant.GraphType.TZIPlus)
                                {
                                    go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, gr.AdxPen.Color, gr.AdxPen.Width, gr.AdxPen.Color.A, gr.changeInHeight, false, false, null, gr.LegRallyStrongPen, gr.LegDropStrongPen, gr.LegDropSluggishPen, gr.LegRallySluggishPen, gr.BasePen, gr.StrongDZCColor, gr.StrongSZColor, gr.TestingDZCColor, gr.TestingSZColor, null, null, null, null, null);
                                }
                                else if (gr.GraphType == WinFormChartConstant.GraphType.TrendIndicator)
                                {
                                    go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, gr.AdxPen.Color, gr.AdxPen.Width, gr.AdxPen.Color.A, gr.changeInHeight, false, false, null, gr.LegRallyStrongPen, gr.LegDropStrongPen, gr.LegDropSluggishPen, gr.LegRallySluggishPen, gr.BasePen, gr.StrongDZCColor, gr.StrongSZColor, gr.TestingDZCColor, gr.TestingSZColor, gr.UpTrendColor, gr.DownTrendColor, gr.OverBoughtUpTrendColor, gr.OverSoldDownTrendColor, gr.SideWayTrendColor);
                                }
                                else if (gr.AdxPen != null)
                                {
                                    go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, gr.AdxPen.Color, gr.AdxPen.Width, gr.AdxPen.Color.A, gr.changeInHeight, false, false, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
                                }
                                else if (gr.Name == MiscConstants.XLT_GRAPH_KEY)
                                {
                                    // The direct cast throws if Param is not an
                                    // XLTZoneMarker. The exception is caught by the surrounding
                                    // catch, and the rest of the save in this block stops.
                                    bool isHighLow = ((XLTZoneMarker)gr.Param).IsOE4;
                                    go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, gr.AdxPen.Color, gr.AdxPen.Width, gr.AdxPen.Color.A, gr.changeInHeight, false, isHighLow, gr.OE4Pen, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
                                }
                                else
                                {
                                    // Both pens must be present to use the overload that stores
                                    // the first and second array pen colours. Otherwise the
                                    // fallback stores no secondary pen, with width 0 and alpha 0.
                                    if (gr.LightGreenPen != null && gr.LightRedPen != null)
                                    {
                                        go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, gr.changeInHeight, gr.LightGreenPen.Color, gr.LightRedPen.Color);
                                    }
                                    else
                                    {
                                        go = new GraphObject(gr.Name, gr.GCAPTION, gr.IsSelfGraph, gr.IsVisible, gr.GraphType, graphKey, gr.Param, gr.Position, gr.Proportion, gr.GreenPen.Color, gr.RedPen.Color, gr.IsOwnScalling, gr.GreenPen.Width, gr.RedPen.Width, gr.GreenPen.Color.A, gr.RedPen.Color.A, null, 0f, 0, gr.changeInHeight, false, false, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
                                    }
                                }

                                if (gr.GraphType == WinFormChartConstant.GraphType.VWAPTraditional)
                                {
                                    VWAPTraditional objvwaptraditional = gr.Param as VWAPTraditional;
                                    if (objvwaptraditional != null)
                                    {
                                        // For VWAPTraditional, the logarithmic flag is carried in
                                        // IsLineCandle on the saved object.
                                        go.IsLineCandle = objvwaptraditional.IsLogarithmic;
                                    }
                                }

                                dc.arr_New.Add(go);

                                #region Saving_News_Events_Updation
                                // This check runs once per graph. After the first pass removes the
                                // matching items from the holder, later passes find nothing to
                                // process.
                                if (graphInstContainer.ContainsKey(ConstantScripCodesData.NEWSANDEVENTS))
                                {//checking whether symbol having the News Events or not
                                    // FindAll returns a new list and never returns null. Removing
                                    // items from the holder while iterating this copy is therefore
                                    // allowed.
                                    List<ChartNewsAndEvents> CurrentNewsEventsList = NewsAndEventsHolder.LstChartNewsAndEvents.FindAll(x => (x.ScripCode == this.GraphKey.ScripCode) && (x.Exchange == this.Exchange));
                                    if (CurrentNewsEventsList != null)
                                    {
                                        if (CurrentNewsEventsList.Count > 0)
                                        {
                                            foreach (var item in CurrentNewsEventsList)
                                            {
                                                Newseventextention.AddEvtcolor(new EvtClr(item.NewsType, item.ScripName, item.HeadLine, item.Description, item.Exchange, item.ChartStrNewsDateTime), this.GraphKey.ScripCode);
                                                NewsAndEventsHolder.LstChartNewsAndEvents.Remove(item);
                                            }
                                        }
                                    }

                                }
                                #endregion Saving_News_Events_Updation

                                // The result does not depend on gr, so each pass assigns the same
                                // two values.
                                if (graphInstContainer.Count(t => t.Value.GraphType == WinFormChartConstant.GraphType.TickEvents) > 0)
                                {
                                    dc.dtStartTime = allMarketData;
                                    dc.dtEndTime = rtchartdata;
                                }

                                // Additional_Tick_and_Bar
                                if (go.HasAdditionalTickBar)
                                {
                                    GraphKey keyATB = new GraphKey();
                                    keyATB.Exchange = this.GraphKey.Exchange;
                                    keyATB.ScripCode = this.GraphKey.ScripCode;
                                    keyATB.GraphDataType = Constants.GraphDataType.Exchange;
                                    keyATB.GraphSettingKey = MiscConstants.ATB_SETTING_KEY;
                                    // The tick-bar values are read from the chart's saved settings under
                                    // the ATB setting key.
                                    ChartBuffer cbefore = App.DbAppData.GetGraphData(this, keyATB);// Just See if any value in the database for graph	
                                    rdata = cbefore.GraphData.Data;

                                    // ChangeExtension replaces the chosen extension rather than
                                    // appending to it. FileMode.Create truncates the file, so with
                                    // several tick-bar graphs only the last write remains.
                                    using (Stream theStream = new FileStream(Path.ChangeExtension(oSaveChartAsFile.FileName, MiscConstants.UATETCA), FileMode.Create, FileAccess.Write))
                                    {
                                        Constants.CONFIGURATION_SERIALIZER.Serialize(theStream, rdata);
                                        theStream.Close();
                                    }
                                }

                            }
                            // Save other settings during save action
                            using (Stream theStream = new FileStream(Path.ChangeExtension(oSaveChartAsFile.FileName, MiscConstants.UATCA), FileMode.Create, FileAccess.Write))
                            {
                                Constants.CONFIGURATION_SERIALIZER.Serialize(theStream, dc);
                                theStream.Close();
                            }

                            //UAT Custom File
                            string _initoverride = this.GraphKey.ScripCode;
                            // Tool settings are saved under a key made of scrip code + date, so
                            // the scrip code is suffixed only for the duration of these calls. It
                            // must be restored before HandleUATFile, which reads this key again.
                            this.GraphKey.ScripCode = this.GraphKey.ScripCode + Constants.ExchangeTime.ToString(MiscConstants.GRAPH_DATE_FORMAT);
                            // All tools are initialised before any of them saves, and the holder
                            // is updated only after every tool has saved.
                            oToolHolder.ForEach(tool => tool.ToolInitialization());
                            oToolHolder.ForEach(tool => tool.ToolSettingsSave());
                            oToolHolder.UpdatingToolSettings(this);
                            this.GraphKey.ScripCode = _initoverride;
                            this.HandleUATFile(this, false);
                        }
                        catch (InvalidOperationException ex)
                        {
                            // Both catches report in the same way. A failure here does not prevent
                            // the activity logging below, which has its own try block.
                            GeneralEvents.Reference.RaiseExceptionOccurred(this, MessageConstants.SAVE_CHART_FILE + ex.Message + MessageConstants.DETAILS + ex.StackTrace);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseExceptionOccurred(this, MessageConstants.SAVE_CHART_FILE + ex.Message + MessageConstants.DETAILS + ex.StackTrace);
                        }

                        #region Build_a_File
                        try
                        {
                            // A null sender is taken to mean the call came from chart loading. A
                            // sender whose text matches neither case leaves invokefrom at its
                            // previous value.
                            if (sender == null)
                            {
                                invokefrom = "Load_Chart";
                            }
                            else if (string.Equals(sender.ToString(), MiscConstants.SAVE_CHART_MENU))
                            {
                                invokefrom = "Save_Chart";
                            }
                            // The same transaction code, 10809, is used for both the activity
                            // record and the file submission.
                            Global.UserActivity.UATSaveLoadChart uat = new Global.UserActivity.UATSaveLoadChart((int)TTUserTracking.SaveChart);
                            uat.Exchange = this.GraphKey.Exchange;
                            uat.ScripName = this.GraphKey.ScripName;
                            uat.ChartInvokFrom = invokefrom;
                            uat.FileName = oSaveChartAsFile.FileName;
                            Global.UAT.UATLogger.Log(uat);

                            //UAT custom data submission
                            Global.UAT.UATFile info = new Global.UAT.UATFile();
                            info.TranCode = 10809;
                            Global.UAT.UATLogger.Log(info);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.RaiseExceptionOccurred(null, MessageConstants.SAVE_CHART_FILE + ex.Message + MessageConstants.DETAILS + ex.StackTrace);
                        }
                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionOccurred(null, MessageConstants.SAVE_CHART_FILE + ex.Message + MessageConstants.DETAILS + ex.StackTrace);
            }
        }

        #endregion

        public void SaveOISRDataForSaveChart(Object obj, string fileName)
        {
            try
            {
                using (Stream stream = File.Open(fileName, FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    bFormatter.Serialize(stream, obj);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, string.Format("EX={0}", ex));
            }
        }
    }
}
