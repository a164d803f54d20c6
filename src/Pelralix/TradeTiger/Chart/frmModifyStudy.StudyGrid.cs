using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmModifyStudy
    {
        /// <summary>Whether the dialog lists the chart's 20 first studies only.</summary>
        private bool isTop20Style;

        /// <summary>Whether the dialog can be used.</summary>
        public bool IsEnabled
        {
            get { return this.Enabled; }
        }

        /// <summary>The number of studies on the chart (Tag), the price graph aside.</summary>
        public int StudyCount
        {
            get
            {
                GraphContainer chart = this.Tag as GraphContainer;
                if (chart == null)
                {
                    return 0;
                }
                int count = 0;
                foreach (string key in chart.graphInstContainer.Keys)
                {
                    if (key != "PRICEBAR_1")
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>The chart whose studies the dialog modifies or removes (kept in Tag, as the dialog reads it).</summary>
        public void SetGraph(GraphContainer graph)
        {
            this.Tag = graph;
        }

        /// <summary>Lists the chart's studies (the price graph aside) in the dialog's modify list.</summary>
        public void FillStudyGrid()
        {
            resetAllIndicators();
            GraphContainer chart = this.Tag as GraphContainer;
            if (chart == null)
            {
                return;
            }
            int index = 0;
            foreach (string key in chart.graphInstContainer.Keys)
            {
                if (key == "PRICEBAR_1" || index >= pnlModifyStudy.Controls.Count || (isTop20Style && index >= 20))
                {
                    continue;
                }
                RadioButton item = (RadioButton)pnlModifyStudy.Controls[index++];
                item.Text = key;
                item.Tag = key;
                item.Visible = true;
            }
        }

        /// <summary>Lists the chart's 20 first studies only, or all.</summary>
        public void SetTop20Style(bool isTop20)
        {
            this.isTop20Style = isTop20;
        }
    }
}
