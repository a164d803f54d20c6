/*
 * Declares the contracts for chart drawing tools, nested inside the serializable StudyTool class.
 * ITool carries a tool's names, type, drawing date and interval, style, replication settings, note
 * and open, high, low and close values. ITradeAlertNew adds an alert collection and a mode to it.
 * StudyLine implements both, so callers can handle a line as a plain tool or as one that carries
 * alerts.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    [Serializable]
    public class StudyTool
    {
        public StudyTool()
        {
        }

        public interface ITool : ICloneable
        {
            string Name { get; set; }
            string DisplayName { get; set; }

            Constants.ToolType ToolType { get; set; }
            long DrawnDate { get; set; }
            string DrawnInterval { get; set; }
            string GraphName { get; set; }
            bool IsToolReplicate { get; set; }
            List<string> IntervalsReplication { get; set; }
            bool Visibility { get; set; }
            Color ToolColor { get; set; }
            string Shortcut { get; set; }
            DashStyle Style { get; set; }
            float Thickness { get; set; }
            string ToolReplicationType { get; set; }
            string Alignment { get; set; }
            bool IsTRApplyToAlreadyDrawn { get; set; }

            List<string> SpecificIntervalsReplication { get; set; }
            bool IsDisplayNameVisible { get; set; }
            string Note { get; set; }
            bool IsEditable { get; set; }
            float Open { get; set; }
            float High { get; set; }
            float Low { get; set; }
            float Close { get; set; }

        }
        public interface ITradeAlertNew : ICloneable, StudyTool.ITool
        {
            bool IsAlertSet { get; }
            void AddAlert(AlertList alert);
            ObservableCollectionEx<AlertList> Alerts { get; }
            /// <summary>
            /// Redeclares ToolType as read-only, which hides ITool's get/set member. StudyLine
            /// answers both with one public getter plus an explicit ITool member whose setter does
            /// nothing.
            /// </summary>
            Constants.ToolType ToolType { get; }
            string Mode { get; set; }
        }
    }

}
