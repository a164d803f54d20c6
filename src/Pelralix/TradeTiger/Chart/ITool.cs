/*
 * Defines the properties every drawn chart tool exposes: the instrument and graph it belongs to,
 * when and on which interval it was drawn, its look, whether and how it is copied to other
 * intervals, price values, up to three mouse-down anchors, and flags for which anchors or bounds
 * were edited. The interface has only properties, so all behaviour lies in implementing classes;
 * ICloneable adds Clone, which returns object and so needs a cast.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    public interface ITool : ICloneable
    {
        string Exchange { get; set; }
        string ScripCode { get; set; }
        /// <summary>
        /// Bounds of a Renko index range; the interface imposes no ordering between start and end.
        /// </summary>
        int RenkoStartIndex { get; set; }
        int RenkoEndIndex { get; set; }

        string OriginallyDrawnGraphName { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        ToolType ToolType { get; set; }
        long DrawnDate { get; set; }
        string DrawnInterval { get; set; }
        string GraphName { get; set; }

        #region toolreplication
        bool IsToolReplicate { get; set; }
        List<string> IntervalsReplication { get; set; }
        #endregion

       
        bool Visibility { get; set; }
        Color ToolColor { get; set; }
        string Shortcut { get; set; }
        DashStyle Style { get; set; }
        float Thickness { get; set; }

       
        #region WhenWhereTR
        string ToolReplicationType { get; set; }
        string Alignment { get; set; }
        bool IsTRApplyToAlreadyDrawn { get; set; }
        List<string> SpecificIntervalsReplication { get; set; }
        bool IsDisplayNameVisible { get; set; }
        string Note { get; set; }
        #endregion
        bool IsEditable { get; set; }
                

        float Open { get; set; }
        float High { get; set; }
        float Low { get; set; }
        float Close { get; set; }
        /// <summary>
        /// Three anchors fit tools placed with up to three clicks; the interface does not say how
        /// many a tool uses.
        /// </summary>
        Point FirstMouseDownPoint { get; set; }
        Point SecondMouseDownPoint { get; set; }
        Point ThirdMouseDownPoint { get; set; }



        bool IsFirstIndexModified { get; set; }
        bool IsSecondIndexModified { get; set; }
        bool IsThirdIndexModified { get; set; }
        bool IsFirstBoundModified { get; set; }
        bool IsSecondBoundModified { get; set; }
    }
}
