/*
 * Modal dialog that asks for a mobile number. An OK click with a non-empty number sets
 * DialogResult to true and stores the number in Message. Cancel sets DialogResult to false, and
 * Window_Loaded puts focus in the input box.
 */
#region

using System;
using Pelralix.Chat;

#endregion

namespace Pelralix.Messenger
{
    ///<summary>
    /// Interaction logic for WndMobileNo.xaml
    ///</summary>
    public partial class WndMobileNo
    {
        public delegate void OnMessageHandler(string message);
        public delegate void OnRaiseErrorHandler(string message);

        private OnRaiseErrorHandler raiseErrorHandler;
        private OnMessageHandler messageHandler;
        /// <summary>
        /// Handlers are merged into multicast fields that stay null until something subscribes, so
        /// each call site checks for null first.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError
        {
            add { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Combine(raiseErrorHandler, value); }
            remove { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Remove(raiseErrorHandler, value); }
        }
        public event OnMessageHandler OnMessage
        {
            add { messageHandler = (OnMessageHandler) Delegate.Combine(messageHandler, value); }
            remove { messageHandler = (OnMessageHandler) Delegate.Remove(messageHandler, value); }
        }

        ///<summary>
        /// Entered mobile number
        ///</summary>
        public string Message { get; set; }

        #region Constructor

        ///<summary>
        /// Intializes a new instance of WndMobileNo class.
        ///</summary>
        public WndMobileNo()
        {
            InitializeComponent();
            mobileNo1.OnCancelClick += mobileNo1_OnCancelClick;
            mobileNo1.OnOkClick += mobileNo1_OnOkClick;
        }

        ///<summary>
        /// Fires when Ok button is clicked
        ///</summary>
        ///<param name="mobile">Mobile No</param>
        private void mobileNo1_OnOkClick(string mobile)
        {
            try
            {
                // An empty or null number leaves the dialog open and Message unchanged.
                if (string.IsNullOrEmpty(mobile)) return;

                // Setting DialogResult closes a window opened with ShowDialog, which then returns
                // true; Message is still assigned afterwards in this same handler.
                DialogResult = true;
                Message = mobile;
            }
            catch (Exception ex)
            {
                // Errors go straight to the handler field, prefixed with the method name and
                // followed by the stack trace.
                if (raiseErrorHandler != null) raiseErrorHandler("mobileNo1_OnOkClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void mobileNo1_OnCancelClick()
        {
            DialogResult = false;
        }

        #endregion // Constructor

        #region Events

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            mobileNo1.txtMessage.Focus();
        }

        #endregion // Events
    }
}
