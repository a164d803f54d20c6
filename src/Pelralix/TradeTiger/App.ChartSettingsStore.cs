namespace Pelralix.TradeTiger
{
    public partial class App
    {
        /// <summary>The chart's saved settings store (Chart.ChartSettingsStore), used by the chart's save.</summary>
        public static Chart.ChartSettingsStore DbAppData { get; } = new Chart.ChartSettingsStore();
    }
}
