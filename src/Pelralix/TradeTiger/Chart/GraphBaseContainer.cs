/*
 * Hosts the chart area as a Windows Forms user control that fills its parent and wraps the
 * embedded anz chart container. The constructor builds the designer components and resets the
 * shared graph tool selection. It shows the stock investor menu only when the user's module map
 * grants the research module, and creates two timers (3000 ms and 1000 ms) without starting them.
 * Their Elapsed handlers run off the UI thread, take a shared static lock and marshal work onto
 * the UI thread with Invoke. The update button mirrors anz's refresh button state before
 * redrawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite;
using System.Timers;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of this control; both Elapsed handlers
        /// take it, so at most one timer callback at a time is inside Invoke across all instances.
        /// </summary>
        private static readonly object timerSync = new object();

        GraphContainer graphContainer;

        private List<string> nameList = new List<string>();

        private int sequenceCounter = 3;

        public int atcCallIndex;

        public System.Timers.Timer TmpCBTimer;

        public int IgCallIndex
        {
            set { _IgCallIndex = value; }
            get { return _IgCallIndex; }
        }
        
        public int XltOptCallIndex
        {
            set { xltOptCallIndex = value;  }
            get { return xltOptCallIndex; }
        }

        public int AtcCallIndex
        {
            set { atcCallIndex = value; }
            get { return atcCallIndex; }
        }

        /// <summary>
        /// The getter reads the chart book menu item's text directly; the setter assigns only when
        /// the new value differs from the current text.
        /// </summary>
        public string CurrentCBName
        {
            get { return chartBookNameToolStripMenuItem.Text; }
            set
            {
                if (chartBookNameToolStripMenuItem.Text != value)
                    chartBookNameToolStripMenuItem.Text = value;
            }
        }

        public event OnChangeScripForIgniteHandler OnChangeScripForIgnite;

        /// <summary>
        /// These start as empty arrays rather than null, so Length reads 0 until they are assigned.
        /// </summary>
        public string[] strategyInfoArr = new string[] { };
        public string[] strategyInfoStudyWiseArr = new string[] { };
        public string[] strategyInfoDollorArr = new string[] { };

        public GraphBaseContainer()
        {
            InitializeComponent();
            toolStripChartToolsMenuVisible.Height = 50;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            // The assignment goes through the GraphTool type rather than an instance, so each new
            // control resets the one shared selection to Select.
            GraphTool.indicatorType = IndicatorType.Select;
            // The designer-created anz container is kept in graphContainer.
            graphContainer = anz;
            // Checking the key before indexing avoids a KeyNotFoundException; a user with no
            // research entry is treated the same as one whose entry is false.
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ResearchModule))
            {
                if (UserInfo.DicModule[Constants.eAccessModule.ResearchModule])
                {
                    stockInvestorToolStripMenuItem.Visible = true;
                }
                else
                {
                    stockInvestorToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                stockInvestorToolStripMenuItem.Visible = false;
            }
            SetPortfolioWatchlist();
            // Neither timer is started here, and nothing fires until Start is called elsewhere;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
            CBTimer = new System.Timers.Timer(3000);
            CBTimer.Elapsed += new ElapsedEventHandler(OnCBTimer_Elapsed);
            TmpCBTimer = new System.Timers.Timer(1000);
            TmpCBTimer.Elapsed += new ElapsedEventHandler(opnTimer_Elapsed);
        }

        void opnTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                lock (timerSync)
                {
                    // Invoke fails when the window handle does not exist yet or has been
                    // destroyed, so the tick is dropped in that case instead.
                    if (!this.IsHandleCreated)
                        return;
                    // Invoke is synchronous: the timer thread holds timerSync until winRefresh has
                    // finished on the UI thread.
                    this.Invoke(new MethodInvoker(winRefresh));
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through GeneralEvents with a numbered code, the message
                // and the stack trace, and are not rethrown to the timer.
                GeneralEvents.Reference.Raise(null, "Error 631," + ex.Message + "\nStackTrace=" + ex.StackTrace);
            }
        }

        public void OnCBTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                lock (timerSync)
                {
                    if (!this.IsHandleCreated)
                        return;
                    // The same pattern as the 1000 ms handler applies, but every 3000 ms this runs
                    // BindCurrentScrip on the UI thread.
                    this.Invoke(new MethodInvoker(BindCurrentScrip));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Raise(null, "Error 632," + ex.Message + "\nStackTrace=" + ex.StackTrace);
            }
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // With no charts in the content panel, the user gets a message and nothing is
                // refreshed.
                if (ChartContentContainer.ContentPanel.Controls.Count == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("No Chart available under current profile.");
                    return;
                }
                // The check state and tooltip are copied from anz's refresh button before
                // redrawing, so this toolbar's button shows the same state.
                this.tsUpdate.Checked = anz.tsRefresh.Checked;
                this.tsUpdate.ToolTipText = anz.tsRefresh.ToolTipText;
                // Refresh repaints this control first, and only then is RefreshChart called.
                this.Refresh();
                RefreshChart();
            }
            catch (Exception ex)
            {
                // Unlike the timer handlers, this handler passes itself as the sender and reports
                // the whole exception text.
                GeneralEvents.Reference.Raise(this, "Error 633:" + ex.ToString());
            }
        }

        private System.Windows.Forms.ToolStripMenuItem scanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartBookNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem1;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem2;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem3;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem4;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem5;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem6;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem7;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem8;
        private System.Windows.Forms.ToolStripMenuItem tsIGToolsItem9;
        private System.Windows.Forms.ToolStripButton toolButton1;
        private System.Windows.Forms.ToolStripButton toolButton2;
        private System.Windows.Forms.ToolStripButton toolButton3;
        private System.Windows.Forms.ToolStripButton toolButton4;
        private System.Windows.Forms.ToolStripSeparator toolSeparator1;
        private System.Windows.Forms.ToolStripButton toolButton5;
        private System.Windows.Forms.ToolStripButton toolButton6;
        private System.Windows.Forms.ToolStripButton toolButton7;
        private System.Windows.Forms.ToolStripSeparator toolSeparator2;
        private System.Windows.Forms.ToolStripButton toolButton8;
        private System.Windows.Forms.ToolStripButton toolButton9;
        private System.Windows.Forms.ToolStripButton toolButton10;
        private System.Windows.Forms.ToolStripButton toolButton11;
        private System.Windows.Forms.ToolStripButton toolButton12;
        private System.Windows.Forms.ToolStripSeparator toolSeparator3;
        private System.Windows.Forms.ToolStripButton toolButton13;
        private System.Windows.Forms.ToolStripButton toolButton14;
        private System.Windows.Forms.ToolStripButton toolButton15;
        private System.Windows.Forms.ToolStripSeparator toolSeparator4;
        private System.Windows.Forms.ToolStripButton toolButton16;
        private System.Windows.Forms.ToolStripButton toolButton17;
        private System.Windows.Forms.ToolStripButton toolButton18;
        private System.Windows.Forms.ToolStripMenuItem extraMenuItem;
        private System.Windows.Forms.ToolStripButton toolButton19;
    }
}
