/*
 * Holds the shared state of the chart's selection tool in static members. That state covers three
 * bounding rectangles, the sub-graph and selected tool names, the selected point, the selection
 * mode and tool type, and two dictionaries of overlapping zone and measure tools keyed by float.
 * Being static, the state is shared by all code in the process, and the struct itself carries no
 * data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial struct SelectTool
    {
        private static Rectangle s_Bound1;
        private static Rectangle s_Bound2;
        private static Rectangle s_Bound3;
        private static string s_SubGraphName;
        private static string s_SelectedToolName;
        public static Point SelectedPt;
        private static eSelectToolSelection s_SelectToolSelection;       
        private static Global.Constants.ToolType s_ToolType;      
        /// <summary>
        /// Neither dictionary is created here, so both start null and must be assigned before
        /// anything is added or looked up. Keys are floats, so a lookup needs the exact stored
        /// value: 1.5f finds an entry stored under 1.5f, but a computed 1.4999999f does not.
        /// </summary>
        private static Dictionary<float, ZoneRectangleNew> s_dicOverlappingZones;
        private static Dictionary<float, MeasureTool> s_dicOverlappingMesureTool;

        public static Rectangle Bound3
        {
            get { return s_Bound3; }
            set { s_Bound3 = value; }
        }

        public static Rectangle Bound1
        {
            get { return s_Bound1; }
            set { s_Bound1 = value; }
        }

        public static Rectangle Bound2
        {
            get { return s_Bound2; }
            set { s_Bound2 = value; }
        }

        public static string SubGraphName
        {
            get { return s_SubGraphName; }
            set { s_SubGraphName = value; }
        }

        public static string SelectedToolName
        {
            get { return s_SelectedToolName; }
            set { s_SelectedToolName = value; }
        }

        public static eSelectToolSelection SelectToolSelection
        {
            get { return s_SelectToolSelection; }
            set { s_SelectToolSelection = value; }
        }

        public static Constants.ToolType toolType
        {
            get { return s_ToolType; }
            set { s_ToolType = value; }
        }

        public static Dictionary<float, ZoneRectangleNew> dicOverlappingZones
        {
            get { return s_dicOverlappingZones; }
            set { s_dicOverlappingZones = value; }
        }

        public static Dictionary<float, MeasureTool> dicOverlappingMesureTool
        {
            get { return s_dicOverlappingMesureTool; }
            set { s_dicOverlappingMesureTool = value; }
        }

        #region OPERATORS
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality ignores all of the static selection state. Two SelectTool values compare equal
        /// because the struct has no instance fields, and null or another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is SelectTool))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public static bool operator ==(SelectTool SelectTool1, SelectTool SelectTool2)
        {
            return SelectTool1.Equals(SelectTool2);
        }

        public static bool operator !=(SelectTool SelectTool1, SelectTool SelectTool2)
        {
            return !SelectTool1.Equals(SelectTool2);
        }
        #endregion
    }
}
