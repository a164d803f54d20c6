/*
 * This dialog changes a chart's bar interval in three ways, all through the GraphContainer held in
 * _oGraphContainer. Minute buttons and a typed minute count call ChangeBarPeriodickness, period
 * buttons from D to Y call CalculatePeriodicChange, and range buttons call ChangeScale and then
 * ProblemEditPeriod with a day count. A date mode, reached through User Defined, sends the picked
 * start date to Plotting. The constructor sets a first date window and opens in custom-minute
 * mode; SetNow then runs on Load and narrows the earliest date and the enabled range buttons from
 * the chart-days setting or the user's modules. The title controls pass left presses to the
 * ReleaseCapture and SendMessage pair, so the window can be dragged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;


namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// A small frameless-style dialog for choosing bar intervals. The minute buttons come from
    /// saved presets, and the earliest date that can be picked is limited by the subscription.
    /// </summary>
    public partial class IntervalSeletion : Form
    {
        #region Variable

        /// <summary>
        /// The chart every button acts on. The constructor sets it and SetParentGraph can replace
        /// it; SetNow reads its ChartData.LastDate on Load, so it must be set by then.
        /// </summary>
        private GraphContainer _oGraphContainer;

        /// <summary>
        /// The constants used with SendMessage when the window is dragged from the custom title
        /// panel.
        /// </summary>
        public const int buttonDown = 161;
        /// <summary>
        /// Passed as the wParam of the SendMessage call in IntervalSeletion_MouseDown, with
        /// buttonDown as the message.
        /// </summary>
        public const int caption = 2;
        /// <summary>
        /// The minute row: presets 0 to 60, the custom-minute box, its Ok button and the start-date
        /// picker, all docked inside a top-docked panel.
        /// </summary>
        public Panel panel1;
        /// <summary>
        /// Custom title bar. Its MouseDown handler, and the handlers of formIcon and lblTitleName,
        /// go to IntervalSeletion_MouseDown, so pressing any of them drags the window.
        /// </summary>
        public Panel titlePanel;
        public Label lblClose;
        public PictureBox settingIcon;
        public Label lblTitleName;
        public PictureBox formIcon;
        /// <summary>
        /// The second row: range buttons, period buttons, and the Plot and User Defined buttons
        /// that share one place.
        /// </summary>
        public Panel panel2;
        /// <summary>
        /// Q, M, W, D, HY and Y are period buttons. 1D, 5D, 30D and 90D are range buttons, and
        /// SetNow may disable some of them.
        /// </summary>
        public Button btnQuarterly;
        public Button btnMonthly;
        public Button btnWeekly;
        public Button btnDaily;
        public Button btn5day;
        public Button btn1D;
        public Button btnYearly;
        public Button btnHalfYearly;
        public Button btn30Day;
        public Button btnPlot;
        private IContainer components;
        /// <summary>
        /// Custom minute count, applied either with Enter (PreviewKeyDownHandler) or with btnOk
        /// (btnCustomDayOk_Click).
        /// </summary>
        private TextBox tbcCustomDay;
        public Button btnUD;
        public Button btn90Day;
        public Button btnOk;
        /// <summary>
        /// Its allowed range runs from the chart's last date minus the allowed days up to today.
        /// Only btnPlot_Click reads its value.
        /// </summary>
        private DateTimePicker dtpStartDate;

        #endregion

        #region Function

        /// <summary>
        /// Used with ReleaseCapture to start a window drag from the custom title controls.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        #endregion

        #region Constructor

        /// <summary>
        /// Takes the chart container that the dialog will drive. parent.ChartData is read here for
        /// the date floor, so it must already hold data.
        /// </summary>
        public IntervalSeletion(GraphContainer parent)
        {
            try
            {
                // Must run first, because every control used below is created inside it.
                InitializeComponent();

                // DateTimePicker throws if MinDate is set above MaxDate, so the upper bound is set
                // first.
                dtpStartDate.MaxDate = GeneralFunctions.GetCurrentDate().Date;
                // The constructor uses a fixed 30-day floor. SetNow replaces it on load with the
                // limit allowed by the subscription.
                long lStartDate = GeneralFunctions.GetPreviousDate(parent.ChartData.LastDate, 30, true);
                // GetPreviousDate gives its result as a long, which ConvertToDateTime turns back
                // into a DateTime for MinDate.
                dtpStartDate.MinDate = GeneralFunctions.ConvertToDateTime(Convert.ToInt64(lStartDate.ToString()));
                dtpStartDate.Value = dtpStartDate.Value;

                _oGraphContainer = parent;
                // The dialog opens in custom-minute mode: the date picker is locked and Plot is
                // hidden until User Defined is pressed.
                btnPlot.Visible = false;
                dtpStartDate.Enabled = false;

                tbcCustomDay.Visible = true;
                // Gives the custom-minute box focus, so the user can type a value and press Enter
                // at once.
                tbcCustomDay.Select();
                btnUD.Visible = true;

            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the form can still open with the picker
                // unbounded.
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, null, "IntervalSeletion() -> " + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion

        #region Delegate

        /// <summary>
        /// Disposes the components container, which owns toolTip1, before the base form cleans up
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Works together with KeyPreview set in InitializeComponent, so Escape closes the dialog
        /// even while a child control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the dialog. The key is still passed on to the base handler.
            if (keyData == (Keys.Escape))
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// The three top-docked panels are added in the order panel2, panel1, titlePanel. WinForms
        /// docks the last-added control first, so the rows stack as title, minutes, then ranges and
        /// periods. The lines after ResumeLayout place the icons from the final sizes. With a title
        /// height of 25, formIcon sits at (3,3) with size 18x18 (25*0.75 = 18.75, truncated), and
        /// settingIcon is 17x17 at y = 5. lblClose is 25 wide and sits 5 pixels in from the right
        /// edge (25*0.2).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntervalSeletion));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.tbcCustomDay = new System.Windows.Forms.TextBox();
            this.cmdSixty = new System.Windows.Forms.Button();
            this.cmdThirty = new System.Windows.Forms.Button();
            this.cmdFifteen = new System.Windows.Forms.Button();
            this.cmdTen = new System.Windows.Forms.Button();
            this.cmdFive = new System.Windows.Forms.Button();
            this.cmdThree = new System.Windows.Forms.Button();
            this.cmdOne = new System.Windows.Forms.Button();
            this.cmdZero = new System.Windows.Forms.Button();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.btnUD = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnPlot = new System.Windows.Forms.Button();
            this.btnYearly = new System.Windows.Forms.Button();
            this.btnHalfYearly = new System.Windows.Forms.Button();
            this.btnQuarterly = new System.Windows.Forms.Button();
            this.btnMonthly = new System.Windows.Forms.Button();
            this.btnWeekly = new System.Windows.Forms.Button();
            this.btnDaily = new System.Windows.Forms.Button();
            this.btn90Day = new System.Windows.Forms.Button();
            this.btn30Day = new System.Windows.Forms.Button();
            this.btn5day = new System.Windows.Forms.Button();
            this.btn1D = new System.Windows.Forms.Button();
            this.titlePanel = new System.Windows.Forms.Panel();
            this.lblClose = new System.Windows.Forms.Label();
            this.settingIcon = new System.Windows.Forms.PictureBox();
            this.formIcon = new System.Windows.Forms.PictureBox();
            this.lblTitleName = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.titlePanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.tbcCustomDay);
            this.panel1.Controls.Add(this.cmdSixty);
            this.panel1.Controls.Add(this.cmdThirty);
            this.panel1.Controls.Add(this.cmdFifteen);
            this.panel1.Controls.Add(this.cmdTen);
            this.panel1.Controls.Add(this.cmdFive);
            this.panel1.Controls.Add(this.cmdThree);
            this.panel1.Controls.Add(this.cmdOne);
            this.panel1.Controls.Add(this.cmdZero);
            this.panel1.Controls.Add(this.dtpStartDate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 24);
            this.panel1.TabIndex = 10;
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(315, 0);
            this.btnOk.Name = "btnCustomDayOk";
            this.btnOk.Size = new System.Drawing.Size(36, 23);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnCustomDayOk_Click);
            // 
            // tbcCustomDay
            // 
            this.tbcCustomDay.Location = new System.Drawing.Point(281, 0);
            this.tbcCustomDay.Name = "tbcCustomDay";
            this.tbcCustomDay.Size = new System.Drawing.Size(34, 20);
            this.tbcCustomDay.TabIndex = 20;
            this.tbcCustomDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lblCustDays_KeyPress);
            this.tbcCustomDay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviewKeyDownHandler);
            this.tbcCustomDay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.titlePanel_MouseDown);
            this.tbcCustomDay.MaxLength = 3;
            // 
            // cmdSixty
            // 
            this.cmdSixty.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdSixty.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdSixty.Location = new System.Drawing.Point(245, 0);
            this.cmdSixty.Name = "cmdSixty";
            this.cmdSixty.Size = new System.Drawing.Size(35, 24);
            this.cmdSixty.TabIndex = 17;
            this.cmdSixty.Text = "60";
            this.toolTip1.SetToolTip(this.cmdSixty, "60 Minute");
            this.cmdSixty.Click += new System.EventHandler(this.btnSixty_Click);
            // 
            // cmdThirty
            // 
            this.cmdThirty.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdThirty.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdThirty.Location = new System.Drawing.Point(210, 0);
            this.cmdThirty.Name = "cmdThirty";
            this.cmdThirty.Size = new System.Drawing.Size(35, 24);
            this.cmdThirty.TabIndex = 16;
            this.cmdThirty.Text = "30";
            this.toolTip1.SetToolTip(this.cmdThirty, "30 Minute");
            this.cmdThirty.Click += new System.EventHandler(this.btnThirty_Click);
            // 
            // cmdFifteen
            // 
            this.cmdFifteen.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdFifteen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdFifteen.Location = new System.Drawing.Point(175, 0);
            this.cmdFifteen.Name = "cmdFifteen";
            this.cmdFifteen.Size = new System.Drawing.Size(35, 24);
            this.cmdFifteen.TabIndex = 15;
            this.cmdFifteen.Text = "15";
            this.toolTip1.SetToolTip(this.cmdFifteen, "15 Minute");
            this.cmdFifteen.Click += new System.EventHandler(this.btnFifteen_Click);
            // 
            // cmdTen
            // 
            this.cmdTen.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdTen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdTen.Location = new System.Drawing.Point(140, 0);
            this.cmdTen.Name = "cmdTen";
            this.cmdTen.Size = new System.Drawing.Size(35, 24);
            this.cmdTen.TabIndex = 14;
            this.cmdTen.Text = "10";
            this.toolTip1.SetToolTip(this.cmdTen, "10 Minute");
            this.cmdTen.Click += new System.EventHandler(this.btnTen_Click);
            // 
            // cmdFive
            // 
            this.cmdFive.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdFive.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdFive.Location = new System.Drawing.Point(105, 0);
            this.cmdFive.Name = "cmdFive";
            this.cmdFive.Size = new System.Drawing.Size(35, 24);
            this.cmdFive.TabIndex = 13;
            this.cmdFive.Text = "5";
            this.toolTip1.SetToolTip(this.cmdFive, "5 Minute");
            this.cmdFive.Click += new System.EventHandler(this.btnFive_Click);
            // 
            // cmdThree
            // 
            this.cmdThree.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdThree.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdThree.Location = new System.Drawing.Point(70, 0);
            this.cmdThree.Name = "cmdThree";
            this.cmdThree.Size = new System.Drawing.Size(35, 24);
            this.cmdThree.TabIndex = 12;
            this.cmdThree.Text = "3";
            this.toolTip1.SetToolTip(this.cmdThree, "3 Minute");
            this.cmdThree.Click += new System.EventHandler(this.btnThree_Click);
            // 
            // cmdOne
            // 
            this.cmdOne.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdOne.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdOne.Location = new System.Drawing.Point(35, 0);
            this.cmdOne.Name = "cmdOne";
            this.cmdOne.Size = new System.Drawing.Size(35, 24);
            this.cmdOne.TabIndex = 11;
            this.cmdOne.Text = "1";
            this.toolTip1.SetToolTip(this.cmdOne, "1 Minute");
            this.cmdOne.Click += new System.EventHandler(this.btnOne_Click);
            // 
            // cmdZero
            // 
            this.cmdZero.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdZero.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdZero.Location = new System.Drawing.Point(0, 0);
            this.cmdZero.Name = "cmdZero";
            this.cmdZero.Size = new System.Drawing.Size(35, 24);
            this.cmdZero.TabIndex = 10;
            this.cmdZero.Text = "0";
            this.toolTip1.SetToolTip(this.cmdZero, "Tick By Tick");
            this.cmdZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartDate.Location = new System.Drawing.Point(350, 1);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(102, 20);
            this.dtpStartDate.TabIndex = 19;
            this.dtpStartDate.Value = new System.DateTime(2010, 2, 2, 0, 0, 0, 0);
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // btnUD
            // 
            this.btnUD.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnUD.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnUD.Location = new System.Drawing.Point(450, 0);
            this.btnUD.Name = "btnUserDefined";
            this.btnUD.Size = new System.Drawing.Size(100, 23);
            this.btnUD.TabIndex = 21;
            this.btnUD.Text = "User Defined";
            this.toolTip1.SetToolTip(this.btnUD, "Click To Plot");
            this.btnUD.Click += new System.EventHandler(this.btnUserDefined_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnUD);
            this.panel2.Controls.Add(this.btnPlot);
            this.panel2.Controls.Add(this.btnYearly);
            this.panel2.Controls.Add(this.btnHalfYearly);
            this.panel2.Controls.Add(this.btnQuarterly);
            this.panel2.Controls.Add(this.btnMonthly);
            this.panel2.Controls.Add(this.btnWeekly);
            this.panel2.Controls.Add(this.btnDaily);
            this.panel2.Controls.Add(this.btn90Day);
            this.panel2.Controls.Add(this.btn30Day);
            this.panel2.Controls.Add(this.btn5day);
            this.panel2.Controls.Add(this.btn1D);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(446, 23);
            this.panel2.TabIndex = 11;
            // 
            // btnPlot
            // 
            this.btnPlot.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPlot.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPlot.Location = new System.Drawing.Point(350, 0);
            this.btnPlot.Name = "btnPlot";
            this.btnPlot.Size = new System.Drawing.Size(100, 23);
            this.btnPlot.TabIndex = 25;
            this.btnPlot.Text = "Plot";
            this.toolTip1.SetToolTip(this.btnPlot, "Click To Plot");
            this.btnPlot.Visible = false;
            this.btnPlot.Click += new System.EventHandler(this.btnPlot_Click);
            // 
            // btnYearly
            // 
            this.btnYearly.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnYearly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnYearly.Location = new System.Drawing.Point(315, 0);
            this.btnYearly.Name = "btnYearly";
            this.btnYearly.Size = new System.Drawing.Size(35, 23);
            this.btnYearly.TabIndex = 23;
            this.btnYearly.Text = "Y";
            this.toolTip1.SetToolTip(this.btnYearly, "Yearly");
            this.btnYearly.Click += new System.EventHandler(this.btnYearly_Click);
            // 
            // btnHalfYearly
            // 
            this.btnHalfYearly.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHalfYearly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnHalfYearly.Location = new System.Drawing.Point(280, 0);
            this.btnHalfYearly.Name = "btnHalfYearly";
            this.btnHalfYearly.Size = new System.Drawing.Size(35, 23);
            this.btnHalfYearly.TabIndex = 22;
            this.btnHalfYearly.Text = "HY";
            this.toolTip1.SetToolTip(this.btnHalfYearly, "Half Yearly");
            this.btnHalfYearly.Click += new System.EventHandler(this.btnHalfYearly_Click);
            // 
            // btnQuarterly
            // 
            this.btnQuarterly.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnQuarterly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuarterly.Location = new System.Drawing.Point(245, 0);
            this.btnQuarterly.Name = "btnQuarterly";
            this.btnQuarterly.Size = new System.Drawing.Size(35, 23);
            this.btnQuarterly.TabIndex = 21;
            this.btnQuarterly.Text = "Q";
            this.toolTip1.SetToolTip(this.btnQuarterly, "Quarterly");
            this.btnQuarterly.Click += new System.EventHandler(this.btnQuarterly_Click);
            // 
            // btnMonthly
            // 
            this.btnMonthly.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMonthly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnMonthly.Location = new System.Drawing.Point(210, 0);
            this.btnMonthly.Name = "btnMonthly";
            this.btnMonthly.Size = new System.Drawing.Size(35, 23);
            this.btnMonthly.TabIndex = 20;
            this.btnMonthly.Text = "M";
            this.toolTip1.SetToolTip(this.btnMonthly, "Monthly");
            this.btnMonthly.Click += new System.EventHandler(this.btnMonth_Click);
            // 
            // btnWeekly
            // 
            this.btnWeekly.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnWeekly.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnWeekly.Location = new System.Drawing.Point(175, 0);
            this.btnWeekly.Name = "btnWeekly";
            this.btnWeekly.Size = new System.Drawing.Size(35, 23);
            this.btnWeekly.TabIndex = 19;
            this.btnWeekly.Text = "W";
            this.toolTip1.SetToolTip(this.btnWeekly, "Weekly");
            this.btnWeekly.Click += new System.EventHandler(this.btnWeek_Click);
            // 
            // btnDaily
            // 
            this.btnDaily.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDaily.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDaily.Location = new System.Drawing.Point(140, 0);
            this.btnDaily.Name = "btnDaily";
            this.btnDaily.Size = new System.Drawing.Size(35, 23);
            this.btnDaily.TabIndex = 18;
            this.btnDaily.Text = "D";
            this.toolTip1.SetToolTip(this.btnDaily, "Daily");
            this.btnDaily.Click += new System.EventHandler(this.btnDaily_Click);
            // 
            // btn90Day
            // 
            this.btn90Day.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn90Day.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn90Day.Location = new System.Drawing.Point(105, 0);
            this.btn90Day.Name = "btn90Day";
            this.btn90Day.Size = new System.Drawing.Size(35, 23);
            this.btn90Day.TabIndex = 12;
            this.btn90Day.Text = "90D";
            this.toolTip1.SetToolTip(this.btn90Day, "90 Days");
            this.btn90Day.UseVisualStyleBackColor = false;
            this.btn90Day.Click += new System.EventHandler(this.btn90Day_Click);
            // 
            // btn30Day
            // 
            this.btn30Day.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn30Day.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn30Day.Location = new System.Drawing.Point(70, 0);
            this.btn30Day.Name = "btn30Day";
            this.btn30Day.Size = new System.Drawing.Size(35, 23);
            this.btn30Day.TabIndex = 24;
            this.btn30Day.Text = "30D";
            this.toolTip1.SetToolTip(this.btn30Day, "30 Days");
            this.btn30Day.Click += new System.EventHandler(this.btn30Days_Click);
            // 
            // btn5day
            // 
            this.btn5day.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn5day.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn5day.Location = new System.Drawing.Point(35, 0);
            this.btn5day.Name = "btn5day";
            this.btn5day.Size = new System.Drawing.Size(35, 23);
            this.btn5day.TabIndex = 17;
            this.btn5day.Text = "5D";
            this.toolTip1.SetToolTip(this.btn5day, "5 Days");
            this.btn5day.Click += new System.EventHandler(this.btn5Day_Click);
            // 
            // btn1D
            // 
            this.btn1D.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn1D.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn1D.Location = new System.Drawing.Point(0, 0);
            this.btn1D.Name = "btn1D";
            this.btn1D.Size = new System.Drawing.Size(35, 23);
            this.btn1D.TabIndex = 16;
            this.btn1D.Text = "1D";
            this.toolTip1.SetToolTip(this.btn1D, "1 Day");
            this.btn1D.Click += new System.EventHandler(this.btn1Day_Click);
            // 
            // titlePanel
            // 
            this.titlePanel.BackColor = System.Drawing.Color.OrangeRed;
            this.titlePanel.Controls.Add(this.lblTitleName);
            this.titlePanel.Controls.Add(this.formIcon);
            this.titlePanel.Controls.Add(this.settingIcon);
            this.titlePanel.Controls.Add(this.lblClose);
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.titlePanel.TabIndex = 0;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(446, 25);
            this.titlePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IntervalSeletion_MouseDown);
            //
            // formIcon
            //
            this.formIcon.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.graph;
            this.formIcon.Location = new System.Drawing.Point((int)(titlePanel.Height * 0.15), (int)(titlePanel.Height * 0.15));
            this.formIcon.Name = "formIcon";
            this.formIcon.Size = new System.Drawing.Size(titlePanel.Height - 2, titlePanel.Height - 2);
            this.formIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.formIcon.TabStop = false;
            this.formIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IntervalSeletion_MouseDown);
            // 
            // lblTitleName
            // 
            this.lblTitleName.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleName.Location = new System.Drawing.Point(this.formIcon.Width + (int)(this.formIcon.Width * 0.15), 0);
            this.lblTitleName.Name = "lblTitleName";
            this.lblTitleName.Size = new System.Drawing.Size(100, 25);
            this.lblTitleName.Text = "Intervals";
            this.lblTitleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitleName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IntervalSeletion_MouseDown);
            // 
            // lblClose
            // 
            this.lblClose.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(titlePanel.Height, titlePanel.Height);
            this.lblClose.Location = new System.Drawing.Point(this.Width - this.lblClose.Width, 0);
            this.lblClose.Text = "x";
            this.lblClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblClose, "CLose");
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            this.lblClose.MouseEnter += new System.EventHandler(this.lblClose_MouseEnter);
            this.lblClose.MouseLeave += new System.EventHandler(this.lblClose_MouseLeave);
            // 
            // settingIcon
            // 
            this.settingIcon.Image = global::Pelralix.TradeTiger.Chart.Properties.Resources.Settings;
            this.settingIcon.Name = "settingIcon";
            this.settingIcon.Size = new System.Drawing.Size(titlePanel.Height - 2, titlePanel.Height - 2);
            this.settingIcon.Location = new System.Drawing.Point(this.Width - this.lblClose.Width - this.settingIcon.Width, 0);
            this.settingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.settingIcon.TabStop = false;
            this.settingIcon.TabIndex = 30;
            this.toolTip1.SetToolTip(this.settingIcon, "Settings");
            this.settingIcon.Click += new EventHandler(settingIcon_Click);
            // 
            // IntervalSeletion
            // 
            this.AutoScale = false;
            this.Text = "";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(452, 75);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.titlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntervalSeletion";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.SetNow);
            this.lblTitleName.Font = this.Font;
            this.titlePanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

            this.lblClose.Location = new System.Drawing.Point(this.Width - this.lblClose.Width - (int)(this.lblClose.Width * 0.2), 0);
            this.settingIcon.Location = new System.Drawing.Point(this.Width - this.lblClose.Width - this.settingIcon.Width,
                (int)(titlePanel.Height * 0.2));
            this.formIcon.Location = new System.Drawing.Point((int)(titlePanel.Height * 0.15), (int)(titlePanel.Height * 0.15));
            this.formIcon.Size = new System.Drawing.Size((int)(titlePanel.Height * 0.75), (int)(titlePanel.Height * 0.75));
            this.settingIcon.Size = new System.Drawing.Size((int)(titlePanel.Height * 0.70), (int)(titlePanel.Height * 0.70));
        }
        /// <summary>
        /// Despite its name, this handler is hooked to the custom-minute box's MouseDown and not to
        /// the title panel's.
        /// </summary>
        private void titlePanel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A right-button press only releases mouse capture. Dragging is handled by
                // IntervalSeletion_MouseDown on the left button.
                if (e.Button == MouseButtons.Right)
                {
                    ReleaseCapture();
                }
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }
        /// <summary>
        /// Lets one dialog instance be pointed at another chart container after construction.
        /// </summary>
        public void SetParentGraph(GraphContainer oGraphContainer)
        {
            // Bounds and button states that SetNow worked out from the earlier container stay in
            // place; only later actions use the new one.
            _oGraphContainer = oGraphContainer;
        }
        /// <summary>
        /// Handles Load. It recomputes the date floor from _oGraphContainer and the user's rights,
        /// which replaces the constructor's fixed 30-day floor.
        /// </summary>
        private void SetNow(object sender, EventArgs e)
        {
            try
            {
                // MaxDate is reset on load because this runs later than the constructor, and today
                // may have moved on.
                dtpStartDate.MaxDate = GeneralFunctions.GetCurrentDate().Date;
                // A null value means no chart-days setting. Access then depends on the listed
                // modules or boot camp.
                string strChartDays = ModuleManager.Reference.GetModuleValue(ModuleID.Chart, ModuleManager.Chart.ChartDays);
                long lStartDate;
                if (strChartDays == null)
                {
                    // Only the 90D button and the earliest date change on this branch. The 30D and
                    // 5D buttons keep their designer state.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.OPTIONSSPECIAL) || ModuleManager.BootCamp || UserInfo.DicModule.ContainsKey
                        (Constants.eAccessModule.ACTIVE_WATCH))
                    {
                        // The 90-day floor applies when any one of the three checks holds:
                        // OPTIONSSPECIAL, boot camp, or ACTIVE_WATCH.
                        lStartDate = GeneralFunctions.GetPreviousDate(_oGraphContainer.ChartData.LastDate, 90, true);
                        dtpStartDate.MinDate = GeneralFunctions.ConvertToDateTime(Convert.ToInt64(lStartDate.ToString()));
                        btn90Day.Enabled = true;
                    }
                    else
                    {
                        // Otherwise the floor stays at 30 days, the same as the constructor's
                        // default, and 90D is turned off.
                        lStartDate = GeneralFunctions.GetPreviousDate(_oGraphContainer.ChartData.LastDate, 30, true);
                        dtpStartDate.MinDate = GeneralFunctions.ConvertToDateTime(Convert.ToInt64(lStartDate.ToString()));
                        btn90Day.Enabled = false;
                    }

                }
                else
                {
                    // The setting must be numeric. Otherwise Convert.ToInt32 throws and the catch
                    // below logs it before the buttons are updated. It sets both the earliest
                    // pickable date and the range buttons.
                    lStartDate = GeneralFunctions.GetPreviousDate(_oGraphContainer.ChartData.LastDate, Convert.ToInt32(strChartDays), true);
                    dtpStartDate.MinDate = GeneralFunctions.ConvertToDateTime(Convert.ToInt64(lStartDate.ToString()));
                    // The thresholds turn the range buttons on cumulatively. For example, 45
                    // enables 30D and 5D but not 90D, and 3 leaves only 1D. 1D is never disabled
                    // here.
                    if (Convert.ToInt32(strChartDays) >= 90)
                        btn90Day.Enabled = true;
                    else
                        btn90Day.Enabled = false;

                    if (Convert.ToInt32(strChartDays) >= 30)
                        btn30Day.Enabled = true;
                    else
                        btn30Day.Enabled = false;

                    if (Convert.ToInt32(strChartDays) >= 5)
                        btn5day.Enabled = true;
                    else
                        btn5day.Enabled = false;
                }

                dtpStartDate.Value = dtpStartDate.Value;
                dtpStartDate.Value = dtpStartDate.Value;
                // Repaints the form so the new Enabled states of the range buttons show at once.
                Refresh();
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, null, "IntervalSeletion() -> Form Load -> " + ex.Message + " " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Hooked to the custom-minute box's KeyPress, so only digit characters reach the text.
        /// MaxLength then caps the input at three digits.
        /// </summary>
        private void lblCustDays_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Any non-digit key press is marked handled, so it never reaches the text box.
                char ch = char.Parse(e.KeyChar.ToString());
                if (!char.IsDigit(ch))
                {
                    e.Handled = true;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, ex.ToString());
            }
        }
        private void btnZero_Click(object sender, EventArgs e)
        {
            try
            {
                // The button text is parsed each time, so a preset loaded by SetIntervalValue
                // takes effect without any other change.
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdZero.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnZero_Click() -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Same pattern as btnZero_Click. With the text "1", the chart gets a period of 1.
        /// </summary>
        private void btnOne_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdOne.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnOne_Click() -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Parses cmdThree's text, which is "3" in the designer.
        /// </summary>
        private void btnThree_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdThree.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnThree_Click() -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Parses cmdFive's text. A non-numeric text would make Convert.ToInt32 throw, and the
        /// catch logs it.
        /// </summary>
        private void btnFive_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdFive.Text), false, "btnZero_Click");

            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnFive_Click() -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Parses cmdTen's text and passes it to the same call as the other minute buttons.
        /// </summary>
        private void btnTen_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdTen.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnFifteen_Click() -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Parses cmdFifteen's text. No guard checks whether the chart is already at this period.
        /// </summary>
        private void btnFifteen_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdFifteen.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnFifteen_Click() -> " + ex.ToString());
            }
        }
        /// <summary>
        /// Parses cmdThirty's text, which is "30" in the designer.
        /// </summary>
        private void btnThirty_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdThirty.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnSixty_Click() -> " + ex.ToString());
            }

        }
        /// <summary>
        /// The largest preset. With the text "60", ChangeBarPeriodickness receives 60.
        /// </summary>
        private void btnSixty_Click(object sender, EventArgs e)
        {
            try
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(cmdSixty.Text), false, "btnZero_Click");
            }
            catch (Exception ex)
            {
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "btnSixty_Click() -> " + ex.ToString());
            }
        }
        private void btnDaily_Click(object sender, EventArgs e)
        {
            // Skips the recalculation when the chart already shows this interval, so a repeat
            // click costs nothing.
            if (_oGraphContainer.CurrentIntervalType != WinFormChartConstant.GraphIntervalType.DAILY)
            {
                _oGraphContainer.CalculatePeriodicChange(WinFormChartConstant.GraphIntervalType.DAILY, false, "btnZero_Click");
            }
        }
        /// <summary>
        /// The same guard as btnDaily_Click, here for WEEKLY.
        /// </summary>
        private void btnWeek_Click(object sender, EventArgs e)
        {
            if (_oGraphContainer.CurrentIntervalType != WinFormChartConstant.GraphIntervalType.WEEKLY)
            {
                _oGraphContainer.CalculatePeriodicChange(WinFormChartConstant.GraphIntervalType.WEEKLY, false, "btnZero_Click");
            }
        }
        /// <summary>
        /// The same guard, here for MONTHLY.
        /// </summary>
        private void btnMonth_Click(object sender, EventArgs e)
        {
            if (_oGraphContainer.CurrentIntervalType != WinFormChartConstant.GraphIntervalType.MONTHLY)
            {
                _oGraphContainer.CalculatePeriodicChange(WinFormChartConstant.GraphIntervalType.MONTHLY, false, "btnZero_Click");
            }

        }
        /// <summary>
        /// The same guard, here for QUARTERLY.
        /// </summary>
        private void btnQuarterly_Click(object sender, EventArgs e)
        {
            if (_oGraphContainer.CurrentIntervalType != WinFormChartConstant.GraphIntervalType.QUARTERLY)
            {
                _oGraphContainer.CalculatePeriodicChange(WinFormChartConstant.GraphIntervalType.QUARTERLY, false, "btnZero_Click");
            }
        }
        /// <summary>
        /// The same guard, here for HALFYEARLY.
        /// </summary>
        private void btnHalfYearly_Click(object sender, EventArgs e)
        {
            if (_oGraphContainer.CurrentIntervalType != WinFormChartConstant.GraphIntervalType.HALFYEARLY)
            {
                _oGraphContainer.CalculatePeriodicChange(WinFormChartConstant.GraphIntervalType.HALFYEARLY, false, "btnZero_Click");
            }
        }
        /// <summary>
        /// The same guard, here for YEARLY. None of the period handlers catch exceptions.
        /// </summary>
        private void btnYearly_Click(object sender, EventArgs e)
        {
            if (_oGraphContainer.CurrentIntervalType != WinFormChartConstant.GraphIntervalType.YEARLY)
            {
                _oGraphContainer.CalculatePeriodicChange(WinFormChartConstant.GraphIntervalType.YEARLY, false, "btnZero_Click");
            }
        }
        /// <summary>
        /// The range buttons pass their day count to both calls. 1D uses 0 days.
        /// </summary>
        private void btn1Day_Click(object sender, EventArgs e)
        {
            _oGraphContainer.ChangeScale(0);
            _oGraphContainer.ProblemEditPeriod(0, false, "btnZero_Click");
        }
        /// <summary>
        /// Stays clickable unless a chart-days setting below 30 disabled it in SetNow. For example,
        /// a setting of 20 turns it off.
        /// </summary>
        private void btn30Days_Click(object sender, EventArgs e)
        {
            _oGraphContainer.ChangeScale(30);
            _oGraphContainer.ProblemEditPeriod(30, false, "btnZero_Click");
        }
        /// <summary>
        /// Clickable only with a setting of 90 or more, or, when there is no setting, with a listed
        /// module or boot camp.
        /// </summary>
        private void btn90Day_Click(object sender, EventArgs e)
        {
            _oGraphContainer.ChangeScale(90);
            _oGraphContainer.ProblemEditPeriod(90, false, "btnZero_Click");
        }
        /// <summary>
        /// SetNow disables this button only for a setting below 5, such as 3.
        /// </summary>
        private void btn5Day_Click(object sender, EventArgs e)
        {
            _oGraphContainer.ChangeScale(5);
            _oGraphContainer.ProblemEditPeriod(5, false, "btnZero_Click");
        }
        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Reachable only after User Defined has made this button visible and unlocked the picker.
        /// </summary>
        private void btnPlot_Click(object sender, EventArgs e)
        {
            // A yyyyMMdd value compares in calendar order as a plain integer, so <= and >= work as
            // date comparisons.
            long _ChartDate = long.Parse(dtpStartDate.Value.ToString("yyyyMMdd"));

            // Plotting happens only when both checks pass: the picker's date must not be after the
            // request date, and must be on or after the picked day. Every other case falls through
            // to the error message and the dialog stays open.
            if (Convert.ToInt64(GeneralFunctions.GetCurrentDate(dtpStartDate).ToString("yyyyMMdd")) <= WinFormChartConstant.GetRequestDate())
            {
                if (Convert.ToInt64(GeneralFunctions.GetCurrentDate(dtpStartDate).ToString("yyyyMMdd")) >= _ChartDate)
                {
                    // Hands the picker's date to the chart. Nothing else in this dialog changes
                    // the chart's start date.
                    _oGraphContainer.Plotting(GeneralFunctions.GetCurrentDate(dtpStartDate), false, "btnZero_Click");
                    // The dialog closes only after a successful plot.
                    this.Close();
                    return;
                }
            }
            // Reached when either date check fails. The picker keeps its value so the user can
            // adjust it.
            DialogResult Result = MessageBox.Show(CommonConstants.CONST_WRONGDATEMSG);
        }

        /// <summary>
        /// Hooked to the custom-minute box's KeyDown. It runs for every key but acts only on Enter
        /// when the text is not blank.
        /// </summary>
        private void PreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            // Blank or spaces-only text is ignored, so Enter on an empty box does nothing.
            if (CommonFunctions.RemoveSpaceInString(tbcCustomDay.Text).Length > 0)
            {
                // Key value 13 is Enter.
                if (e.KeyValue == 13)
                {
                    // The KeyPress filter and MaxLength of 3 keep the text to up to three digits,
                    // so the value stays within 0 to 999 for Convert.ToInt32.
                    _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(tbcCustomDay.Text), false, "btnZero_Click");
                    // Clearing after the period is applied leaves the box empty for the next
                    // value, the same as the Ok path.
                    tbcCustomDay.Clear();
                }
            }
        }
        /// <summary>
        /// Nothing in this class switches back, so the dialog stays in date mode until it is
        /// closed.
        /// </summary>
        private void btnUserDefined_Click(object sender, EventArgs e)
        {
            // Switches to date mode. The Plot button takes the User Defined button's place, and
            // the picker becomes editable.
            btnPlot.Visible = true;
            dtpStartDate.Enabled = true;
            btnUD.Visible = false;
        }
        private void btnCustomDayOk_Click(object sender, EventArgs e)
        {
            // The same rule as the Enter path: empty input is ignored. The box is cleared after
            // the period is applied so the next value starts fresh.
            if (CommonFunctions.RemoveSpaceInString(tbcCustomDay.Text).Length > 0)
            {
                _oGraphContainer.ChangeBarPeriodickness(Convert.ToInt32(tbcCustomDay.Text), false, "btnZero_Click");
                // Gives focus back to the box after the Ok click, so the next count can be typed
                // right away.
                tbcCustomDay.Focus();
                tbcCustomDay.Clear();
            }
        }

        /// <summary>
        /// Puts back white text on black, which matches the form's black BackColor.
        /// </summary>
        private void lblClose_MouseLeave(object sender, EventArgs e)
        {
            lblClose.BackColor = Color.Black;
            lblClose.ForeColor = Color.White;
        }

        /// <summary>
        /// Hover inverts the close label's colours.
        /// </summary>
        private void lblClose_MouseEnter(object sender, EventArgs e)
        {
            lblClose.BackColor = Color.White;
            lblClose.ForeColor = Color.Black;
        }

        /// <summary>
        /// Closes the dialog in the same way as Escape in ProcessCmdKey.
        /// </summary>
        private void lblClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hooked to titlePanel, formIcon and lblTitleName. Right and middle presses do nothing
        /// here.
        /// </summary>
        private void IntervalSeletion_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {

                if (e.Button == MouseButtons.Left)
                {
                    ReleaseCapture();
                    // Makes Windows treat the press as a click on the caption, so the window
                    // follows the mouse while there is no standard title bar. ReleaseCapture must
                    // run first so the clicked control gives up mouse capture.
                    int x = SendMessage(this.Handle, buttonDown, caption, 0);
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the window simply does not move.
                ErrorLogHelper.WriteLog(GeneralEvents.Reference, this, "IntervalSeletion() -> MouseDown -> " + ex.ToString());
            }
        }


        #endregion
    }

}
