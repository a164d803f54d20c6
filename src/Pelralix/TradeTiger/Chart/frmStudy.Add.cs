using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// What the add button's handler (frmStudy.stiBAdd_Click) reads from the window: its state
    /// classes (AUF: the three pens and the chart; BUF: a study placed by a queued work item; CUF: the pane being
    /// edited), its predicates (b), the caption, pane and strike texts and the checks it runs before a study is added.
    /// </summary>
    public partial class frmStudy
    {
        /// <summary>The pens of the study's lines and the chart the study goes on.</summary>
        private sealed class AUF
        {
            public Pen A;
            public Pen B;
            public Pen C;
            public GraphContainer bgd;
        }

        /// <summary>A study placed on the chart whose values are computed later, off the window's thread.</summary>
        private sealed class BUF
        {
            public AUF bgf;
            public IStudy bge;

            /// <summary>The study computes over the chart's bars and the chart is drawn again.</summary>
            public void A(object state)
            {
                bge.AddData(new List<GraphDataItem>(bgf.bgd.ChartBaseData));
                bge.Calculate();
                bgf.bgd.Invalidate();
            }
        }

        /// <summary>The pane being edited.</summary>
        private sealed class CUF
        {
            public GraphDesigner bgg;

            /// <summary>A pane drawn on the edited one.</summary>
            public bool A(GraphDesigner pane)
            {
                return pane != bgg && pane.HOSTGRAPHNAME == bgg.Name;
            }
        }

        /// <summary>The handler's predicates over the chart's pane keys and panes, its tools and the PE band values.</summary>
        private sealed class b
        {
            public static readonly b bgh = new b();

            /// <summary>A PE band's pane.</summary>
            public bool A(string key) { return key.Contains(WinFormChartConstant.GraphType.PEBand.ToString()); }
            /// <summary>A TZI candle marker's pane.</summary>
            public bool B(string key) { return key.Contains(WinFormChartConstant.GraphType.TZICandle.ToString()); }
            /// <summary>A TZI plus marker's pane.</summary>
            public bool C(string key) { return key.Contains(WinFormChartConstant.GraphType.TZIPlus.ToString()); }
            /// <summary>A trending open interest pane.</summary>
            public bool A(GraphDesigner pane) { return pane.GraphType == WinFormChartConstant.GraphType.TrendingOI; }
            /// <summary>An open interest support and resistance pane.</summary>
            public bool B(GraphDesigner pane) { return pane.GraphType == WinFormChartConstant.GraphType.OISupportResistance; }
            /// <summary>A PE band pane.</summary>
            public bool A(KeyValuePair<string, GraphDesigner> pane) { return pane.Value.GraphType == WinFormChartConstant.GraphType.PEBand; }
            /// <summary>A pane on a scale of its own.</summary>
            public bool B(KeyValuePair<string, GraphDesigner> pane) { return pane.Value.IsOwnScalling; }
            /// <summary>The volume pane.</summary>
            public bool C(KeyValuePair<string, GraphDesigner> pane) { return pane.Value.GraphType == WinFormChartConstant.GraphType.Volume; }
            /// <summary>A zone tool (the XLT zones' tools).</summary>
            public bool A(ITool tool) { return tool is ZoneRectangleNew; }
            /// <summary>A letter tool (the ATR trailing stop's label).</summary>
            public bool B(ITool tool) { return tool is LetterNew; }
            /// <summary>A PE band value that is not set.</summary>
            public bool A(float value) { return value <= 0; }
        }

        /// <summary>
        /// Keeps the chart's studies in its key (the study list saved with the chart): the keys of its study panes and
        /// their captions.
        /// </summary>
        public void saveStudyInfo()
        {
            GraphDesigner[] studies = this.graphContainer.graphInstContainer.Values.Where(pane => pane.Param is IStudy).ToArray();
            this.graphContainer.GraphKey.StudyList = string.Join(",", studies.Select(pane => pane.Name));
            this.graphContainer.GraphKey.StudyInfo = string.Join(",", studies.Select(pane => pane.GCAPTION));
        }

        /// <summary>The strikes the open interest study plots, joined by commas.</summary>
        private string A()
        {
            return string.Join(",", this.fd);
        }

        /// <summary>A study's caption: its name with its parameters (StudyName), or the name alone without a study.</summary>
        private string A(string studyName, IStudy study)
        {
            return study == null ? studyName : study.StudyName;
        }

        /// <summary>The key of the chart's price pane (the first pane), where a study drawn over the prices goes.</summary>
        private string A(GraphContainer chart)
        {
            return chart.graphInstContainer.Keys.FirstOrDefault();
        }

        /// <summary>The period given is a whole number above zero; otherwise the user is told and nothing is added.</summary>
        private bool B(string studyName, bool isAdd)
        {
            int period;
            if (int.TryParse(this.txtAvgPeriod.Text, out period) && period > 0)
            {
                return true;
            }
            MessageBox.Show("Enter a whole number above zero as the period of " + studyName, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE,
                MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>The chart's studies may be changed (the user's modules do not block them).</summary>
        private bool nug(string studyName)
        {
            return this.graphContainer != null && this.graphContainer.isStudyape_allowed();
        }

        /// <summary>The chart holds bars for the study to compute over; otherwise the user is told.</summary>
        private bool nui(string studyName)
        {
            if (this.graphContainer != null && this.graphContainer.ChartBaseData.Count > 0)
            {
                return true;
            }
            MessageBox.Show("The chart has no bars yet for " + studyName);
            return false;
        }

        /// <summary>Every PE band value is set (above zero); the message flag shows the user when one is not.</summary>
        private bool E(bool showMessage)
        {
            bool valid = this.nn.Count > 0 && this.nn.Values.All(value => value > 0);
            if (!valid && showMessage)
            {
                MessageBox.Show("Enter every PE band value");
            }
            return valid;
        }
    }
}
