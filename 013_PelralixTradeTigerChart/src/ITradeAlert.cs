using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Common alert surface of chart drawing tools, so alerts can be handled without knowing the
    /// tool kind.
    /// </summary>
    public interface ITradeAlert
    {
        Boolean IsAlertSet { get; }
        void AddAlert(AlertList alert);
        ObservableCollectionEx<AlertList> Alerts { get; }
        Constants.ToolType ToolType { get; }
    }
}
