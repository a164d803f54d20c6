using System;

namespace Pelralix.TradeTiger.Chart
{
    // GraphDesigner's Name (from GraphDesigner.5) and GraphType, Position, Proportion, HOSTGRAPHNAME (from GraphDesigner.12),
    // moved unchanged out of those pieces, which wait on members of another version: the fields piece
    // GraphDesigner_PropertiesOnly sets and reads them through these properties.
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
