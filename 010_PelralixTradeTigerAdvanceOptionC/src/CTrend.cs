using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// A group of grid columns in the column chooser: its name, whether it is shown, and its columns.
    /// </summary>
    public class CTrend
    {
        public string trendValue { get; set; }
        public bool IsChartVisible { get; set; }
        public ObservableCollection<CStrategies> CStrategy { get; set; } = new ObservableCollection<CStrategies>();
    }

    /// <summary>
    /// One column of a group: its name and whether it is shown.
    /// </summary>
    public class CStrategies
    {
        public string Name { get; set; }
        public bool IsDefaultValue { get; set; }
    }
}
