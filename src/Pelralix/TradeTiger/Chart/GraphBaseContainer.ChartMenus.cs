/*
 * Routes the chart control's context and toolbar menu clicks to the matching operations on
 * GraphContainer, and builds the study submenus. Most handlers cast this control to GraphContainer
 * and forward with null sender and args. Any exception, including a failed cast, is caught and
 * shown through GeneralEvents.Reference.DisplayExceptionMessage, so no handler lets an exception
 * escape to WinForms. The four link-mode sub-items are kept mutually exclusive before the matching
 * view call runs. Study menus are filled from WinFormChartConstant.LstStudies and
 * lstLastFourStudies, and each item keeps its study in Tag. A chosen study is written into
 * ofrmStudy.cmbStudy before the study form or OnStudyToolBarItem is invoked.
 */
using System;

using System.Collections.Generic;

using System.Data;

using System.Drawing;

using System.Windows.Forms;




using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Data;

using Pelralix.TradeTiger.Indicators;

using Pelralix.TradeTiger.Tools;

using System.Linq;

using Pelralix.TradeTiger.CustomMessageBox;



namespace Pelralix.TradeTiger.Chart

{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable

    {



        /// <summary>
        /// Copies the chart as JPEG by forwarding to GraphContainer.mnuCopyJPegClick with null
        /// arguments; the hard cast throws InvalidCastException if this instance is not a
        /// GraphContainer, and the catch below reports it like any other error.
        /// </summary>
        private void mnuCopyJPegToolStripItemClick_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).mnuCopyJPegClick(null, null);



            }

            catch (System.Exception ex)

            {

                // The whole ex.ToString() is appended, so the message shown includes the exception
                // type and stack trace, not just the handler name.
                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuCopyJPegToolStripItemClick_Click " + ex.ToString());

            }

        }









        /// <summary>
        /// Same forwarding pattern as the JPEG copy, but calls mnuCopyBitMapClick to copy the chart
        /// as a bitmap.
        /// </summary>
        private void mnuCopyBitMapToolStripItemClick_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).mnuCopyBitMapClick(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuCopyBitMapToolStripItemClick_Click " + ex.ToString());

            }





        }





        /// <summary>
        /// Forwards to MnuSaveChartAsImage; nothing from this menu item's sender or event args is
        /// passed on.
        /// </summary>
        private void mnuSaveChartAsImageToolStripItem_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuSaveChartAsImage(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuSaveChartAsImageToolStripItem_Click " + ex.ToString());

            }

        }

        /// <summary>
        /// Forwards to MnuSaveDataAsCSV with null arguments, so that method cannot tell which menu
        /// raised it.
        /// </summary>
        private void mnuSaveDataAsCSVToolStripItem_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuSaveDataAsCSV(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuSaveDataAsCSVToolStripItem_Click " + ex.ToString());

            }

        }

        /// <summary>
        /// Forwards to MnuSaveGraphData; errors from the save are caught and shown here rather than
        /// propagated.
        /// </summary>
        private void mnuSaveGraphDataToolStripItem_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuSaveGraphData(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuSaveGraphDataToolStripItem_Click " + ex.ToString());

            }

        }

        /// <summary>
        /// Switches the link mode to scrip. It checks only the Scrip sub-item, clears the other
        /// three, then asks GraphContainer for the standard scrip panel view.
        /// </summary>
        private void tsLinkByScrip_Click(object sender, System.EventArgs e)

        {

            try

            {

                // The check marks are set before the forwarded call, so if the view switch throws,
                // the menu still shows Scrip as selected.
                tsLinkByExchangeSub.Checked = false;

                tsLinkByScripSub.Checked = true;

                tsLinkByPeriodSub.Checked = false;

                tsLinkByNoneSub.Checked = false;

                ((GraphContainer)this).OnScripPanelStandardViewClick(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLinkByScrip_Click" + ex.ToString());

            }

        }



       /// <summary>
       /// Mirrors GraphContainer's mnuVolume text onto mnuVolumeMain (as both text and tooltip) and
       /// gives both items the same image, so the two volume menu entries stay in step.
       /// </summary>
       public void SynVolumeIcon()

        {

            try

            {

              // From a non-UI thread the method queues itself on the UI thread with BeginInvoke
              // and returns at once. The caller does not wait, and the copy happens later on the
              // UI thread.
              if (base.InvokeRequired)

                {

                    this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.SynVolumeIcon));

                    return;

                }



                GraphContainer obj = (GraphContainer)this;

                mnuVolumeMain.Text = obj.mnuVolume.Text;

                mnuVolumeMain.ToolTipText = obj.mnuVolume.Text;

                // Exact, case-sensitive comparison: the text "Show Volume" selects the Hide_Volume
                // image for both items, and any other text, including empty, selects Show_Volume.
                if (obj.mnuVolume.Text == "Show Volume")

                {

                    mnuVolumeMain.Image = Pelralix.TradeTiger.Chart.Properties.Resources.Hide_Volume;

                    obj.mnuVolume.Image = Pelralix.TradeTiger.Chart.Properties.Resources.Hide_Volume;

                }

                else

                {

                    mnuVolumeMain.Image = Pelralix.TradeTiger.Chart.Properties.Resources.Show_Volume;

                    obj.mnuVolume.Image = Pelralix.TradeTiger.Chart.Properties.Resources.Show_Volume;

                }

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in SynVolumeMainIcon_Click " + ex.ToString());

            }

        }





        /// <summary>
        /// Switches the link mode to none. It checks only the None sub-item, then requests the
        /// consolidated scrip panel view.
        /// </summary>
        private void tsLinkByNone_Click(object sender, System.EventArgs e)

        {

            try

            {

                tsLinkByExchangeSub.Checked = false;

                tsLinkByScripSub.Checked = false;

                tsLinkByPeriodSub.Checked = false;

                tsLinkByNoneSub.Checked = true;

                ((GraphContainer)this).OnScripPanelConsolidatedViewClick(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLinkByScrip_Click" + ex.ToString());

            }

        }

        /// <summary>
        /// Switches the link mode to period. It checks only the Period sub-item, then calls
        /// OnPeriodCustomViewClick.
        /// </summary>
        private void tsLinkByPeriod_Click(object sender, System.EventArgs e)

        {

            try

            {

                tsLinkByExchangeSub.Checked = false;

                tsLinkByScripSub.Checked = false;

                tsLinkByPeriodSub.Checked = true;

                tsLinkByNoneSub.Checked = false;



                ((GraphContainer)this).OnPeriodCustomViewClick(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLinkByPeriod_Click" + ex.ToString());

            }



        }

        /// <summary>
        /// Switches the link mode to exchange. It checks only the Exchange sub-item, then calls
        /// OnExchangePanelViewClick.
        /// </summary>
        private void tsLinkByExchange_Click(object sender, System.EventArgs e)

        {

            try

            {

                tsLinkByExchangeSub.Checked = true;

                tsLinkByScripSub.Checked = false;

                tsLinkByPeriodSub.Checked = false;

                tsLinkByNoneSub.Checked = false;

                ((GraphContainer)this).OnExchangePanelViewClick(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLinkByExchange_Click" + ex.ToString());

            }

        }



        /// <summary>
        /// Uses the same entry point as the classic table view below, but passes
        /// CustomMessages.msgOpenNewChart as the sender, so the sender value is what tells
        /// OnStudyToolBarItem which request this is.
        /// </summary>
        private void tsOpenChart_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).OnStudyToolBarItem(CustomMessages.msgOpenNewChart, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsOpenChart_Click " + ex.ToString());

            }

        }

        /// <summary>
        /// Calls OnStudyToolBarItem with a null sender, unlike tsOpenChart_Click and
        /// tsAllStudies_Click, which pass a message or header value.
        /// </summary>
        private void mnuClassicTableView_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).OnStudyToolBarItem(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuClassicTableView_Click() " + ex.ToString());

            }

        }

        /// <summary>
        /// Forwards to GraphContainer.NewChart; any exception from creating the chart is shown by
        /// the catch.
        /// </summary>
        private void tsNewChart_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).NewChart(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsNewChart_Click " + ex.ToString());

            }

        }

        /// <summary>
        /// Resets the study form's combo to its first entry, then calls DeleteStudy, so the delete
        /// always starts from index 0.
        /// </summary>
        private void tsDeleteStudy_Click(object sender, System.EventArgs e)

        {

            try

            {

                GraphContainer graph = (GraphContainer)this;

                // Needs at least one entry in cmbStudy. On an empty combo, setting index 0 throws
                // ArgumentOutOfRangeException, the catch reports it, and DeleteStudy is not
                // reached.
                graph.ofrmStudy.cmbStudy.SelectedIndex = 0;

                graph.DeleteStudy(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsDeleteStudy_Click " + ex.ToString());

            }

        }





        /// <summary>
        /// Public, unlike the other handlers, so it can be wired or called from outside this class;
        /// it toggles study visibility through mnuShowHideStudies.
        /// </summary>
        public void tsHideUnHideStudy_Click(System.Object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).mnuShowHideStudies(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsHideUnHideStudy_Click " + ex.ToString());

            }

        }





        /// <summary>
        /// Opens the study manager by forwarding to OnStudyManagerClick.
        /// </summary>
        private void tsStudyManager_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).OnStudyManagerClick(null, null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsStudyManager_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Rebuilds the recent-studies submenu from scratch each time it runs, so stale items never
        /// pile up. The loop walks lstLastFourStudies from last to first, so the menu lists them in
        /// reverse: a list [A, B, C] shows C, B, A.
        /// </summary>
        private void tssOpenRecentFourStudies_Click(object sender, System.EventArgs e)

        {

            try

            {

               GraphContainer graph = (GraphContainer)this;

                tsRecentFourStudiesSub.DropDownItems.Clear();

                for(int i = WinFormChartConstant.lstLastFourStudies.Count - 1; i >= 0; i--)

                {

                   ToolStripMenuItem tstrip = new ToolStripMenuItem();

                    // Each entry must be an IStudy. If it is not, the as-cast yields null, reading
                    // Study throws, and the catch stops the rebuild with only the items added so
                    // far.
                    if ((Constants.StudyType)(WinFormChartConstant.lstLastFourStudies[i] as IStudy).Study == Constants.StudyType.TnS)

                    {

                        // A Time and Sales study is shown as its ToString() text up to the first
                        // '(' with the TNS constant in front. For example, "X(5)" becomes TNS +
                        // "X". The text must contain '(' or Substring gets -1 and throws.
                        tstrip.Text = WinFormChartConstant.lstLastFourStudies[i].ToString().Substring(0, WinFormChartConstant.lstLastFourStudies[i].ToString().IndexOf(('(')));

                        tstrip.Text = WinFormChartConstant.TNSStudyConstants.TNS + tstrip.Text;

                    }

                    else

                    {

                        tstrip.Text = WinFormChartConstant.lstLastFourStudies[i].ToString();

                    }

                    // The study object itself goes in Tag; tsRecentSubStudy_Click reads it back
                    // from there when the item is clicked.
                    tstrip.Tag = WinFormChartConstant.lstLastFourStudies[i];

                    tstrip.Click += new EventHandler(tsRecentSubStudy_Click);

                    int result = tsRecentFourStudiesSub.DropDownItems.Add(tstrip);

                }

                // The submenu is enabled only while there is at least one recent study, so an
                // empty history shows a disabled entry instead of an empty dropdown.
                if (WinFormChartConstant.lstLastFourStudies.Count > 0)

                {

                    tsRecentFourStudiesSub.Enabled = true;

                }

                else

                {

                    tsRecentFourStudiesSub.Enabled = false;

                }

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tssOpenRecentFourStudies_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Control.Refresh invalidates the control and its children and repaints at once. There is
        /// no try/catch here, unlike the other handlers, so a paint exception is not routed to
        /// DisplayExceptionMessage.
        /// </summary>
        private void tsRefreshChart_Click(object sender, System.EventArgs e)

        {

            this.Refresh();

        }

        /// <summary>
        /// Rebuilds the "all studies" submenu from the keys of WinFormChartConstant.LstStudies in
        /// ascending order. It does nothing if this control is not a GraphContainer, because the
        /// as-cast then yields null.
        /// </summary>
        public void InsertStudyMenuItems()

        {

            try

            {

                GraphContainer graph = this as GraphContainer;

                if (graph != null)

                {

                    tsAllStudiesSub.DropDownItems.Clear();

                    // The study form is hidden while the menu is rebuilt.
                    graph.ofrmStudy.Visible = false;

                    int count = 0;

                    List<string> lstStudiesItemsAsc = new List<string>();

                    // The keys are copied into a list so they can be sorted; List.Sort uses the
                    // default culture-sensitive string comparison.
                    foreach (string str in WinFormChartConstant.LstStudies.Keys)

                    {

                        lstStudiesItemsAsc.Add(str);

                    }



                    lstStudiesItemsAsc.Sort();



                    foreach (string item in lstStudiesItemsAsc)

                    {

                        // Null or empty keys are skipped and do not advance count, so item names
                        // stay contiguous: header + "0", header + "1", and so on.
                        if (!string.IsNullOrEmpty(item))

                        {

                            ToolStripMenuItem div = new ToolStripMenuItem();

                           div.Name = WinFormChartConstant.MNU_STUDY_MENU_OPTION_HEADER + count;

                            div.Text = item;

                            div.Click += new EventHandler(tsAllStudies_Click);

                            // Tag holds the dictionary value for this key, and tsAllStudies_Click
                            // writes its ToString() into cmbStudy, so the value's text form is
                            // what selects the study.
                            div.Tag = WinFormChartConstant.LstStudies[item];

                            int result = tsAllStudiesSub.DropDownItems.Add(div);

                            count++;

                        }



                    }

                }

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in LoadMainStudiesMenu " + ex.ToString());



            }

        }

        /// <summary>
        /// Selects the clicked study in cmbStudy from the item's Tag, then asks OnStudyToolBarItem
        /// to open it, passing INDIVIDUAL_STUDY_HEADER as the sender.
        /// </summary>
        private void tsAllStudies_Click(object sender, System.EventArgs e)

        {

            try

            {

                ToolStripMenuItem item = sender as ToolStripMenuItem;

                if (item == null)

                {

                    return;

                }

                GraphContainer graphContainer = ((GraphContainer)this);

                if (graphContainer == null)

                {

                    return;

                }



                if (item != null)

                {

                    // A null Tag makes ToString() throw; the catch reports it, and
                    // OnStudyToolBarItem is not called.
                    graphContainer.ofrmStudy.cmbStudy.Text = item.Tag.ToString();

                }

                ((GraphContainer)graphContainer).OnStudyToolBarItem(WinFormChartConstant.INDIVIDUAL_STUDY_HEADER, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsStudyToolStripItem_Click() " + ex.ToString());

            }



        }





        /// <summary>
        /// Refills the recent-studies submenu in the same reverse order as
        /// tssOpenRecentFourStudies_Click. It sets only Tag and the Click handler on each item, and
        /// leaves Text and the submenu's Enabled state untouched.
        /// </summary>
        private void ResetRecentFourStudies_Click(object sender, System.EventArgs e)

        {

            try

            {

                this.tsRecentFourStudiesSub.DropDownItems.Clear();

                for (int i = WinFormChartConstant.lstLastFourStudies.Count - 1; i >= 0; i--)

                {

                    ToolStripMenuItem tstrip = new ToolStripMenuItem();

                   tstrip.Tag = WinFormChartConstant.lstLastFourStudies[i];

                    tstrip.Click += new EventHandler(tsRecentSubStudy_Click);

                    int result = tsRecentFourStudiesSub.DropDownItems.Add(tstrip);

                }

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in ResetRecentFourStudies_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Adds the clicked recent study to the chart. A Tag that is not an IStudy becomes null,
        /// and AddRecentStudyToChart then returns without doing anything.
        /// </summary>
        private void tsRecentSubStudy_Click(object sender, System.EventArgs e)

        {

            try

            {

                ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;

                if (toolStripMenuItem == null)

                {

                    return;

                }



                // as yields null instead of throwing when Tag holds another type, so the null
                // check in AddRecentStudyToChart is what stops that case.
                IStudy study = toolStripMenuItem.Tag as IStudy;

                this.AddRecentStudyToChart(study);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsRecentSubStudy_Click " + ex.ToString());

            }

        }





        /// <summary>
        /// Adds a study from the recent list to this chart. It returns early on null or when the
        /// study is already on the chart. It then maps the StudyKey to combo text, blocks P&amp;F
        /// and Time and Sales on non-real-time data, and finally hands the study to the study form.
        /// </summary>
        public void AddRecentStudyToChart(IStudy param)
        {
            try
            {
            if (param == null)
            {
                return;
            }


            GraphContainer graph = (GraphContainer)this;
            // Duplicate guard: if any graphInstContainer entry's GraphObj compares equal to param
            // with ==, the study is not added again.
            if (graph.graphInstContainer.Where(x => x.GraphObj == param).Count() > 0)
            {
                return;
            }
           


            // The whole add runs only in the rapid commodity environment or when the view type is
            // not ATC. In ATC view outside that environment the method silently does nothing.
            if (graph.IsRapidCommodityEnvironment() || (graph.GetGraphViewType() != WinFormChartConstant.Mode.ATC))
            {
                // The else-if chain takes the first match. P&F is tested by StudyKey before Time
                // and Sales is tested by Study type, and every other branch only sets the combo
                // text.
                if (param.StudyKey.Equals(Constants.S_STUDY_P_AND_F_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.PNFStudyConstants.PNF;

                    // P&F needs real-time data. On any other graph type a message is shown and the
                    // method returns before AddRecentStudy, though cmbStudy has already been
                    // changed to the P&F name.
                    if (graph.GetGraphType() != Constants.GraphDataType.RealTime)

                    {

                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(param.StudyKey + " can not be applied\n on Historical data.");

                        return;

                    }

                }

                else if ((Constants.StudyType)param.Study == Constants.StudyType.TnS)

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.TNSStudyConstants.TNS;

                    // Same rule as P&F: Time and Sales is refused unless the graph data type is
                    // RealTime, and the combo text set just above stays in place after the return.
                    if (graph.GetGraphType() != Constants.GraphDataType.RealTime)

                    {

                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Tick's and Sales can not be applied\n on Historical data or End Of Day data.");

                        return;

                    }

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_ATR_STRING))

                {

                    // From here on, each branch only translates the StudyKey into the display name
                    // the study combo expects; none of these studies is blocked by data type.
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.ATRStudyConstants.ATR;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_ATR_TRAILING_STOP_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.ATRTRAILINGSTOPStudyConstants.ATRTRAILINGSTOP;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_SAR_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.SARStudyConstants.SAR;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_T_IMI_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.TIMIStudyConstants.TIMI;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_EMV_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.EMVStudyConstants.EMV;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_VORTEX_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.VORTEXStudyConstants.VORTEX;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_WMA_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.WMAStudyConstants.WMA;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_SMA_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.SMAStudyConstants.SMA;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_CHAIKINVOLATILITY_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.CHAIKINVOLATILITYStudyConstants.CHAIKINVOLATILITY;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_COPPOCKCURVE_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.COPPOCKCURVEStudyConstants.COPPOCKCURVE;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_REGRESSIONINDICATORS_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.REGRESSIONINDICATORSStudyConstants.REGRESSIONINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_VOLUMEINDICATORS_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.VOLUMEINDICATORSStudyConstants.VOLUMEINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_CYCLEINDICATORS_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.CYCLEINDICATORSStudyConstants.CYCLEINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_VOLATILITYINDICATORS_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.VOLATILITYINDICATORSStudyConstants.VOLATILITYINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_PRICECHANNELINDICATORS_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.PRICECHNLINDICATORSStudyConstants.PRICECHNLINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_OSCILLATORINDICATORS_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.OSCILLATORINDICATORSStudyConstants.OSCILLATORINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_MOVINGAVERAGE_STRING))

                {

                    // The generic moving-average key maps to the MA indicator group name, not to
                    // the SMA or WMA names used for those keys above.
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.MAINDICATORSStudyConstants.MAINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_MOVINGAVERAGECONVERGENCEDIVERGENCE_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.MACDINDICATORSStudyConstants.MACDINDICATORS;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_ROCMODIFIED_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.ROCMODIFIEDStudyConstants.ROCMODIFIED;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_MOMENTUM_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.MOMENTUMStudyConstants.MOMENTUM;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_CCI_STRING))

                {

                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.CCIStudyConstants.CCI;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_PERCENT_K_STRING))

                {

                    // Keys compare with Equals, so a StudyKey that differs only in case falls
                    // through to the fallback branch at the end.
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.PERCENT_K_Constants.PERCENT_K;

                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_CAPITAL_CONCETRATION_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.CAPITALCONCENTRATIONStudyConstants.CAPITALCONCENTRATION;
                }

                else if (param.StudyKey.Equals(Constants.S_STUDY_LSMA_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.LSMAStudyConstants.LSMA;
                }
                else if (param.StudyKey.Equals(Constants.S_STUDY_PT_HIGHEST_LOWEST_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.PTHIGHESTLOWESTStudyConstants.HIGHESTLOWEST;
                }
                else if (param.StudyKey.Equals(Constants.S_STUDY_PT_HIGHEST_LOWEST_RANGE_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.HIGHESTLOWESTRANGEStudyConstants.HIGHESTLOWESTRANGE;
                }
                else if (param.StudyKey.Equals(Constants.S_STUDY_PRINCE_INTELLIGENCE_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.PRINCEINTELLIGENCEStudyConstants.PRINCEINTELLIGENCE;
                }
                else if (param.StudyKey.Equals(Constants.S_STUDY_RSI_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.RSIStudyConstants.RSI;
                }
                else if (param.StudyKey.Equals(Constants.S_STUDY_ZIGZAGHIGHLOW_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.ZIGZAGStudyConstants.ZIGZAG;
                }
                else if (param.StudyKey.Equals(Constants.S_STUDY_FIBOOK_STRING))
                {
                    graph.ofrmStudy.cmbStudy.Text = WinFormChartConstant.FIBOOKSTUDYStudyConstants.FIBOOKSTUDY;
                }
                else {

                    // Studies without a mapped name fall back to their StudyKey as the combo text,
                    // so the ID must match a combo entry.
                    graph.ofrmStudy.cmbStudy.Text = param.StudyKey.ToString();

                }





                // These three steps run only after cmbStudy holds the study's name. The study is
                // recorded as recent, StudyName is set to STUDY_ADD, and SubMenuClick is called
                // last, once both values are in place.
                graph.ofrmStudy.AddRecentStudy(param);

                graph.ofrmStudy.StudyName = WinFormChartConstant.STUDY_ADD;

                graph.ofrmStudy.SubMenuClick(null, null);



            }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in AddRecentStudyToChart " + ex.ToString());
            }

        }



        private void tsGraphSetting_Click(object sender, System.EventArgs e)

        {



        }



        /// <summary>
        /// Opens the date range selection through DateRangeMenuClick.
        /// </summary>
        private void tsDateRangeToolStripItem_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).DateRangeMenuClick(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsDateRangeToolStripItem_Click " + ex.ToString());

            }

        }

        /// <summary>
        /// Restores the default chart settings through SetDefaultChartSettingsNew.
        /// </summary>
        private void tsResetDefChartSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).SetDefaultChartSettingsNew(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsResetDefChartSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Stores the current chart settings as the default through MnuSaveDefaultChartSettings.
        /// </summary>
        private void tsSaveAsDefChartSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuSaveDefaultChartSettings(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsSaveAsDefChartSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Forwards to MnuSaveChartSettings; failures are shown by the catch below.
        /// </summary>
        private void tsViewGraphSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuSaveChartSettings(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsViewGraphSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Loads previously saved chart settings through MnuLoadSavedChartSettings.
        /// </summary>
        private void tsLoadSavedGraphSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuLoadSavedChartSettings(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLoadSavedGraphSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Forwards to IsDisableGlobalSetting with null arguments.
        /// </summary>
        private void mnuDiableGlobalSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).IsDisableGlobalSetting(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in mnuDiableGlobalSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Imports chart settings through MnuImportChartSettings.
        /// </summary>
        private void tsImportGraphSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuImportChartSettings(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsImportGraphSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Exports chart settings through MnuExportChartSettings.
        /// </summary>
        private void tsExportGraphSetting_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).MnuExportChartSettings(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsExportGraphSetting_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Synchronises all charts through mnuSyncAllChart.
        /// </summary>
        private void tsSyncAll_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).mnuSyncAllChart(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsSyn9All_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Passes the string "Lock" as the sender to OnChartLockClick, so the lock handler receives
        /// a marker value instead of the clicked menu item.
        /// </summary>
        private void tsChartLock_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).OnChartLockClick("Lock", null);



            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsChartLock_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Opens the trading window through mnuLaunchTradingWindowMenuClick.
        /// </summary>
        private void tsLaunchTradingWindow_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).mnuLaunchTradingWindowMenuClick(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLaunchTradingWindow_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Opens market depth through mnuLaunchMarketDepthMenuClick.
        /// </summary>
        private void tsLaunchMarketDepth_Click(object sender, System.EventArgs e)

        {

            try

            {

                ((GraphContainer)this).mnuLaunchMarketDepthMenuClick(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsLaunchMarketDepth_Click " + ex.ToString());

            }

        }



        /// <summary>
        /// Forwards to allowDrawing with null arguments.
        /// </summary>
        private void tsDrawing_Click(object sender, System.EventArgs e)

        {

            try

            {



                ((GraphContainer)this).allowDrawing(null, null);

            }

            catch (System.Exception ex)

            {

                GeneralEvents.Reference.DisplayExceptionMessage(this, "Error in tsDrawing_Click " + ex.ToString());

            }

        }



    }

}
