using System;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>The study form as the ribbon's study menus open it (MainWindow.mnuWPFChartMovingAvg_Click).</summary>
    public partial class frmStudy
    {
        /// <summary>
        /// Sets the panel up for a new study: the study page in front, no graph being edited, the index choice empty,
        /// the first pane option and the study's lines chosen, and the default period, average type and input.
        /// </summary>
        public void InitializePanel()
        {
            this.kb = string.Empty;
            this.tabControl.SelectedTab = this.tabPage1;
            this.cmbIndexList.Text = string.Empty;
            this.txtAvgPeriod.Text = "10";
            this.E();
            this.F();
            if (this.dl.Controls.Count > 0)
            {
                ((RadioButton)this.dl.Controls[0]).Checked = true;
            }
            this.dk.Checked = true;
            this.kf.Checked = true;
            this.kg.Checked = true;
            this.kh.Checked = true;
            this.cg.Text = string.Empty;
        }

        /// <summary>Shows the form without an owner; isModify tells every study form whether a study is being changed (isModifyStudy).</summary>
        public void Show(bool isModify)
        {
            frmStudy.isModifyStudy = isModify;
            Show();
        }

        /// <summary>
        /// Reads the study and average type just set in the combos (with the period and input) and shows the caption of
        /// the study they make; the add button is enabled only for a study the dialog can make.
        /// </summary>
        public void SetValueInStudy(object sender, EventArgs e)
        {
            IStudy study = this.BuildStudy(Convert.ToString(this.cmbStudy.SelectedItem ?? this.cmbStudy.Text));
            this.cg.Text = study == null ? string.Empty : study.StudyName;
            this.stiBAdd.Enabled = study != null;
        }

        /// <summary>
        /// The study of a name with the dialog's input, period and average type as its parameters (Input, AvgPeriod,
        /// AvgType): the moving average (Constants.StudyType.MovingAverage, or the ribbon's MOVING_AVG_STUDY), the
        /// study whose parameters these controls are; null for another name, or when the study refuses the values.
        /// </summary>
        public IStudy BuildStudy(string studyName)
        {
            uint period;
            Constants.AverageType averageType;
            if ((studyName != Constants.StudyType.MovingAverage.ToString() && studyName != Constants.MOVING_AVG_STUDY)
                || !uint.TryParse(this.txtAvgPeriod.Text, out period) || !Enum.TryParse(this.cmbAvgType.Text, out averageType))
            {
                return null;
            }
            IStudy study = new MovingAverage();
            study.Parameter.SetValue("Input", Convert.ToString(this.cmbInput.SelectedItem));
            study.Parameter.SetValue("AvgPeriod", period);
            study.Parameter.SetValue("AvgType", averageType);
            return study.ValidateParamter() ? study : null;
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
