using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy
    {
        /// <summary>Whether the dialog was opened from the chart's own add item (its study is preset).</summary>
        private bool isAddStudyLabel;

        /// <summary>Whether the study chosen is drawn over the price graph (overlay) rather than in a pane of its own.</summary>
        public bool IsOverLayStudy { get; private set; }

        /// <summary>Whether the dialog adds studies to the chart.</summary>
        public bool IsStudyEnabled { get; private set; }

        /// <summary>The chart the dialog adds studies to, under the names the dialog reads it by (its field, its GraphContainer property and its Tag).</summary>
        public void SetGraph(GraphContainer graph)
        {
            this.graphContainer = graph;
            this.GraphContainer = graph;
            this.Tag = graph;
        }

        /// <summary>Lets the dialog add studies to the chart, or not (its add button).</summary>
        public void SetGEventEnableStudy(bool isEnabled)
        {
            this.IsStudyEnabled = isEnabled;
            this.stiBAdd.Enabled = isEnabled;
        }

        /// <summary>Readies the dialog before it is shown: its study list is filled again.</summary>
        public void ShowForm()
        {
            this.RefreshStudyList();
        }

        /// <summary>Shows the dialog over the chart.</summary>
        public void SetFormLocation()
        {
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Marks the dialog as opened from the chart's own add item.</summary>
        public void SetIsAddStudyLable(bool isAddStudy)
        {
            this.isAddStudyLabel = isAddStudy;
        }

        /// <summary>Draws the study chosen over the price graph (overlay), or in a pane of its own: the add button reads it from the pane option (dk).</summary>
        public void SetGEventAddStudyOverLayStudy(bool isOverLay)
        {
            this.IsOverLayStudy = isOverLay;
            this.dk.Checked = isOverLay;
        }

        /// <summary>Sets the dialog back after it closed: not opened from the add item, no overlay, the study list free.</summary>
        public void ResetStudy()
        {
            this.isAddStudyLabel = false;
            this.IsOverLayStudy = false;
            this.cmbStudy.Enabled = true;
        }
    }
}
