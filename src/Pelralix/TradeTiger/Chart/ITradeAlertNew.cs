/*
 * Extends ITool with an alert collection, an add method and a mode; the get-only ToolType hides
 * the inherited setter, so ToolType can be set only through an ITool reference.
 */
using System;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.Chart
{
    public interface ITradeAlertNew : ITool, ICloneable
    {
        bool IsAlertSet { get; }
        void AddAlert(AlertList alert);
        ObservableCollectionEx<AlertList> Alerts { get; }

        new ToolType ToolType { get; }
        
        string Mode { get; set; }
    }
}
