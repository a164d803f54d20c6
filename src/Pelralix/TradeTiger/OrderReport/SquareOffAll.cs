/*
 * Turns a list of position rows into closing market orders and hands them to Del in one batch. The
 * caller sets Rows, CustomerID, S2kID, Del and optionally isSquareoffSele, then calls Execute.
 * Execute runs OrderPlace over all rows and then either dispatches the orders or raises
 * OnErrorOrder with a composed no-positions message. OrderPlace silently skips rows whose token is
 * on neither usable exchange, and skips options rows while flagging them. rptCommand can be
 * changed after construction and is read again on each Execute.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;

    public partial class SquareOffAll : IExecute
    {
        // Delegates

        public delegate void OnProcessAllOrderHandler(List<IOrder> lstOrder, OrderType orderType, OrderInvoke orderInvoke);

        // Fields

        public bool isSquareoffSele;

        // Events

        public Action<Tuple<bool, string, IOrder>> OnErrorOrder;
        /// <summary>
        /// Receives the whole order list, the order type Execute chooses (always Market here) and
        /// the invoke kind.
        /// </summary>
        private OnProcessAllOrderHandler _pupAllOrder;
        private Global.ReportOptions _rptCommand;
        private List<DataRow> _dataRows;
        private string _customerID;
        private string _s2KID;

        // Constructors

        public SquareOffAll(Global.ReportOptions squareOffAllType)
        {
            _rptCommand = squareOffAllType;
        }

        // Public Properties

        public OnProcessAllOrderHandler Del
        {
            get => _pupAllOrder;
            set => _pupAllOrder = value;
        }

        public Global.ReportOptions rptCommand { get => _rptCommand; set => _rptCommand = value; }

        public ReportsName rptName => Global.ReportsName.Position;

        public List<DataRow> Rows
        {
            get => _dataRows;
            set => _dataRows = value;
        }

        public string CustomerID { get => _customerID; set => _customerID = value; }

        public string S2kID { get => _s2KID; set => _s2KID = value; }

        // Public Methods

        public void Execute()
        {
            // OrderPlace never returns null. After an exception its list is empty, which leads to
            // the no-positions message below.
            Tuple<bool, List<IOrder>> lstResult = OrderPlace(Rows);
            bool invalidOrders = lstResult.Item1;
            List<IOrder> lstOrders = lstResult.Item2;
            if (Del != null)
            {
                if (lstOrders.Count > 0)
                {
                    // With isSquareoffSele set and a BFO or BSX option, the user must confirm and
                    // the batch goes out as MassSquareOff. Every other case goes out as
                    // MassPopupSquareOff without a prompt.
                    if (isSquareoffSele)
                    {
                        if (rptCommand == Global.ReportOptions.SquareOff_All_BFO || rptCommand == Global.ReportOptions.SquareOff_All_BSX)
                        {
                            // Declining the confirmation ends Execute without dispatching anything
                            // or raising an error.
                            if (!Confirmation(lstOrders.Count))
                            {
                                return;
                            }

                            Del(lstOrders, Global.OrderType.Market, OrderInvoke.MassSquareOff);
                            return;
                        }
                    }

                    Del(lstOrders, Global.OrderType.Market, OrderInvoke.MassPopupSquareOff);
                    return;
                }
            }

            // Reached when Del is unset or no order was built. BFO and BSX options pick the
            // general positions text and the rest pick the cash-position text. Both join the same
            // two middle lines and OnlyDesiPosSquared with Environment.NewLine.
            string msg;
            if (rptCommand == Global.ReportOptions.SquareOff_All_BFO || rptCommand == Global.ReportOptions.SquareOff_All_BSX)
            {
                msg = string.Concat(Config.PosNotExists, Environment.NewLine, Config.SquareOffAllLineOne, Environment.NewLine, Config.SquareOffAllLineTwo, Environment.NewLine, Config.Nooutstandingpositions, Environment.NewLine, Config.OnlyDesiPosSquared);
            }
            else
            {
                msg = string.Concat(Config.CashPosNotPresent, Environment.NewLine, Config.SquareOffAllLineOne, Environment.NewLine, Config.SquareOffAllLineTwo, Environment.NewLine, Config.NoCashPositions, Environment.NewLine, Config.OnlyDesiPosSquared);
            }

            Tuple<bool, string, IOrder> error = Tuple.Create(true, msg, (IOrder)null);
            if (OnErrorOrder != null)
            {
                OnErrorOrder(error);
            }

            return;
        }

        private Tuple<bool, List<IOrder>> OrderPlace(List<DataRow> dt)
        {
            List<IOrder> lstOrder = new List<IOrder>();
            IOrder order = null;
            bool boption = false;
            try
            {
                // A null Rows list throws inside the try and yields an empty result.
                for (int i = 0; i < dt.Count; i++)
                {
                    DataRow dr = dt[i];
                    Global.Exchange exchange = EnumConverter.GetExchange(Convert.ToInt32(dr[Config.Exchange]));

                    // SquareOffAll and SquareOff_All_BFO force CF, while SquareOffAll_BFO and
                    // SquareOff_All_BSX force FO; any other option keeps each row's exchange.
                    if (rptCommand == Global.ReportOptions.SquareOffAll || rptCommand == Global.ReportOptions.SquareOff_All_BFO)
                    {
                        exchange = Global.Exchange.CF;
                    }
                    else if (rptCommand == Global.ReportOptions.SquareOffAll_BFO || rptCommand == Global.ReportOptions.SquareOff_All_BSX)
                    {
                        exchange = Global.Exchange.FO;
                    }

                    // The fallback needs the other exchange Active and the token present there,
                    // and it gives no prompt or error: a token found on neither simply drops the
                    // row. An exchange other than FO or CF is kept even when the lookup missed.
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
                                continue;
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
                                continue;
                            }
                        }
                    }

                    // The product type is resolved after any switch, so it uses the exchange the
                    // order will go to.
                    ProductType productType = EnumConverter.GetProductType(Convert.ToInt32(dr[Config.ProductType]), exchange);

                    // Options rows are left out of the batch and set the flag returned as Item1.
                    if (productType == ProductType.OPT)
                    {
                        boption = true;
                        continue;
                    }

                    order = OrderFactory.GetOrderObject(exchange, AdvOrderType.Normal, null, productType);
                    order.Token = Convert.ToUInt32(dr[Config.Token]);
                    order.IID = Convert.ToDouble(dr[Config.LTP]);
                    order.CustomerID = CustomerID;
                    order.S2kID = S2kID;
                    order.OrderType = Global.OrderType.Market;
                    // Orders close the position: a net of 200 gives Sell with DisclosedQty 200,
                    // -30 gives Buy 30, and a flat row gives Buy 0, since zero rows are not
                    // filtered.
                    var orderQty = Convert.ToInt32(dr[Config.NetOpenPostion]);
                    if (orderQty > 0)
                    {
                        order.BuySell = Global.BuySellType.Sell;
                    }
                    else
                    {
                        order.BuySell = Global.BuySellType.Buy;
                    }

                    order.DisclosedQty = Math.Abs(orderQty);
                    order.SegmentName = Config.Cash;
                    order.Validity = Global.OrderValidity.Day;
                    if (!dr[Config.TakeProfitLev].Equals(DBNull.Value))
                    {
                        order.ProfitOrder = Convert.ToInt32(dr[Config.TakeProfitLev]);
                    }

                    if (Constants.MyUser == Constants.User.TommyClient_User)
                    {
                        order.IMEI = Utility.MacAddress();
                        order.AdditionalInfo = TMClient.GetAdditionalInfo;
                    }

                    lstOrder.Add(order);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogError(GeneralEvents.Reference, Config.ErrorSquareOffAll_OrderPlace, ex);
                // One failing row clears every order built so far, so the batch is all or nothing,
                // and Execute then reports no positions.
                lstOrder.Clear();
            }

            // The options flag is returned as set, even when the list was cleared.
            return Tuple.Create(boption, lstOrder);
        }

        /// <summary>
        /// Shows the same text as the BFO/BSX no-positions message, plus a line stating the count:
        /// a count of 3 gives OpenPosition, then 3, then AreAvailForSquareOff. The returned bool
        /// decides whether the batch is sent.
        /// </summary>
        private bool Confirmation(int count)
        {
            string msg = string.Concat(Config.PosNotExists, Environment.NewLine, Config.SquareOffAllLineOne, Environment.NewLine, Config.SquareOffAllLineTwo, Environment.NewLine, Config.Nooutstandingpositions, Environment.NewLine, Config.OnlyDesiPosSquared);
            var sendMsg = string.Concat(Config.OpenPosition, count.ToString(), Config.AreAvailForSquareOff);
            return CMessageBox.Show(TMClient.TradeWindow, msg, sendMsg);
        }
    }
}
