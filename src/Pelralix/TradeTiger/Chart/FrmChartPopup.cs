/*
 * Provides one shared borderless popup window that shows a short message. Callers reach it through
 * Reference and call a ShowMessage overload. A null or empty message hides the window; otherwise
 * the window is shown and the text is painted onto it at offset (10,10). The text is drawn through
 * CreateGraphics and is not stored, so it lasts only until the form next repaints itself. Only the
 * last overload moves the window first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public class FrmChartPopup : Form
    {
        /// <summary>
        /// Created once when the class is first used; Reference hands out this same instance.
        /// </summary>
        private static volatile FrmChartPopup m_oReference = new FrmChartPopup();
        private System.ComponentModel.IContainer components;
        private Label label1;
        int topFromTop = 100;

        public FrmChartPopup()
        {
            InitializeComponent();

            // Double buffers the form.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
              ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmChartPopup));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 55);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmBasketTrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.ClientSize = new System.Drawing.Size(169, 55);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmBasketTrade";
            this.Text = "FrmBasketTrade";
            this.ResumeLayout(false);

        }

        #region Properties
        /// <summary>
        /// Stores into topFromTop. Anything outside 0 to 100 becomes 100 rather than the nearest
        /// bound, so 150 and -5 both give 100 while 40 stays 40.
        /// </summary>
        [System.ComponentModel.Description("Window Opacity.")]
        [System.ComponentModel.Category("Appearance")]
        public int opacity
        {
            get
            {
                return this.topFromTop;
            }
            set
            {
                if (value > 100 || value < 0)
                    this.topFromTop = 100;
                else
                    this.topFromTop = value;
            }
        }

        public static FrmChartPopup Reference
        {
            get
            {
                return m_oReference;
            }
        }
        #endregion Properties

        public void ShowMessage()
        {
            // Hides the window without painting anything, the same as passing an empty message.
            Hide();
        }

        public void ShowMessage(string message)
        {
            if (message == null || message.Length == 0)
            {
                Hide();
                return;
            }
 
            // The window is shown before drawing so the text is painted onto a visible window.
            Show();

            using (Graphics g = this.CreateGraphics())
            using (Font f = new Font("Tahoma", 10))
            using (SolidBrush b = new SolidBrush(Color.White))
            {
                g.DrawString(message, f, b, 10, 10);
            }
        }

        public void ShowMessage(string message, Color foreColor)
        {
           
            if (message == null || message.Length == 0)
            {
                Hide();
                return;
            }
            
            Show();
            using (Graphics g = this.CreateGraphics())
            using (Font f = new Font("Tahoma", 10))
            using (SolidBrush b = new SolidBrush(foreColor))
            {
                g.DrawString(message, f, b, 10, 10);
            }
        }

        /// <summary>
        /// The caller's font is used as given and is not disposed here, unlike the Tahoma font that
        /// the shorter overloads create.
        /// </summary>
        public void ShowMessage(string message, Font font, Color foreColor)
        {
            if (message == null || message.Length == 0)
            {
                Hide();
                return;
            }

           
            Show();

            using (Graphics g = this.CreateGraphics())
            using (SolidBrush b = new SolidBrush(foreColor))
            {
                g.DrawString(message, font, b, 10, 10);
            }
        }

        public void ShowMessage(string message, Font font, Color foreColor,int x,int y)
        {
            if (message == null || message.Length == 0)
            {
                Hide();
                return;
            }

            // The window is moved before it is shown, so it appears at x and y. The text itself
            // stays at (10,10) inside the window.
            this.Left = x;
            this.Top = y;
            Show();
            using (Graphics g = this.CreateGraphics())
            using (SolidBrush b = new SolidBrush(foreColor))
            {
                g.DrawString(message, font, b, 10, 10);
            }
        }

    }
}
