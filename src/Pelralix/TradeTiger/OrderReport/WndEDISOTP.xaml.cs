/*
 * Modal prompt that takes a numeric OTP for a reference number and checks it through the report
 * services wrapper. On load, the header shows ReferenceNo, the subtitle shows the service's
 * message, and the OTP box gets focus. Submit checks the input locally, sends it as an integer to
 * VerifyOTPResponse, and closes with DialogResult true only when the service reports a zero
 * status. Closing or cancelling leaves DialogResult unset, so ShowDialog returns false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for WndEDISOTP.xaml
    /// </summary>
    public partial class WndEDISOTP : Window
    {
        private string _ReferenceNo;

        public WndEDISOTP()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set this before the window loads, because Window_Loaded copies it into the header only
        /// once.
        /// </summary>
        public string ReferenceNo
        {
            get
            {
                return this._ReferenceNo;
            }
            set
            {
                this._ReferenceNo = value;
            }
        }
        private void txtOTP_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Despite the parameter name, this receives the entered OTP. The reply is trimmed, split
        /// on '|', and the first segment is split on '='. Success means the text after the first
        /// '=' parses to 0. For example, "A=0|B=x" gives "A=0", then ["A","0"], so it returns true.
        /// A null reply, a segment with no '=', or an empty value returns false. A non-numeric
        /// value throws, and that is reported and treated as false.
        /// </summary>
        private static bool VerifyOTPResponse(int _ReferenceNo)
        {
            try
            {
                EDISVerifyOTPRespStruct _Response = Global.ReportServicesWrapper.GetEDISOTPData(_ReferenceNo);
                if (_Response != null && _Response.VerifyOTPResponse != null)
                {
                    string[] _Splitter = _Response.VerifyOTPResponse.Trim().Split('|');
                    if (_Splitter.Length == 0)
                    {
                        return false;
                    }
                    string[] _OTP = _Splitter[0].Split('=');
                    if (_OTP.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(_OTP[1]))
                        {
                            return (Convert.ToInt32(_OTP[1]) == 0);
                        }
                    }
                    return false;
                    
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured("OTP Request ", new ErrorEventArgs(ex.Message, null, ex));
            }
            return false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtHeader.Text = this.ReferenceNo;
            txtSubTitle.Text = Global.ReportServicesWrapper.GetEDISMessageString();
            Keyboard.Focus(this.txtOTP);
            var rsesult = this.txtOTP.Focus();
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This accepts any non-blank, all-digit text. A digit string too large for Int32
                // makes Convert.ToInt32 throw, and the catch below reports it as a submit error.
                if (string.IsNullOrEmpty(txtOTP.Text) || txtOTP.Text.Trim().Length == 0 ||  !(txtOTP.Text.Trim().All(char.IsDigit)))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult _MessageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please enter a valid 6-digit code.", "PelralixTradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    bool success = this.txtOTP.Focus();
                    return;
                }

                if (VerifyOTPResponse(Convert.ToInt32(txtOTP.Text.Trim())))
                {
                    // Setting DialogResult tells a ShowDialog caller that verification passed.
                    this.DialogResult = true;
                    this.Close();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult _MessageBoxResult = CustomMessageBox.CustomMessageBox.Show("Invalid OTP, Please try again.", "PelralixTradeTiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    // Focus goes back to the OTP box so the user can retype straight away.
                    Keyboard.Focus(this.txtOTP);
                    bool _Success = this.txtOTP.Focus();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured("Submit OTP ", new ErrorEventArgs(ex.Message, null, ex));
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
    }
}
