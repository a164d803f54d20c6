/*
 * Validates an order-entry form (a price box, a quantity spin editor and an expiry-date editor)
 * when Submit is clicked. ValidateControls runs three checks in a fixed order: price, quantity,
 * then date. Each check returns a tuple holding a pass flag, a message and the control at fault.
 * The first failure ends the chain, its message is shown in an information box and focus moves to
 * that control. The OrderValidity and Constants string properties supply the first argument of the
 * expiry-date messages.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.IO;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using System.Runtime.ConstrainedExecution;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger.Portfolio
{
    /// <summary>
    /// Interaction logic for ActionView.xaml
    /// </summary>
    public partial class ActionView : UserControl
    {
        #region Members

        bool _showMsg = false;
        bool _hasValidationError = false;
        string _Constants = string.Empty;
        string _orderValidity = string.Empty;

        #endregion

        #region Constructors

        public ActionView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // Runs the checks. On failure the user has already seen the message and focus has
            // moved, so nothing more is done here.
            bool _isSucceed = ValidateControls();
        }

        private bool ValidateControls()
        {
            // Each later check runs only if the one before it passed, so _validationResult ends up
            // holding the first failure, or the date result if everything passed. For example, a
            // zero price stops the chain at the price box and the quantity is never examined.
            Tuple<bool, string, UIElement> _validationResult = IsValidBuySell();
            if (_validationResult.Item1)
            {
                _validationResult = IsValidQuantity();
                if (_validationResult.Item1)
                {
                    _validationResult = IsValidDate();
                }
            }
            if (!_validationResult.Item1)
            {
                // Item3 is the control the failing check returned, so focus lands on the field
                // named in the message.
                if (_validationResult.Item2 != null)
                {
                    MessageBoxResult _result = MessageBox.Show(_validationResult.Item2, Global.Constants.INFORMATION, MessageBoxButton.OK);
                    bool _isSucceed = _validationResult.Item3.Focus();
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// Fails on an editor validation error or on text that converts to zero. The error test
        /// comes first, so Convert.ToDecimal is reached only when the editor reports no error. Both
        /// failures give the same message and point at spQty.
        /// </summary>
        private Tuple<bool, string, UIElement> IsValidQuantity()
        {
            if (spQty.HasValidationError)
            {
                return Tuple.Create(false, Global.Constants.EMPTY_QUANTITY, (UIElement)spQty);
            }
            else if (Convert.ToDecimal(spQty.Text) == 0)
            {
                return Tuple.Create(false, Global.Constants.EMPTY_QUANTITY, (UIElement)spQty);
            }
            else
            {
                return Tuple.Create(true, (string)null, (UIElement)null);
            }
        }

        /// <summary>
        /// Same pattern as the quantity check, applied to the price box: an editor error or a zero
        /// value fails with the empty-price message.
        /// </summary>
        private Tuple<bool, string, UIElement> IsValidBuySell()
        {
            if (txtBuySellPrice.HasValidationError)
            {
                return Tuple.Create(false, Global.Constants.EMPTY_PRICE, (UIElement)txtBuySellPrice);
            }
            else if (Convert.ToDecimal(txtBuySellPrice.Text) == 0)
            {
                return Tuple.Create(false, Global.Constants.EMPTY_PRICE, (UIElement)txtBuySellPrice);
            }
            else
            {
                return Tuple.Create(true, (string)null, (UIElement)null);
            }
        }

        /// <summary>
        /// Fails on an editor validation error or on empty text. Both cases format
        /// Messages.INVALID_PROPERTY with the fixed "Expiry Date" label, but the first argument
        /// differs: OrderValidity for the error case and Constants for the empty case.
        /// </summary>
        private Tuple<bool, string, UIElement> IsValidDate()
        {
            if (dteExpiryDate.HasValidationError)
            {
                return Tuple.Create(false, string.Format(Messages.INVALID_PROPERTY, OrderValidity, "Expiry Date"), (UIElement)dteExpiryDate);
            }
            else if (string.IsNullOrEmpty(dteExpiryDate.Text))
            {
                return Tuple.Create(false, string.Format(Messages.INVALID_PROPERTY, Constants, "Expiry Date"), (UIElement)dteExpiryDate);
            }
            else
            {
                return Tuple.Create(true, (string)null, (UIElement)null);
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Selecting everything on focus means typed digits replace the current quantity instead of
        /// being appended to it.
        /// </summary>
        private void spQty_GotFocus(object sender, RoutedEventArgs e)
        {
            spQty.SelectAll();
        }

        #endregion

        #region Properties

        public bool IsShowMsg
        {
            get { return _showMsg; }
            set
            {
                _showMsg = value;
            }
        }

        public bool HasValidationError
        {
            get { return _hasValidationError; }
            set
            {
                _hasValidationError = value;
            }
        }

        /// <summary>
        /// Text used as the first format argument when the expiry date is empty.
        /// </summary>
        public string Constants
        {
            get
            {
                return _Constants;
            }
            set
            {
                _Constants = value;
            }
        }

        /// <summary>
        /// Text used as the first format argument when the date editor reports a validation error.
        /// </summary>
        public string OrderValidity
        {
            get
            {
                return _orderValidity;
            }
            set
            {
                _orderValidity = value;
            }
        }
        #endregion

        private void btnAddscrip_Click(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
