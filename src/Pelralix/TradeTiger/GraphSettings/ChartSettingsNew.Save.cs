using System;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// The settings window's load and save: InitializeToolParameters (called when the window is
    /// opened for a chart, as TradeTigerClient's InitializeGraphSettings does) and DO_SaveSettings (the window's Save
    /// button; the Enter key in Window_KeyDown and txtHorizonVal_KeyDown calls it too).
    /// </summary>
    public partial class ChartSettingsNew
    {
        /// <summary>
        /// The window's request that the client make its tool window again; TradeTigerClient.InitializeGraphSettings
        /// hooks it, and the window itself does not raise it.
        /// </summary>
        public event EventHandler RecreateToolWindow;

        /// <summary>
        /// Shows the program's chart settings in the window (read back from the user's settings file when none are
        /// loaded yet): market hours adjustment, divider line, default template and its path, pre-open and
        /// post-close merge; the line style starts as the chart's selected tool's, so a save with no style picked
        /// keeps it.
        /// </summary>
        public void InitializeToolParameters(object sender)
        {
            ChartSettings settings = GlobalChartSettings.ChartSettingValues ?? GlobalChartSettings.DeSerializeGraphData();
            GlobalChartSettings.SetChartSettingValues(settings);
            adjustMktHours = settings.AdjustMktHours;
            dividerLine = settings.IsDividerLineEnable;
            preOpenMerge = settings.PreOpenMerge;
            postCloseMerge = settings.PostCloseMerge;
            dq.IsChecked = adjustMktHours;
            OC.IsChecked = dividerLine;
            dr.IsChecked = preOpenMerge;
            ds.IsChecked = postCloseMerge;
            dj.IsChecked = settings.IsDefaultTemplate;
            dk.Text = settings.TemplatePath ?? string.Empty;
            dl.IsEnabled = settings.IsDefaultTemplate;
            if (graphcontainer != null && graphcontainer.SelectedTool != null)
            {
                tempDashStyle = graphcontainer.SelectedTool.Style;
            }
        }

        /// <summary>
        /// Saves the window's choices: the chart settings (market hours, divider line, template, merges) into the
        /// program's settings, written to the user's settings file, and the colour, line style and thickness picked
        /// into the selected object's settings; the chart's objects and the charts are then told (the appearance and
        /// saved events) and the window closes.
        /// </summary>
        private void DO_SaveSettings(object sender, RoutedEventArgs e)
        {
            try
            {
                ChartSettings settings = GlobalChartSettings.ChartSettingValues ?? CSSettings.Set();
                settings.AdjustMktHours = adjustMktHours;
                settings.IsDividerLineEnable = dividerLine;
                settings.PreOpenMerge = preOpenMerge;
                settings.PostCloseMerge = postCloseMerge;
                settings.IsDefaultTemplate = dj.IsChecked == true;
                settings.TemplatePath = dk.Text;
                GlobalChartSettings.SetChartSettingValues(settings);
                GlobalChartSettings.SerializeGraphData();
                if (!tempColor.IsEmpty)
                {
                    GlobalChartSettings.SelectedObjectColor = tempColor;
                }
                GlobalChartSettings.SelectedObjectDashStyle = tempDashStyle;
                if (tempThickness > 0)
                {
                    GlobalChartSettings.SelectedObjectThickness = tempThickness;
                }
                if (graphObjectAppearenceHandler != null)
                {
                    graphObjectAppearenceHandler(this, graphcontainer);
                }
                if (graphSettingsSavedHandler != null)
                {
                    graphSettingsSavedHandler();
                }
                Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, ex.ToString());
            }
        }
    }
}
