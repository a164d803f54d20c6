using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The chart settings steps of the feed server's log-on (TradeTigerClient.FeedServerLoggedOn): the user's chart
    /// settings are read, made the program's, and written back with the favourite charts.
    /// </summary>
    public static class CommonTasks
    {
        /// <summary>
        /// The user's chart settings, read from the user's settings file (GlobalChartSettings.DeSerializeGraphData; the
        /// defaults when there is none), made the settings the charts and their tools read.
        /// </summary>
        public static ChartSettings LoadCurrentChartSetting()
        {
            return GlobalChartSettings.SetChartSettingValues(GlobalChartSettings.DeSerializeGraphData());
        }

        /// <summary>Writes the program's chart settings to the user's settings file.</summary>
        public static void SaveChartSettings()
        {
            GlobalChartSettings.SerializeGraphData();
        }

        /// <summary>
        /// Writes the chart settings, which hold the favourite charts, to FavoriteCharts.settings in the charts' folder,
        /// as the chart's favourite menu does (GraphBaseContainer.SerializeGraphSettings).
        /// </summary>
        public static void SaveChartFavoriteList()
        {
            Directory.CreateDirectory(FoldersPath.Reference.ChartsFolder);
            using (Stream stream = new FileStream(FoldersPath.Reference.ChartsFolder + "FavoriteCharts.settings", FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, GlobalChartSettings.chartSettingValues);
            }
        }
    }
}
