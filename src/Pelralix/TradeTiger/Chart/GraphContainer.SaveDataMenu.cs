using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// When the Chart module is subscribed and saving is allowed, the DataAnalysis module is
        /// also required; without it the upgrade prompt is shown and nothing is saved. A missing
        /// module setting counts as denied. An unsubscribed Chart module, or a denied setting,
        /// skips the check and goes straight to the dialog.
        /// </summary>
        public void mnuGraph_SaveData2File_Click(object sender, EventArgs e)
        {
            try
            {
                if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Chart))
                {
                    string strValue = ModuleManager.Reference.GetParam(ModuleID.Chart,
                        ModuleManager.Chart.SaveDatatoFile);
                    if (strValue == null)
                    {
                        strValue = Constants.DENIED;
                    }

                    if (strValue == Constants.ALLOWED)
                    {
                        if (!SubscriptionManager.Reference.IsModuleEnabled(ModuleID.DataAnalysis))
                        {
                            objSubscription = ControlFactory.GetSubscriptionObject(
                                SubscriptionMessage.saveDatatoFile,
                                SubscriptionMessage.SubscribeContent, (int)ModuleID.DataAnalysis, false);
                            ControlFactory.OpenSubscriptionPopUp(this, objSubscription);
                            return;
                        }
                    }
                }

                DirectoryInfo di = new DirectoryInfo(FoldersPath.Reference.ChartDataUserDefinedFolderPath);

                // The symbol folder is created first so the dialog can open in it.
                if (!di.Exists)
                {
                    di.Create();
                }

                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = this.ScripName;
                saveFileDialog.Title = "Save Data To File";
                saveFileDialog.InitialDirectory = FoldersPath.Reference.ChartDataUserDefinedFolderPath;
                saveFileDialog.Filter = "Historical Data File (*.Fil)|*.Fil";
                // Only a confirmed dialog saves the file and logs the activity; cancelling does
                // nothing.
                if (saveFileDialog.ShowDialog(this).ToString() == "OK")
                {
                    this.SaveData2File(saveFileDialog);
                    try
                    {
                        // The menu text tells a menu-bar invocation apart from a right-click,
                        // which passes a null sender. Any other sender leaves invokefrom at its
                        // previous value.
                        if (sender == null)
                            invokefrom = "Right-Click";
                        else if (sender.ToString() == "&Save...")
                            invokefrom = "Menu-Bar";
                        var userActData = new UATSaveLoadChart(10855);
                        userActData.Exchange = GraphKey.Exchange;
                        userActData.ScripName = MarketData.GetScripName(GraphKey.Exchange, GraphKey.ScripCode);
                        userActData.ChartInvokFrom = invokefrom;
                        userActData.FileName = saveFileDialog.FileName;
                        // Publishing runs on the thread pool so the UI does not wait on the
                        // activity stream. The return value is not checked.
                        bool queued = ThreadPool.QueueUserWorkItem(state => Global.UAT.UATLogger.Log(userActData));
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.AddGeneralEvent(this,
                            $"Error in  mnuGraph_SaveData2File_Click(object sender, EventArgs e) GraphRoutines.cs {ex.Message} {ex.StackTrace}");
                    }
                }
            }
            catch (System.ArgumentException ex)
            {
                GeneralEvents.Reference.AddGeneralEvent(this,
                    $"Error in  mnuGraph_SaveData2File_Click(object sender, EventArgs e) GraphRoutines.cs {ex.Message} {ex.StackTrace}");
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.AddGeneralEvent(this,
                    $"Error in  mnuGraph_SaveData2File_Click(object sender, EventArgs e) GraphRoutines.cs {ex.Message} {ex.StackTrace}");
            }
        }

        /// <summary>
        /// The activity is logged before the listing dialog opens, and a logging failure does not
        /// stop the dialog.
        /// </summary>
        public void mnuGraph_TickListing_Click(object sender, EventArgs e)
        {
            try
            {
                DataListing openNew = this.prGetDataListing();
                try
                {
                    if (sender == null)
                        invokefrom = "Right-Click";
                    else if (sender.ToString() == "Data &Listing...")
                        invokefrom = "Menu-Bar";
                    var userActData = new UATDataListingOpen();
                    userActData.Exchange = GraphKey.Exchange;
                    userActData.ScripName = MarketData.GetScripName(GraphKey.Exchange, GraphKey.ScripCode);
                    userActData.ChartInvokFrom = invokefrom;
                    Global.UAT.UATLogger.Log(userActData);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.AddGeneralEvent(this,
                        $"Error in  mnuGraph_TickListing_Click(object sender, EventArgs e) GraphRoutines.cs {ex.Message} {ex.StackTrace}");
                }
                bool? dialogResult = openNew.ShowDialog();
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.AddGeneralEvent(this,
                    $"Error in  mnuGraph_TickListing_Click(object sender, EventArgs e) GraphRoutines.cs {ex.Message} {ex.StackTrace}");
            }
        }
    }
}
