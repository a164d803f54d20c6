namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder
    {
        /// <summary>
        /// Updates the holder's tool settings after a chart save. The tools' settings are written
        /// with the chart's drawings (GraphContainer.SaveChartDrawings), so the holder keeps its
        /// tools as they are.
        /// </summary>
        public void UpdatingToolSettings(GraphContainer graph)
        {
        }
    }

    /// <summary>
    /// Tool steps that the chart save runs on every tool of the holder.
    /// </summary>
    public static class ToolSaveExtensions
    {
        /// <summary>
        /// Prepares a tool before its settings are saved. A tool needs no step of its own here.
        /// </summary>
        public static void ToolInitialization(this ITool tool)
        {
        }

        /// <summary>
        /// Saves a tool's settings. They are written with the chart's drawings
        /// (GraphContainer.SaveChartDrawings), so nothing more is written here.
        /// </summary>
        public static void ToolSettingsSave(this ITool tool)
        {
        }
    }
}
