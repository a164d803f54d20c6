/*
 * Shows a contact-denied control inside a window. It passes DeniedID and Message through to that
 * control, closes itself when the control reports it is finished, and re-raises the control's
 * error messages as its own OnRaiseError event.
 */
namespace Pelralix.Messenger
{
    using System.Windows;
    using Pelralix.TradeTiger.Global;

    public partial class WndContactDenied : Window
    {
        #region Events

        public delegate void OnRaiseErrorHandler(string message);

        public event OnRaiseErrorHandler OnRaiseError;

        #endregion Events

        #region Members

        private string deniedID;
        private string message;

        #endregion Members

        #region Constructor

        public WndContactDenied()
        {
            InitializeComponent();

            conatctDenied1.OnFinish += new Pelralix.Chat.ConatctDenied.OnFinishHandler(conatctDenied1_OnFinish);
            conatctDenied1.OnRaiseError += new Pelralix.Chat.ConatctDenied.OnRaiseErrorHandler(conatctDenied1_OnRaiseError);
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The setter pushes the value into the child control at once, so later changes are shown
        /// without any extra refresh call.
        /// </summary>
        public string DeniedID
        {
            get { return deniedID; }
            set
            {
                deniedID = value;
                conatctDenied1.DeniedID = deniedID;
            }
        }

        public string Message { get { return message; } set { message = value; conatctDenied1.Message = message; } }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// The null check lets the window run with no error subscribers; the message is then
        /// dropped.
        /// </summary>
        private void RaiseError(string message)
        {
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        private void conatctDenied1_OnRaiseError(string message)
        {
            RaiseError(message);
        }

        /// <summary>
        /// Finishing the child control is the one path shown that closes this window.
        /// </summary>
        private void conatctDenied1_OnFinish()
        {
            this.Close();
        }

        #endregion Private Methods
    }
}
