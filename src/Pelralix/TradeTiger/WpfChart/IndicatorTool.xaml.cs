/*
 * Lets the user review the chart's indicators and drawing tools, stage changes, and apply them.
 * The constructor fills two bound collections: lstIndicatorModData from the container's
 * StudyCanvInfoDictionary, and lstToolsModData from GetChartToolReference. Most indicator edits
 * stay inside the dialog: show/hide only flips flags, and removals are queued in
 * lstDeleteIndicator. btnFormatIndicatorOK_Click then deletes, re-syncs visibility and redraws.
 * Tool edits split: show/hide changes each tool at once, while removal from the list takes effect
 * when btnFormatToolOK_Click rebuilds the container's tool list. Escape closes, and Return runs
 * the OK handler of the active tab.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.WpfChart.Tools;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for IndicatorTool.xaml
    /// </summary>
    public partial class IndicatorTool
    {
        #region Private Member

        /// <summary>
        /// Used by lvIndicators_Drop to ignore drops that arrive while a reorder drag is still
        /// running.
        /// </summary>
        private ListViewDragDropManager<IndicatorModificationData> dragMgr = null;

        /// <summary>
        /// Process keys (StudyKeyValue) waiting to be deleted from the chart. They are applied and
        /// then cleared only in btnFormatIndicatorOK_Click, so cancelling the dialog leaves the
        /// chart untouched.
        /// </summary>
        private List<string> lstDeleteIndicator = new List<string>();

        /// <summary>
        /// Bound to lvIndicators. Each StudyKeyValue must be a key of StudyCanvInfoDictionary,
        /// because the OK handler indexes that dictionary with it.
        /// </summary>
        public ObservableCollection<IndicatorModificationData> lstIndicatorModData = new ObservableCollection<IndicatorModificationData>();

        /// <summary>
        /// Bound to lvTools. On tool OK this list, in its order, becomes the container's whole tool
        /// list.
        /// </summary>
        public ObservableCollection<ToolModificationData> lstToolsModData = new ObservableCollection<ToolModificationData>();

        public List<int> lstGridPosition;

        private ChartContainer m_ChartContainer = null;

        public ComboBox cmbIndicator;

        #endregion

        #region Construtor

        public IndicatorTool(ChartContainer chartcontainer)
        {
            // Must run first: lvIndicators, lvTools and the other named controls come from the
            // XAML and are null before this call.
            InitializeComponent();

            /* Set Chart Container */
            this.m_ChartContainer = chartcontainer;

            /* Apply Theme */
            SetTheme(ThemeManager.resourceDictionary);

            /* Method used for drag/drop Drag */
            this.dragMgr = new ListViewDragDropManager<IndicatorModificationData>(this.lvIndicators);
            this.lvIndicators.DragEnter += lvIndicators_DragEnter;
            this.lvIndicators.Drop += lvIndicators_Drop;
            this.lvIndicators.MouseDoubleClick += lvIndicators_MouseDoubleClick;

            /* Draw All the Indicator which is already there in the chart */
            this.DrawIndicator();

            /* Draw all the tools which already there in the chart */
            this.lvTools.MouseDoubleClick += lvTools_MouseDoubleClick;
            // Each row snapshots the tool's current visibility and keeps the tool reference, so
            // later show/hide can act on the tool itself.
            foreach (var tool in this.m_ChartContainer.GetChartToolReference())
            {
                ToolModificationData obj = new ToolModificationData();
                obj.IsVisible = tool.Visibility;
                obj.Tool = tool;
                obj.ToolName = tool.ToolName();

                this.lstToolsModData.Add(obj);
            }

            /* Set List View Source */
            CommonFunctions.SetListViewSource(this.lvTools, this.lstToolsModData);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Method Used for init indicator detail in list view.
        /// </summary>
        private void DrawIndicator()
        {
            // Clearing first lets DrawIndicator be called again after a removal without
            // duplicating rows.
            this.lstIndicatorModData.Clear();

            // Keys are compared case-insensitively. The "SBR"/"SSR" signal studies and the
            // buy/sell and fundamental graph types are skipped, so this dialog never lists, hides
            // or deletes them.
            foreach (var studies in this.m_ChartContainer.StudyCanvInfoDictionary)
            {
                /* Method used for remove all the signal indicator from "Format Indicator Window" */
                if (String.Equals(studies.Key, "SBR", StringComparison.OrdinalIgnoreCase) || String.Equals(studies.Key, "SSR", StringComparison.OrdinalIgnoreCase)
                    || String.Equals(studies.Key, MyConstant.GraphType.ADRBUYSELL.ToString(), StringComparison.OrdinalIgnoreCase)
                    || String.Equals(studies.Key, MyConstant.GraphType.SRSIBUYSELL.ToString(), StringComparison.OrdinalIgnoreCase)
                    || String.Equals(studies.Key, MyConstant.GraphType.MACDBUYSELL.ToString(), StringComparison.OrdinalIgnoreCase)
                    || String.Equals(studies.Key, MyConstant.GraphType.CCIBUYSELL.ToString(), StringComparison.OrdinalIgnoreCase)
                    || String.Equals(studies.Key, MyConstant.GraphType.FUNDAMENTAL.ToString(), StringComparison.OrdinalIgnoreCase)  /* Added for Fundamental Chart */)
                {
                    // A skipped study gets no row, so it is never in lstIndicatorModData and the
                    // OK handler never touches its visibility.
                    continue;
                }

                /* Method used for add indicator */
                var studyobj = new IndicatorModificationData
                {
                    StudyKeyValue = studies.Value.studyKey,
                    StudyVisibiltiy = studies.Value.Visibilty,
                    StudyParameter = this.m_ChartContainer.DicStudies[studies.Value.studyId].IndicatorParameter,
                    StudyName = this.m_ChartContainer.DicStudies[studies.Value.studyId].StudyName,
                    StudyKey = studies.Value.studyId
                };

                // StudyKeyValue holds the canvas process key, while StudyKey holds studyId.
                // studyId is the key into DicStudies, and it must be present there or the lookups
                // above throw KeyNotFoundException.
                this.lstIndicatorModData.Add(studyobj);
            }

            /* Set lstIndicatorModData to Indicator ListView */
            CommonFunctions.SetListViewSource(this.lvIndicators, this.lstIndicatorModData);
        }

        /// <summary>
        /// Clearing the merged dictionaries first means only the given theme's resources apply, not
        /// ones merged earlier.
        /// </summary>
        private void SetTheme(System.Windows.ResourceDictionary theme)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(theme);
        }

        #endregion

        #region Indicator Format Event

        /// <summary>
        /// Unlike the close button, a double-click removes the study from the chart at once instead
        /// of queuing it.
        /// </summary>
        private void lvIndicators_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walking up the visual tree to a ListViewItem makes double-clicks on headers or empty
            // space do nothing.
            DependencyObject original_source = e.OriginalSource as DependencyObject;
            while (original_source != null && !(original_source is ListViewItem))
            {
                original_source = VisualTreeHelper.GetParent(original_source);
            }

            // The row is then taken from SelectedIndex rather than from the clicked item, which
            // relies on the double-click having selected that row.
            if (original_source == null)
            {
                return;
            }

            /* Get Index Position */
            int index = this.lvIndicators.SelectedIndex;

            /* Method used for remove the indicator from chart */
            this.m_ChartContainer.RemoveStudyFromChart(this.lstIndicatorModData[index].StudyKeyValue);

            /* Remove All the Item in ListView */
            CommonFunctions.SetListViewSource(this.lvIndicators, null);

            /* Update the Indicator */
            this.DrawIndicator();
        }

        /// <summary>
        /// Dropping a row back onto the list removes it from the bound collection. This happens
        /// only when the drag manager reports no drag in progress.
        /// </summary>
        private void lvIndicators_Drop(object sender, DragEventArgs e)
        {
            // A None effect means the drop was refused, so nothing is removed.
            if (e.Effects == DragDropEffects.None)
            {
                return;
            }

            /* control Data Present */
            IndicatorModificationData data = e.Data.GetData(typeof(IndicatorModificationData)) as IndicatorModificationData;

            /* Only when no drag is in progress */
            if (this.dragMgr.IsDragInProgress == true)
            {
                return;
            }

            /* Get the Source List */
            ObservableCollection<IndicatorModificationData> sourceList = this.lvIndicators.ItemsSource as ObservableCollection<IndicatorModificationData>;

            // Only the dialog's list changes here; the key is not added to lstDeleteIndicator, so
            // the study stays on the chart after OK.
            bool retVal = sourceList.Remove(data);
        }

        /// <summary>
        /// Setting Move makes sure the drop is not refused by the None check in lvIndicators_Drop.
        /// </summary>
        private void lvIndicators_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// Only the row flags change. The chart is updated at OK, for each row whose flag differs
        /// from its canvas info's Visibilty.
        /// </summary>
        private void btnShowAll_Click(object sender, RoutedEventArgs e)
        {
            /* Show All the Indicator */
            foreach (var varIndicator in this.lstIndicatorModData)
            {
                varIndicator.StudyVisibiltiy = true;
            }
        }

        private void btnHideAll_Click(object sender, RoutedEventArgs e)
        {
            /* Hide All the Indicator */
            foreach (var varIndicator in this.lstIndicatorModData)
            {
                varIndicator.StudyVisibiltiy = false;
            }
        }

        /// <summary>
        /// Appends to the delete queue, so keys queued earlier by single removals are kept in the
        /// list.
        /// </summary>
        private void btnRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            // On Yes, only the dialog list is emptied. The queued keys are deleted from the chart
            // at OK.
            if (CustomMessageBox.CustomMessageBox.Show("Indicator Format", "Are you sure to delete all the Indicator from the Chart", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation)
                == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
            {
                /* Add all the Keys into the List */
                this.lstDeleteIndicator.AddRange(this.lstIndicatorModData.Select(item => item.StudyKeyValue));

                /* Clear Indicator List */
                this.lstIndicatorModData.Clear();
            }
        }

        /// <summary>
        /// The window closes before the changes are applied. Queued deletions run first, then the
        /// remaining rows sync their visibility, visible studies are re-added, and the chart draws
        /// once.
        /// </summary>
        private void btnFormatIndicatorOK_Click(object sender, RoutedEventArgs e)
        {
            /* Call to Close Method */
            this.Close();

            // Count is read before the queue is cleared. For example, two queued keys cause two
            // DeleteStudy calls and a single UpdateStatedRectangle call, and an empty queue causes
            // none.
            int count = this.lstDeleteIndicator.Count;
            this.lstDeleteIndicator.ForEach(this.DeleteStudy);
            if (count > 0)
            {
                /* Method used for updating the Stated Rectangle */
                this.m_ChartContainer.UpdateStatedRectangle();
            }

            /* Remove the Item from the List */
            this.lstDeleteIndicator.Clear();

            /* Check here for Rest Data */
            foreach (var varStudyKey in this.lstIndicatorModData)
            {
                // Deleted rows were already removed from lstIndicatorModData, so this lookup only
                // sees keys that are still in the dictionary.
                string processkey = varStudyKey.StudyKeyValue;
                cCanvasInfo Canvasinfo = this.m_ChartContainer.StudyCanvInfoDictionary[processkey];
                // SetVisibility is called only when the user's flag differs from the chart's
                // current flag.
                if (varStudyKey.StudyVisibiltiy != Canvasinfo.Visibilty)
                {
                    this.m_ChartContainer.SetVisibility(varStudyKey.StudyKeyValue, varStudyKey.StudyVisibiltiy);
                }
            }

            /* Add the visible Graph to the chart */
            foreach (var varCanvinfo in this.m_ChartContainer.StudyCanvInfoDictionary)
            {
                // Every visible study in the dictionary is handed to AddStudy, including the
                // skipped signal studies, not only the ones listed in the dialog.
                if (varCanvinfo.Value.Visibilty)
                {
                    this.m_ChartContainer.AddStudy(varCanvinfo.Value);
                }
            }

            // A single Draw after all deletions and visibility changes.
            this.m_ChartContainer.Draw();
        }

        /* Method used for delete study from chart */
        private void DeleteStudy(string processkey)
        {
            // The canvas info is fetched before any removal because its studyId and the raised
            // event both need it.
            cCanvasInfo Canvasinfo = this.m_ChartContainer.StudyCanvInfoDictionary[processkey];
            // The container's own cleanup runs before the entries leave both dictionaries. The
            // Removed event is raised last, with the already-detached canvas info.
            this.m_ChartContainer.DeleteStudy(Canvasinfo);

            // DicStudies is removed by studyId, while StudyCanvInfoDictionary is removed by the
            // process key used for the lookup above.
            bool retrun = this.m_ChartContainer.DicStudies.Remove(Canvasinfo.studyId);
            bool canvasinfo = this.m_ChartContainer.StudyCanvInfoDictionary.Remove(processkey);

            /* Raise Study Event */
            this.m_ChartContainer.RaiseStudyEvent(Canvasinfo, ChartContainer.StudyAction.Removed);
        }

        /// <summary>
        /// Queues the clicked row's study for deletion at OK and drops the row from the dialog. Any
        /// exception is sent to GeneralEvents instead of escaping the click handler.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DependencyObject original_source = e.OriginalSource as DependencyObject;
                while (original_source != null && !(original_source is ListViewItem))
                {
                    original_source = VisualTreeHelper.GetParent(original_source);
                }

                if (original_source == null)
                {
                    return;
                }

                /* Get Source of the checkbox */
                ListViewItem item = original_source as ListViewItem;
                // ItemFromContainer maps the row's ListViewItem back to its bound
                // IndicatorModificationData.
                IndicatorModificationData obj = lvIndicators.ItemContainerGenerator.ItemFromContainer(item) as IndicatorModificationData;

                /* Added as Process Key for Indicator */
                this.lstDeleteIndicator.Add(obj.StudyKeyValue);

                /* Remove the Item */
                bool retval = this.lstIndicatorModData.Remove(obj);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorMessage(MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Tool Event

        /// <summary>
        /// Removes every tool that has the clicked tool's name, from the chart at once and from the
        /// dialog list.
        /// </summary>
        private void lvTools_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject original_source = e.OriginalSource as DependencyObject;
            while (original_source != null && !(original_source is ListViewItem))
            {
                original_source = VisualTreeHelper.GetParent(original_source);
            }

            if (original_source == null)
            {
                return;
            }

            /* Get Source of the checkbox */
            ListViewItem item = original_source as ListViewItem;
            ToolModificationData obj = this.lvTools.ItemContainerGenerator.ItemFromContainer(item) as ToolModificationData;

            string toolName = obj.ToolName;

            /* Returns all the tools with the selected name */
            List<ITools> toollst = this.m_ChartContainer.GetChartToolReference().Where(p => p.ToolName() == toolName).ToList();

            /* Remove these tools from the chart */
            toollst.ForEach(this.RemoveToolPermently);
            // The copy taken with ToList lets rows be removed from lstToolsModData while
            // iterating.
            this.lstToolsModData.Where(p => p.ToolName == toolName).ToList().ForEach(this.RemoveToolPermently);
        }

        /// <summary>
        /// Unlike indicators, tools react at once: DrawOnChartViewPort is set on each tool as well
        /// as on its row.
        /// </summary>
        private void btnShowAllTool_Click(object sender, RoutedEventArgs e)
        {
            /* Show All the Tools */
            foreach (var varIndicator in this.lstToolsModData)
            {
                ITools tool = varIndicator.Tool;
                varIndicator.IsVisible = true;
                tool.DrawOnChartViewPort = true;
            }
        }

        private void btnHideAllTool_Click(object sender, RoutedEventArgs e)
        {
            /* Hide All the Tools */
            foreach (var varIndicator in this.lstToolsModData)
            {
                ITools tool = varIndicator.Tool;
                varIndicator.IsVisible = false;
                tool.DrawOnChartViewPort = false;
            }
        }

        /// <summary>
        /// Only the list is emptied. At OK the container's tool list is rebuilt from this empty
        /// list, which leaves the chart with no tools.
        /// </summary>
        private void btnRemoveAllTool_Click(object sender, RoutedEventArgs e)
        {
            if (CustomMessageBox.CustomMessageBox.Show("Tool Format", "Are you sure to delete all the Tools from the Chart", CustomMessageBox.CustomMessageBox
                    .MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
            {
                /* Clear Tools List */
                this.lstToolsModData.Clear();
            }
        }

        /// <summary>
        /// Every tool currently on the chart gets its formatting dialog first. The chart's tool
        /// list is then cleared and refilled from lstToolsModData, so tools removed from the dialog
        /// drop off the chart.
        /// </summary>
        private void btnFormatToolOK_Click(object sender, RoutedEventArgs e)
        {
            /* Call to Close Method */
            this.Close();

            /* Format the tools available in Chart */
            this.m_ChartContainer.GetChartToolReference().ForEach(this.FormatTools);

            /* Removal of tool which are not available */
            this.m_ChartContainer.GetChartToolReference().Clear();

            /* Update the tool Property */
            foreach (var tool in this.lstToolsModData)
            {
                // Each kept tool's drawing flag is set from its row before the tool is re-added.
                tool.Tool.DrawOnChartViewPort = tool.IsVisible;

                /* Add the tool in chart if user makes visible=true explicitly later */
                this.m_ChartContainer.GetChartToolReference().Add(tool.Tool);
            }

            this.m_ChartContainer.Draw();
        }

        /// <summary>
        /// Removes all rows with the clicked tool's name, from the dialog only. The chart loses
        /// those tools when OK rebuilds its tool list.
        /// </summary>
        private void btnToolClose_Click(object sender, RoutedEventArgs e)
        {
            DependencyObject original_source = e.OriginalSource as DependencyObject;
            while (original_source != null && !(original_source is ListViewItem))
            {
                original_source = VisualTreeHelper.GetParent(original_source);
            }

            if (original_source == null)
            {
                return;
            }

            /* Get Source of the checkbox */
            ListViewItem item = original_source as ListViewItem;
            ToolModificationData obj = this.lvTools.ItemContainerGenerator.ItemFromContainer(item) as ToolModificationData;

            string toolName = obj.ToolName;

            List<ToolModificationData> toollst = this.lstToolsModData.Where(p => p.ToolName == toolName).ToList();

            #region Delete the Tool Permenetly

            toollst.ForEach(this.RemoveToolPermently);

            #endregion
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }

            // Return applies the active tab. Null event arguments are passed because neither OK
            // handler reads them.
            if (e.Key == Key.Return)
            {
                if (this.tabTools.IsSelected == false)
                {
                    this.btnFormatIndicatorOK_Click(sender, null);
                }
                else
                {
                    this.btnFormatToolOK_Click(sender, null);
                }
            }
        }

        /// <summary>
        /// ShowDialog is called for each chart tool in turn by the tool OK handler.
        /// </summary>
        private void FormatTools(ITools obj)
        {
            /* Show the Dialog Box */
            obj.ShowDialog();

            // For an image tool, the container's image toolbar is updated with the path the tool
            // holds after its dialog.
            if (obj.toolType() == Global.WPFChartConstants.ToolTypes.ImageTool)
            {
                this.m_ChartContainer.ImgTool.SetToolBarImage(((ImageTool)obj).ImagePath);
            }
        }

        /// <summary>
        /// This overload removes the tool from the chart itself.
        /// </summary>
        private void RemoveToolPermently(ITools obj)
        {
            /* Method used for remove tool from chart */
            this.m_ChartContainer.RemoveTool(obj);
        }

        /// <summary>
        /// This overload removes only the dialog row; the chart is affected only through the
        /// rebuild at tool OK.
        /// </summary>
        private void RemoveToolPermently(ToolModificationData obj)
        {
            /* Remove Tools permently from the Chart */
            bool retVal = this.lstToolsModData.Remove(obj);
        }

        #endregion
    }
}
