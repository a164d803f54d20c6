using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Constants = Pelralix.TradeTiger.Global.Constants;
using OrderType = Pelralix.TradeTiger.Global.OrderType;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class RptModifyCancelOrder
    {
        /// <summary>
        /// Checks the per-user, per-exchange permission for AUTO or MANUAL orders. Any other mode,
        /// user or exchange falls through to true, and an exception gives false.
        /// </summary>
        private bool IsOrderAllowed(DataRow row, string orderMode)
        {
            try
            {
                switch (orderMode)
                {
                    case "AUTO":
                        if (!OrderPermissions.IsEnabled)
                            return false;
                        switch (Constants.CurrentUser)
                        {
                            case Constants.User.None:
                                break;
                            case Constants.User.OptionFut:
                                switch (row["Exch"].ToString())
                                {
                                    case "NSE":
                                        return OrderPermissions.OptionFutNseAuto;
                                    case "BSE":
                                        bool optionFutBseAuto = OrderPermissions.OptionFutBseAuto;
                                        return true;
                                }
                                break;
                            case Constants.User.Private:
                                switch (row["Exch"].ToString())
                                {
                                    case "NSE":
                                        return OrderPermissions.PrivateNseAuto;
                                    case "BSE":
                                        bool privateBseAuto = OrderPermissions.PrivateBseAuto;
                                        return true;
                                }
                                break;
                            case Constants.User.Dealer:
                                switch (row["Exch"].ToString())
                                {
                                    case "NSE":
                                        return OrderPermissions.DealerNseAuto;
                                    case "BSE":
                                        bool dealerBseAuto = OrderPermissions.DealerBseAuto;
                                        return true;
                                }
                                break;
                        }
                        break;
                    case "MANUAL":
                        if (!OrderPermissions.IsEnabled)
                            return false;
                        switch (Constants.CurrentUser)
                        {
                            case Constants.User.None:
                                break;
                            case Constants.User.OptionFut:
                                switch (row["Exch"].ToString())
                                {
                                    case "NSE":
                                        return OrderPermissions.OptionFutNseManual;
                                    case "BSE":
                                        bool optionFutBseManual = OrderPermissions.OptionFutBseManual;
                                        return true;
                                }
                                break;
                            case Constants.User.Private:
                                switch (row["Exch"].ToString())
                                {
                                    case "NSE":
                                        return OrderPermissions.PrivateManual;
                                    case "BSE":
                                        bool privateManual = OrderPermissions.PrivateManual;
                                        return true;
                                }
                                break;
                            case Constants.User.Dealer:
                                switch (row["Exch"].ToString())
                                {
                                    case "NSE":
                                        return OrderPermissions.DealerNseManual;
                                    case "BSE":
                                        bool dealerBseManual = OrderPermissions.DealerBseManual;
                                        return true;
                                }
                                break;
                        }
                        break;
                }
                return true;
            }
            catch (Exception objException)
            {
                Logger.Logger.Write(GeneralEvents.Reference, "RptModifyCancelOrder.IsOrderAllowed", objException.Message + " : " + objException.StackTrace);
                return false;
            }
        }
    }
}
