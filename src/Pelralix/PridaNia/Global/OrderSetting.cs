/*
 * Keeps the buy-side and sell-side order settings for one exchange segment as an editable,
 * change-notifying object, with three ways of setting quantity on each side: a preset quantity, a
 * quantity from trade value, and a list of price-range rows that each carry a quantity. Setters
 * raise PropertyChanged. When a mode flag turns on or a side turns off, they also clear some of
 * the data belonging to the other modes. New range rows are typed into a scratch row per side; the
 * relay command handlers take an exchange as parameter, fetch the shared settings object for it
 * through GetOrderSetting, validate its scratch row and append a clone when it overlaps no
 * existing row. BeginEdit copies part of the state into a backup instance, CancelEdit copies it
 * back, and EndEdit swaps in a fresh backup. Validation messages go out through the static
 * OnDisplayMessage event, which all instances share.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Security.Policy;
using System.Xml.Linq;
using System.Windows;

using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global
{
    [Serializable]
    public partial class OrderSetting : IEditableObject, INotifyPropertyChanged, IOrderSetting
    {
        /// <summary>
        /// Snapshot used by the IEditableObject methods. BeginEdit creates it on first use and
        /// writes into it, and CancelEdit returns at once while it is still null. EndEdit replaces
        /// it with a new default instance, so a CancelEdit after EndEdit restores default values
        /// rather than doing nothing.
        /// </summary>
        OrderSetting orderSettingbackUp = null;

        /// <summary>
        /// Because the field is static, it holds the message handlers for every instance. The add
        /// and remove accessors of OnDisplayMessage write straight into it, and the validation
        /// paths below invoke it directly with the text and an icon kind.
        /// </summary>
        [NonSerialized]
        private static OnRaiseMessageBox fn;
        public delegate void OnRaiseMessageBox(string message, Constants.MessageBoxIconName msgType);
        public static event OnRaiseMessageBox OnDisplayMessage
        {
            add { fn += value; } remove { fn -= value; }
        }

        #region Fields

        /// <summary>
        /// Exchange segment this instance is configured for. The SettingExchang setter derives the
        /// labels and the stop-loss flag from it, and the IsBuyOrder and IsSellOrder setters read
        /// it to choose AValue or BValue.
        /// </summary>
        Constants.SettingsExchanges settingExchang;
        string lblName;
        string lblmktPrice;
        string lblqty;
        bool isVisible=false;
        bool isBuyOrder;
        bool isBuyPreQty;
        int buyPreQty;
        bool isBuyQtyonTradeValue;
        decimal buyQtyonTradeValue;
        bool isBuyStockPrice;
        bool isSameAsBuyOrder;
        bool isSellOrder;
        bool isSellPreQty;
        int sellPreQty;
        bool isSellQtyonTradeValue;
        decimal sellQtyonTradeValue;
        bool isSellStockPrice;
        /// <summary>
        /// Starts as an empty delegate, so a freshly constructed object can raise the event without
        /// subscribers. Being NonSerialized, it comes back null after binary deserialization,
        /// because that path skips field initializers and constructors; that is why
        /// NotifyPropertyChanged still tests for null.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged = delegate { };
        #endregion

        #region Member

        /// <summary>
        /// Creates both row lists and both scratch rows before anything else, because the mode
        /// setters and command handlers call Clear on the lists and write the scratch rows' prices,
        /// and would otherwise hit null references. Each command gets a CanExecute that always
        /// returns true, so all checks happen inside the handlers.
        /// </summary>
        public OrderSetting()
        {
            this.lstBuyStockPrice = new ObservableCollection<IOrderStockPrice>();
            this.lstSellStockPrice = new ObservableCollection<IOrderStockPrice>();
            this.OrderBuyStockPrice = new OrderStockPrice();
            this.OrderSellStockPrice = new OrderStockPrice();

            AddStockPrice = new GlobalRelayCommand(AddStockPrice_Execute, obj => true);
            this.orderincrestockPrice = new OrderQtyIncreValue();
            RemoveStockPrice = new GlobalRelayCommand(RemoveStockPrice_Execute, obj => true);
            BindData = new GlobalRelayCommand(BindData_Execute, obj=>true);
            BindCashData = new GlobalRelayCommand(BindCashData_Execute, obj=>true);
            RemoveSellStockPric = new GlobalRelayCommand(RemoveSellStockPric_Execute, obj => true);
        }

        #region Standard

        /// <summary>
        /// Switching segment rewrites the three labels and the stop-loss flag. EquityOptions and
        /// CurrencyOptions get SqOff Price, Option Name and LotSize with IsSTopLoss true. Equity
        /// gets Trigger Price, Stock Name and Qty, and every other value gets Trigger Price, Option
        /// Name and LotSize, both with IsSTopLoss false. For example, moving from Equity to
        /// EquityFutures changes the quantity label from Qty to LotSize and the name label from
        /// Stock Name to Option Name.
        /// </summary>
        public Constants.SettingsExchanges SettingExchang
        {
            get { return this.settingExchang; }
            set
            {
                // Assigning the value already held returns without touching anything. On a new
                // instance the field holds the enum's default, so assigning that default leaves
                // all three labels null.
                if (settingExchang != value)
                {
                    this.settingExchang = value;
                    if (settingExchang == Constants.SettingsExchanges.EquityOptions
                        || settingExchang == Constants.SettingsExchanges.CurrencyOptions)
                    {
                        // Backing fields are written directly here, and the notifications are
                        // raised together after both branches.
                        lblmktPrice = "SqOff Price";
                        lblName = "Option Name";
                        lblqty = "LotSize";
                        if (settingExchang == Constants.SettingsExchanges.EquityOptions
                        || settingExchang == Constants.SettingsExchanges.CurrencyOptions)
                        {
                            this.IsSTopLoss = true;
                        }
                    }
                    else
                    {
                        lblmktPrice = "Trigger Price";
                        if (settingExchang == Constants.SettingsExchanges.Equity)
                        {
                            lblqty = "Qty";
                            lblName = "Stock Name";
                        }
                        else
                        {
                            lblqty = "LotSize";
                            lblName = "Option Name";
                        }
                        this.IsSTopLoss = false;
                    }
                    // The names passed must match the property names exactly, including the
                    // lowercase lblMktPrice and lblQty, or bound labels will not refresh.
                    NotifyPropertyChanged("LblName");
                    NotifyPropertyChanged("lblMktPrice");
                    NotifyPropertyChanged("lblQty");
                    NotifyPropertyChanged("SettingExchang");
                    NotifyPropertyChanged("IsVisible");
                }
            }
        }

        public string LblName
        {
            get { return this.lblName; }
            set { if (this.lblName != value) { this.lblName = value; this.NotifyPropertyChanged("LblName"); } }
        }

        public string lblMktPrice
        {
            get { return this.lblmktPrice; }
            set { if (this.lblmktPrice != value) { this.lblmktPrice = value; this.NotifyPropertyChanged("lblMktPrice"); } }
        }

        public string lblQty
        {
            get { return this.lblqty; }
            set { if (this.lblqty != value) { this.lblqty = value; this.NotifyPropertyChanged("lblQty"); } }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { if (this.isVisible != value) { this.isVisible = value; this.NotifyPropertyChanged("IsVisible"); } }
        }
        #endregion

        #region Buy order Properties

        /// <summary>
        /// Turning the buy side on enables the A controls, with AValue 0 for Equity and 1 for every
        /// other segment, so SettingExchang must be set before this flag for the value to match the
        /// segment. Turning it off resets the whole buy side: the deferred flag and preset-quantity
        /// mode go off, the trade value goes to zero, the row list is emptied and the scratch row
        /// is zeroed.
        /// </summary>
        public bool IsBuyOrder
        {
            get { return this.isBuyOrder; }
            set
            {
                if (this.isBuyOrder != value)
                {
                    this.isBuyOrder = value;
                    if (isBuyOrder && settingExchang == Constants.SettingsExchanges.Equity)
                    {
                        AEnabled = true;
                        AValue = 0;
                    }
                    else if (isBuyOrder)
                    {
                        AEnabled = true;
                        AValue = 1;
                    }
                    else
                    {
                        // These resets go through the properties, so each raises its own
                        // notification. IsBuyPreQty = false only clears the flag, because its
                        // setter clears data only when switching on.
                        DeferredBuyOrder = false;
                        IsBuyPreQty = false;
                        AEnabled = false;
                        AValue = 0;
                        BuyQtyonTradeValue = Convert.ToDecimal(0);
                        LstBuyStockPrice.Clear();
                        OrderBuyStockPrice.LowerPrice = OrderBuyStockPrice.UpperPrice = Convert.ToDecimal(0);
                        OrderBuyStockPrice.Qty = Convert.ToInt64(0);
                    }
                    this.NotifyPropertyChanged("IsBuyOrder");
                }
            }
        }

        /// <summary>
        /// Switching the preset-quantity mode on discards the trade value, the rows and the scratch
        /// row; switching it off changes nothing else.
        /// </summary>
        public bool IsBuyPreQty
        {
            get { return this.isBuyPreQty; }
            set
            {
                if (this.isBuyPreQty != value)
                {
                    this.isBuyPreQty = value;
                    if (this.isBuyPreQty)
                    {
                        this.BuyQtyonTradeValue = Convert.ToDecimal(0);
                        this.LstBuyStockPrice.Clear();
                        OrderBuyStockPrice.LowerPrice = OrderBuyStockPrice.UpperPrice = Convert.ToDecimal(0);
                        OrderBuyStockPrice.Qty = Convert.ToInt64(0);
                        // Maps any non-zero AValue to 1 and leaves 0 alone, so 2 becomes 1 while 0
                        // stays 0.
                        if (AValue != 0)
                        {
                            AValue = 1;
                        }

                    }
                    this.NotifyPropertyChanged("IsBuyPreQty");
                }
            }
        }

        /// <summary>
        /// Stores any integer without range checks; BindCashData_Execute copies it to SellPreQty.
        /// </summary>
        public int BuyPreQty
        {
            get { return this.buyPreQty; }
            set
            {
                if (this.buyPreQty != value)
                {
                    this.buyPreQty = value;
                    this.NotifyPropertyChanged("BuyPreQty");
                }
            }
        }

        /// <summary>
        /// Turning trade-value mode on sets AValue to 0 and empties the rows and the scratch row.
        /// It keeps the entered trade value and leaves IsBuyPreQty as it was.
        /// </summary>
        public bool IsBuyQtyonTradeValue
        {
            get { return this.isBuyQtyonTradeValue; }
            set
            {
                if (this.isBuyQtyonTradeValue != value)
                {
                    this.isBuyQtyonTradeValue = value;
                    if (this.isBuyQtyonTradeValue)
                    {
                        AValue = 0;
                        this.LstBuyStockPrice.Clear();
                        OrderBuyStockPrice.LowerPrice = OrderBuyStockPrice.UpperPrice = Convert.ToDecimal(0);
                        OrderBuyStockPrice.Qty = Convert.ToInt64(0);
                    }
                    this.NotifyPropertyChanged("IsBuyQtyonTradeValue");
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so changing 1.0 to 1.00 counts as no change: the field
        /// keeps 1.0 and no notification is raised.
        /// </summary>
        public decimal BuyQtyonTradeValue
        {
            get { return this.buyQtyonTradeValue; }
            set
            {
                if (this.buyQtyonTradeValue != value)
                {
                    this.buyQtyonTradeValue = value;
                    this.NotifyPropertyChanged("BuyQtyonTradeValue");
                   
                }
            }
        }

        /// <summary>
        /// Turning price-range mode on sets AValue to 0 and zeroes the trade value; the existing
        /// rows are kept.
        /// </summary>
        public bool IsBuyStockPrice
        {
            get { return this.isBuyStockPrice; }
            set
            {
                if (this.isBuyStockPrice != value)
                {
                    this.isBuyStockPrice = value;
                    if (this.isBuyStockPrice)
                    {
                        this.AValue = 0;
                        this.BuyQtyonTradeValue = Convert.ToDecimal(0);

                    }
                    this.NotifyPropertyChanged("IsBuyStockPrice");
                }
            }
        }
        #endregion

        #region Sell Property

        /// <summary>
        /// Only stores the flag. The copy of the buy settings onto the sell side is done by
        /// BindCashData_Execute, which does nothing while this is false.
        /// </summary>
        public bool IsSameAsBuyOrder
        {
            get { return this.isSameAsBuyOrder; }
            set
            {
                if (this.isSameAsBuyOrder != value)
                {
                    this.isSameAsBuyOrder = value;
                    this.NotifyPropertyChanged("IsSameAsBuyOrder");
                }
            }
        }

        /// <summary>
        /// Mirrors IsBuyOrder for the sell side, using BEnabled and BValue: BValue is 0 for Equity
        /// and 1 otherwise, and the whole sell side is reset when the flag is turned off.
        /// </summary>
        public bool IsSellOrder
        {
            get { return this.isSellOrder; }
            set
            {
                if (this.isSellOrder != value)
                {
                    this.isSellOrder = value;
                    if (this.isSellOrder && settingExchang == Constants.SettingsExchanges.Equity)
                    {
                        BEnabled = true;
                        BValue = 0;
                    }
                    else if (this.isSellOrder)
                    {
                        BEnabled = true;
                        BValue = 1;
                    }
                    else
                    {
                        DeferredSellOrder = false;
                        this.IsSellPreQty = false;
                        this.BEnabled = false;
                        this.BValue = 0;
                        SellQtyonTradeValue = Convert.ToDecimal(0);
                        this.LstSellStockPrice.Clear();

                        this.OrderSellStockPrice.LowerPrice = this.OrderSellStockPrice.UpperPrice = Convert.ToDecimal(0);
                        this.OrderSellStockPrice.Qty = Convert.ToInt64(0);
                    }
                    this.NotifyPropertyChanged("IsSellOrder");
                }
            }
        }

        /// <summary>
        /// Unlike IsBuyPreQty, switching this on leaves BValue untouched; it only discards the sell
        /// trade value, the rows and the scratch row.
        /// </summary>
        public bool IsSellPreQty
        {
            get { return this.isSellPreQty; }
            set
            {
                if (this.isSellPreQty != value)
                {
                    this.isSellPreQty = value;
                    if (this.isSellPreQty)
                    {
                        this.SellQtyonTradeValue = Convert.ToDecimal(0);
                        this.LstSellStockPrice.Clear();
                        this.OrderSellStockPrice.LowerPrice = this.OrderSellStockPrice.UpperPrice = Convert.ToDecimal(0);
                        this.OrderSellStockPrice.Qty = Convert.ToInt64(0);
                    }
                    this.NotifyPropertyChanged("IsSellPreQty");
                }
            }
        }

        public int SellPreQty
        {
            get { return this.sellPreQty; }
            set
            {
                if (this.sellPreQty != value)
                {
                    this.sellPreQty = value;
                    this.NotifyPropertyChanged("SellPreQty");
                }
            }
        }

        /// <summary>
        /// Sell counterpart of IsBuyQtyonTradeValue: BValue goes to 0 and the rows and scratch row
        /// are cleared, while the trade value is kept.
        /// </summary>
        public bool IsSellQtyonTradeValue
        {
            get { return this.isSellQtyonTradeValue; }
            set
            {
                if (this.isSellQtyonTradeValue != value)
                {
                    this.isSellQtyonTradeValue = value;
                    if (this.isSellQtyonTradeValue)
                    {
                        BValue = 0;
                        this.LstSellStockPrice.Clear();
                        this.OrderSellStockPrice.LowerPrice = this.OrderSellStockPrice.UpperPrice = Convert.ToDecimal(0);
                        this.OrderSellStockPrice.Qty = Convert.ToInt64(0);
                    }
                    this.NotifyPropertyChanged("IsSellQtyonTradeValue");
                }
            }
        }

        public decimal SellQtyonTradeValue
        {
            get { return this.sellQtyonTradeValue; }
            set
            {
                if (this.sellQtyonTradeValue != value)
                {
                    this.sellQtyonTradeValue = value;
                    this.NotifyPropertyChanged("SellQtyonTradeValue");
                }
            }
        }

        /// <summary>
        /// Sell counterpart of IsBuyStockPrice: BValue and the trade value go to zero and the rows
        /// stay.
        /// </summary>
        public bool IsSellStockPrice
        {
            get { return this.isSellStockPrice; }
            set
            {
                if (this.isSellStockPrice != value)
                {
                    this.isSellStockPrice = value;
                    if (this.isSellStockPrice)
                    {
                        this.BValue = 0;
                        this.SellQtyonTradeValue = Convert.ToDecimal(0);
                    }
                    this.NotifyPropertyChanged("IsSellStockPrice");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Explicit accessors route subscriptions into the NonSerialized field, so handlers are not
        /// carried through serialization.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; } remove { propertyChanged -= value; }
        }

        /// <summary>
        /// Invokes the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Order Setting
        /// <summary>
        /// The list objects are created once in the constructor and are only cleared or appended
        /// to, never replaced, so views bound to them keep receiving collection-change events.
        /// </summary>
        ObservableCollection<IOrderStockPrice> lstBuyStockPrice;
        public ObservableCollection<IOrderStockPrice> LstBuyStockPrice
        {
            get { return lstBuyStockPrice; }
        }

        ObservableCollection<IOrderStockPrice> lstSellStockPrice;
        public ObservableCollection<IOrderStockPrice> LstSellStockPrice
        {
            get { return lstSellStockPrice; }
        }

        /// <summary>
        /// Inclusive on both ends: 120 counts as inside 100 to 120, so two ranges that share an
        /// endpoint are treated as overlapping.
        /// </summary>
        private bool IsInRange(decimal value, decimal min, decimal max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Appends a clone of the row to the buy list unless it overlaps an existing row, then
        /// zeroes this instance's scratch buy row. Storing a clone keeps the stored row independent
        /// of later edits to the scratch row. It does not check lower against upper, the quantity
        /// or the five-row limit; the command handlers do that before calling it.
        /// </summary>
        public void AddBuyStockPrice(IOrderStockPrice orderStockPrice)
        {
            
            bool IsMinExist = false, IsMaxExist = false;
            // An empty list accepts any row without the overlap test.
            if (lstBuyStockPrice.Count == 0)
            {
                lstBuyStockPrice.Add((IOrderStockPrice)orderStockPrice.Clone());
                OrderBuyStockPrice.LowerPrice = OrderBuyStockPrice.UpperPrice = OrderBuyStockPrice.Qty = 0;
            }
            else
            {
                // Each element is cast to the concrete OrderStockPrice, so the list must hold only
                // that type or the loop throws InvalidCastException.
                foreach (OrderStockPrice str in lstBuyStockPrice)
                {


                    // Take an existing row of 100 to 120. A new 110 to 130 matches on its lower
                    // end and 90 to 115 on its upper end. A new 90 to 130 matches on neither end
                    // and is caught by the containment check below. A new 121 to 140 passes every
                    // test.
                    IsMinExist = IsInRange(orderStockPrice.LowerPrice, str.LowerPrice, str.UpperPrice);
                    IsMaxExist = IsInRange(orderStockPrice.UpperPrice, str.LowerPrice, str.UpperPrice);
                    if (!IsMinExist && !IsMaxExist)
                    {
                        // Catches a new range that fully encloses the existing one, which neither
                        // endpoint test can detect.
                        if (orderStockPrice.LowerPrice <= str.LowerPrice && orderStockPrice.UpperPrice >= str.UpperPrice)
                        {
                            IsMinExist = IsMaxExist = true;

                            fn(orderStockPrice.LowerPrice.ToString() + " & " + orderStockPrice.UpperPrice.ToString() + " Value is already exist in the list", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else if (IsMinExist || IsMaxExist)
                    {
                        fn(orderStockPrice.LowerPrice.ToString() + " & " + orderStockPrice.UpperPrice.ToString() + " Value is already exist in the list", Constants.MessageBoxIconName.Error);
                        break;
                    }
                }
                // Both flags are false here only if no row matched, because any match sets a flag
                // and breaks out of the loop before the flags can be reset.
                if (!IsMinExist && !IsMaxExist)
                {
                    lstBuyStockPrice.Add((IOrderStockPrice)orderStockPrice.Clone());
                    OrderBuyStockPrice.LowerPrice = OrderBuyStockPrice.UpperPrice = OrderBuyStockPrice.Qty = 0;
                }
            }
        }

        public void EditBuyStockPrice(IOrderStockPrice orderStockPrice)
        {
        }

        /// <summary>
        /// Removes the first element equal to the argument under the element type's Equals. The
        /// bool result is discarded, so a row not in the list is ignored without any message.
        /// </summary>
        public void RemoveBuyStockPrice(IOrderStockPrice orderStockPrice)
        {
            bool Flag = lstBuyStockPrice.Remove(orderStockPrice);
        }

        public void ClearBuyStockPrice()
        {
            lstBuyStockPrice.Clear();
        }

        /// <summary>
        /// Applies the same overlap rules and scratch reset as AddBuyStockPrice to the sell list
        /// and the scratch sell row, logging any exception instead of throwing it.
        /// </summary>
        public void AddSellStockPrice(IOrderStockPrice orderStockPrice)
        {
            
                
                bool IsMinExist = false, IsMaxExist = false;
                try
                {
                    if (lstSellStockPrice.Count == 0)
                    {
                        lstSellStockPrice.Add((IOrderStockPrice)orderStockPrice.Clone());
                        OrderSellStockPrice.LowerPrice = OrderSellStockPrice.UpperPrice = OrderSellStockPrice.Qty = 0;
                    }
                    else
                    {
                        foreach (OrderStockPrice str in lstSellStockPrice)
                        {


                            IsMinExist = IsInRange(orderStockPrice.LowerPrice, str.LowerPrice, str.UpperPrice);
                            IsMaxExist = IsInRange(orderStockPrice.UpperPrice, str.LowerPrice, str.UpperPrice);
                            if (!IsMinExist && !IsMaxExist)
                            {
                                if (orderStockPrice.LowerPrice <= str.LowerPrice && orderStockPrice.UpperPrice >= str.UpperPrice)
                                {
                                    IsMinExist = IsMaxExist = true;

                                    fn(orderStockPrice.LowerPrice.ToString() + " & " + orderStockPrice.UpperPrice.ToString() + " Value is already exist in the list", Constants.MessageBoxIconName.Error);
                                    break;
                                }
                            }
                            else if (IsMinExist || IsMaxExist)
                            {
                                fn(orderStockPrice.LowerPrice.ToString() + " & " + orderStockPrice.UpperPrice.ToString() + " Value is already exist in the list", Constants.MessageBoxIconName.Error);
                                break;
                            }
                        }
                        if (!IsMinExist && !IsMaxExist)
                        {
                            lstSellStockPrice.Add((IOrderStockPrice)orderStockPrice.Clone());
                            OrderSellStockPrice.LowerPrice = OrderSellStockPrice.UpperPrice = OrderSellStockPrice.Qty = 0;
                        }

                    }

                }
                catch (Exception ex)
                {
                    // The log entry names the method and includes the exception message and the
                    // inner exception, after which the call returns normally.
                    TradeTiger.Logger.Logger.Log(GeneralEvents.Reference, null, "OrderBinding - AddSellStockPrice Error    Message " + ex.Message + "    innerException  " + ex.InnerException);
                }     
        }

        public void EditSellStockPrice(IOrderStockPrice orderStockPrice)
        {
        }

        /// <summary>
        /// Sell counterpart of RemoveBuyStockPrice; it likewise does nothing when no element
        /// matches.
        /// </summary>
        public void RemoveSellStockPrice(IOrderStockPrice orderStockPrice)
        {
            bool Flag = lstSellStockPrice.Remove(orderStockPrice);
        }

        public void ClearSellStockPrice()
        {
            lstSellStockPrice.Clear();
        }

        #endregion

        
        #region EditModelOrderSetting
        /// <summary>
        /// Copies into the backup the visibility, the A and B enable and value fields, the deferred
        /// flags, the trade values, the preset-quantity flags, IsSameAsBuyOrder and both row lists.
        /// SettingExchang, the side on/off flags, the preset quantities, the trade-value and
        /// price-range flags and the scratch rows are not copied, so CancelEdit cannot restore
        /// them.
        /// </summary>
        public void BeginEdit()
        {
            if (orderSettingbackUp == null)
                orderSettingbackUp = new OrderSetting();

            orderSettingbackUp.IsVisible = this.IsVisible;
            orderSettingbackUp.AEnabled = this.AEnabled;
            orderSettingbackUp.AValue = this.AValue;
            orderSettingbackUp.DeferredBuyOrder = this.DeferredBuyOrder;
            orderSettingbackUp.BuyQtyonTradeValue = this.BuyQtyonTradeValue;
            // Copying through setters runs their side effects on the backup. If IsBuyPreQty turns
            // on here, it zeroes the BuyQtyonTradeValue copied just above and turns a non-zero
            // AValue into 1.
            orderSettingbackUp.IsBuyPreQty = this.IsBuyPreQty;
            orderSettingbackUp.IsSameAsBuyOrder = this.IsSameAsBuyOrder;
            orderSettingbackUp.BEnabled = this.BEnabled;
            orderSettingbackUp.BValue = this.BValue;
            orderSettingbackUp.DeferredSellOrder = this.DeferredSellOrder;
            orderSettingbackUp.SellQtyonTradeValue = this.SellQtyonTradeValue;
            orderSettingbackUp.IsSellPreQty = this.IsSellPreQty;

            // Rows are cloned and then re-added through AddBuyStockPrice, which clones them again
            // and reruns the overlap check, so the backup never shares row objects with this
            // instance.
            orderSettingbackUp.ClearBuyStockPrice();
            foreach (IOrderStockPrice buyPrce in this.lstBuyStockPrice)
                orderSettingbackUp.AddBuyStockPrice(buyPrce.Clone() as IOrderStockPrice);
           
            orderSettingbackUp.ClearSellStockPrice();
            foreach (IOrderStockPrice sellPrce in this.lstSellStockPrice)
                orderSettingbackUp.AddSellStockPrice(sellPrce.Clone() as IOrderStockPrice);
            
        }

        /// <summary>
        /// Restores the snapshotted fields through the setters, so their side effects run again in
        /// this order. For example, if IsBuyPreQty changes to true, it clears the
        /// BuyQtyonTradeValue restored one step earlier.
        /// </summary>
        public void CancelEdit()
        {
            if (orderSettingbackUp == null)
                return;

            this.IsVisible = orderSettingbackUp.IsVisible;
            this.AEnabled = orderSettingbackUp.AEnabled;
            this.AValue = orderSettingbackUp.AValue;
            this.DeferredBuyOrder = orderSettingbackUp.DeferredBuyOrder;
            this.BuyQtyonTradeValue = orderSettingbackUp.BuyQtyonTradeValue;
            this.IsBuyPreQty = orderSettingbackUp.IsBuyPreQty;

            // The scratch rows take the backup's own scratch values, which BeginEdit does not
            // copy.
            this.OrderBuyStockPrice.LowerPrice = orderSettingbackUp.OrderBuyStockPrice.LowerPrice;
            this.OrderBuyStockPrice.UpperPrice = orderSettingbackUp.OrderBuyStockPrice.UpperPrice;
            this.OrderBuyStockPrice.Qty = orderSettingbackUp.OrderBuyStockPrice.Qty;

            this.IsSameAsBuyOrder = orderSettingbackUp.IsSameAsBuyOrder;
            this.BEnabled = orderSettingbackUp.BEnabled;
            this.BValue = orderSettingbackUp.BValue;
            this.DeferredSellOrder = orderSettingbackUp.DeferredSellOrder;
            this.SellQtyonTradeValue = orderSettingbackUp.SellQtyonTradeValue;
            this.IsSellPreQty = orderSettingbackUp.IsSellPreQty;

            this.OrderSellStockPrice.LowerPrice = orderSettingbackUp.OrderSellStockPrice.LowerPrice;
            this.OrderSellStockPrice.UpperPrice = orderSettingbackUp.OrderSellStockPrice.UpperPrice;
            this.OrderSellStockPrice.Qty = orderSettingbackUp.OrderSellStockPrice.Qty;

            // AddBuyStockPrice zeroes this instance's scratch buy row for each row re-added here,
            // so when the backup has buy rows the scratch values restored above end at zero. Each
            // re-added row is also cloned.
            this.ClearBuyStockPrice();
            foreach (IOrderStockPrice buyPrce in orderSettingbackUp.lstBuyStockPrice)
                this.AddBuyStockPrice(buyPrce);

            this.ClearSellStockPrice();
            foreach (IOrderStockPrice sellPrce in orderSettingbackUp.lstSellStockPrice)
                this.AddSellStockPrice(sellPrce);
        }

        /// <summary>
        /// Keeps the current values as the committed state and discards the snapshot by replacing
        /// it with a new default instance.
        /// </summary>
        public void EndEdit()
        {
            this.orderSettingbackUp = new OrderSetting();
        }
        #endregion

        /// <summary>
        /// Scratch buy row that the input fields bind to and that RemoveStockPrice_Execute
        /// validates and submits. AddBuyStockPrice zeroes whatever object this holds, and the
        /// setter raises a notification even when the same object is assigned again.
        /// </summary>
        IOrderStockPrice orderstockPrice;
        public IOrderStockPrice OrderBuyStockPrice
        {
            get { return orderstockPrice; }
            set
            {
                this.orderstockPrice = value;
                this.NotifyPropertyChanged("OrderBuyStockPrice");
            }
        }

        /// <summary>
        /// Scratch sell row. BindData_Execute submits it, and BindCashData_Execute overwrites its
        /// prices and quantity from the buy scratch row.
        /// </summary>
        IOrderStockPrice ordersellstockPrice;
        public IOrderStockPrice OrderSellStockPrice
        {
            get { return ordersellstockPrice; }
            set
            {

                this.ordersellstockPrice = value;
                this.NotifyPropertyChanged("OrderSellStockPrice");
            }
        }

        /// <summary>
        /// Created in the constructor; this class only stores it and raises a notification when it
        /// is replaced.
        /// </summary>
        IOrderQtyIncreValue orderincrestockPrice;
        public IOrderQtyIncreValue OrderIncreStockPrice
        {
            get { return orderincrestockPrice; }
            set
            {
                this.orderincrestockPrice = value;
                this.NotifyPropertyChanged("OrderIncreStockPrice");
            }
        }

        #endregion

        #region Relay Command

        /// <summary>
        /// Handler mapping as wired here: AddStockPrice removes a buy row, and RemoveStockPrice
        /// validates and adds the scratch buy row. BindData validates and adds the scratch sell
        /// row, and RemoveSellStockPric removes a sell row. BindCashData copies the buy side onto
        /// the sell side.
        /// </summary>
        public System.Windows.Input.ICommand AddStockPrice { get; private set; }
        public System.Windows.Input.ICommand RemoveStockPrice { get; private set; }
        public System.Windows.Input.ICommand AddSellStockPric { get; private set; }
        public System.Windows.Input.ICommand BindCashData { get; private set; }
        public System.Windows.Input.ICommand BindData { get; private set; }
        public System.Windows.Input.ICommand RemoveSellStockPric { get; private set; }

        
        #endregion
        /// <summary>
        /// Rebuilds the same five commands as the constructor, replacing the instances. No change
        /// notification is raised for the command properties, so bindings see the new commands only
        /// when they next read them. Any exception is logged and swallowed.
        /// </summary>
        internal void AllCommands()
        {
            try
            {
                AddStockPrice = new GlobalRelayCommand(AddStockPrice_Execute, obj => true);
                RemoveStockPrice = new GlobalRelayCommand(RemoveStockPrice_Execute, obj => true);
                BindData = new GlobalRelayCommand(BindData_Execute, obj => true);
                BindCashData = new GlobalRelayCommand(BindCashData_Execute, obj => true);
                RemoveSellStockPric = new GlobalRelayCommand(RemoveSellStockPric_Execute, obj => true);
            }
            catch (Exception ex)
            {
                TradeTiger.Logger.Logger.Log(GeneralEvents.Reference, null, "OrderBinding - Allcommands Error    Message " + ex.Message + "    innerException  " + ex.InnerException);
            }     
        }
       
        #region RelayCommandFunction

        /// <summary>
        /// Each segment resolves to the shared settings instance from OrderSettingRef, not to this
        /// instance. The command handlers therefore act on that object, whichever OrderSetting the
        /// command is bound to. Any other value returns null.
        /// </summary>
        private IOrderSetting GetOrderSetting(Constants.SettingsExchanges exchange)
        {
            switch (exchange)
            {
                case Constants.SettingsExchanges.Equity:
                    return OrderSettingRef.OrderSettingReference.EquityOrderSetting;
                case Constants.SettingsExchanges.EquityFutures:
                    return OrderSettingRef.OrderSettingReference.EquityFutOrderSetting;
                case Constants.SettingsExchanges.EquityOptions:
                    return OrderSettingRef.OrderSettingReference.EquityOptOrderSetting;
                case Constants.SettingsExchanges.Commodities:
                    return OrderSettingRef.OrderSettingReference.CommOrderSetting;
                case Constants.SettingsExchanges.CurrencyFutures:
                    return OrderSettingRef.OrderSettingReference.CurrFutOrderSetting;
                case Constants.SettingsExchanges.CurrencyOptions:
                    return OrderSettingRef.OrderSettingReference.CurrOptOrderSetting;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The parameter must be an object array. Element 0 is the row to remove, and the optional
        /// element 1 is the exchange, which defaults to Equity. The row is removed from the buy
        /// list of the settings object looked up for that exchange. If element 0 is not a row, it
        /// becomes null and nothing is removed.
        /// </summary>
        void AddStockPrice_Execute(object obj)
        {
            object[] values = (object[])obj;
            IOrderStockPrice orderStockPrice = values[0] as IOrderStockPrice;
            Constants.SettingsExchanges AType = Constants.SettingsExchanges.Equity;
            // A one-element array leaves the exchange at Equity.
            if (values.Length > 1)
            {
                AType = (Constants.SettingsExchanges)values[1];
            }

            // An exchange outside the six known segments yields null, and the call ends without
            // any effect.
            IOrderSetting setting = GetOrderSetting(AType);
            if (setting != null)
            {
                setting.RemoveBuyStockPrice(orderStockPrice);
            }
        }

        /// <summary>
        /// Uses the same parameter layout and lookup as AddStockPrice_Execute, but removes from the
        /// sell list.
        /// </summary>
        void RemoveSellStockPric_Execute(object obj)
        {
            object[] values = (object[])obj;
            IOrderStockPrice orderStockPrice = values[0] as IOrderStockPrice;
            Constants.SettingsExchanges AType = Constants.SettingsExchanges.Equity;
            if (values.Length > 1)
            {
                AType = (Constants.SettingsExchanges)values[1];
            }

            IOrderSetting setting = GetOrderSetting(AType);
            if (setting != null)
            {
                setting.RemoveSellStockPrice(orderStockPrice);
            }
        }

        /// <summary>
        /// Copies the buy configuration onto the sell side of the looked-up settings object, but
        /// only while its IsSameAsBuyOrder is set; a null parameter or an unknown exchange ends the
        /// call.
        /// </summary>
        void BindCashData_Execute(object obj)
        {
            if (obj == null)
                return;

            Constants.SettingsExchanges AType = (Constants.SettingsExchanges)obj;
            IOrderSetting setting = GetOrderSetting(AType);
            if (setting == null || !setting.IsSameAsBuyOrder)
                return;

            // The order matters because the sell setters clear data. IsSellOrder, IsSellPreQty and
            // IsSellQtyonTradeValue run before SellQtyonTradeValue is copied, so their clearing
            // does not wipe it. IsSellStockPrice runs after the copy and zeroes the value again if
            // it switches on.
            setting.IsSellOrder = setting.IsBuyOrder;
            setting.IsSellPreQty = setting.IsBuyPreQty;
            setting.SellPreQty = setting.BuyPreQty;
            setting.IsSellQtyonTradeValue = setting.IsBuyQtyonTradeValue;
            setting.SellQtyonTradeValue = setting.BuyQtyonTradeValue;
            setting.IsSellStockPrice = setting.IsBuyStockPrice;
            setting.IsSellStockPrice = setting.IsBuyStockPrice;
            // The scratch values copied here survive only when the buy list is empty, because each
            // AddSellStockPrice call below zeroes the scratch sell row.
            setting.OrderSellStockPrice.LowerPrice = setting.OrderBuyStockPrice.LowerPrice;
            setting.OrderSellStockPrice.UpperPrice = setting.OrderBuyStockPrice.UpperPrice;
            setting.OrderSellStockPrice.Qty = setting.OrderBuyStockPrice.Qty;
            // Rows are cloned before AddSellStockPrice clones them again, so the sell list shares
            // no row objects with the buy list. The overlap check still applies, so a buy row that
            // overlaps an earlier one is dropped with a message.
            setting.LstSellStockPrice.Clear();
            foreach (IOrderStockPrice buyPrce in setting.LstBuyStockPrice)
                setting.AddSellStockPrice((IOrderStockPrice)buyPrce.Clone());
        }

        /// <summary>
        /// Validates the scratch sell row of the looked-up settings object and adds it to that
        /// object's sell list. The six known segments run the same checks in the same order and
        /// differ only in message text and icon; any other value reaches the default case and does
        /// nothing.
        /// </summary>
        void BindData_Execute(object obj)
        {
            // The parameter is the exchange itself, unboxed directly, not the object array that
            // the remove handlers expect.
            Constants.SettingsExchanges AType = (Constants.SettingsExchanges)obj;
            IOrderSetting setting = GetOrderSetting(AType);
            switch (AType)
            {
                case Constants.SettingsExchanges.Equity:
                    // The count is checked before the add, and AddSellStockPrice may still reject
                    // the row for overlap, so the list never grows past five rows through this
                    // path.
                    if (setting.LstSellStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    // Lower must be strictly below upper, so 100 to 100 is refused; a quantity of
                    // zero or less is refused next. A row that passes goes to AddSellStockPrice,
                    // which clones it and zeroes the scratch row for the next entry.
                    if (setting.OrderSellStockPrice.LowerPrice < setting.OrderSellStockPrice.UpperPrice)
                    {
                        if (setting.OrderSellStockPrice.Qty > 0)
                        {
                            setting.AddSellStockPrice(setting.OrderSellStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.EquityFutures:
                    if (setting.LstSellStockPrice.Count >= 5)
                    {
                        fn("SellStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Error);
                        break;
                    }
                    if (setting.OrderSellStockPrice.LowerPrice < setting.OrderSellStockPrice.UpperPrice)
                    {
                        if (setting.OrderSellStockPrice.Qty > 0)
                        {
                            setting.AddSellStockPrice(setting.OrderSellStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.EquityOptions:
                    if (setting.LstSellStockPrice.Count >= 5)
                    {
                        fn("SellStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Error);
                        break;
                    }
                    if (setting.OrderSellStockPrice.LowerPrice < setting.OrderSellStockPrice.UpperPrice)
                    {
                        if (setting.OrderSellStockPrice.Qty > 0)
                        {
                            setting.AddSellStockPrice(setting.OrderSellStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock price " + setting.OrderBuyStockPrice.LowerPrice.ToString() + " should be less than Maximum price " + setting.OrderBuyStockPrice.UpperPrice.ToString() + " Please check the values", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.Commodities:

                    if (setting.LstSellStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderSellStockPrice.LowerPrice < setting.OrderSellStockPrice.UpperPrice)
                    {
                        if (setting.OrderSellStockPrice.Qty > 0)
                        {
                            setting.AddSellStockPrice(setting.OrderSellStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock price " + setting.OrderBuyStockPrice.LowerPrice.ToString() + " should be less than Maximum price " + setting.OrderBuyStockPrice.UpperPrice.ToString() + " Please check the values", Constants.MessageBoxIconName.Error);
                    }
                    break;

                case Constants.SettingsExchanges.CurrencyFutures:
                    if (setting.LstSellStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderSellStockPrice.LowerPrice < setting.OrderSellStockPrice.UpperPrice)
                    {
                        if (setting.OrderSellStockPrice.Qty > 0)
                        {
                            setting.AddSellStockPrice(setting.OrderSellStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock price " + setting.OrderBuyStockPrice.LowerPrice.ToString() + " should be less than Maximum price " + setting.OrderBuyStockPrice.UpperPrice.ToString() + " Please check the values", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.CurrencyOptions:
                    if (setting.LstSellStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderSellStockPrice.LowerPrice < setting.OrderSellStockPrice.UpperPrice)
                    {
                        if (setting.OrderSellStockPrice.Qty > 0)
                        {
                            setting.AddSellStockPrice(setting.OrderSellStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock price " + setting.OrderBuyStockPrice.LowerPrice.ToString() + " should be less than Maximum price " + setting.OrderBuyStockPrice.UpperPrice.ToString() + " Please check the values", Constants.MessageBoxIconName.Error);
                    }
                    break;
                default:
                    break;
            }    
        }

        /// <summary>
        /// Buy-side counterpart of BindData_Execute. It validates the looked-up object's scratch
        /// buy row and adds it to that object's buy list, with the same five-row cap, strict
        /// lower-below-upper test and positive-quantity test in every known segment.
        /// </summary>
        void RemoveStockPrice_Execute(object obj)
        {
            Constants.SettingsExchanges AType = (Constants.SettingsExchanges)obj;
            IOrderSetting setting = GetOrderSetting(AType);

            switch (AType)
            {
                case Constants.SettingsExchanges.Equity:
                    // The cap is checked against the buy list before adding, so at most five rows
                    // enter through this command.
                    if (setting.LstBuyStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderBuyStockPrice.LowerPrice < setting.OrderBuyStockPrice.UpperPrice)
                    {
                        if (setting.OrderBuyStockPrice.Qty > 0)
                        {
                            setting.AddBuyStockPrice(setting.OrderBuyStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.EquityFutures:
                    if (setting.LstBuyStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderBuyStockPrice.LowerPrice < setting.OrderBuyStockPrice.UpperPrice)
                    {
                        if (setting.OrderBuyStockPrice.Qty > 0)
                        {
                            setting.AddBuyStockPrice(setting.OrderBuyStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.EquityOptions:
                    if (setting.LstBuyStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderBuyStockPrice.LowerPrice < setting.OrderBuyStockPrice.UpperPrice)
                    {
                        if (setting.OrderBuyStockPrice.Qty > 0)
                        {
                            setting.AddBuyStockPrice(setting.OrderBuyStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.Commodities:
                    if (setting.LstBuyStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderBuyStockPrice.LowerPrice < setting.OrderBuyStockPrice.UpperPrice)
                    {
                        if (setting.OrderBuyStockPrice.Qty > 0)
                        {
                            if (setting.OrderBuyStockPrice.Qty > 0)
                            {
                                setting.AddBuyStockPrice(setting.OrderBuyStockPrice);
                            }
                            else
                            {
                                fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                                break;
                            }
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.CurrencyFutures:
                    if (setting.LstBuyStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderBuyStockPrice.LowerPrice < setting.OrderBuyStockPrice.UpperPrice)
                    {
                        if (setting.OrderBuyStockPrice.Qty > 0)
                        {
                            setting.AddBuyStockPrice(setting.OrderBuyStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Error);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                case Constants.SettingsExchanges.CurrencyOptions:
                    if (setting.LstBuyStockPrice.Count >= 5)
                    {
                        fn("BuyStock Price reached maximum of 5 Please Remove and Add", Constants.MessageBoxIconName.Information);
                        break;
                    }
                    if (setting.OrderBuyStockPrice.LowerPrice < setting.OrderBuyStockPrice.UpperPrice)
                    {
                        if (setting.OrderBuyStockPrice.Qty > 0)
                        {
                            setting.AddBuyStockPrice(setting.OrderBuyStockPrice);
                        }
                        else
                        {
                            fn("Quantity should be greater than zero", Constants.MessageBoxIconName.Information);
                            break;
                        }
                    }
                    else
                    {
                        fn("Stock MaximumPrice value should greater than Minimum price", Constants.MessageBoxIconName.Error);
                    }
                    break;
                default:
                    break;
            }    
        }
        #endregion

    }
}
