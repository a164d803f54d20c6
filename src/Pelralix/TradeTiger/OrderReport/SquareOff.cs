/*
 * Builds one market order that closes the open position in a single row and passes it to the Del
 * handler tagged as SquareOff. OrderPlace picks an exchange from the report option and checks that
 * the token exists there. On a miss it falls back to the other exchange when that exchange is
 * active, then asks the user to confirm. Rejections the user should see are raised through
 * OnErrorOrder with a message and a null order. Any rejection or exception makes OrderPlace return
 * null, and Execute then skips Del.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Data;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;

    public class SquareOff : IExecute
    {
        // Events

        public Action<Tuple<bool, string, IOrder>> OnErrorOrder;

        // Fields

        private OnPopUpOrderHandler _pupOrder;
        private Global.ReportOptions _rptCommand;
        private string _customerID;
        private string _s2KID;

        // Constructors

        public SquareOff(Global.ReportOptions sqOffType)
        {
            // SquareOff_NF forces CF and SquareOff_NF_BFO forces FO; any other option keeps the
            // row's exchange.
            _rptCommand = sqOffType;
        }

        // Public Properties

        public OnPopUpOrderHandler Del
        {
            get => _pupOrder;
            set => _pupOrder = value;
        }

        public Global.ReportOptions rptCommand => _rptCommand;

        public ReportsName rptName => Global.ReportsName.Position;

        public string CustomerID { get => _customerID; set => _customerID = value; }

        public string S2kID { get => _s2KID; set => _s2KID = value; }

        public DataRow RowData { get; set; }

        // Public Methods

        public void Execute()
        {
            IOrder order = OrderPlace(RowData);
            if (order != null)
            {
                Del(order, OrderInvoke.SquareOff);
            }
        }

        // Private Methods

        private IOrder OrderPlace(DataRow dr)
        {
            IOrder order = null;
            try
            {
                Global.Exchange exchange = EnumConverter.GetExchange(Convert.ToInt32(dr[Config.Exchange]));
                if (rptCommand == Global.ReportOptions.SquareOff_NF)
                {
                    exchange = Global.Exchange.CF;
                }
                else if (rptCommand == Global.ReportOptions.SquareOff_NF_BFO)
                {
                    exchange = Global.Exchange.FO;
                }

                ProductType productType = EnumConverter.GetProductType(Convert.ToInt32(dr[Config.ProductType]), exchange);
                // The token is looked up on the chosen exchange first. A miss tries the other
                // exchange, but only if the token exists there and the status is Active:
                // CirBSEStatus when switching from FO, CirNSEStatus when switching from CF.
                if (!DataBaseHelper.IsExists(exchange, Convert.ToUInt32(dr[Config.Token])))
                {
                    if (exchange == Global.Exchange.FO)
                    {
                        if (TMClient.CirBSEStatus == Constants.TradeStatus.Active && DataBaseHelper.IsExists(Global.Exchange.CF, Convert.ToUInt32(dr[Config.Token])))
                        {
                            exchange = Global.Exchange.CF;
                        }
                        else
                        {
                            Tuple<bool, string, IOrder> error = Tuple.Create(true, Global.MessageInfo.ScripNotExists, (IOrder)null);
                            if (OnErrorOrder != null)
                            {
                                OnErrorOrder(error);
                            }

                            return null;
                        }
                    }
                    else if (exchange == Global.Exchange.CF)
                    {
                        if (TMClient.CirNSEStatus == Constants.TradeStatus.Active && DataBaseHelper.IsExists(Global.Exchange.FO, Convert.ToUInt32(dr[Config.Token])))
                        {
                            exchange = Global.Exchange.FO;
                        }
                        else
                        {
                            Tuple<bool, string, IOrder> error = Tuple.Create(true, Global.MessageInfo.ScripNotExists, (IOrder)null);
                            if (OnErrorOrder != null)
                            {
                                OnErrorOrder(error);
                            }

                            return null;
                        }
                    }

                    // Reached after a successful switch, or when the exchange is neither FO nor
                    // CF. Only Yes continues; No and Cancel both abandon the order without raising
                    // OnErrorOrder.
                    CustomMessageBox.MessageBoxResult val = CMessageBox.Show(
                        Global.MessageInfo.ScripNotAvail, TMClient.TradeWindow, CustomMessageBox.MessageBoxButton.YesNoCancel);
                    if (val != CustomMessageBox.MessageBoxResult.Yes)
                    {
                        return null;
                    }
                }

                // Options positions are refused with the EQSQOFFOPTN message, even after the user
                // confirmed above.
                if (productType == ProductType.OPT)
                {
                    Tuple<bool, string, IOrder> error = Tuple.Create(true, Constants.EQSQOFFOPTN, (IOrder)null);
                    if (OnErrorOrder != null)
                    {
                        OnErrorOrder(error);
                    }

                    return null;
                }

                order = OrderFactory.GetOrderObject(exchange, AdvOrderType.Normal, null, productType);
                order.Token = Convert.ToUInt32(dr[Config.Token]);
                order.IID = Convert.ToDouble(dr[Config.LTP]);
                order.CustomerID = CustomerID;
                order.S2kID = S2kID;
                order.OrderType = Global.OrderType.Market;
                // The order goes the opposite way to the position, and DisclosedQty carries its
                // size: a net of 75 gives Sell 75, -75 gives Buy 75, and 0 gives Buy with 0.
                var openQty = Convert.ToInt32(dr[Config.NetOpenPostion]);
                order.DisclosedQty = Math.Abs(openQty);
                if (openQty > 0)
                {
                    order.BuySell = Global.BuySellType.Sell;
                }
                else
                {
                    order.BuySell = Global.BuySellType.Buy;
                }

                order.ScripCode = Config.Cash;
                order.Validity = Global.OrderValidity.Day;
                // A DBNull take-profit level is skipped; otherwise the level goes to
                // TakeProfitLevel.
                if (!dr[Config.TakeProfitLev].Equals(DBNull.Value))
                {
                    order.TakeProfitLevel = Convert.ToInt32(dr[Config.TakeProfitLev]);
                }

                // Only for this user type does the order carry the value from Utility.MacAddress
                // in IMEI, along with the client's additional info.
                if (Constants.MyUser == Constants.User.TommyClient_User)
                {
                    order.IMEI = Utility.MacAddress();
                    order.AdditionalInfo = TMClient.GetAdditionalInfo;
                }

                return order;
            }
            catch (Exception ex)
            {
                // Any exception from conversion, lookup or the factory is logged and turns into
                // null, so Execute sends nothing.
                GlobalLogger.LogError(GeneralEvents.Reference, Config.ErrorAddPosition, ex);
                return null;
            }
        }

        // Nested Types

        public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.PopupOrder);
    }
}
