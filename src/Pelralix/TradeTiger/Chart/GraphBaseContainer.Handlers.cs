using A;
using Pelralix.TradeTiger.Chart.UserControl;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Forms;
using static Pelralix.TradeTiger.Chart.WinFormChartConstant;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Handlers of the chart's tool strip, which the designer (GraphBaseContainer.InitializeComponent) wires.
    /// </summary>
    public partial class GraphBaseContainer
    {
        private void tsTrendLineMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = anz;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.TrendLine);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsTrendLineMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// The click may come from a non-UI thread. BeginInvoke posts ShowMyAnalysis to the
        /// control's thread without waiting for it to finish.
        /// </summary>
        public void tsMyAnalysis_Click(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    ShowMyAnalysis(e);
                }));
            }
            else
            {
                ShowMyAnalysis(e);
            }
        }
    }
}
