/*
 * Turns selected report rows into sell orders and passes them on through delegates. The
 * ReportOptions value given to the constructor decides the path Execute takes. The four bulk
 * options (SellFromRLV, SellFromTrading, PlaceStpFromTrading, PlaceStpFromRLV) build orders from
 * RowDatas and pass them to AddBulkOrder after the DP-SR confirmation. Every other option builds
 * one order from RowData and passes it to Del. Both builders pick a starting exchange from the
 * command and switch to the other exchange when the scrip is missing there. Problems go to
 * OnErrorOrder, and exceptions are reported through GeneralEvents.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.CustomMessageBox;

#endregion

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// popups the the RLV order window
    /// </summary>
    public class Sell : IExecute
    {
        /// <summary>
        /// Order Error Action
        /// </summary>
        public Action<Tuple<bool, string, IOrder>> OnErrorOrder;
        #region Constructor
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="sellType">The SellType</param>
        public Sell(ReportOptions sellType)
        {
            // Equity is the default product type. Callers must set ProdType before Execute for
            // commodity rows, which changes the quantity column that is read.
            this.ProdType = ProductType.Equity;
            rptCommand = sellType;
        }
        #endregion

        #region PopUpOrderHandler
        /// <summary>
        /// popup order handler
        /// </summary>
        private OnPopUpOrderHandler l_Del;

        /// <summary>
        /// popup order handler
        /// </summary>
        public OnPopUpOrderHandler Del
        {
            get { return l_Del; }
            set { l_Del = value; }
        }
        #endregion

        #region BulkOrder
        /// <summary>
        /// Bulk order
        /// </summary>
        private OnAddtoBulkOrder l_AddBulkOrder;

        /// <summary>
        /// Bulk order
        /// </summary>
        public OnAddtoBulkOrder AddBulkOrder
        {
            get { return l_AddBulkOrder; }
            set { l_AddBulkOrder = value; }
        }
        #endregion

        #region ProdType
        /// <summary>
        /// ProdType
        /// </summary>
        private ProductType l_ProdType;

        /// <summary>
        /// ProdType
        /// </summary>
        public ProductType ProdType
        {
            // The getter is private, so only this class can read the product type.
            private get { return l_ProdType; }
            set { l_ProdType = value; }
        }
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Get the ReportOptions SellFromRLV
        /// </summary>
        private ReportOptions l_rptCommand;

        /// <summary>
        /// Get the ReportOptions SellFromRLV
        /// </summary>
        public ReportOptions rptCommand
        {
            get { return l_rptCommand; }
            set { l_rptCommand = value; }
        }

        /// <summary>
        /// Get the ReportsName RLV
        /// </summary>
        public ReportsName rptName
        {
            get { return ReportsName.RLV; }
        }

        /// <summary>
        /// stores the row data
        /// </summary>
        private DataRow l_RowData;

        /// <summary>
        /// stores the row data
        /// </summary>
        public DataRow RowData
        {
            get { return l_RowData; }
            set { l_RowData = value; }
        }

        /// <summary>
        /// stores multiple selected row data in report
        /// </summary>
        List<DataRow> l_RowDatas = null;

        /// <summary>
        /// stores multiple selected row data in report
        /// </summary>
        public List<DataRow> RowDatas
        {
            get { return l_RowDatas; }
            set { l_RowDatas = value; }
        }

        /// <summary>
        /// Executes the Command
        /// </summary>
        public void Execute()
        {
            try
            {
                // The bulk path reads RowDatas and the single path reads RowData, so the caller
                // must fill the collection that matches the command.
                if (rptCommand == ReportOptions.SellFromRLV || rptCommand == ReportOptions.SellFromTrading || rptCommand == ReportOptions.PlaceStpFromTrading || rptCommand == ReportOptions.PlaceStpFromRLV)
                {
                   
                    Tuple<List<IOrder>> orders = CreateorderFromRow(RowDatas);

                    // An empty order list or a missing bulk handler both fall to the error branch.
                    // That branch always reports MessageInfo.BktOrderWindowAlreadyOpen, whatever
                    // the actual cause.
                    if (orders.Item1.Count > 0 && l_AddBulkOrder != null)
                    {
                        // The DP-SR prompt is shown only after at least one order was built, and
                        // declining it discards the orders silently.
                        if (!CheckForAgreementDpSrMsg())
                        {
                            return;
                        }

                        // The bulk handler receives every built order as a sell, with the
                        // delegate's default Normal invoke.
                        l_AddBulkOrder(orders.Item1, OrderType.Sell);
                    }
                    else
                    {
                        if (OnErrorOrder != null)
                            OnErrorOrder(Tuple.Create(true, MessageInfo.BktOrderWindowAlreadyOpen, (IOrder)null));
                    }
                }
                else
                {
                    // A null order, from any validation failure or a declined prompt, means Del is
                    // not called. Otherwise Del gets the delegate's default Sell invoke.
                    IOrder order = CreateOrderFromRow(RowData);

                    if (order != null)
                        l_Del(order);
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.ReportException("Execute : Sell.cs", ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Creates IOrder from RowData
        /// </summary>
        /// <param name="rowData">RLV Grid Row Data</param>
        /// <returns>IOrder</returns>
        private IOrder CreateOrderFromRow(DataRow rowData)
        {
            IOrder order = null;

            try
            {
                Exchange exch = Utility.StringToObject<Exchange>((Convert.ToString(rowData[RLVEnum.Exchange.ToString()])));

                // Here only Sell and SellFromHolding start on NSE, and every other command starts
                // on BSE. The bulk builder uses a different set of NSE commands.
                if (rptCommand == ReportOptions.Sell || rptCommand == ReportOptions.SellFromHolding)
                {
                    exch = Exchange.NSE;
                }

                else
                {
                    exch = Exchange.BSE;
                }

                int qty = 0;
                // Commodity rows take the absolute value of TrQty. Other rows read Quantity as it
                // is, so a negative value reaches the check below.
                if (ProdType == ProductType.Commodity)
                    qty = Math.Abs(Convert.ToInt32(rowData[RLVEnum.TrQty.ToString()].ToString()));
                else
                    qty = Convert.ToInt32(rowData[RLVEnum.Quantity.ToString()].ToString());
                // With an error handler attached, a zero or negative quantity is reported as a
                // pending sell order and no order is built.
                if (qty <= 0 && OnErrorOrder != null)
                {
                    OnErrorOrder(Tuple.Create(true, MessageInfo.SellOrderInPending, (IOrder)null));
                    return null;
                }

                // If the scrip is missing on the starting exchange, it switches to the other
                // exchange when that exchange's trading status is Active and the scrip exists
                // there. For example, a BSE start with the scrip only on an active NSE moves to
                // NSE. Otherwise ScripNotExists is reported and null is returned.
                if (!Utility.IsScripExists(exch, rowData[RLVEnum.ScripCode.ToString()].ToString()))
                {
                    if (exch == Exchange.BSE)
                    {
                        if (Constants.NseTrdStatusFlag == Constants.TradeStatus.Active && Utility.IsScripExists(Exchange.NSE, rowData[RLVEnum.ScripCode.ToString()].ToString()))
                        {
                            exch = Exchange.NSE;
                        }
                        else
                        {
                            Tuple<bool, string, IOrder> tuple = Tuple.Create(true, MessageInfo.ScripNotExists, (IOrder)null);

                            if (OnErrorOrder != null)
                                OnErrorOrder(tuple);

                            return null;
                        }
                    }
                    else if (exch == Exchange.NSE)
                    {
                        if (Constants.BseTrdStatusFlag == Constants.TradeStatus.Active && Utility.IsScripExists(Exchange.BSE, rowData[RLVEnum.ScripCode.ToString()].ToString()))
                        {
                            exch = Exchange.BSE;
                        }
                        else
                        {
                            Tuple<bool, string, IOrder> tuple = Tuple.Create(true, MessageInfo.ScripNotExists, (IOrder)null);

                            if (OnErrorOrder != null)
                                OnErrorOrder(tuple);

                            return null;
                        }
                    }

                    // The user is asked to confirm only after switching exchanges; any answer
                    // other than Yes cancels the order.
                    if (CustomMessageBox.CustomMessageBox.Show(MessageInfo.ScripNotAvail, Utility.AttachedHandle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo) !=
                        CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        return null;
                    }

                }

                order = new OrderServices.Order(exch, AdvOrderType.Normal, null, ProdType);
                order.ScripCode = rowData[RLVEnum.ScripCode.ToString()].ToString();
                order.Scrip = rowData[RLVEnum.Scrip.ToString()].ToString();
                order.ExpiryDate = rowData[RLVEnum.Maturity.ToString()].ToString();
                // Taking the absolute value keeps the order quantity positive even for a negative
                // commodity quantity.
                order.Quantity = Math.Abs(qty);

                order.BuySell = BuySellType.Sell;
                order.ViewOrder = (CashScripMaster)Utility.GetCashScrip(order.ScripCode.ToString(), order.Instrument);
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.ReportException("CreateOrderFromRow : Sell.cs", ex.ToString());
                return null;
            }

            return order;
        }

        /// <summary>
        /// The bulk counterpart of CreateOrderFromRow. Rows that fail a check are skipped without a
        /// prompt or an error message, so the result can be shorter than the input. Any exception
        /// returns null for the whole batch.
        /// </summary>
        Tuple<List<IOrder>> CreateorderFromRow(List<DataRow> rowDatas)
        {
            List<IOrder> orders = new List<IOrder>();
            IOrder order = null;

            try
            {
                DataRow rowData = null;

                for (int i = 0; i < rowDatas.Count; i++)
                {
                    rowData = rowDatas[i];

                    Exchange exch = Utility.StringToObject<Exchange>((Convert.ToString(rowData[RLVEnum.Exchange.ToString()])));

                    // The bulk path starts on NSE for Sell, SellFromRLV and PlaceStpFromTrading.
                    // For example, SellFromTrading and PlaceStpFromRLV start on BSE.
                    if (rptCommand == ReportOptions.Sell || rptCommand == ReportOptions.SellFromRLV || rptCommand == ReportOptions.PlaceStpFromTrading)
                    {
                        exch = Exchange.NSE;
                    }
                    else
                    {
                        exch = Exchange.BSE;
                    }

                    // Same cross-exchange fallback as the single-row builder, except an unusable
                    // row is skipped and the user is not asked.
                    if (!Utility.IsScripExists(exch, rowData[RLVEnum.ScripCode.ToString()].ToString()))
                    {
                        if (exch == Exchange.BSE)
                        {
                            if (Constants.NseTrdStatusFlag == Constants.TradeStatus.Active && Utility.IsScripExists(Exchange.NSE, rowData[RLVEnum.ScripCode.ToString()].ToString()))
                            {
                                exch = Exchange.NSE;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (exch == Exchange.NSE)
                        {
                            if (Constants.BseTrdStatusFlag == Constants.TradeStatus.Active && Utility.IsScripExists(Exchange.BSE, rowData[RLVEnum.ScripCode.ToString()].ToString()))
                            {
                                exch = Exchange.BSE;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                    order = new OrderServices.Order(exch, AdvOrderType.Normal, null, ProdType);
                    order.ScripCode = rowData[RLVEnum.ScripCode.ToString()].ToString();
                    order.Scrip = rowData[RLVEnum.Scrip.ToString()].ToString();
                    order.ExpiryDate = rowData[RLVEnum.Maturity.ToString()].ToString();
                    if (ProdType == ProductType.Commodity)
                    {
                        int quantity = Math.Abs(Convert.ToInt32(rowData[RLVEnum.TrQty.ToString()].ToString()));
                        order.Quantity = quantity;
                    }
                    else
                    {
                        int qty = Convert.ToInt32(rowData[RLVEnum.Quantity.ToString()].ToString());
                        // With an error handler attached, non-commodity rows with a zero or
                        // negative quantity are dropped.
                        if (qty <= 0 && OnErrorOrder != null)
                            continue;
                        int quantity = Math.Abs(qty);
                        order.Quantity = quantity;
                    }
                    order.BuySell = BuySellType.Sell;
                    order.ViewOrder = (CashScripMaster)Utility.GetCashScrip(order.ScripCode.ToString(), order.Instrument);
                    // An order is kept when its quantity is positive, or when no error handler is
                    // attached, in which case a zero-quantity commodity order is still added.
                    if (order.Quantity > 0 || OnErrorOrder==null)
                    {
                        orders.Add(order);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.ReportException("CreateOrderFromRow : Sell.cs", ex.ToString());
                return null;
            }

            return Tuple.Create(orders);
        }

        /// <summary>
        /// Check for DP-SR message
        /// </summary>
        private bool CheckForAgreementDpSrMsg()
        {
            // The warning appears only while the saved setting is false. Once the user's choice
            // sets it true and it is saved, later bulk sells skip the prompt.
            if (!Global.TTConfig.Instance.IsShowDPSRMsg)
            {
                string str = string.Concat(new string[]
                                          {
                                              "Warning", Environment.NewLine, Environment.NewLine,
                                              "DP-SR", Environment.NewLine,
                                              "If you place an order for an instalment Scrip before DP-SR for its respective Scrip Group is dispatched to you, your order may Fail.", Environment.NewLine,
                                              "For revised DP-SR date, kindly refer to DP-SR module.", Environment.NewLine,
                                              "Card", Environment.NewLine,
                                              "No more"
                                          });

                CustomMsg msg = Utility.CreateCustomMessage(MessageInfo.ScripRemberWarrning + str + MessageInfo.ScripRemberQuestion);
                CustomMessageBox.CustomMessageBox custom = CustomMessageBox.CustomMessageBox.Show(Utility.AttachedHandle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo | CustomMessageBox.CustomMessageBox.MessageBoxButton.Question, msg);

                // Any result other than Yes cancels the bulk sell.
                if (custom.Result != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    return false;
                }

                // The dialog's customMsg value, converted to a boolean, becomes the new setting.
                // Only a true value is saved.
                TTConfig.Instance.IsShowDPSRMsg = Convert.ToBoolean(custom.customMsg);

                if (TTConfig.Instance.IsShowDPSRMsg)
                {
                    // The user setting and the serialized client settings are both updated, so the
                    // choice persists beyond TTConfig.Instance.
                    Global.Constants.UserSetting.IsShowDPSRMsg = TTConfig.Instance.IsShowDPSRMsg;
                    TTConfig.SerializeClientSettings(MessageInfo.SavingIsShowDPSRMsg);
                }
            }

            // Returns true when the prompt is not shown, or after the user answers Yes.
            return true;
        }

        /// <summary>
        /// OnAddtoBulkOrder delegate
        /// </summary>
        /// <param name="order">IOrder</param>
        public delegate void OnAddtoBulkOrder(List<IOrder> order, OrderType ordettype, OrderInvoke orderInvoke = OrderInvoke.Normal);

        /// <summary>
        /// OnPopUpOrder delegate
        /// </summary>
        /// <param name="order">IOrder</param>
        public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.Sell);
    }
}
