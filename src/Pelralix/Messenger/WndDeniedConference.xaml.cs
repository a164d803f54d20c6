/*
 * Dialog that collects a reply text for a declined conference and hands it to the owning
 * WndConfirmConference window. Window_Loaded caches the owner. The embedded control's send click
 * writes any non-empty text into the owner's Message and then closes the window. Failures are
 * passed as text to OnRaiseError subscribers.
 */
#region

using System;
using Pelralix.Chat;

#endregion

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for WndDeniedConference.xaml
    /// </summary>
    public partial class WndDeniedConference
    {
        public delegate void OnRaiseErrorHandler(string message);

        private OnRaiseErrorHandler raiseErrorHandler;
        /// <summary>
        /// Explicit accessors merge handlers into the single multicast field; after the last one is
        /// removed the field is null again, which is why RaiseError checks it before invoking.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError
        {
            add { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Combine(raiseErrorHandler, value); }
            remove { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Remove(raiseErrorHandler, value); }
        }

        private WndConfirmConference frmOwner;

        #region Contructor

        ///<summary>
        ///Intializes a new instance of WndDeniedConference class.
        ///</summary>
        public WndDeniedConference()
        {
            InitializeComponent();
            deniedConference1.OnSendClick += deniedConference1_OnSendClick;
        }

        #endregion // Contructor

        #region OnSendClick

        private void deniedConference1_OnSendClick(string message)
        {
            try
            {
                // An empty or null text leaves the owner's Message as it was. frmOwner is only set
                // in Window_Loaded; if it is still null here, the exception is caught below,
                // reported, and the window stays open.
                if (!string.IsNullOrEmpty(message)) frmOwner.Message = message;

                Close();
            }
            catch (Exception ex)
            {
                RaiseError("deniedConference1_OnSendClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion // OnSendClick

        #region RaiseError

        ///<summary>
        /// Raises Error
        ///</summary>
        ///<param name="message">Message To Be Displayed</param>
        private void RaiseError(string message)
        {
            if (raiseErrorHandler != null) raiseErrorHandler(message);
        }

        #endregion // RaiseError

        #region Events

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            frmOwner = (WndConfirmConference) Owner;
        }

        #endregion // Events
    }
}
