using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        public void mnuGraph_AddStudy_Click(object sender, EventArgs e)
        {
            try
            {
                // The study form is created once and reused on later clicks; Dock runs only on that
                // first creation, SetGraph on every click (the form is made with the chart's fields).
                if (ofrmStudy == null)
                {
                    ofrmStudy = ChartHelper.CreateStudyForm();
                    ofrmStudy.Dock = DockStyle.Fill;

                }
                ofrmStudy.SetGraph(this);
                ofrmStudy.Text = WinFormChartConstant.DisplayText.AddIndicatorFormTitle;
                ofrmStudy.SetGEventEnableStudy(true);
                ofrmStudy.ShowForm();

                #region ---------User Activity Logging---------
                try
                {
                    invokefrom = Convert.ToString(sender);
                    // The sender text that matches the form title is the context-menu entry, so it
                    // is logged as a right click.
                    if (invokefrom.EqualsIgnoreCase(WinFormChartConstant.DisplayText.AddIndicatorFormTitle))
                    {
                        invokefrom = WinFormChartConstant.DisplayText.RightClick;
                    }
                    var args = new Pelralix.TradeTiger.Global.UserActivity.UATStudyOpen((int)Pelralix.TradeTiger.Global.UserActivity.LogEvent.AddStudy)
                    {
                        Exchange = this.GraphKey.Exchange,
                        ScripName = this.GetScripCode(this.GraphKey),
                        ChartInvokFrom = invokefrom
                    };
                    Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.Log.LogUserActivity(args);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.AddException(this, "Error in AddStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
                }
                # endregion
                // Opened from the chart's own "add" entry, the study combo is preset and locked,
                // and overlay mode is turned on. Any other sender gets a free choice with overlay
                // mode off.
                if (sender != null && Convert.ToString(sender).EqualsIgnoreCase(WinFormChartConstant.DisplayText.ChartAdd))
                {
                    ofrmStudy.SetFormLocation();
                    ofrmStudy.SetIsAddStudyLable(true);
                    ofrmStudy.cmbStudy.SafeSetText(WinFormChartConstant.DisplayText.ChartAdd);
                    ofrmStudy.cmbStudy.Enabled = false;
                    ofrmStudy.SetGEventAddStudyOverLayStudy(true);
                    DialogResult result = ofrmStudy.ShowDialog();
                }
                else
                {
                    ofrmStudy.SetGEventAddStudyOverLayStudy(false);
                    ofrmStudy.cmbStudy.Enabled = true;
                    DialogResult result = ofrmStudy.ShowDialog();
                }
                // This runs after the modal dialog closes, whether it was confirmed or cancelled.
                this.ResetStudy(false);

            }
            catch (Exception ex)
            {
                ofrmStudy.ResetStudy();
                GeneralEvents.Reference.AddException(this, "Error in AddStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// The sender's text is passed on as the invoke source, so a null sender reaches LoadChart
        /// as an empty string, not as null.
        /// </summary>
        public void mnuGraph_LoadChart_Click(object sender, EventArgs e)
        {
            try
            {
                LoadChart(ControlExtension.SafeToString(sender));
            }
            catch (InvalidOperationException oe)
            {
                GeneralEvents.Reference.AddException(null, "Error in LoadChart: " + oe.Message + Environment.NewLine + oe.StackTrace);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Error in LoadChart: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public void mnuGraph_ModifyStudy_Click(object sender, EventArgs e)
        {
            try
            {
                // The delete-indicator flag is true here and false in RemoveStudy, while the label
                // flag is the reverse. These two settings tell the shared modify form which mode
                // it is in.
                this.SetIsDeleteIndicator(true);
                this.SetIsModStudyLable(false);

                ofrmStudy.Text = WinFormChartConstant.DisplayText.IndicatorFormTitle;
                ofrmModifyStudy.Text = WinFormChartConstant.DisplayText.ModifyIndicatorFormTitle;
                ofrmModifyStudy.SetGraph(this);
                // The grid is refilled on every open, so it shows the studies present at that
                // moment.
                ofrmModifyStudy.FillStudyGrid();
                ofrmModifyStudy.SetTop20Style(false);

                #region ---------User Activity Logging---------
                try
                {
                    invokefrom = Convert.ToString(sender);
                    if (invokefrom.EqualsIgnoreCase(WinFormChartConstant.DisplayText.FullChartSenderForFormInvoke))
                    {
                        invokefrom = WinFormChartConstant.DisplayText.RightClick;
                    }
                    var args = new Pelralix.TradeTiger.Global.UserActivity.UATStudyOpen((int)Pelralix.TradeTiger.Global.UserActivity.LogEvent.ModifyStudy)
                    {
                        Exchange = this.GraphKey.Exchange,
                        ScripName = this.GetScripCode(this.GraphKey),
                        ChartInvokFrom = invokefrom
                    };
                    Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.Log.LogUserActivity(args);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.AddException(null, "Error in ModifyStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
                }
                #endregion

                DialogResult result = ofrmModifyStudy.ShowDialog();
            }
            catch (ArgumentException ae)
            {
                GeneralEvents.Reference.AddException(null, "Error in ModifyStudy: " + ae.Message + Environment.NewLine + ae.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Error in ModifyStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public void mnuGraph_RemoveStudy_Click(object sender, EventArgs e)
        {
            try
            {
                // The volume menu item is unchecked whenever removal is started, even if the
                // dialog is then not shown.
                mnuVolume.Checked = false;
                this.SetIsModStudyLable(true);
                this.SetIsDeleteIndicator(false);
                ofrmModifyStudy.Text = WinFormChartConstant.DisplayText.DeleteIndicatorFormTitle;
                ofrmModifyStudy.SetGraph(this);
                bool IsEnable = ofrmModifyStudy.IsEnabled;
                int CountStudy = ofrmModifyStudy.StudyCount;

                avx = false;

                // The removal dialog opens only when at least one study exists. Otherwise the user
                // gets a message and nothing is logged.
                if (CountStudy > 0)
                {
                    #region ---------User Activity Logging---------

                    try
                    {
                        invokefrom = Convert.ToString(sender);
                        if (invokefrom.EqualsIgnoreCase(WinFormChartConstant.DisplayText.ChartRemove))
                        {
                            invokefrom = WinFormChartConstant.DisplayText.RightClick;
                        }
                        var args = new Pelralix.TradeTiger.Global.UserActivity.UATStudyOpen((int)Pelralix.TradeTiger.Global.UserActivity.LogEvent.RemoveStudy)
                        {
                            Exchange = this.GraphKey.Exchange,
                            ScripName = this.GetScripCode(this.GraphKey),
                            ChartInvokFrom = invokefrom
                        };
                        Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.Log.LogUserActivity(args);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.AddException(this, "Error in RemoveStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                    #endregion

                    DialogResult result = ofrmModifyStudy.ShowDialog();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(WinFormChartConstant.DisplayText.NoStudiesToRemoveTitle);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in RemoveStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public void LoadChart(string invokeFrom, string chartPath = "")
        {
            try
            {
                // Charts in ATC mode never load a file. The method returns before any dialog is
                // shown.
                if (this.ChartMode == WinFormChartConstant.Mode.ATC)
                    return;
                // With no path supplied, the user picks a file. Cancelling leaves the path empty,
                // and then nothing below runs.
                if (string.IsNullOrEmpty(chartPath))
                {
                    OpenFileDialog OpenFile = new OpenFileDialog();
                    OpenFile.Title = "Load Chart";
                    OpenFile.InitialDirectory = FoldersPath.Reference.ChartFolderPath;
                    OpenFile.Filter = "Pelralix.Chart Files (*.sct)|*.sct";
                    if (OpenFile.ShowDialog() == DialogResult.OK)
                    {
                        chartPath = OpenFile.FileName;
                    }
                }

                if (!string.IsNullOrEmpty(chartPath))
                {
                    // These flags are set before the extension is checked. An unsupported
                    // extension still leaves them set when the method returns early.
                    this.IsLoadChartContainer = true;
                    this.SetLoadingLebal(false);
                    GraphBaseContainer ctn = null;
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            ctn = this.Parent.Parent.Parent as GraphBaseContainer;
                        }));
                    }
                    else
                    {
                        ctn = this.Parent.Parent.Parent as GraphBaseContainer;
                    }
                    if (ctn != null)
                    {
                        ctn.BlockTabIndication(false);
                    }
                    // The extension picks the load route. The comparison ignores case, so ".SCT"
                    // and ".sct" take the same branch.
                    var ext = Path.GetExtension(chartPath);
                    if (ext.EqualsIgnoreCase(WinFormChartConstant.FileType.c3))
                    {
                        try
                        {
                            //in case of opening file, chart type may be different from which is saved.
                            //so opening file get loaded into last selected intrabar chart
                            ctn.ChartToolBar.ChangeChartType(_graphKey, this.SubGraphData.Settings);
                            // The chart type is switched before the data is set, so the file is
                            // drawn in the current chart type.
                            this.SetGraphData(chartPath);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.AddException(this, "Error in LoadChart: " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                    else if (ext.EqualsIgnoreCase(WinFormChartConstant.FileType.c1))
                    {
                        // ToList forces the whole buffer to be read before it is handed to
                        // SetOHLCData.
                        var data = GenerateChartBuffer(chartPath).ToList();
                        ChartHelper.SetOHLCData(data);
                    }
                    else
                    {
                        // Any other extension shows an error and returns. No drawing load and no
                        // activity log happen for it.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mout = CustomMessageBox.CustomMessageBox.Show("Chart Load", "Pelralix.Chart Files (*.sct)|*.sct", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        return;
                    }

                    try
                    {
                        // From here on, chartPath points at the companion file with the c2
                        // extension, not the file that was opened. The activity log below records
                        // this changed path.
                        chartPath = Path.ChangeExtension(chartPath, WinFormChartConstant.FileType.c2);
                        // If a saved drawing file exists, drawings are loaded from it. Otherwise
                        // the chart is built with the default study.
                        if (File.Exists(chartPath))
                        {
                            this.LoadDrawingFromFile(chartPath, true);
                            this.DrawChart();
                        }
                        else
                        {
                            string studyinfo = string.Empty;
                            // With zero bars configured, nothing is drawn and the default study is
                            // not applied.
                            if (Convert.ToInt32(this.SubGraphData.Settings.NoOfBars) > 0)
                            {
                                this.GraphKey.StudyList = "DefaultStudy";
                                this.GraphKey.StudyInfo = studyinfo;
                                this.IsModifyStudy = true;
                                // The order matters: the study is flagged as modified, then the
                                // data is drawn, then the buffer is drawn, then the base data is
                                // rebuilt from the drawn table, then the control is repainted.
                                this.DrawDataOnChart();
                                this.DrawAllFromBuffer();
                                this.ChartBaseData = this.ConvertDataTableToList();
                                this.Refresh();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.AddException(this, "Error in LoadChart: " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }

                    try
                    {
                        // A null source is logged as "no sender found". The file-filter text comes
                        // from the right-click menu item, so it is logged as a right click.
                        if (invokeFrom == null)
                        {
                            invokefrom = WinFormChartConstant.FeatureActivityLevelConstant.NoSenderFound;
                        }
                        else if (invokeFrom.EqualsIgnoreCase("Pelralix.Chart Files (*.sct)|*.sct"))
                        {
                            invokefrom = WinFormChartConstant.DisplayText.RightClick;
                        }

                        #region ---------User Activity Logging---------
                        // Logging sits in its own try block, so a logging failure never undoes a
                        // chart that has already loaded.
                        var args = new Pelralix.TradeTiger.Global.UserActivity.UATSaveLoadChart((int)Pelralix.TradeTiger.Global.UserActivity.LogEvent.LoadChart)
                        {
                            Exchange = this.GraphKey.Exchange,
                            ScripName = this.GetScripCode(this.GraphKey),
                            ChartInvokFrom = invokefrom,
                            FileName = chartPath
                        };
                        Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.Log.LogUserActivity(args);
                        Pelralix.TradeTiger.Global.UserActivity.UserActivityLogger.LogChartFile(chartPath, args);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.AddException(null, "Error in LoadChart: " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
            }
            catch (InvalidOperationException io)
            {
                GeneralEvents.Reference.AddException(null, "Invalid operation in LoadChart: " + io.Message + Environment.NewLine + io.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Exception in LoadChart: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
