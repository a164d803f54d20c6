using System;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The visible range of a chart's data holder as the keyboard shortcuts of
    /// GraphContainer.PerformAction move and zoom it: the last visible bar (EndRecord), the bars
    /// on screen (No_Tick_OnScreen_Zoom), the offset (NoOfTickToBeMoved) and the right space.
    /// </summary>
    public static class GraphManager
    {
        /// <summary>The fewest bars a zoom keeps on screen.</summary>
        public static int GetMinNoOfTicks(GraphDataHolder graphData)
        {
            return graphData.MinNoofTickWhileZoom;
        }

        /// <summary>The bars the view is moved back from the last bar.</summary>
        public static int chartOffSet(GraphDataHolder graphData)
        {
            return graphData.NoOfTickToBeMoved;
        }

        /// <summary>Sets the bars the view is moved back from the last bar.</summary>
        public static void SetChartOffSet(GraphDataHolder graphData, int offset)
        {
            graphData.NoOfTickToBeMoved = offset;
        }

        /// <summary>The index of the last visible bar.</summary>
        public static int GetLastIndex(GraphDataHolder graphData)
        {
            return graphData.EndRecord;
        }

        /// <summary>Sets the index of the last visible bar.</summary>
        public static void SetLastIndex(GraphDataHolder graphData, int lastIndex)
        {
            graphData.EndRecord = lastIndex;
        }

        /// <summary>The bars kept empty right of the last bar.</summary>
        public static int GetRightSpace(GraphDataHolder graphData)
        {
            return graphData.ReservedTickSpace;
        }

        /// <summary>Shows a quarter fewer bars, never fewer than the minimum.</summary>
        public static void ChartZoomIn(GraphDataHolder graphData, int minNoOfTicks)
        {
            int onScreen = graphData.No_Tick_OnScreen_Zoom < 0 ? graphData.EndRecord + 1 : graphData.No_Tick_OnScreen_Zoom;
            graphData.No_Tick_OnScreen_Zoom = Math.Max(minNoOfTicks, onScreen - onScreen / 4);
        }

        /// <summary>Shows a quarter more bars (at least the minimum more).</summary>
        public static void ChartZoomOut(GraphDataHolder graphData, int minNoOfTicks)
        {
            if (graphData.No_Tick_OnScreen_Zoom >= 0)
            {
                graphData.No_Tick_OnScreen_Zoom += Math.Max(minNoOfTicks, graphData.No_Tick_OnScreen_Zoom / 4);
            }
        }

        /// <summary>Moves the view one bar left; ten with Ctrl.</summary>
        public static void MoveLeft(GraphDataHolder graphData, bool isControl)
        {
            graphData.EndRecord = Math.Max(0, graphData.EndRecord - (isControl ? 10 : 1));
        }

        /// <summary>Moves the view one bar right; ten with Ctrl.</summary>
        public static void MoveRight(GraphDataHolder graphData, bool isControl)
        {
            graphData.EndRecord += isControl ? 10 : 1;
        }
    }
}
