/*
 * Builds a market, day-valid order from one position row so that a handler can open an
 * add-position order entry. The caller sets RowData, CustomerID, S2kID and Del, then calls
 * Execute. Execute runs OrderPlace on the row and hands the result to Del tagged as AddPosition.
 * The report option given to the constructor decides whether the row's own exchange is kept or
 * replaced by FO or CF.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;

    public partial class AddPosition : IExecute
    {
        // Fields

        private OnPopUpOrderHandler _pupOrder;
        /// <summary>
        /// Set once by the constructor; OrderPlace compares it with AddPosition and AddPosition_CF
        /// to pick the exchange.
        /// </summary>
        private Global.ReportOptions _rptCommand;
        private DataRow _dataRow;
        private string _customerID;
        private string _s2KID;

        // Constructors

        public AddPosition(Global.ReportOptions actionType)
        {
            _rptCommand = actionType;
        }

        // Public Properties

        public OnPopUpOrderHandler Del
        {
            get => _pupOrder;
            set => _pupOrder = value;
        }

        public Global.ReportOptions rptCommand => _rptCommand;

        public ReportsName rptName => Global.ReportsName.Position;

        public DataRow RowData
        {
            get => _dataRow;
            set => _dataRow = value;
        }

        public string CustomerID { get => _customerID; set => _customerID = value; }

        public string S2kID { get => _s2KID; set => _s2KID = value; }

        // Public Methods

        public void Execute()
        {
            // OrderPlace yields null if reading the row or building the order throws, and Del is
            // called in either case.
            IOrder order = OrderPlace(RowData);
            Del(order, OrderInvoke.AddPosition);
        }

        // Private Methods

        private IOrder OrderPlace(DataRow dr)
        {
            IOrder order = null;
            try
            {
                // The row's exchange code is the default; only AddPosition and AddPosition_CF
                // override it, so any other option keeps it.
                Global.Exchange exchange = EnumConverter.GetExchange(Convert.ToInt32(dr[Config.Exchange]));
                if (rptCommand == Global.ReportOptions.AddPosition)
                {
                    exchange = Global.Exchange.FO;
                }
                else if (rptCommand == Global.ReportOptions.AddPosition_CF)
                {
                    exchange = Global.Exchange.CF;
                }

                // The product type is resolved against the final exchange, so the override above
                // must come first. Options get the EQOption advanced type and everything else gets
                // Normal.
                ProductType productType = EnumConverter.GetProductType(Convert.ToInt32(dr[Config.ProductType]), exchange);
                AdvOrderType advOrderType = AdvOrderType.Normal;
                if (productType == ProductType.OPT) advOrderType = AdvOrderType.EQOption;
                order = OrderFactory.GetOrderObject(exchange, advOrderType, null, productType);
                order.Token = Convert.ToUInt32(dr[Config.Token]);
                order.IID = Convert.ToDouble(dr[Config.LTP]);
                order.CustomerID = CustomerID;
                order.S2kID = S2kID;
                order.OrderType = Global.OrderType.Market;
                // The side follows the sign of the open position, adding to it: a net of 40 or 0
                // gives Buy and -40 gives Sell. No quantity is taken from the row, and
                // DisclosedQty is fixed at 0.
                if (Convert.ToInt32(dr[Config.NetOpenPostion]) >= 0)
                {
                    order.BuySell = Global.BuySellType.Buy;
                }
                else
                {
                    order.BuySell = Global.BuySellType.Sell;
                }

                order.DisclosedQty = 0;
                order.SegmentName = Config.Cash;
                order.Validity = Global.OrderValidity.Day;
                // A DBNull take-profit level leaves ProfitOrder as the factory created it.
                if (!dr[Config.TakeProfitLev].Equals(DBNull.Value))
                {
                    order.ProfitOrder = Convert.ToInt32(dr[Config.TakeProfitLev]);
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
                GlobalLogger.LogError(GeneralEvents.Reference, Config.ErrorAddPosition, ex);
                return null;
            }
        }

        // Nested Types

        public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.PopupOrder);
    }
}
