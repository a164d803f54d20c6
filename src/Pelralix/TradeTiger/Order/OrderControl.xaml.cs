/*
 * Handles an exchange selection change by running the realtime scrip change and logging any
 * failure instead of letting it propagate, and supplies predicates that match admin users, cash
 * indexes and risk data to the current order.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        #region Realtime
        private void cmbExchange_SelectedIndexChanged()
        {
            try
            {
                RealTime_CayanScripChange();
            }
            catch (Exception ex)
            {
                // The log text joins the method name, message and stack trace with a pipe.
                logObj.LogMessage(GeneralEvents.Reference, this, ("cmbExchange_SelectedIndexChanged" + (ex.Message + (" | " + ex.StackTrace))));
            }
        }


        private bool IsValidAdminUser(AdminUserInfo x)
        {
            return x.UserId == CurrentOrder.CustomerId;
        }
        #endregion
        #region Others

        private bool IsValidCashIndex(CashIndexMaster x)
        {
            return x.IndexName == CurrentOrder.IndexName;
        }
        private bool IsValidDxCashIndex(CashIndexMaster x)
        {
            return x.IndexName == CurrentOrder.IndexName;
        }

        private bool IsValidRiskData(RiskData x)
        {
            // Reads the customer id through CurrentOrder.Customer, unlike IsValidAdminUser, which
            // uses CurrentOrder.CustomerId.
            return x.CustomerId == CurrentOrder.Customer.CustomerId;
        }

        private void FetchPendingActions()
        {
            FetchRMSLimitOnSymbolChanged();
        }

        #endregion

    }
}
