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
                // The study form is created once and reused on later clicks. SetGraph and Dock run
                // only on that first creation.
                if (ofrmStudy == null)
                {
                    ofrmStudy = ChartHelper.CreateStudyForm();
                    ofrmStudy.SetGraph(this);
                    ofrmStudy.Dock = DockStyle.Fill;

                }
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
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.ShowCodeBase(WinFormChartConstant.DisplayText.NoStudiesToRemoveTitle);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in RemoveStudy: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
