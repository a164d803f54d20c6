namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// The pane the study is drawn in, counted from the price pane; GraphContainer.HideStudy sets 0 for a
        /// hidden study and UnHideStudy picks the pane again.
        /// </summary>
        public int paneOrder { get; set; }

        /// <summary>The pane the study is drawn in (paneOrder).</summary>
        public int Order
        {
            get { return paneOrder; }
        }

        /// <summary>The number of panes a sub-chart study takes (1).</summary>
        public int SubplaneSize { get; set; } = 1;

        /// <summary>The key of the study this study is grouped under (empty when none).</summary>
        public string StudyGroup { get; set; } = string.Empty;

        /// <summary>"Overlay" for a study drawn over another graph; empty for one drawn in its own pane.</summary>
        public string StudyType
        {
            get { return IsSelfGraph ? string.Empty : "Overlay"; }
        }
    }
}
