using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// A group of grid columns in the column chooser: its name, whether it is shown, whether its
    /// tree node is open, and its columns.
    /// </summary>
    public class CTrend
    {
        public string trendValue { get; set; }
        public bool IsChartVisible { get; set; }
        public bool IsExpanded { get; set; }
        public bool isRefreshCstgy { get; set; }
        public ObservableCollection<CStrategies> CStrategy { get; set; } = new ObservableCollection<CStrategies>();
    }

    /// <summary>
    /// One column of a group: its name, whether it is shown, and the group it belongs to.
    /// </summary>
    public class CStrategies
    {
        public CStrategies()
        {
        }

        public CStrategies(string name, bool isDefaultValue, CTrend parent)
        {
            Name = name;
            IsDefaultValue = isDefaultValue;
            Parent = parent;
        }

        public string Name { get; set; }
        public bool IsDefaultValue { get; set; }
        public CTrend Parent { get; set; }
    }
}
