using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    #region class GraphContainer

    /// <summary>
    /// This is the customized control contained in each chart tool window
    /// The GraphPanel (which is a component of the GraphContainer) is the actual chart area
    /// </summary>
    public partial class GraphContainer : System.Windows.Forms.UserControl
    {
        #region Methods

        #region LoadTemplate()
        /// <summary>
        /// Load the selected template (user defined OR vendor provided) for this graph
        /// </summary>
        public void LoadTemplate(string invokeFrom, string templatePath = "")
        {
            try
            {
                // Disable the opening of graph templates for the ATC clients.
                if(this.ChartMode== WinFormChartConstant.Mode.ATC)
                {
                    return;
                }

                // Initialize the folder path to open the template file (If Template file is not provided) 
                StringBuilder currentFolderPath = CombinePath(GlobalFolders.UserSettings, FoldersPath.Reference);
                DirectoryInfo objFolder = null; // To Store the directory path info

                // If user does not pass a template file, then we will provide them a file browse dialog to select the template.
                if (string.IsNullOrEmpty(templatePath))
                {
                    OpenFileDialog dlgBrowseTemplate = new OpenFileDialog();
                    dlgBrowseTemplate.Title = "Select Template";
                    // Fixed graphs keep their templates in "Trends-F" and the others in "Trends",
                    // both under the user settings reference folder.
                    currentFolderPath.Append(this.GraphKey.GraphType == Constants.GraphDataType.Fixed ? "Trends-F" : "Trends");
                    objFolder = new DirectoryInfo(currentFolderPath.ToString());

                    // Trend-F and Trend-S folders will be created if does not exists.
                    if (!objFolder.Exists)
                    {
                        objFolder.Create();
                    }
                    dlgBrowseTemplate.InitialDirectory = objFolder.FullName;
                    dlgBrowseTemplate.Filter = "TT Template files (*.ttg)|*.ttg"; // ttg - TradeTiger Graph
                    if (dlgBrowseTemplate.ShowDialog() == DialogResult.OK)
                    {
                        // Check for Valid extensions of template files.
                        if (Path.GetExtension(dlgBrowseTemplate.FileName) == ".ttg")
                            templatePath = dlgBrowseTemplate.FileName;
                        else
                        {
                            templatePath = string.Empty;
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Invalid .TTG file.", "Invalid File Error", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }
                else
                {
                    // The folder of a given path is created if it is missing, even when the file
                    // itself does not exist or has the wrong extension.
                    objFolder = new DirectoryInfo(Path.GetDirectoryName(templatePath));
                    // Trend-F and Trend-S folders will be created if does not exists.
                    if (!objFolder.Exists)
                    {
                        objFolder.Create();
                    }

                    // If another file is given then backup file (.ttg) provided by the vendor, take empty.
                    if (Path.GetExtension(templatePath) != ".ttg")
                        templatePath = string.Empty;
                }

                // Check for Template file. Add entity only if the file name has a valid name.
                if (!string.IsNullOrEmpty(templatePath))
                {
                    // Load the template on the background thread
                    bool returnType = ThreadPool.QueueUserWorkItem(new WaitCallback(state => LoadSelectedTemplateOnBackgroundThread(templatePath, invokeFrom)));
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "GraphContainer.LoadTemplate()" + ex.Message + Constants.NEWLINE + ex.StackTrace);
            }

        }
        #endregion
        #region mnuGraph_Click()
        private void mnuGraph_Click(object sender, EventArgs e)
        {
            try
            {
                // Disable the graph deletion for ATC mode.
                if (ChartMode == WinFormChartConstant.Mode.ATC)
                {                    
                    // Answering Yes switches the chart to MyAnalysis mode before the dock group
                    // update, so the chart is no longer treated as ATC. Answering No leaves
                    // everything unchanged.
                    if (CustomMessageBox.CustomMessageBox.Show("Can't delete an ATC chart. If you want to delete, please do it from ATC order window", "System Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        ChartMode = WinFormChartConstant.Mode.MyAnalysis;
                        UpdateDockGroupInGraphList(false);                        
                    }
                }
                else
                    UpdateDockGroupInGraphList(false);
            }
            catch (Exception exp)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "mnuGraph_Click" + exp.ToString());
            }
        }
        #endregion

        #region mnuGraph_ZoomIn_Click()
        #endregion

        #region mnuGraph_ZoomOut_Click()
        #endregion

        #region mnuGraph_FreeHand_Click()
        #endregion

        #region mnuGraph_TrendLine_Click()
        #endregion

        #region mnuGraph_FreeLine_Click()
        #endregion

        #region mnuGraph_VerticalLine_Click()
        #endregion

        #region mnuGraph_HorizontalLine_Click()
        #endregion

        #region mnuGraph_RetracementLine_Click()
        #endregion

        #region mnuGraph_FibFan_Click()
        #endregion

        #region mnuGraph_FibArc_Click()
        #endregion

        #region mnuGraph_MeasureTool_Click()
        #endregion

        #region mnuGraph_RemoveLines_Click()
        #endregion
        #region IsValidDeletion()
        /// <summary>
        /// Check whether the chart holds any tool that can be deleted
        /// </summary>
        public bool IsValidDeletion()
        {
            try
            {
                // Any entry in the tool holder makes deletion valid, whatever its visibility. In
                // lstTools, only visible tools count.
                if (oToolHolder.Count > 0)
                {
                    return true;
                }
                if (lstTools.Count(p => p.Visibility == true) > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in IsValidDeletion:" + ex.ToString());
                // Any error is treated as having nothing to delete.
                return false;
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
