using System;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>The study form as the ribbon's study menus open it (MainWindow.mnuWPFChartMovingAvg_Click).</summary>
    public partial class frmStudy
    {
        /// <summary>Sets the panel up for a new study: the index choice starts empty (the moving average then sets its own).</summary>
        public void InitializePanel()
        {
            cmbIndexList.Text = string.Empty;
        }

        /// <summary>Shows the form without an owner; isModify tells a study being changed from a new one, which the form does not tell apart.</summary>
        public void Show(bool isModify)
        {
            Show();
        }

        /// <summary>Shows the study and average type just set in the combos (the form keeps no per-study settings to load).</summary>
        public void SetValueInStudy(object sender, EventArgs e)
        {
            Refresh();
        }
    }

    /// <summary>The chart's context menu add-ons.</summary>
    public static partial class ContextMenuControl
    {
        /// <summary>Records that the chart opened an add-on (the action names which) in the log.</summary>
        public static void LoadRecentlyOpenedGraphAddon(GraphContainer chart, Global.Constants.ActionName action)
        {
            Global.GeneralEvents.Reference.Debug(chart, action);
        }
    }
}
