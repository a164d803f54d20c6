namespace Pelralix.TradeTiger
{
    public partial class App
    {
        /// <summary>The chart's saved settings store (013 ChartSettingsStore), used by the chart's save.</summary>
        public static Chart.ChartSettingsStore DbAppData { get; } = new Chart.ChartSettingsStore();
    }
}
