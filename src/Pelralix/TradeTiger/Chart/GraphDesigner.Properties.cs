using System;

namespace Pelralix.TradeTiger.Chart
{
    // GraphDesigner's Name, GraphType, Position, Proportion and HOSTGRAPHNAME properties, through which the
    // designer sets and reads its fields.
    public partial class GraphDesigner : IDisposable
    {
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public WinFormChartConstant.GraphType GraphType
        {
            get
            {
                return graphType;
            }
            set
            {
                graphType = value;
            }
        }
        // Position of the Graph where it should be placed physically , like row and column
        public Int32 Position
        {
            get { return position; }
            set { position = value; }
        }
        // Proportion of the graph like , x by y ratio
        public Int32 Proportion
        {
            get { return proportion; }
            set { proportion = value; }
        }
        public string HOSTGRAPHNAME
        {
            get { return hostGraphName; }
            set { hostGraphName = value; }
        }
    }
}
