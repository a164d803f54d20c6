/*
 * A WPF control that asks the user to join or decline a conference and hands the answer to the
 * host through OnAcceptDenied: "Y" for join, "N" for decline. Exceptions thrown by subscribers
 * handling that answer, or by theme loading, are caught and reported through OnRaiseError as
 * message plus stack trace.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;


namespace Pelralix.Chat
{
    /// <summary>
    /// Interaction logic for ConfirmConference.xaml
    /// </summary>
    public partial class ConfirmConference : UserControl
    {
        public delegate void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;
        public delegate void OnAcceptDeniedHandler(string confStatus);
        public event OnAcceptDeniedHandler OnAcceptDenied;

        private string receiver;

        public ConfirmConference()
        {
            InitializeComponent();
        }

        // accessors
        public string Receiver
        {
            get { return this.receiver; }
            set { this.receiver = value; }
        }

        /// <summary>
        /// class member function. to raise the event
        /// </summary>
        private void RaiseError(string message)
        {
            // Raise the event by using the () operator.
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        private void btnJoin_Click(object sender, RoutedEventArgs e)
        {
            this.SendStatus("Y");
        }

        private void btnDecline_Click(object sender, RoutedEventArgs e)
        {
            this.SendStatus("N");
        }

        private void SendStatus(string status)
        {
            try
            {
                // With no subscriber the answer is dropped without notice.
                if (OnAcceptDenied != null)
                    OnAcceptDenied(status);
            }
            catch (Exception ex)
            {
                // If OnRaiseError also has no subscriber, the failure is silently lost.
                this.RaiseError("SendStatus:" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        public void ApplyTheme()
        {
            try
            {
                // Clearing first keeps a single theme dictionary merged, so repeated calls replace
                // the theme instead of stacking older ones.
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(Themes.GetMsgrResourceDictionary());
            }
            catch (Exception err)
            {
                this.RaiseError("Apply Themes: " + err.Message + "-->" + err.StackTrace);
            }
        }
    }
}
