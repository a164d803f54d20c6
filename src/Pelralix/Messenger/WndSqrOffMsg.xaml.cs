/*
 * Dialog for composing a square-off message. Parameters are forwarded into the embedded control.
 * The control's send click passes the text to OnSquareOffSendClick subscribers and then closes the
 * window. Errors from the control and from this window are forwarded as text through OnRaiseError.
 */
#region

using System;
using System.Collections.Generic;
using Pelralix.Chat;

#endregion

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for WndSqrOffMsg.xaml
    /// </summary>
    public partial class WndSqrOffMsg
    {
        public delegate void OnRaiseErrorHandler(string message);
        public delegate void onSendHandler(string message);

        private OnRaiseErrorHandler raiseErrorHandler;
        private onSendHandler squareOffSendHandler;
        /// <summary>
        /// Both events use explicit accessors over multicast fields that are null when nothing is
        /// subscribed, which is why each is invoked only after a null check.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError
        {
            add { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Combine(raiseErrorHandler, value); }
            remove { raiseErrorHandler = (OnRaiseErrorHandler) Delegate.Remove(raiseErrorHandler, value); }
        }
        public event onSendHandler OnSquareOffSendClick
        {
            add { squareOffSendHandler = (onSendHandler) Delegate.Combine(squareOffSendHandler, value); }
            remove { squareOffSendHandler = (onSendHandler) Delegate.Remove(squareOffSendHandler, value); }
        }

        /// <summary>
        /// Sets Message txt
        /// </summary>
        public List<string> Parameters
        {
            // Write-only: the list is passed straight to the embedded control and is not kept
            // here.
            set { sqrOff1.Parameters = value; }
        }

        #region Contructor

        ///<summary>
        ///Intializes a new instance of WndSqrOffMsg class.
        ///</summary>
        public WndSqrOffMsg()
        {
            InitializeComponent();
            sqrOff1.OnRaiseError += sqrOff1_OnRaiseError;
            sqrOff1.OnSendClick += sqrOff1_OnSendClick;
        }

        #endregion // Contructor

        #region Events

        private void sqrOff1_OnSendClick(string message)
        {
            try
            {
                // With no subscriber the text is dropped but the window still closes; if a
                // subscriber throws, Close is skipped and the dialog stays open with the error
                // reported.
                if (squareOffSendHandler != null) squareOffSendHandler(message);
            
                Close();
            }
            catch (Exception ex)
            {
                RaiseError("sqrOff1_OnSendClick: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void sqrOff1_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Focus failures are reported instead of thrown, so the window still opens.
                sqrOff1.txtMessage.Focus();
            }
            catch (Exception ex)
            {
                RaiseError("Window_Loaded: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        #endregion // Events

        #region RaiseError

        /// <summary>
        ///  Rasies Error
        /// </summary>
        /// <param name="message">message to be displayed</param>
        void RaiseError(string message)
        {
            if (raiseErrorHandler != null) raiseErrorHandler(message);
        }

        #endregion // RaiseError
    }
}
