/*
 * Turns rows of the derivatives order report into IOrder objects for modify, cancel and square-off
 * actions, and hands the results to the UI through the public callbacks and delegate rather than
 * returning them. A caller sets rptCommand, orderType, CurrentRow or CurrentRows and the
 * callbacks, then calls Execute, which dispatches on the command. Three ProcessOrderDetails
 * overloads build the orders: one works from the report row itself, and two build a protection
 * order from the first matching row of the shared child-order table, looked up by broker order
 * number. Refusals usually reach OnModifyCancelOrder as a tuple with a true flag and a message
 * text, while orders to load for modification go there with a false flag. Bulk actions gather
 * orders into a list and pass it to OnProcessCancelSqOffAllOrder or OnSqrOffAllBKT, and some paths
 * first ask the user to confirm.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    #region Using NameSpaces
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using Global;
    using OrderServices;
    using CustomMessageBox;
    using Pelralix.TradeTiger.ReportServices;
    #endregion

    /// <summary>
    /// This class handles modify and cancel of orders. It is used for modify when these functionalities are called from the UI.
    /// </summary>
    public class RptNFModifyCancelOrder : IExecute
    {
        #region Delegate
        /// <summary>
        /// call back function after clicking on modify order on toolbar.
        /// </summary>
        /// <param name="order">IOrder object containing information regarding order</param>
        /// <param name="orderInvoke">define in which mode we have to proceess order</param>
        public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.None);
        #endregion

        #region Public Properties

        /// <summary>
        ///  declaration of delegate as a event
        /// </summary>
        public OnPopUpOrderHandler Del { get; set; }
        #endregion

        #region Action Declaration

        /// <summary>
        /// Action to process modifyorder
        /// </summary>
        public Action<Tuple<bool, string, IOrder>> OnModifyCancelOrder;

        /// <summary>
        /// Action to process cancel squareoff all order
        /// </summary>
        public Action<List<IOrder>, OrderType, OrderInvoke> OnProcessCancelSqOffAllOrder;

        /// <summary>
        /// this action is used to squareoff a single order
        /// </summary>
        public Action<string, IOrder, OrderInvoke> OnSqrOffBKT;


        /// <summary>
        /// this action is used to squareoff all orders from the squareoff all tool bar function
        /// </summary>
        public Action<string, List<IOrder>, OrderInvoke> OnSqrOffAllBKT;

        #endregion

        #region Variable Declarations
        /// <summary>
        /// This variable holds flag which represent is flow is with selected row or not.
        /// </summary>
        public bool isSelected = false;

        /// <summary>
        /// ReportOption object holds the which command to execute
        /// </summary>
        private ReportOptions reportCommand;

        /// <summary>
        /// OrderType object holds the which type of order from which Menu.
        /// </summary>
        private OrderType currentOrderType;
        #endregion

        #region Public Inter Exe Business Properties

        ///<summary>
        /// auto generated getter setter for executing command
        ///</summary>
        public ReportOptions rptCommand
        {
            // Execute and the selected/swiped square-off handler both read this value, so it must
            // be set before Execute is called.
            get { return reportCommand; }
            set { reportCommand = value; }
        }

        /// <summary>
        /// auto generated getter setter for orderType property
        /// </summary>
        public OrderType orderType
        {
            // Execute reads this value only for ModifyOrderEO; the other commands choose their
            // OrderType themselves.
            get { return currentOrderType; }
            set { currentOrderType = value; }
        }

        /// <summary>
        /// This property stores the DataRow object of OrderReport according on which Order from menu we have to squareoff or cancel.
        /// </summary>
        public DataRow CurrentRow { get; set; }

        /// <summary>
        /// Exchange is getter setter property. Which is set and get in the selection changes
        /// </summary>
        public string ExchangeStr { private get; set; }

        /// <summary>
        /// This property stores the DataRow objects array of OrderReport according on which Order from menu we have to squareoff or cancel.
        /// </summary>
        public DataRow[] CurrentRows { get; set; }

        #endregion

        #region Execute Function

        /// <summary>
        /// Base Function Of IExecute which executes the command from BLO.
        /// </summary>
        public void Execute()
        {
            // Each command value selects exactly one branch, and a value that matches none of them
            // does nothing. ModifyOrder and ModifyOCOOrder share one path and differ only in the
            // OrderType passed on, which decides the rejection handling for rows that are no
            // longer live and becomes the order's OrderType.
            if (this.rptCommand == ReportOptions.ModifyOrder)
            {
                ModifyOrder(OrderType.Regular);
            }
            else if (this.rptCommand == ReportOptions.ModifyOCOOrder)
            {
                ModifyOrder(OrderType.Bracket);
            }
            else if (rptCommand == ReportOptions.NFCancelAllOrders)
            {
                // Cancel-all works on CurrentRows, not CurrentRow, so that array must be set for
                // this command.
                ProcessCancelSqOffAllOrders();
            }
            else if (rptCommand == ReportOptions.NFSquareOffOnSelected || rptCommand == ReportOptions.NFSquareOffOnSwiped)
            {
                // Selected and swiped square-off share one handler, which reads rptCommand again
                // to choose between a confirmation dialog and a direct call, and to pick the
                // empty-result message.
                ProcessCancelSqOffOnSelectedSwipedOrders();
            }
            else if (rptCommand == ReportOptions.NFSquareOff)
            {
                // Squares off a single row from the popup; the result goes to Del, not to
                // OnModifyCancelOrder.
                ProcessSqOffSelectedOrder();
            }
            else if (rptCommand == ReportOptions.NFSquareOffBKT)
            {
                ProcessSqOffSelectedBKTOrder();
            }
            else if (rptCommand == ReportOptions.NFSquareOffAll)
            {
                // Square-off-all ignores CurrentRow and CurrentRows and reads the shared order
                // report table itself.
                ProcessNFSquareOffOnAllOrders();
            }
            else if (rptCommand == ReportOptions.ModifyOrderEO)
            {
                // Uses the overload that builds a protection order from the child-order row, in
                // modify mode (isCancel false) with the orderType property. That overload may
                // itself raise OnModifyCancelOrder with an error and return null, and in that case
                // nothing more is sent here.
                IOrder order = ProcessOrderDetails(this.orderType, false, this.CurrentRow, false);
                if (order != null && this.OnModifyCancelOrder != null)
                {
                    // A false flag with empty text tells the receiver that the tuple carries an
                    // order to show, not an error.
                    Tuple<bool, string, IOrder> tuple = Tuple.Create<bool, string, IOrder>(false, string.Empty, order);
                    this.OnModifyCancelOrder(tuple);
                }
            }
            else if (rptCommand == ReportOptions.NFSquareOffOnSelectedBKT)
            {
                // Works like NFSquareOffBKT but without its NRML product check. The protection
                // order is built in cancel mode, which zeroes its trigger, price and offsets.
                IOrder order = ProcessOrderDetails(OrderType.Regular, true, this.CurrentRow, false);
                if (order != null)
                {
                    string ModularBKT = "ModularBKT";
                    if (this.OnSqrOffBKT != null)
                    {
                        this.OnSqrOffBKT(ModularBKT, order, OrderInvoke.SquareOff);
                    }
                }
            }
            else if (rptCommand == ReportOptions.NFLoadModifyOrder)
            {
                // Starts the two-leg menu modify flow handled by ProcessMenuModifyOrder.
                this.ProcessMenuModifyOrder();
            }
        }

        /// <summary>
        /// Builds a pair of square-off orders for the menu modify action: the order for the
        /// selected row and a clone renamed to a related contract from the scrip master. The
        /// candidates are scrip master entries whose Name equals the row's exchange text and whose
        /// upper-cased instrument is the option or future instrument constant. Nothing happens when
        /// CurrentRow is null or its scrip name is blank, and exceptions are logged without showing
        /// the user anything.
        /// </summary>
        private void ProcessMenuModifyOrder()
        {
            try
            {
                if (this.CurrentRow != null)
                {
                    string exchange = CurrentRow[NFOrderReport.Exchange].ToString();
                    // Instrument is upper-cased before the comparison, so an entry matches only if
                    // the constants are in upper case; Name is compared with the report's exchange
                    // column text as it stands.
                    List<DerScripMaster> Fmaster = MarketData.NFScripmaster.Values.Where(NFDB => NFDB.Name == exchange && (NFDB.Instrument.ToUpper() == NFShortHand.OptionInstrument || NFDB.Instrument.ToUpper() == NFShortHand.FutureInstrument)).Select(NFDB => NFDB).ToList<DerScripMaster>();
                    if (Fmaster != null || Fmaster.Count > 0)
                    {
                        string scripName = (CurrentRow[NFOrderReport.ScripName]).ToString();
                        if (!string.IsNullOrWhiteSpace(scripName))
                        {
                            List<IOrder> lstModifyOrders = new List<IOrder>();
                            // Uses the report-row overload in square-off mode. The quantity is the
                            // absolute DiffQty and the side is opposite to its sign, so the base
                            // order closes the row's open position, or is null when DiffQty is
                            // zero.
                            IOrder order = this.ProcessOrderDetails(CurrentRow, OrderType.None, OrderInvoke.SquareOff);
                            if (order != null)
                            {
                                // Clone gives a second order object, so renaming its ScripName
                                // leaves the base order unchanged. If the clone is not an IOrder,
                                // no list is built and no message is shown.
                                IOrder ModifyOrder = order.Clone() as IOrder;

                                if (ModifyOrder != null)
                                {
                                    // Parses BuySell back from its own name, ignoring case, before
                                    // the clone is used.
                                    string transType = ModifyOrder.BuySell.ToString().Trim();
                                    if (!string.IsNullOrWhiteSpace(transType))
                                    {
                                        ModifyOrder.BuySell = (BuySellType)Enum.Parse(typeof(BuySellType), transType, true);
                                    }
                                    // Only the first entry of each option type in the filtered
                                    // list is used, so the chosen contract depends on the order in
                                    // which the scrip master enumerates its values.
                                    DerScripMaster CFminDR = Fmaster.Where(NFDB => NFDB.OptionType == NFShortHand.OptionTypeOne).FirstOrDefault<DerScripMaster>();
                                    DerScripMaster CEminDR = Fmaster.Where(NFDB => NFDB.OptionType == NFShortHand.OptionTypeTwo).FirstOrDefault<DerScripMaster>();
                                    // If the row's scrip is the first OptionTypeOne entry, the
                                    // clone is renamed to the first OptionTypeTwo entry. If it is
                                    // the first OptionTypeTwo entry, the clone takes the first
                                    // OptionTypeThree entry. Any other scrip, or a missing partner
                                    // entry, leaves the list empty.
                                    if (CFminDR != null && CFminDR.CompanyName == scripName)
                                    {
                                        if (CEminDR != null)
                                        {
                                            ModifyOrder.ScripName = CEminDR.CompanyName;
                                            // The base order goes in first and the renamed clone
                                            // second, and the receiver gets them in that order.
                                            lstModifyOrders.Add(order);
                                            lstModifyOrders.Add(ModifyOrder);
                                        }
                                    }
                                    else if (CEminDR != null && CEminDR.CompanyName == scripName)
                                    {
                                        DerScripMaster IsmallDRCE = Fmaster.Where(NFDB => NFDB.OptionType == NFShortHand.OptionTypeThree).FirstOrDefault<DerScripMaster>();
                                        if (IsmallDRCE != null)
                                        {
                                            ModifyOrder.ScripName = IsmallDRCE.CompanyName;
                                            lstModifyOrders.Add(order);
                                            lstModifyOrders.Add(ModifyOrder);
                                        }
                                    }
                                    // An empty list means no partner contract was found, so only
                                    // an information box is shown and the callback is not invoked.
                                    if (lstModifyOrders.Count == 0)
                                    {
                                        CustomMessageBox.MessageBoxResult res = CustomMessageBox.Show(MessageInfo.MULTI_LEG_OPTIONS, Pelralix.TradeTiger.Global.RuntimeData.MainWindow, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.SetButtonFocus.None);
                                    }
                                    else
                                    {
                                        // The pair is sent only after the user answers Yes; with
                                        // No, nothing is sent and nothing is logged.
                                        CustomMessageBox.MessageBoxResult result = CustomMessageBox.Show(Pelralix.TradeTiger.Global.MessageInfo.MODIFY_CONFIRM, Pelralix.TradeTiger.Global.RuntimeData.MainWindow, CustomMessageBox.MessageBoxButton.YesNo);
                                        if (result == CustomMessageBox.MessageBoxResult.Yes)
                                        {
                                            if (this.OnSqrOffAllBKT != null)
                                            {
                                                // An empty tag string is passed here, whereas the
                                                // square-off paths pass the ModularBKT text, and
                                                // ModifyOrderMenu marks which flow produced the
                                                // list.
                                                this.OnSqrOffAllBKT(string.Empty, lstModifyOrders, OrderInvoke.ModifyOrderMenu);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with both ex.ToString() and ex.StackTrace and then
                // swallowed.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("ProcessMenuModifyOrder", ex.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Function is handling Modifying order just raising events. we just set orderType,orderInvoke and order objects
        /// because modifying needs to display some values in OrderEntryUI.
        /// </summary>
        /// <param name="orderType">Regular or BO to execute the order </param>
        private void ModifyOrder(OrderType orderType)
        {
            // An order is produced only when the row's status is Open, TriggerPending,
            // PartiallyExecuted or NearlyExecuted. For other statuses ProcessOrderDetails sends
            // its own order or message through OnModifyCancelOrder and returns null, so this
            // method sends nothing more.
            try
            {
                IOrder order = ProcessOrderDetails(this.CurrentRow, orderType, OrderInvoke.None, false);
                if (order != null)
                {

                    if (this.OnModifyCancelOrder != null)
                    {
                        Tuple<bool, string, IOrder> dge = Tuple.Create<bool, string, IOrder>(false, string.Empty, order);
                        this.OnModifyCancelOrder(dge);
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("ModifyOrder", ex.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Create the objects for order and Process the orders
        /// </summary>
        /// <param name="DataRow">DataRow object of Order Report from order report ds</param>
        /// <param name="orderType">if it is Regular or Bracket</param>
        /// <param name="OrderOperation">Conveys which operation is calling Modify or SquareOff</param>
        /// <param name="IsCancelAll">if it is from cancel all order then do not show the messages</param>
        /// <returns>is returning the IOrder object</returns>
        private IOrder ProcessOrderDetails(DataRow DataRow, OrderType orderType, OrderInvoke OrderOperation = OrderInvoke.None, bool IsCancelAll = false)
        {
            try
            {
                // orderStatus stays Open unless OrderOperation is None. In the ModifySwiped path
                // the built order therefore gets CurrentStatus Open, whatever the row shows.
                OrderCurrentStatus orderStatus = OrderCurrentStatus.Open;
                AdvOrderType advOrderType = AdvOrderType.Normal;
                // The parsed exchange drives the factory call and every exchange switch below.
                Exchange exchange = EnumHelper.Parse<Exchange>(DataRow[NFOrderReport.Exchange].ToString());
                advOrderType = DataRow.IsBracketOrder();
                IOrder order;

                // Only the modify path (None) checks the row status; square-off and swiped modify
                // build an order for any status.
                if (OrderOperation == OrderInvoke.None)
                {
                    orderStatus = EnumHelper.Parse<OrderCurrentStatus>(DataRow[NFOrderReport.Status].ToString());
                    // A row that is no longer live is not modified directly. For Regular, an NRML
                    // row on NSEFO, BSEFO or MF is redirected to its protection order from the
                    // child table and sent with a false flag, and other rows get the NRML-only
                    // message. For Bracket, an NSEFO or BSEFO NRML row whose protection order can
                    // be built gets the BO text, and other rows get BO_CANNOT_MODIFY. This branch
                    // always returns null, so its results travel only through OnModifyCancelOrder.
                    if (orderStatus != OrderCurrentStatus.Open && orderStatus != OrderCurrentStatus.TriggerPending && orderStatus != OrderCurrentStatus.PartiallyExecuted && orderStatus != OrderCurrentStatus.NearlyExecuted)
                    {
                        switch (orderType)
                        {
                            case OrderType.Regular:
                                if (exchange == Exchange.NSEFO || exchange == Exchange.BSEFO || exchange == Exchange.MF)
                                {
                                    // The product column is upper-cased before it is compared with
                                    // the enum name, so 'nrml' and 'NRML' both match.
                                    if (DataRow[NFOrderReport.ProductType].ToString().ToUpper() == ProductType.NRML.ToString())
                                    {
                                        // The child-table overload may raise its own error through
                                        // OnModifyCancelOrder and return null; in that case
                                        // nothing more is sent here.
                                        IOrder PlaceOrder = this.ProcessOrderDetails(OrderType.Regular, false, DataRow, IsCancelAll);
                                        if (PlaceOrder != null)
                                        {
                                            if (this.OnModifyCancelOrder != null)
                                            {
                                                this.OnModifyCancelOrder(Tuple.Create(false, string.Empty, PlaceOrder));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With IsCancelAll true the row is skipped without any
                                        // message.
                                        if (!IsCancelAll)
                                        {
                                            if (this.OnModifyCancelOrder != null)
                                            {
                                                this.OnModifyCancelOrder(Tuple.Create(true, "You Can Only Modify NRML Orders.", (IOrder)null));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!IsCancelAll)
                                    {
                                        if (this.OnModifyCancelOrder != null)
                                        {
                                            this.OnModifyCancelOrder(Tuple.Create(true, "You Can Only Modify NRML Orders.", (IOrder)null));
                                        }
                                    }
                                }
                                break;
                            case OrderType.Bracket:
                                if (exchange == Exchange.NSEFO || exchange == Exchange.BSEFO)
                                {
                                    if (DataRow[NFOrderReport.ProductType].ToString().ToUpper() == ProductType.NRML.ToString())
                                    {
                                        // Only whether the child-table build succeeds is checked;
                                        // the built order is discarded and the receiver gets an
                                        // error tuple instead.
                                        if (this.ProcessOrderDetails(OrderType.Regular, false, DataRow, IsCancelAll) != null)
                                        {
                                            if (this.OnModifyCancelOrder != null)
                                            {
                                                this.OnModifyCancelOrder(Tuple.Create(true, "Can't Modify BO Order.", (IOrder)null));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!IsCancelAll)
                                        {
                                            if (this.OnModifyCancelOrder != null)
                                            {
                                                this.OnModifyCancelOrder(Tuple.Create(true, MessageInfo.BO_CANNOT_MODIFY, (IOrder)null));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!IsCancelAll)
                                    {
                                        if (this.OnModifyCancelOrder != null)
                                        {
                                            this.OnModifyCancelOrder(Tuple.Create(true, MessageInfo.BO_CANNOT_MODIFY, (IOrder)null));
                                        }
                                    }
                                }
                                break;
                        }
                        // Any orderType other than Regular or Bracket falls through the switch
                        // without a message, and null is returned.
                        return null;
                    }
                }
                order = null;

                //call order factory class
                order = OrderFactory.GetOrderObject(exchange, advOrderType, null, ProductType.NRML);
                try
                {
                    // CustomerID comes from ClientCode here, while the child-table overloads read
                    // ClientId.
                    order.CustomerID = DataRow[NFOrderReport.ClientCode].ToString();
                    // Account is copied only when it is not blank, so a blank column keeps
                    // whatever the factory set.
                    if (!string.IsNullOrWhiteSpace(DataRow[NFOrderReport.Account].ToString()))
                    {
                        order.Account = DataRow[NFOrderReport.Account].ToString();
                    }
                    int qtyDiffInQty;
                    ScripMaster FRmaster, scripmaster;
                    Exchange exchangeType;
                    switch (OrderOperation)
                    {

                        case OrderInvoke.SquareOff:
                            // DiffQty is the open difference: its absolute value becomes the
                            // quantity and its sign picks the side. DiffQty -5 gives Buy 5,
                            // DiffQty 5 gives Sell 5, and 0 gives the NUMBER_LESSTHAN_1 message
                            // and null.
                            qtyDiffInQty = Utility.ToInteger(DataRow[NFOrderReport.DiffQty].ToString());
                            order.TransQuantity = Math.Abs(qtyDiffInQty);
                            order.OrderType = orderType;
                            exchangeType = order.Exchange;
                            // Square-off looks the scrip up by the ScripName column, whereas the
                            // modify branch below uses ScripCode.
                            FRmaster = (ScripMaster)MarketData.FetchScrip(exchangeType.ToString(), DataRow[NFOrderReport.ScripName].ToString());
                            order.ScripName = FRmaster.CompanyName;
                            // Series is the second space-separated word of the company name, so
                            // for 'A B C' it is 'B'. A name with no space throws
                            // IndexOutOfRangeException, which the inner catch logs before null is
                            // returned.
                            order.Series = FRmaster.CompanyName.Split(' ')[1];
                            order.ScripCode = FRmaster.ScripCode;

                            // The direct casts require FetchScrip to return the derivative or
                            // currency master type that matches the exchange; a different type
                            // throws InvalidCastException, which is caught and logged. Commodity
                            // masters are cast with as, so a mismatch only leaves these fields
                            // unset.
                            if (order.Exchange == Exchange.NSEFO || order.Exchange == Exchange.BSEFO)
                            {
                                order.ExpiryDate = ((DerScripMaster)FRmaster).Expiry;
                                order.InstrType = ((DerScripMaster)FRmaster).Instrument;
                                order.StrikePrice = ((DerScripMaster)FRmaster).StrikePrice;
                            }
                            else if (order.Exchange == Exchange.BSECD || order.Exchange == Exchange.NSECD)
                            {
                                order.ExpiryDate = ((CurrencyScripMaster)FRmaster).Expiry;
                                order.InstrType = ((CurrencyScripMaster)FRmaster).Instrument;
                            }
                            else if (order.Exchange == Exchange.MF || order.Exchange == Exchange.NSECOM)
                            {
                                CommScripMaster mstr = FRmaster as CommScripMaster;
                                if (mstr != null)
                                {
                                    order.ExpiryDate = mstr.ExpiryDate;
                                    order.InstrType = mstr.InstrumentType;
                                    order.StrikePrice = mstr.StrikePrice;
                                }
                            }
                            // Square-off orders are always GFD, with GTDDate set to
                            // NFShortHand.Zero, and carry the exchange order number from the
                            // OrderNumber column.
                            order.GTDDate = NFShortHand.Zero;
                            order.ExchangeOrderNumber = DataRow[NFOrderReport.OrderNumber].ToString();
                            order.Validity = OrderValidity.GFD;
                            // The zero-quantity check runs after the scrip lookup, so a failed
                            // lookup is logged even when DiffQty is zero.
                            if (order.TransQuantity == 0)
                            {
                                if (!IsCancelAll)
                                {
                                    if (this.OnModifyCancelOrder != null)
                                    {
                                        this.OnModifyCancelOrder(Tuple.Create(true, Pelralix.TradeTiger.Global.MessageInfo.NUMBER_LESSTHAN_1, (IOrder)null));
                                    }
                                }
                                return (IOrder)null;
                            }
                            if (qtyDiffInQty > 0)
                            {
                                order.BuySell = BuySellType.Sell;
                            }
                            else
                            {
                                order.BuySell = BuySellType.Buy;
                            }

                            // Only the exact text 'Intraday' gives NRML; any other contract text,
                            // including a blank one, gives CNC.
                            if (DataRow[NFOrderReport.Contract].ToString() == "Intraday")
                            {
                                order.ProductType = ProductType.NRML;
                            }
                            else
                            {
                                order.ProductType = ProductType.CNC;
                            }
                            return order;


                        // None and ModifySwiped build a modify order that carries the pending
                        // quantity and the row's prices and validity.
                        case OrderInvoke.None:
                        case OrderInvoke.ModifySwiped:

                            order.CurrentStatus = orderStatus;
                            order.BuySell = EnumHelper.Parse<BuySellType>(DataRow[NFOrderReport.Transaction].ToString());
                            // Utility.GetProductType derives the product type from the Transaction
                            // column, the exchange, and whether the row is a protection order.
                            order.ProductType = Utility.GetProductType(DataRow[NFOrderReport.Transaction].ToString(), order.Exchange, advOrderType == AdvOrderType.Protection);
                            Exchange exchangevalue;
                            exchangevalue = order.Exchange;
                            scripmaster = (ScripMaster)MarketData.FetchScrip(exchangevalue.ToString(), DataRow[NFOrderReport.ScripCode].ToString());
                            order.ScripName = scripmaster.CompanyName;
                            order.ScripCode = scripmaster.ScripCode;
                            exchangevalue = order.Exchange;
                            // Here derivatives take Series from the master rather than from the
                            // name, and no ExpiryDate is set for NSEFO or BSEFO.
                            switch (exchangevalue)
                            {
                                case Exchange.NSEFO:
                                case Exchange.BSEFO:
                                    order.InstrType = ((DerScripMaster)scripmaster).Instrument;
                                    order.StrikePrice = ((DerScripMaster)scripmaster).StrikePrice;
                                    order.Series = ((DerScripMaster)scripmaster).Series;
                                    break;
                                case Exchange.MF:
                                case Exchange.NSECOM:
                                    CommScripMaster tMaster;
                                    tMaster = scripmaster as CommScripMaster;
                                    if (tMaster != null)
                                    {
                                        order.Series = tMaster.Series;
                                        order.ExpiryDate = tMaster.ExpiryDate;
                                        order.InstrType = tMaster.InstrumentType;
                                        order.StrikePrice = tMaster.StrikePrice;
                                    }
                                    break;
                                case Exchange.BSECD:
                                case Exchange.NSECD:
                                    order.InstrType = ((CurrencyScripMaster)scripmaster).Instrument;
                                    order.StrikePrice = ((CurrencyScripMaster)scripmaster).StrikePrice;
                                    order.Series = ((CurrencyScripMaster)scripmaster).Series;
                                    break;
                            }
                            // OrderPrice and TriggerPrice go through Utility.ToDecimal, while
                            // LimitRateValue and ExecutedQty are copied as text.
                            order.OrderPrice = Utility.ToDecimal(DataRow[NFOrderReport.LimitRate].ToString());
                            order.OrderType = orderType;
                            order.LimitRateValue = DataRow[NFOrderReport.LimitRateValue].ToString();
                            order.ExecutedQty = DataRow[NFOrderReport.TradedQty].ToString();
                            order.TriggerPrice = Utility.ToDecimal(DataRow[NFOrderReport.TriggerRate].ToString());
                            order.OrderSerialNumber = DataRow[NFOrderReport.OrderSerialNo].ToString();
                            order.OrderNumber = DataRow[NFOrderReport.BrokerOrderNo].ToString();
                            order.Validity = EnumHelper.Parse<OrderValidity>(DataRow[NFOrderReport.Validity].ToString());
                            // The GTD date follows these rules. A null, blank or NFShortHand.Zero
                            // value gives an empty date. NSECOM converts the date only for GTD
                            // orders. Other exchanges parse it for GTD or GTC. Every other
                            // validity gets an empty date.
                            if (DataRow[NFOrderReport.DateGTD] == null || string.IsNullOrWhiteSpace(DataRow[NFOrderReport.DateGTD].ToString()) || DataRow[NFOrderReport.DateGTD].ToString() == NFShortHand.Zero)
                            {
                                order.GTDDate = string.Empty;
                            }
                            else if (order.Exchange == Exchange.NSECOM)
                            {
                                if (order.Validity == OrderValidity.GTD)
                                {
                                    // Takes the part before the first NFShortHand.BlankSpace,
                                    // splits it on '-' and reverses the three parts, so 'a-b-c
                                    // rest' becomes c, b and a joined by
                                    // NFShortHand.DateSeparator. Fewer than three parts throws,
                                    // which is caught and logged.
                                    string[] dateParts = DataRow[NFOrderReport.DateGTD].ToString().Split(NFShortHand.BlankSpace.ToCharArray())[0].Split(new char[] { '-' });
                                    order.GTDDate = string.Concat(new string[] { dateParts[2], NFShortHand.DateSeparator, dateParts[1], NFShortHand.DateSeparator, dateParts[0] });
                                }
                                else
                                {
                                    order.GTDDate = string.Empty;
                                }
                            }
                            else if (order.Validity == OrderValidity.GTD || order.Validity == OrderValidity.GTC)
                            {
                                // ParseExact uses NFShortHand.GTDDateFormat with the invariant
                                // culture, but ToShortDateString formats with the current culture.
                                // Text that does not match the format throws FormatException,
                                // which is caught and logged.
                                order.GTDDate = DateTime.ParseExact(DataRow[NFOrderReport.DateGTD].ToString(), NFShortHand.GTDDateFormat, CultureInfo.InvariantCulture).ToShortDateString();
                            }
                            else
                            {
                                order.GTDDate = string.Empty;
                            }
                            // Convert.ToInt32 throws on blank or non-numeric text, and the throw
                            // ends in the inner catch and a null result.
                            order.DisclosedQty = Convert.ToInt32(DataRow[NFOrderReport.DisclosedQty].ToString());
                            // The quantity is what remains unfilled: 100 ordered with 40 traded
                            // gives 60.
                            order.TransQuantity = Utility.ToInteger(DataRow[NFOrderReport.Quantity].ToString()) - Utility.ToInteger(DataRow[NFOrderReport.TradedQty].ToString());
                            // AdvOrderType is read from the built order, so it reflects what the
                            // factory produced for the IsBracketOrder value.
                            if (order.AdvOrderType == AdvOrderType.Protection)
                            {
                                OrderCurrentStatus orderCurrent = EnumHelper.Parse<OrderCurrentStatus>(DataRow[NFOrderReport.Status].ToString().ToUpper());
                                IBracketOrder iBO = order as IBracketOrder;
                                if (iBO != null)
                                {
                                    // For a swiped modify of a trigger-pending protection order,
                                    // the stop-loss trigger is cleared and the side-dependent
                                    // offset is read from the row: FrqInQtySell for Buy and
                                    // FrqInQtyBuy for Sell, each divided by 100, so 250 becomes
                                    // 2.5.
                                    if (orderCurrent == OrderCurrentStatus.TriggerPending && OrderOperation == OrderInvoke.ModifySwiped)
                                    {
                                        iBO.StoplossTriggerValue = 0;
                                        if (order.BuySell == BuySellType.Buy)
                                        {
                                            iBO.StoplossLimitOffset = Utility.ToDecimal(DataRow[NFOrderReport.FrqInQtySell].ToString()) / 100;
                                            iBO.TargetOffset = iBO.StoplossOffsetValue;
                                        }
                                        else
                                        {
                                            iBO.TargetOffset = Utility.ToDecimal(DataRow[NFOrderReport.FrqInQtyBuy].ToString()) / 100;
                                            iBO.StoplossLimitOffset = iBO.StoplossOffsetValue;
                                        }

                                    }
                                    else
                                    {

                                        // In every other case the stop-loss trigger comes from
                                        // ScriOpenHighLow and one side's offset from the Frq
                                        // columns, each divided by 100. The other offset keeps
                                        // whatever the factory set.
                                        iBO.StoplossTriggerValue = Utility.ToDecimal(DataRow[NFOrderReport.ScriOpenHighLow].ToString()) / 100;
                                        if (order.BuySell == BuySellType.Buy)
                                        {
                                            iBO.StoplossLimitOffset = Utility.ToDecimal(DataRow[NFOrderReport.FrqInQtySell].ToString()) / 100;
                                        }
                                        else
                                        {
                                            iBO.TargetOffset = Utility.ToDecimal(DataRow[NFOrderReport.FrqInQtyBuy].ToString()) / 100;
                                        }
                                    }
                                }
                            }
                            return order;
                        // Any other OrderInvoke value yields null, and nothing is logged.
                        default:
                            return null;
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch covers order building; both catches log and then fall
                    // through to the final return of null.
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Error While Processing ProcessOrderDetails", ex.Message + Environment.NewLine + ex.StackTrace);
                }
            }
            catch (Exception ex1)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Error in Processing ProcessOrderDetails", ex1.Message + Environment.NewLine + ex1.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Function is building the protection order from the child order row of the report row.
        /// </summary>
        /// <param name="orderType">Regular or Bracket</param>
        /// <param name="isCancel">if order has to be cancelled</param>
        /// <param name="openrow">Order row from OrderReport</param>
        /// <param name="IsCancelAll">if it is canceling all or selected orders</param>
        /// <returns>type of IOrder object which represent order</returns>
        private IOrder ProcessOrderDetails(OrderType orderType, bool isCancel, DataRow openrow, bool IsCancelAll = false)
        {
            // order stays null until the factory call, and whatever it holds when an exception is
            // caught is what the method returns.
            IOrder order = null;
            OrderCurrentStatus orderStatus;
            DataRow datarow;
            long tradedQty;
            OrderCurrentStatus orderStatusNew;
            AdvOrderType advOrderType;
            BuySellType buySell;
            decimal price;
            bool coverOrderFlag;
            ScripMaster scripmaster;
            IBracketOrder iBO;


            try
            {
                // The parent row's status decides the path: TriggerPending is delegated, and every
                // other value goes to the child-table lookup.
                orderStatus = EnumHelper.Parse<OrderCurrentStatus>(openrow[NFOrderReport.Status].ToString().ToUpper());
                datarow = null;

                if (orderStatus == OrderCurrentStatus.TriggerPending)
                {
                    BuySellType btrans; btrans = EnumHelper.Parse<BuySellType>(openrow[NFOrderReport.Transaction].ToString());

                    // A trigger-pending row is rebuilt through the report-row overload in
                    // ModifySwiped mode as a Bracket order. A null result is returned as it is,
                    // and a result that is not a bracket order keeps its offsets unchanged.
                    order = this.ProcessOrderDetails(openrow, OrderType.Bracket, OrderInvoke.ModifySwiped, false);
                    IBracketOrder pendingBO = order as IBracketOrder;
                    if (pendingBO != null)
                    {
                        // The stop-loss trigger is cleared, and only one side's offset is taken
                        // from the parent row's Frq column for its side while the other side is
                        // set to zero.
                        pendingBO.StoplossTriggerValue = 0;
                        decimal res; res = new decimal();
                        if (btrans == BuySellType.Buy)
                        {
                            res = Utility.ToDecimal(openrow[NFOrderReport.FrqInQtySell].ToString()) / 100;
                            pendingBO.StoplossLimitOffset = res / 100;
                            pendingBO.TargetOffset = 0;
                        }
                        else
                        {
                            res = Utility.ToDecimal(openrow[NFOrderReport.FrqInQtyBuy].ToString()) / 100;
                            pendingBO.TargetOffset = res / 100;
                            pendingBO.StoplossLimitOffset = 0;
                        }

                    }

                    return order;
                }

                // The protection order is found in the shared child table by broker order number,
                // using a filter built from NFOChild.BrokerOrderNumber, NFShortHand.Equals, the
                // row's BrokerOrderNo and NFShortHand.RowFilterEnd. Only the first match is used,
                // and with no match null is returned without any message.
                DataRow[] childRows = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNFOrders).dtNFOrderReportChild_Single
                     .Select(NFOChild.BrokerOrderNumber + NFShortHand.Equals + openrow[NFOrderReport.BrokerOrderNo]?.ToString() + NFShortHand.RowFilterEnd);
                if (childRows.Length == 0) { return null; }
                datarow = childRows[0];

                // Convert.ToInt64 is applied to the raw column value; a DBNull value throws
                // InvalidCastException, which is caught and logged.
                tradedQty = Convert.ToInt64(openrow[NFOrderReport.TradedQty]);
                orderStatusNew = EnumHelper.Parse<OrderCurrentStatus>(datarow[NFOrderReport.Status].ToString());

                string sMessage;
                // The child order must be Open, TriggerPending, PartiallyExecuted, NearlyExecuted
                // or WaitingForUser. WaitingForUser is accepted here, though the report-row
                // overload's modify check does not list it.
                if (orderStatusNew != OrderCurrentStatus.Open && orderStatusNew != OrderCurrentStatus.TriggerPending && orderStatusNew != OrderCurrentStatus.PartiallyExecuted && orderStatusNew != OrderCurrentStatus.NearlyExecuted && orderStatusNew != OrderCurrentStatus.WaitingForUser)
                {
                    if (!IsCancelAll)
                    {
                        sMessage = string.Empty;
                        // Only Regular gets the REGULAR_CANNOT_MODIFY text; any other type sends
                        // an error tuple with empty text.
                        if (orderType == OrderType.Regular)
                        {
                            sMessage = Pelralix.TradeTiger.Global.MessageInfo.REGULAR_CANNOT_MODIFY;
                        }
                        if (this.OnModifyCancelOrder != null)
                        {
                            this.OnModifyCancelOrder(Tuple.Create(true, sMessage, (IOrder)null));
                        }
                    }

                    return null;
                }

                // A child with a zero trigger rate is refused with LIMITED_DISCLOSED_QTY_LEFT, and
                // this message is sent even when IsCancelAll is true.
                if (Utility.ToDecimal(datarow[NFOrderReport.TriggerRate].ToString()) == 0M)
                {
                    if (OnModifyCancelOrder != null)
                    {

                        OnModifyCancelOrder(Tuple.Create(true, MessageInfo.LIMITED_DISCLOSED_QTY_LEFT, (IOrder)null));
                    }

                    return null;
                }

                advOrderType = AdvOrderType.Normal;

                buySell = EnumHelper.Parse<BuySellType>(openrow[NFOrderReport.Transaction].ToString());
                price = new decimal();

                // The parent row's side chooses which Frq column of the child row is read:
                // FrqInQtySell for Buy and FrqInQtyBuy for Sell. The value is later divided by 100
                // to give the offset.
                if (buySell == BuySellType.Buy)
                {
                    price = Utility.ToDecimal(datarow[NFOrderReport.FrqInQtySell].ToString());
                }
                else
                {
                    price = Utility.ToDecimal(datarow[NFOrderReport.FrqInQtyBuy].ToString());
                }

                advOrderType = AdvOrderType.Protection;
                // && binds tighter than ||, so the flag is true for an Executed parent or for a
                // Cancelled parent with some quantity traded. A Cancelled parent with 0 traded
                // gives false.
                coverOrderFlag = orderStatus == OrderCurrentStatus.Executed || orderStatus == OrderCurrentStatus.Cancelled && tradedQty > 0L;

                // The child's exchange text selects the factory exchange: MF when it equals
                // NFShortHand.MFExchange, and NSEFO for everything else.
                if (datarow[NFOrderReport.Exchange].ToString() == NFShortHand.MFExchange)
                {
                    order = OrderFactory.GetOrderObject(Exchange.MF, advOrderType, null, ProductType.NRML);
                }
                else
                {
                    order = OrderFactory.GetOrderObject(Exchange.NSEFO, advOrderType, null, ProductType.NRML);
                }
                // The fields come from both rows. Status, limit rate, client and price come from
                // the parent row. Traded and total quantity, serial number, scrip, order number,
                // parent number and disclosed quantity come from the child row. Product is always
                // MIS, type Regular and validity GFD, whatever the rows hold.
                order.BuySell = buySell;
                order.CoverOrderFlag = coverOrderFlag;
                order.CurrentStatus = EnumHelper.Parse<OrderCurrentStatus>(openrow[NFOrderReport.Status].ToString());
                order.LimitRateValue = openrow[NFOrderReport.LimitRateValue].ToString();
                order.CustomerID = openrow[NFOrderReport.ClientId].ToString();
                order.OrderPrice = Utility.ToDecimal(openrow[NFOrderReport.LimitRate].ToString());
                order.ExecutedQty = datarow[NFOChild.TradedQty].ToString();
                order.GTDDate = null;
                order.OrderSerialNumber = datarow[NFOrderReport.OrderSerialNo].ToString();
                order.OrderType = OrderType.Regular;
                order.ProductType = ProductType.MIS;
                order.TransQuantity = Convert.ToInt32(datarow[NFOrderReport.Quantity].ToString());
                order.RecommendedSource = RecommendedSource.None;
                Exchange exchangevalue = order.Exchange;
                // A null scrip master throws NullReferenceException on the next line, which is
                // caught and logged.
                scripmaster = (ScripMaster)MarketData.FetchScrip(exchangevalue.ToString(), datarow[NFOrderReport.ScripCode].ToString());
                order.ScripCode = scripmaster.ScripCode;
                order.ScripName = scripmaster.CompanyName;
                order.OrderNumber = datarow[NFOrderReport.BrokerOrderNo].ToString();
                order.Validity = OrderValidity.GFD;
                order.ParentOrderNumber = datarow[NFOChild.ParentOrderNumber].ToString();
                order.DisclosedQty = Convert.ToInt32(datarow[NFOChild.DisclosedQty].ToString());
                iBO = order as IBracketOrder;
                if (iBO != null)
                {
                    // The bracket's parent fields come from the child row's own LimitRateValue and
                    // Transaction columns.
                    iBO.ParentLimitRate = Utility.ToDecimal(datarow[NFOrderReport.LimitRateValue].ToString());
                    iBO.ParentOrderType = OrderType.Regular;
                    iBO.ParentTransactionType = EnumHelper.Parse<BuySellType>(datarow[NFOrderReport.Transaction].ToString());
                }

                // Cancel mode zeroes the trigger, the price and all three bracket values. Modify
                // mode keeps the parent's trigger, sets one offset to price/100 (250 gives 2.5)
                // and uses the child's trigger rate, undivided, as the stop-loss trigger.
                if (isCancel)
                {
                    order.TriggerPrice = 0;
                    order.OrderPrice = 0;
                    if (iBO != null)
                    {
                        iBO.StoplossLimitOffset = 0;
                        iBO.TargetOffset = 0;
                        iBO.StoplossTriggerValue = 0;
                    }
                }
                else
                {
                    order.TriggerPrice = Utility.ToDecimal(openrow[NFOrderReport.TriggerRate].ToString());
                    if (iBO != null)
                    {
                        if (buySell == BuySellType.Buy)
                        {
                            iBO.StoplossLimitOffset = price / 100;
                        }
                        else
                        {
                            iBO.TargetOffset = price / 100;
                        }
                        iBO.StoplossTriggerValue = Utility.ToDecimal(datarow[NFOrderReport.TriggerRate].ToString());
                    }
                }

                exchangevalue = order.Exchange;
                // The exchange-specific fields use direct casts, and for MF and NSECOM only Series
                // is set here.
                switch (exchangevalue)
                {
                    case Exchange.NSEFO:
                    case Exchange.BSEFO:
                        order.InstrType = ((DerScripMaster)scripmaster).Instrument;
                        order.StrikePrice = ((DerScripMaster)scripmaster).StrikePrice;
                        order.Series = ((DerScripMaster)scripmaster).Series;
                        break;
                    case Exchange.MF:
                    case Exchange.NSECOM:
                        order.Series = ((CommScripMaster)scripmaster).Series;
                        break;
                    case Exchange.BSECD:
                    case Exchange.NSECD:
                        order.InstrType = ((CurrencyScripMaster)scripmaster).Instrument;
                        order.StrikePrice = ((CurrencyScripMaster)scripmaster).StrikePrice;
                        order.Series = ((CurrencyScripMaster)scripmaster).Series;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method still returns order, which is partly filled
                // if the throw came after the factory call.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Error While Processing ProcessOrderDetails", ex);
            }
            return order;

        }

        /// <summary>
        /// This function is called to cancel all the open orders of the report
        /// </summary>
        private void ProcessCancelSqOffAllOrders()
        {
            try
            {
                // An empty selection does nothing. CurrentRows must be set, because a null array
                // throws and is logged by the last catch.
                if (this.CurrentRows.Length == 0)
                {
                    return;
                }

                List<IOrder> toLstOrders = new List<IOrder>();
                foreach (DataRow row in this.CurrentRows)
                {
                    // A null entry ends the whole method, so no callback fires even for rows
                    // already collected.
                    if (row == null)
                    {
                        return;
                    }
                    // The upper-cased status text is compared with the upper-cased enum names of
                    // the four live statuses, and other rows are skipped without a message.
                    string status = row[NFOrderReport.Status].ToString().ToUpper();
                    IOrder order = null;
                    if (status == OrderCurrentStatus.Open.ToString().ToUpper() || status == OrderCurrentStatus.PartiallyExecuted.ToString().ToUpper() || status == OrderCurrentStatus.NearlyExecuted.ToString().ToUpper() ||
                        status == OrderCurrentStatus.TriggerPending.ToString().ToUpper())
                    {
                        // Only live statuses reach this call, so the report-row overload skips its
                        // rejection branch and builds a modify-style order with the pending
                        // quantity.
                        order = this.ProcessOrderDetails(row, OrderType.Bracket, OrderInvoke.None, true);
                    }

                    if (order != null)
                    {
                        toLstOrders.Add(order);
                    }
                }
                // When OnProcessCancelSqOffAllOrder is not set, nothing is sent and no message is
                // raised.
                if (this.OnProcessCancelSqOffAllOrder != null)
                {
                    if (toLstOrders.Count > 0)
                    {
                        this.OnProcessCancelSqOffAllOrder(toLstOrders, OrderType.Bracket, OrderInvoke.None);
                    }
                    else
                    {
                        // If no order could be built, the receiver gets the BO_CANNOT_MODIFY error
                        // tuple.
                        Tuple<bool, string, IOrder> dgsr = Tuple.Create<bool, string, IOrder>(true, MessageInfo.BO_CANNOT_MODIFY, (IOrder)null);
                        if (OnModifyCancelOrder != null)
                        {
                            this.OnModifyCancelOrder(dgsr);
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // The catches run from most to least derived, because ArgumentOutOfRangeException
                // and ArgumentNullException derive from ArgumentException. All four log the same
                // text.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
            catch (ArgumentNullException ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
            catch (ArgumentException ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
        }

        /// <summary>
        /// This function is called to square off the selected orders or swiped orders
        /// </summary>
        private void ProcessCancelSqOffOnSelectedSwipedOrders()
        {
            try
            {
                // The same empty and null rules as cancel-all apply: no rows does nothing, and a
                // null row ends the method with no callback.
                if (this.CurrentRows.Length == 0)
                {
                    return;
                }

                List<IOrder> toLstOrders = new List<IOrder>();
                Exchange exchange;
                foreach (DataRow row in this.CurrentRows)
                {
                    if (row == null)
                    {
                        return;
                    }

                    exchange = EnumHelper.Parse<Exchange>(row[NFOrderReport.Exchange].ToString());
                    // Rows whose DiffQty equals NFShortHand.Zero have no open quantity and are
                    // skipped.
                    if (!(row[NFOrderReport.DiffQty].ToString() == NFShortHand.Zero))
                    {
                        // Delivery contracts are skipped only on NSEFO and BSEFO; on other
                        // exchanges a Delivery row is still squared off.
                        if (!(row[NFOrderReport.Contract].ToString() == "Delivery") || (exchange != Exchange.NSEFO && exchange != Exchange.BSEFO))
                        {
                            IOrder order = null;
                            // IsCancelAll true silences the builder's zero-quantity message.
                            order = this.ProcessOrderDetails(row, OrderType.None, OrderInvoke.SquareOff, true);

                            if (order != null)
                            {
                                // Futures on F&O or currency exchanges are kept, and so is any
                                // order on a commodity exchange. An order on an F&O exchange whose
                                // InstrType is not NFShortHand.FutureInstrument is dropped without
                                // a message.
                                if (((Helper.IsFOExchange(order.Exchange) || OrderGroupHelper.IsCurrency(order.Exchange)) && order.InstrType == NFShortHand.FutureInstrument) || Helper.IsCommodityExchange(order.Exchange))
                                {
                                    toLstOrders.Add(order);
                                }
                            }
                        }
                    }
                }

                if (this.OnProcessCancelSqOffAllOrder != null && toLstOrders.Count > 0)
                {
                    // Only a swiped command with isSelected true asks the user first, showing the
                    // order count, and then sends CancelAll. Every other case sends SquareOffAll
                    // straight away.
                    if (this.isSelected && rptCommand == ReportOptions.NFSquareOffOnSwiped)
                    {
                        if (SquareOffConfirmMsg(toLstOrders.Count))
                        {
                            this.OnProcessCancelSqOffAllOrder(toLstOrders, OrderType.None, OrderInvoke.CancelAll);
                        }
                    }
                    else
                    {
                        this.OnProcessCancelSqOffAllOrder(toLstOrders, OrderType.None, OrderInvoke.SquareOffAll);
                    }
                }
                else
                {
                    // This branch also runs when the callback is not set, so a missing
                    // OnProcessCancelSqOffAllOrder still produces the empty-result message. Swiped
                    // commands get SquareOffSelectedMsg and selected ones get SquareOffAllMsg.
                    string sMessage;
                    if (this.rptCommand == ReportOptions.NFSquareOffOnSwiped)
                    {
                        sMessage = MessageInfo.SquareOffSelectedMsg;
                    }
                    else
                    {
                        sMessage = MessageInfo.SquareOffAllMsg;
                    }
                    Tuple<bool, string, IOrder> dge = Tuple.Create<bool, string, IOrder>(true, sMessage, (IOrder)null);
                    if (OnModifyCancelOrder != null)
                    {
                        this.OnModifyCancelOrder(dge);
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
            catch (ArgumentNullException ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
            catch (ArgumentException ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while executing the command: ", ex.ToString());
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Exception raised while squaring off the orders: ", ex.ToString());
            }
        }

        /// <summary>
        /// function is having functionality to SquareOff the selected Order through the order popup
        /// </summary>
        private void ProcessSqOffSelectedOrder()
        {

            // Nothing happens when CurrentRow is null. There is no try block here, so exceptions
            // from parsing the row reach Execute's caller.
            if (this.CurrentRow != null)
            {
                Exchange exchange = EnumHelper.Parse<Exchange>(this.CurrentRow[NFOrderReport.Exchange].ToString());
                IOrder order;
                // Delivery positions on NSEFO and BSEFO are refused with
                // CANNOT_SQROFF_DELIVERY_ORDERS before any order is built.
                if (exchange == Exchange.NSEFO || exchange == Exchange.BSEFO)
                {
                    if (this.CurrentRow[NFOrderReport.Contract].ToString() == "Delivery")
                    {
                        Tuple<bool, string, IOrder> dgr = Tuple.Create<bool, string, IOrder>(true, MessageInfo.CANNOT_SQROFF_DELIVERY_ORDERS, (IOrder)null);
                        if (OnModifyCancelOrder != null)
                        {
                            this.OnModifyCancelOrder(dgr);
                        }
                        return;
                    }
                }
                // With IsCancelAll false, the builder shows NUMBER_LESSTHAN_1 for a zero DiffQty.
                // Del is still invoked with whatever comes back, including null.
                order = this.ProcessOrderDetails(this.CurrentRow, OrderType.None, OrderInvoke.SquareOff, false);
                if (this.Del != null)
                {
                    this.Del(order, OrderInvoke.SquareOff);
                }
            }
        }

        /// <summary>
        /// function is having functionality to SquareOff the selected NRML protection Order
        /// </summary>
        private void ProcessSqOffSelectedBKTOrder()
        {
            // Only NRML rows are handled, and other products return without a message. CurrentRow
            // must be set, because this method has no null check or try block.
            if (this.CurrentRow[NFOrderReport.ProductType].ToString().ToUpper() == ProductType.NRML.ToString())
            {
                // The child-table overload in cancel mode zeroes the trigger, price and offsets
                // before the order goes to OnSqrOffBKT with the ModularBKT tag.
                IOrder order = this.ProcessOrderDetails(OrderType.Regular, true, this.CurrentRow, false);
                if (order != null)
                {
                    string ModularBKT = "ModularBKT";
                    if (this.OnSqrOffBKT != null)
                    {
                        this.OnSqrOffBKT(ModularBKT, order, OrderInvoke.SquareOff);
                    }
                }
            }
        }

        /// <summary>
        /// function is having functionality to SquareOff ALL Orders
        /// from the Report
        /// </summary>
        private void ProcessNFSquareOffOnAllOrders()
        {
            // The source is the shared order report table, not CurrentRows, and an empty table
            // returns at once.
            if (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNFOrders).dtNFOrderReport.Rows.Count <= 0) { return; }

            List<IOrder> toLstOrders = new List<IOrder>();
            // Only rows that match the status filter built from NFOrderReport.Status,
            // NFShortHand.Equals and the text Open are processed.
            foreach (DataRow row in ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNFOrders).dtNFOrderReport.Select(NFOrderReport.Status + NFShortHand.Equals + "Open"))
            {
                // With three arguments this call resolves to the silent child-table overload. That
                // overload returns null without a message when there is no child, the child is not
                // live, or the child's trigger rate is zero.
                IOrder order = this.ProcessOrderDetails(OrderType.Regular, true, row);
                if (order == null)
                {
                    // A protection row that the silent builder rejects is retried with the
                    // four-argument overload. That overload also handles trigger-pending rows, but
                    // it may raise OnModifyCancelOrder itself, for example for a zero child
                    // trigger rate.
                    if (row.IsBracketOrder() == AdvOrderType.Protection)
                    {
                        order = this.ProcessOrderDetails(OrderType.Regular, true, row, true);
                    }
                }
                if (order != null)
                {
                    toLstOrders.Add(order);
                }
            }
            // With no order at all the receiver gets NO_ORDERS_FOR_SQOFF; otherwise the list goes
            // to OnSqrOffAllBKT tagged ModularBKT with SquareOffAll.
            if (toLstOrders.Count == 0)
            {
                if (this.OnModifyCancelOrder != null)
                {
                    this.OnModifyCancelOrder(Tuple.Create(true, MessageInfo.NO_ORDERS_FOR_SQOFF, (IOrder)null));
                }
            }
            else
            {
                string ModularBKT = "ModularBKT";
                if (this.OnSqrOffAllBKT != null)
                {
                    this.OnSqrOffAllBKT(ModularBKT, toLstOrders, OrderInvoke.SquareOffAll);
                }
            }
        }

        /// <summary>
        /// Builds a protection order from the first child-table row whose broker order number
        /// matches the report row, without sending any message. A missing child, a child status
        /// outside the five live ones, or a zero child trigger rate each return null. The order is
        /// always created for NSEFO, with product MIS, type Regular and validity GFD. isCancel
        /// chooses between zeroed and row-derived stop-loss values.
        /// </summary>
        private IOrder ProcessOrderDetails(OrderType orderType, bool isCancel, DataRow reportRow)
        {
            IOrder order = null;

            try
            {
                // The child table is read again from the shared request object on every call.
                DataTable NFOrderReportChildPreRequest = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNFOrders).dtNFOrderReportChild_Single;
                DataRow[] NFOrderChildRow = NFOrderReportChildPreRequest.Select(NFOChild.BrokerOrderNumber + NFShortHand.Equals + reportRow[NFOrderReport.BrokerOrderNo]?.ToString() + NFShortHand.RowFilterEnd);

                if (NFOrderChildRow.Length == 0) { return null; }

                DataRow openrow = NFOrderChildRow[0];


                OrderCurrentStatus orderStatus;
                // Only the child row's status is checked; the report row's status is copied into
                // CurrentStatus without any check.
                orderStatus = EnumHelper.Parse<OrderCurrentStatus>(openrow[NFOrderReport.Status].ToString());


                if (orderStatus != OrderCurrentStatus.Open && orderStatus != OrderCurrentStatus.TriggerPending && orderStatus != OrderCurrentStatus.PartiallyExecuted && orderStatus != OrderCurrentStatus.NearlyExecuted && orderStatus != OrderCurrentStatus.WaitingForUser)
                {
                    return null;
                }

                if (Utility.ToDecimal(openrow[NFOrderReport.TriggerRate].ToString()) == 0M)
                {
                    return null;
                }

                AdvOrderType AdvOrderType;

                BuySellType buySellType;

                decimal stockprice; stockprice = new decimal();

                AdvOrderType = AdvOrderType.Normal;

                // The report row's side picks the child's FrqInQtySell for Buy or FrqInQtyBuy for
                // Sell.
                buySellType = EnumHelper.Parse<BuySellType>(reportRow[NFOrderReport.Transaction].ToString());

                if (buySellType == BuySellType.Buy)
                {
                    stockprice = Utility.ToDecimal(openrow[NFOrderReport.FrqInQtySell].ToString());
                }
                else
                {
                    stockprice = Utility.ToDecimal(openrow[NFOrderReport.FrqInQtyBuy].ToString());
                }

                AdvOrderType = AdvOrderType.Protection;
                order = OrderFactory.GetOrderObject(Exchange.NSEFO, AdvOrderType, null, ProductType.NRML);
                order.BuySell = buySellType;
                order.CurrentStatus = EnumHelper.Parse<OrderCurrentStatus>(reportRow[NFOrderReport.Status].ToString());
                order.LimitRateValue = reportRow[NFOrderReport.LimitRateValue].ToString();
                order.CustomerID = reportRow[NFOrderReport.ClientId].ToString();
                order.ExecutedQty = openrow[NFOChild.TradedQty].ToString();
                order.GTDDate = null;
                order.OrderPrice = Utility.ToDecimal(reportRow[NFOrderReport.LimitRate].ToString());
                order.OrderSerialNumber = openrow[NFOrderReport.OrderSerialNo].ToString();
                order.OrderType = OrderType.Regular;
                order.ProductType = ProductType.MIS;
                // Convert.ToInt32 throws on blank Quantity or DisclosedQty text, and the catch
                // then returns the partly built order.
                order.TransQuantity = Convert.ToInt32(openrow[NFOrderReport.Quantity].ToString());
                order.RecommendedSource = RecommendedSource.None;
                Exchange exchangevalue;
                exchangevalue = order.Exchange;
                // A null scrip master is allowed here: name, code and instrument fields are just
                // left unset.
                ScripMaster scripmaster = (ScripMaster)MarketData.FetchScrip(exchangevalue.ToString(), openrow[NFOrderReport.ScripCode].ToString());
                if (scripmaster != null)
                {
                    order.ScripName = scripmaster.CompanyName;
                    order.ScripCode = scripmaster.ScripCode;
                }
                order.OrderNumber = openrow[NFOrderReport.BrokerOrderNo].ToString();
                order.Validity = OrderValidity.GFD;
                order.ParentOrderNumber = openrow[NFOChild.ParentOrderNumber].ToString();
                order.DisclosedQty = Convert.ToInt32(openrow[NFOChild.DisclosedQty].ToString());

                IBracketOrder iBO = order as IBracketOrder;
                if (iBO != null)
                {
                    // The bracket's parent fields come from the child row's LimitRateValue and
                    // Transaction columns.
                    iBO.ParentLimitRate = Utility.ToDecimal(openrow[NFOrderReport.LimitRateValue].ToString());
                    iBO.ParentOrderType = OrderType.Regular;
                    iBO.ParentTransactionType = EnumHelper.Parse<BuySellType>(openrow[NFOrderReport.Transaction].ToString());
                    // Cancel mode zeroes the stop-loss trigger, the trigger price and the
                    // stop-loss limit offset. Modify mode sets one offset to stockprice/100 and
                    // the trigger to ScriOpenHighLow/100, so child values 250 and 500 give 2.5 and
                    // 5.
                    if (isCancel)
                    {
                        iBO.StoplossTriggerValue = 0;
                        order.TriggerPrice = 0;
                        iBO.StoplossLimitOffset = 0;
                    }
                    else
                    {
                        if (buySellType == BuySellType.Buy)
                        {
                            iBO.StoplossLimitOffset = stockprice / 100;
                        }
                        else
                        {
                            iBO.TargetOffset = stockprice / 100;
                        }
                        iBO.StoplossTriggerValue = Utility.ToDecimal(openrow[NFOrderReport.ScriOpenHighLow].ToString()) / 100;
                    }
                }
                // Outside cancel mode the trigger price is the report row's TriggerRate. It is set
                // after the bracket block, so it applies even when the order is not a bracket.
                if (!isCancel)
                {
                    order.TriggerPrice = Utility.ToDecimal(reportRow[NFOrderReport.TriggerRate].ToString());
                }

                if (scripmaster != null)
                {
                    exchangevalue = order.Exchange;
                    switch (exchangevalue)
                    {
                        case Exchange.NSEFO:
                        case Exchange.BSEFO:
                            order.InstrType = ((DerScripMaster)scripmaster).Instrument;
                            order.StrikePrice = ((DerScripMaster)scripmaster).StrikePrice;
                            order.Series = ((DerScripMaster)scripmaster).Series;
                            break;
                        case Exchange.MF:
                        case Exchange.NSECOM:
                            order.Series = ((CommScripMaster)scripmaster).Series;
                            break;
                        case Exchange.BSECD:
                        case Exchange.NSECD:
                            order.InstrType = ((CurrencyScripMaster)scripmaster).Instrument;
                            order.StrikePrice = ((CurrencyScripMaster)scripmaster).StrikePrice;
                            order.Series = ((CurrencyScripMaster)scripmaster).Series;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the four-argument overload, a throw after the factory call returns a
                // partly filled order instead of null.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogError("Error While Processing ProcessOrderDetails", ex);
            }
            return order;
        }

        /// <summary>
        /// Shows a confirmation with SquareOffSelectedMsg and a second text built from
        /// Constants.ConcatenateString, SquareOffOrdersMsg, the count and IN_YOUR_ORDER_REPORT,
        /// joined with NFShortHand.BlankSpace, and returns the user's answer. For a count of 3, the
        /// number 3 sits between those two message texts.
        /// </summary>
        private bool SquareOffConfirmMsg(int count)
        {
            string sMessage = MessageInfo.SquareOffSelectedMsg;
            return CustomMessageBox.ShowConfirmation(RuntimeData.MainWindow, sMessage, (Constants.ConcatenateString + MessageInfo.SquareOffOrdersMsg + NFShortHand.BlankSpace + count + NFShortHand.BlankSpace + MessageInfo.IN_YOUR_ORDER_REPORT));
        }
        #endregion
    }
}
