/*
 * Contract for chart tools taking alerts via AddAlert, exposing an observable Alerts collection,
 * an IsAlertSet flag and their ToolType.
 */
using System.Windows.Media.Effects;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    public interface ITradeAlert
    {
        bool IsAlertSet { get; }
        void AddAlert(AlertList alert);
        ObservableCollectionEx<AlertList> Alerts { get; }
        ToolType ToolType { get; }
    }
}
