/*
 * Shows a modal-style confirmation of a mutual fund order and reports the user's choice through
 * DialogResult: true for confirm, false for back. The caller hands in an MFOrderConfirmation with
 * SetData, can swap resources with ApplyTheme, and picks which amount or units labels appear with
 * UpdateVisibility. Confirm and Back buttons and the Return and Escape keys all end the dialog,
 * and the Returnpressed field is shared between the key handler and the click handlers so one key
 * press cannot settle the result twice. Exceptions in every handler are logged and swallowed
 * rather than rethrown.
 */
namespace Pelralix.TradeTiger.MFOrder
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools.Exceptions;
    using Pelralix.TradeTiger.Tools.Language;

    /// <summary>
    /// Interaction logic for MFOrderConfirmationWindow.xaml
    /// </summary>
    public partial class MFOrderConfirmationWindow : Window
    {
        /// <summary>
        /// Set by Return or Escape in the tunnelling PreviewKeyDown, which runs before any button
        /// Click from the same press; once true, both click handlers return at once so a closing
        /// window's DialogResult is not set again.
        /// </summary>
        bool Returnpressed = false;
        /// <summary>
        /// Constructor.
        /// </summary>
        public MFOrderConfirmationWindow()
        {
            InitializeComponent();
        }

        #region Public Method(s)
        /// <summary>
        /// Bind Data
        /// </summary>
        /// <param name="oMFOrderConfirmation"></param>
        public void SetData(MFOrderConfirmation oMFOrderConfirmation)
        {
            // Children of the grid inherit this object as their DataContext, so one call binds
            // them all to the order's fields.
            grdConfirmationWindow.DataContext = oMFOrderConfirmation;
        }

        /// <summary>
        /// Apply Order Confirmation window Theme from Xaml file
        /// </summary>
        /// <param name="themeData">Theme from Xaml</param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing first leaves only the given theme merged, so keys from a theme applied
            // earlier cannot linger or outrank the new one.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        /// <summary>
        /// Updates the Amount/Unit textblocks visibilty
        /// </summary>
        /// <param name="oOrderType">MFOrderType</param>
        public void UpdateVisibility(Constants.MFOrderType oOrderType)
        {
            try
            {
                // Amount is shown alone for Purchase, SIP, Redemption and AddToWatch; units alone
                // for Redeem and SWP; both for SWITCH. Any other value leaves the labels as they
                // were.
                switch (oOrderType)
                {
                    case Constants.MFOrderType.Purchase:
                        lblAmount.Visibility = Visibility.Visible;
                        lblUnits.Visibility = Visibility.Collapsed;
                        lblAmvalue.Visibility = Visibility.Visible;
                        lblUnValue.Visibility = Visibility.Collapsed;
                        break;

                    case Constants.MFOrderType.SIP:
                        lblAmount.Visibility = Visibility.Visible;
                        lblUnits.Visibility = Visibility.Collapsed;
                        lblAmvalue.Visibility = Visibility.Visible;
                        lblUnValue.Visibility = Visibility.Collapsed;
                        break;
                    case Constants.MFOrderType.Redeem:
                        lblAmount.Visibility = Visibility.Collapsed;
                        lblUnits.Visibility = Visibility.Visible;
                        lblAmvalue.Visibility = Visibility.Collapsed;
                        lblUnValue.Visibility = Visibility.Visible;
                        break;
                    case Constants.MFOrderType.SWITCH:
                        lblAmount.Visibility = Visibility.Visible;
                        lblUnits.Visibility = Visibility.Visible;
                        lblAmvalue.Visibility = Visibility.Visible;
                        lblUnValue.Visibility = Visibility.Visible;
                        break;
                    case Constants.MFOrderType.Redemption:
                        lblAmount.Visibility = Visibility.Visible;
                        lblUnits.Visibility = Visibility.Collapsed;
                        lblAmvalue.Visibility = Visibility.Visible;
                        lblUnValue.Visibility = Visibility.Collapsed;
                        // Only this case and AddToWatch change lblAmount.Text; every other case
                        // keeps whatever text the label already has.
                        lblAmount.Text = LanguageConstants.REDEMPTION_LABEL_CONFIRM;
                        break;
                    case Constants.MFOrderType.AddToWatch:
                        lblAmount.Visibility = Visibility.Visible;
                        lblUnits.Visibility = Visibility.Collapsed;
                        lblAmvalue.Visibility = Visibility.Visible;
                        lblUnValue.Visibility = Visibility.Collapsed;
                        lblAmount.Text = LanguageConstants.STRING_LABEL_CURRENT_NAV;
                        break;
                    case Constants.MFOrderType.SWP:
                        lblAmount.Visibility = Visibility.Collapsed;
                        lblUnits.Visibility = Visibility.Visible;
                        lblAmvalue.Visibility = Visibility.Collapsed;
                        lblUnValue.Visibility = Visibility.Visible;
                        break;
                    default:
                        // do nothing
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, new ExceptionEventArgs(ex));
            }
        }

        #endregion Public Method(s)

        #region Event Handlers(s)

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A Return or Escape press has already closed the dialog, so the Click it may
                // raise must not touch DialogResult.
                if (Returnpressed)
                    return;
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, new ExceptionEventArgs(ex));
            }
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Returnpressed)
                    return;
                // Setting DialogResult to true is what the caller reads as the user's
                // confirmation.
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, new ExceptionEventArgs(ex));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If UI access not found then request for keyboard focus, else directly change the focus.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Queues FocusOnConfirmButton on the window's own dispatcher at Normal
                    // priority; the returned operation is not awaited.
                    var config = Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(FocusOnConfirmButton));
                }
                else
                {
                    // Putting focus on Confirm means a Return press confirms by default unless the
                    // user moves focus to Back.
                    var isFocused = btnConfirm.Focus();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, new ExceptionEventArgs(ex));
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    // With Back focused, Return closes without setting DialogResult, so it is not
                    // reported as confirmed; from any other focus Return confirms.
                    case Key.Return:
                        Returnpressed = true;
                        if (!btnBack.IsFocused)
                        {
                            this.DialogResult = true;
                        }
                        this.Close();
                        break;
                    // Escape closes without setting DialogResult, so the order is not reported as
                    // confirmed.
                    case Key.Escape:
                        Returnpressed = true;
                        this.Close();
                        break;
                    default:
                        // do nothing
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, new ExceptionEventArgs(ex));
            }

        }

        #endregion Event Handlers(s)

        /// <summary>
        /// Runs through the dispatcher when Window_Loaded executes off the window's thread, because
        /// Focus needs the UI thread.
        /// </summary>
        private void FocusOnConfirmButton()
        {
            var isFocused = btnConfirm.Focus();
        }
    }
}
