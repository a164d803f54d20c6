/*
 * Cloneable contract for order-entry settings: a quantity step for the cash segment and one for
 * FNO/currency, a Constants.SettingsExchanges value, four flags for the order window and
 * confirmation, and a read-only IsNormalUser.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public interface IOrderQtyIncreValue : ICloneable
    {
        /// <summary>
        /// Qty increment for Cash Segment
        /// </summary>
        Int32 CashQty { get; set; }

        /// <summary>
        /// Qty increment for FNO/Currencay
        /// </summary>
        Int32 FNOCommQty { get; set; }

        Constants.SettingsExchanges SettingExchang { get; set; }

        /// <summary>
        /// The open-after-place and close-after-place flags, and the hide and show confirmation
        /// flags, are independent bools, so the contract allows both of a pair to be true at once.
        /// </summary>
        bool IsOrderWindOpenAfterPlace { get; set; }
        bool IsHideOrderConfirmation { get; set; }
        bool IsOrderWindCloseAfterPlace { get; set; }
        bool IsShowOrderConfirmation { get; set; }

        #region ReadOnly

        bool IsNormalUser { get; }

        #endregion ReadOnly
    }
}
