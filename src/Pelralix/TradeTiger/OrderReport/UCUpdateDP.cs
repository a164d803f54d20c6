/*
 * A WinForms user control that hosts a WPF form, UpdateDPSR, through an ElementHost and checks its
 * fields before letting the surrounding form close. The constructor builds the host and hooks the
 * WPF Save button and the demat account combo box. Save runs ValidateInput, which stops at the
 * first bad field and shows a warning. Only when every check passes does it set isOKPressed and
 * close the form that contains this control. It also exposes an event whose handler list is
 * updated without locks.
 */
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
	public partial class UCUpdateDP : UserControl
	{
		public delegate void OnLoadScripForUpdateDPSRHandler(object sender, string e);

        /// <summary>
        /// Backing field for the OnLoadScripForUpdateDPSR event; it is null while nobody has
        /// subscribed.
        /// </summary>
        private OnLoadScripForUpdateDPSRHandler m_OnLoadScripForUpdateDPSR;

        public List<string> lstNSE;

        public List<string> lstBSE;

        /// <summary>
        /// Becomes true only on a Save that passes validation, just before the form closes, so it
        /// stays false when the form is closed in any other way.
        /// </summary>
        public bool isOKPressed;

        private IContainer components;

        private ElementHost elementHost1;

        public UpdateDPSR updateDPSR1;

        public event OnLoadScripForUpdateDPSRHandler OnLoadScripForUpdateDPSR
        {
            // Lock-free subscribe: it combines the new handler with a snapshot of the field and
            // stores the result only if the field still holds that snapshot. Otherwise it retries
            // with the newer value, so a handler added at the same moment on another thread is not
            // lost.
            add
            {
                OnLoadScripForUpdateDPSRHandler onLoadScripForUpdateDPSRHandler = m_OnLoadScripForUpdateDPSR;
                OnLoadScripForUpdateDPSRHandler onLoadScripForUpdateDPSRHandler2;
                do
                {
                    onLoadScripForUpdateDPSRHandler2 = onLoadScripForUpdateDPSRHandler;
                    OnLoadScripForUpdateDPSRHandler value2 = (OnLoadScripForUpdateDPSRHandler)Delegate.Combine((Delegate)onLoadScripForUpdateDPSRHandler2, (Delegate)value);
                    onLoadScripForUpdateDPSRHandler = Interlocked.CompareExchange(ref m_OnLoadScripForUpdateDPSR, value2, onLoadScripForUpdateDPSRHandler2);
                }
                while (onLoadScripForUpdateDPSRHandler != onLoadScripForUpdateDPSRHandler2);
            }
            // Same compare-and-swap loop as add; removing a handler that was never added leaves
            // the list as it was.
            remove
            {
                OnLoadScripForUpdateDPSRHandler onLoadScripForUpdateDPSRHandler = m_OnLoadScripForUpdateDPSR;
                OnLoadScripForUpdateDPSRHandler onLoadScripForUpdateDPSRHandler2;
                do
                {
                    onLoadScripForUpdateDPSRHandler2 = onLoadScripForUpdateDPSRHandler;
                    OnLoadScripForUpdateDPSRHandler value2 = (OnLoadScripForUpdateDPSRHandler)Delegate.Remove((Delegate)onLoadScripForUpdateDPSRHandler2, (Delegate)value);
                    onLoadScripForUpdateDPSRHandler = Interlocked.CompareExchange(ref m_OnLoadScripForUpdateDPSR, value2, onLoadScripForUpdateDPSRHandler2);
                }
                while (onLoadScripForUpdateDPSRHandler != onLoadScripForUpdateDPSRHandler2);
            }
        }

		public UCUpdateDP()
		{
			// Must come first because it creates updateDPSR1; the two subscriptions below would
			// fail on a null reference without it.
			this.InitializeComponent();
			this.updateDPSR1.btnSave.Click += new RoutedEventHandler(this.btnSave_Click);
			this.updateDPSR1.cmbDematAccNo.KeyDown += new System.Windows.Input.KeyEventHandler(this.ComboBox1_KeyDown);
		}

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // On failure the form stays open and isOKPressed is left unchanged; ValidateInput has
            // already shown the warning.
            if (!this.ValidateInput())
            {
                return;
            }
            this.isOKPressed = true;
            ((System.Windows.Forms.Form)this.FindForm()).Close();
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure with one warning box
        /// owned by the UserControlManager window. It returns true only when the DP, demat account,
        /// scrip and lot size checks all pass.
        /// </summary>
        private bool ValidateInput()
        {
            bool result;
            if (this.updateDPSR1.txtCustSpeDP.Text == null || this.updateDPSR1.txtCustSpeDP.Text.Equals(""))
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(CompanyConstants.DpValidateMsg, (Window)UserControlManager.GetInstance(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                result = false;
            }
            else
            {
                // The text "Add Custodian DP" is rejected just as an empty field is.
                if (this.updateDPSR1.txtCustSpeDP.Text != null && this.updateDPSR1.txtCustSpeDP.Text.Equals("Add Custodian DP"))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult2 = CustomMessageBox.CustomMessageBox.Show(CompanyConstants.DpValidateMsg, (Window)UserControlManager.GetInstance(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    result = false;
                }
                else
                {
                    if (this.updateDPSR1.cmbDematAccNo.Text == null || this.updateDPSR1.cmbDematAccNo.Text.Equals(""))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult3 = CustomMessageBox.CustomMessageBox.Show(CompanyConstants.DematAccMsg, (Window)UserControlManager.GetInstance(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        result = false;
                    }
                    else
                    {
                        if (this.updateDPSR1.cmbDematAccNo.Text.Length == 0)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult4 = CustomMessageBox.CustomMessageBox.Show(CompanyConstants.DematAccMsg, (Window)UserControlManager.GetInstance(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            result = false;
                        }
                        else
                        {
                            // An empty scrip field shows LotSizeValidateMsg, not a scrip-specific
                            // message.
                            if (this.updateDPSR1.txtCustSpeScrip.Text == null || this.updateDPSR1.txtCustSpeScrip.Text.Equals(""))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult5 = CustomMessageBox.CustomMessageBox.Show(CompanyConstants.LotSizeValidateMsg, (Window)UserControlManager.GetInstance(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                result = false;
                            }
                            else
                            {
                                int lotSize;
                                // The lot size must parse as a whole number of at least 1. For
                                // example, "5" passes, while "0", "-2", "2.5" and "abc" all fail.
                                if (!int.TryParse(this.updateDPSR1.txtCustSpelotSize.Text, out lotSize) || lotSize < 1 || string.IsNullOrEmpty(this.updateDPSR1.txtCustSpelotSize.Text))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult6 = CustomMessageBox.CustomMessageBox.Show(CompanyConstants.LotSizeMsg, (Window)UserControlManager.GetInstance(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    result = false;
                                }
                                else
                                {
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        private void ComboBox1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Tab jumps straight to the lot size box and returns, so the key never reaches
            // HandleKeyDownEvents.
            if (e.Key == Key.Tab)
            {
                this.updateDPSR1.txtCustSpelotSize.Focus();
                return;
            }
            // Every other key is passed on together with the combo box's current text and its
            // items.
            this.HandleKeyDownEvents(this.updateDPSR1.cmbDematAccNo.Text, this.updateDPSR1.cmbDematAccNo.Items, e);
        }

		protected override void Dispose(bool disposing)
		{
            // Designer components are released only on an explicit Dispose, not when the finalizer
            // calls this.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ElementHost, docks it to fill the 236x220 control and makes the WPF form its
        /// child. Layout is suspended until all properties are set, so the control lays itself out
        /// only once.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.updateDPSR1 = new Pelralix.TradeTiger.OrderReport.UpdateDPSR();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(236, 220);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.updateDPSR1;
            // 
            // UCUpdateDP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "UCUpdateDP";
            this.Size = new System.Drawing.Size(236, 220);
            this.ResumeLayout(false);
        }
    }
}
