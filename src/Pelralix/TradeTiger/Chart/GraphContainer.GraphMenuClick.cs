/*
 * Handles a chart menu click that calls UpdateDockGroupInGraphList(false), and checks whether the
 * chart holds deletable tools. A chart in ATC mode first asks the user and, only on a Yes answer,
 * is switched to MyAnalysis mode before that call. IsValidDeletion looks at oToolHolder and then
 * at the visible entries of lstTools. Both methods catch every exception and write it to
 * LogManager instead of letting it escape.
 */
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
        #endregion
        #region mnuGraph_Click()
        private void mnuGraph_Click(object sender, EventArgs e)
        {
            try
            {
                // Disable the graph deletion for ATC mode.
                if (ChartMode == WinFormChartConstant.Mode.ATC)
                {                    
                    // Only a Yes answer goes on; any other answer leaves ChartMode as ATC and
                    // skips the update call.
                    if (CustomMessageBox.CustomMessageBox.Show("Can't delete an ATC chart. If you want to delete, please do it from ATC order window", "System Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        // ChartMode changes before UpdateDockGroupInGraphList runs, so that call
                        // sees the chart in MyAnalysis mode, not ATC.
                        ChartMode = WinFormChartConstant.Mode.MyAnalysis;
                        UpdateDockGroupInGraphList(false);                        
                    }
                }
                else
                    UpdateDockGroupInGraphList(false);
            }
            catch (Exception exp)
            {
                // The exception is logged, not rethrown, so a failure ends the click with no
                // message to the user.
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
            // Returns true as soon as either collection holds a qualifying tool; the checks run in
            // order and stop at the first match.
            try
            {
                // Any entry in oToolHolder counts, with no visibility check.
                if (oToolHolder.Count > 0)
                {
                    return true;
                }
                // Only lstTools entries whose Visibility is true count. For example, an empty
                // oToolHolder with three hidden tools returns false.
                if (lstTools.Count(p => p.Visibility == true) > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogManager.WriteLog(TraceLevel.Error, GeneralEvents.Reference, this, "Exception in IsValidDeletion:" + ex.ToString());
                // On an exception the method returns false, so callers see a chart with nothing to
                // delete.
                return false;
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
