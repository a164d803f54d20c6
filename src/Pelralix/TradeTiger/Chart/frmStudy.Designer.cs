using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Utilities;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The study window's designer and the set-up steps its constructor calls:
    /// B (InitializeComponent) makes the controls the window names; nuc, E and F
    /// fill the study, average type and input lists; QB and RB filter the keys of the two value boxes re and rf;
    /// Y is the study settings page's (dj) handler.
    /// </summary>
    public partial class frmStudy
    {
        // Controls the window reads under their obfuscated names (its constructor and the add button's stiBAdd_Click):
        // colour swatches (their back colour is a line's colour), show-line and option check boxes, line widths,
        // the open interest options and the pane choices.
        private TextBox re, rf, wf, we, wx, ww, em, el, ql, qn;
        private TabPage dj;
        private Label cg;
        private Panel dl;
        private CheckBox dk, ef, kf, kg, kh, op, kn, ko, kp, kq, kr, vu, vv, vw, vx, vy, vz, wb, xa, xb, xc, xd, xe, xl, xp, xq, zd, ze, zf, zg;
        private NumericUpDown kc, kd, ke, aab, aah, zh, zi, zj, zk;
        private RadioButton aad, aaf, aai, aam, aan, zz;
        private ComboBox aac, aao;
        private Button dy, dz, et, eu, om, pt, pg, kj, kk, kl, km, vp, vq, vr, vs, vt, xf, xi, xj, xk, xm, xn, xo, xs, xt, xu, xv, xw, xz, yb, zp, zq, zr, zs;

        /// <summary>The graph being edited (its key in the chart's graphInstContainer); empty while a study is added.</summary>
        private string kb = string.Empty;
        /// <summary>Exchange and scrip of the price-relative chart's compared scrip.</summary>
        private string ev, eq;
        /// <summary>The strikes (scrip codes) and their details the open interest study plots.</summary>
        private List<string> fd = new List<string>();
        private List<StrikePriceDetails> ff = new List<StrikePriceDetails>();
        /// <summary>The PE band values by key.</summary>
        private Dictionary<int, float> nn = new Dictionary<int, float>();

        /// <summary>
        /// InitializeComponent: the study page (study, average type, period, input, index, pane choices, line colours
        /// and widths, own scaling, add, default and save), the candle page, the study settings page (dj) with the
        /// options of the other studies, the colour dialog and the tool tip. The add button runs stiBAdd_Click and a
        /// new study in the list loads its values (SetValueInStudy).
        /// </summary>
        private void B()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.colorDialog = new ColorDialog();
            this.tabControl = new TabControl { Dock = DockStyle.Fill };
            this.tabPage1 = new TabPage("Study");
            this.tabPage2 = new TabPage("Candles");
            this.dj = new TabPage("Settings") { Name = "dj" };
            this.cmbStudy = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            this.cmbAvgType = new ComboBox { Width = 120 };
            this.cmbInput = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
            this.cmbIndexList = new ComboBox { Width = 120 };
            this.txtAvgPeriod = new TextBox { Text = "10", Width = 50 };
            this.chkOwnScaling = new CheckBox { Text = "Own scaling" };
            this.numericUpDownForcom = new NumericUpDown { Minimum = 1, Maximum = 10, Value = 1, Width = 50 };
            this.cg = new Label { AutoSize = true };
            this.dk = new CheckBox { Text = "On the pane", Checked = true };
            this.dl = new Panel { Height = 24 * gTotStudyCount, Width = 200 };
            for (int i = gTotStudyCount - 1; i >= 0; i--)
            {
                this.dl.Controls.Add(new RadioButton { Dock = DockStyle.Top, Checked = i == 0 });
            }
            this.dy = Swatch(Color.Green); this.dz = Swatch(Color.Red); this.et = Swatch(Color.Blue); this.eu = Swatch(Color.Orange);
            this.kf = Shown(); this.kg = Shown(); this.kh = Shown(); this.ef = new CheckBox { Text = "Same colour", AutoSize = true };
            this.kc = Width1(); this.ke = Width1(); this.kd = Width1();
            this.stiBAdd = new Button { Text = "Add" };
            this.stiBDefault = new Button { Text = "Default" };
            this.stiBSave = new Button { Text = "Save" };
            this.re = new TextBox { Width = 50 };
            this.ql = Value(); this.qn = Value();
            this.rf = new TextBox { Width = 50 };
            this.tabPage1.Controls.Add(Flow(this.cmbStudy, this.cmbInput, this.txtAvgPeriod, this.cmbAvgType, this.cmbIndexList, this.re, this.rf,
                this.dl, this.dk, this.ef, this.dy, this.kf, this.kc, this.dz, this.kg, this.ke, this.et, this.kh, this.kd, this.eu,
                this.numericUpDownForcom, this.chkOwnScaling, this.cg, this.stiBAdd, this.stiBDefault, this.stiBSave));

            this.treeCandleStick = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
            this.label23 = new Label { AutoSize = true };
            this.cmbRenkoStyle = new ComboBox { Width = 120 };
            this.txbRenkoBrickSize = new TextBox { Width = 50 };
            this.numericATRlength = new NumericUpDown { Width = 50 };
            this.numericPerATR = new NumericUpDown { Width = 50 };
            this.tabPage2.Controls.Add(this.treeCandleStick);
            this.tabPage2.Controls.Add(Flow(this.label23, this.cmbRenkoStyle, this.txbRenkoBrickSize, this.numericATRlength, this.numericPerATR));

            // The options of the other studies: open interest (series, strike, ranges, lines), price relative,
            // exhaustion candle, zones, TZI markers, trend indicator and compare chart.
            this.aao = new ComboBox { Width = 120 }; this.aac = new ComboBox { Width = 120 };
            this.wf = Value(); this.we = Value(); this.wx = Value(); this.ww = Value(); this.em = Value(); this.el = Value();
            this.aab = Width1(); this.aah = Width1(); this.zh = Width1(); this.zi = Width1(); this.zj = Width1(); this.zk = Width1();
            this.aad = new RadioButton(); this.aaf = new RadioButton(); this.aai = new RadioButton();
            this.aam = new RadioButton(); this.aan = new RadioButton(); this.zz = new RadioButton();
            this.zd = Shown(); this.ze = Shown(); this.zf = Shown(); this.zg = Shown(); this.op = Shown();
            this.kn = Shown(); this.ko = Shown(); this.kp = Shown(); this.kq = Shown(); this.kr = Shown();
            this.vu = Shown(); this.vv = Shown(); this.vw = Shown(); this.vx = Shown(); this.vy = Shown(); this.vz = Shown(); this.wb = Shown();
            this.xa = Shown(); this.xb = Shown(); this.xc = Shown(); this.xd = Shown(); this.xe = Shown(); this.xl = Shown(); this.xp = Shown(); this.xq = Shown();
            this.om = Swatch(Color.Yellow); this.pt = Swatch(Color.Gray); this.pg = Swatch(Color.White);
            this.kj = Swatch(Color.Green); this.kk = Swatch(Color.Red); this.kl = Swatch(Color.LightGreen); this.km = Swatch(Color.LightCoral);
            this.vp = Swatch(Color.Green); this.vq = Swatch(Color.LightGreen); this.vr = Swatch(Color.Red); this.vs = Swatch(Color.LightCoral); this.vt = Swatch(Color.Yellow);
            this.xf = Swatch(Color.Green); this.xi = Swatch(Color.LightGreen); this.xj = Swatch(Color.Red); this.xk = Swatch(Color.LightCoral);
            this.xm = Swatch(Color.Blue); this.xn = Swatch(Color.Orange); this.xo = Swatch(Color.Purple);
            this.xs = Swatch(Color.Green); this.xt = Swatch(Color.Red); this.xu = Swatch(Color.Blue); this.xv = Swatch(Color.LightGreen); this.xw = Swatch(Color.LightCoral);
            this.xz = Swatch(Color.Green); this.yb = Swatch(Color.Red);
            this.zp = Swatch(Color.Green); this.zq = Swatch(Color.Red); this.zr = Swatch(Color.Blue); this.zs = Swatch(Color.Yellow);
            this.dj.Controls.Add(Flow(this.aao, this.aac, this.wf, this.we, this.wx, this.ww, this.aab, this.aah, this.aad, this.aaf, this.aai,
                this.aam, this.aan, this.zz, this.zd, this.ze, this.zf, this.zg, this.zh, this.zi, this.zj, this.zk, this.zp, this.zq, this.zr, this.zs,
                this.em, this.el, this.ql, this.qn, this.op, this.om, this.pt, this.pg, this.kj, this.kk, this.kl, this.km, this.kn, this.ko, this.kp, this.kq, this.kr,
                this.vp, this.vq, this.vr, this.vs, this.vt, this.vu, this.vv, this.vw, this.vx, this.vy, this.vz, this.wb,
                this.xa, this.xb, this.xc, this.xd, this.xe, this.xf, this.xi, this.xj, this.xk, this.xl, this.xm, this.xn, this.xo, this.xp, this.xq,
                this.xs, this.xt, this.xu, this.xv, this.xw, this.xz, this.yb));

            this.tabControl.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2, this.dj });
            this.Controls.Add(this.tabControl);
            this.ClientSize = new Size(640, 420);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.stiBAdd.Click += new EventHandler(this.stiBAdd_Click);
            this.cmbStudy.SelectedIndexChanged += new EventHandler(this.SetValueInStudy);
            this.dy.Click += new EventHandler(this.btnMaHigh_Click);
            this.dz.Click += new EventHandler(this.btnMaLow_Click);
        }

        private static Button Swatch(Color color)
        {
            return new Button { BackColor = color, Width = 24, FlatStyle = FlatStyle.Flat };
        }

        private static CheckBox Shown()
        {
            return new CheckBox { Checked = true, AutoSize = true };
        }

        private static NumericUpDown Width1()
        {
            return new NumericUpDown { Minimum = 1, Maximum = 10, Value = 1, Width = 50 };
        }

        private static TextBox Value()
        {
            return new TextBox { Text = "0", Width = 50 };
        }

        private static FlowLayoutPanel Flow(params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            panel.Controls.AddRange(controls);
            return panel;
        }

        /// <summary>The study list: the study types of the program's study library (Constants.StudyType).</summary>
        private void nuc()
        {
            this.cmbStudy.Items.Clear();
            this.cmbStudy.Items.AddRange(Enum.GetNames(typeof(Constants.StudyType)));
        }

        /// <summary>The average types of the moving averages (Constants.AverageType).</summary>
        private void E()
        {
            this.cmbAvgType.Items.Clear();
            this.cmbAvgType.Items.AddRange(Enum.GetNames(typeof(Constants.AverageType)));
            this.cmbAvgType.Text = Constants.AverageType.Simple.ToString();
        }

        /// <summary>The prices a study is computed on; the close is chosen.</summary>
        private void F()
        {
            this.cmbInput.Items.Clear();
            this.cmbInput.Items.AddRange(new object[] { "CLOSE", "OPEN", "HIGH", "LOW" });
            this.cmbInput.SelectedIndex = 0;
        }

        /// <summary>The settings page is entered: it shows the values of the study chosen.</summary>
        private void Y(object sender, EventArgs e)
        {
            this.SetValueInStudy(sender, e);
        }

        /// <summary>Key filter of the first value box: digits only.</summary>
        private void QB(object sender, KeyPressEventArgs e)
        {
            UserInputManager.OnFilterNumeric(sender, e);
        }

        /// <summary>Key filter of the second value box: digits and one decimal point.</summary>
        private void RB(object sender, KeyPressEventArgs e)
        {
            UserInputManager.OnFilterDecimal(sender, e);
        }
    }
}
