/*
 * Holds one editable order row for bulk entry, carrying its instrument, quantities, prices,
 * validity and child-order settings, plus flags for validation and push state. Most setters store
 * a value only when it differs and then raise PropertyChanged with the property's name, which lets
 * bound views refresh. Validation messages live in a per-column dictionary that callers fill
 * through DicErrorInfo, and the IDataErrorInfo members read them back. Subscriptions go through a
 * lock-free compare-and-swap loop, and Clone produces an independent copy of the error dictionary
 * while sharing every other referenced object.
 */
namespace Pelralix.TradeTiger.OrderServices
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using Pelralix.TradeTiger.Global;

    public class BulkOrderItemNew : IDataErrorInfo, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Flags set from outside with no change notification; IsEdited can only be set inside the
        /// assembly.
        /// </summary>
        private bool isValid;
        private bool isEdited;
        private bool isPushed;
        private bool isTickValidated;
        private OrderType orderType;
        private BuySellType buySell;
        private Exchange exchange;
        private string scripName;
        private string scripCode;
        private int? quantity;
        private int? lotSize;
        private int? disclosedQty;
        private decimal? orderPrice;
        private decimal? triggerPrice;
        private ProductType productType;
        private OrderValidity? validity;
        private DateTime? gtdDate;
        private AdvOrderType advOrderType;
        private string customerId;
        private string s2kId;
        private string orderId;
        private OrderCurrentStatus orderStatus;
        /// <summary>
        /// Child-order settings; each raises a notification under its own property name when it
        /// changes, and null means no value was entered.
        /// </summary>
        private decimal? childStopLoss;
        private decimal? childBookProfit;
        private decimal? childLimitLoss;
        private decimal? childTrailStartAt;
        private TSLStatergy tslStatergy;
        /// <summary>
        /// Reference to a related order object; Clone copies the reference, so both copies point at
        /// the same order.
        /// </summary>
        private IOrder refOrder;
        private int rowId;
        /// <summary>
        /// The serializer skips this field, so subscribers are not written out with the item.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;
        /// <summary>
        /// Public field backing NotifyRowstateChange; assigning it directly skips the RowState
        /// notification.
        /// </summary>
        public bool notifyRowstateChange;
        /// <summary>
        /// Per-column error messages keyed by property name, read by Error and the indexer; it is
        /// created in the constructor and must stay non-null for those members to work.
        /// </summary>
        private Dictionary<string, string> dicErrorInfo;
        private TickDetail currentTick;

        public BulkOrderItemNew()
        {
            // Seeding an empty handler means raising the event with no subscribers still has a
            // delegate to call.
            this.propertyChangedHandler = (sender, e) => { };
            this.dicErrorInfo = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns a shallow copy from MemberwiseClone; only the error dictionary is rebuilt, so
        /// adding or removing errors on one copy leaves the other alone.
        /// </summary>
        public object Clone()
        {
            // The copy starts with the same subscribers, because the handler field holds an
            // immutable delegate and is copied as it stands; later subscriptions on either object
            // do not reach the other.
            BulkOrderItemNew new1 = this.MemberwiseClone() as BulkOrderItemNew;
            if (new1 != null)
            {
                new1.dicErrorInfo = new Dictionary<string, string>(this.dicErrorInfo);
            }
            return new1;
        }

        /// <summary>
        /// Custom accessors replace the field-like event so the handler field can be updated
        /// without a lock.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler changedEventHandler = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                // Reads the current delegate, builds the combined one, and swaps it in only if the
                // field still holds what was read; otherwise another thread changed it, and the
                // loop retries with the value CompareExchange returned.
                do
                {
                    comparand = changedEventHandler;
                    PropertyChangedEventHandler handler2 = (PropertyChangedEventHandler) Delegate.Combine(comparand, value);
                    // Example: this thread reads A and builds A+B, but meanwhile another thread
                    // stores A+C; CompareExchange returns A+C, which differs from A, so the loop
                    // reruns and stores A+C+B.
                    changedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler2, comparand);
                }
                while ((object) changedEventHandler != (object) comparand);
            }
            remove
            {
                PropertyChangedEventHandler changedEventHandler = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the delegate unchanged and the swap succeeds at once.
                do
                {
                    comparand = changedEventHandler;
                    PropertyChangedEventHandler handler2 = (PropertyChangedEventHandler) Delegate.Remove(comparand, value);
                    changedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, handler2, comparand);
                }
                while ((object) changedEventHandler != (object) comparand);
            }
        }

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread with the given name; any
        /// exception thrown by a subscriber reaches the setter's caller.
        /// </summary>
        protected void NotifyPropertyChanged(string propName)
        {
            if (this.propertyChangedHandler != null)
            {
                this.propertyChangedHandler(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// The setter always raises a RowState notification, even when the value is unchanged, so
        /// assigning the same value again forces views to restyle the row.
        /// </summary>
        public bool NotifyRowstateChange
        {
            get
            {
                return this.notifyRowstateChange;
            }
            set
            {
                this.notifyRowstateChange = value;
                if (this.propertyChangedHandler != null)
                {
                    // Unlike other setters, subscriber exceptions here are caught and their text
                    // passed to GeneralEvents.Reference rather than thrown to the caller.
                    try
                    {
                        if (this.propertyChangedHandler != null)
                        {
                            this.propertyChangedHandler(this, new PropertyChangedEventArgs("RowState"));
                        }
                    }
                    catch (Exception exception1)
                    {
                        GeneralEvents.Reference.Invoke(this, exception1.ToString());
                    }
                }
            }
        }

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
            set
            {
                this.isValid = value;
            }
        }

        public bool IsEdited
        {
            get
            {
                return this.isEdited;
            }
            internal set
            {
                this.isEdited = value;
            }
        }

        public bool IsPushed
        {
            get
            {
                return this.isPushed;
            }
            // Raises notifications on every assignment, including PushStatus, because that value
            // is derived from this flag and has no setter of its own.
            set
            {
                this.isPushed = value;
                this.NotifyPropertyChanged("IsPushed");
                this.NotifyPropertyChanged("PushStatus");
            }
        }

        /// <summary>
        /// Computed from IsPushed: true gives "Pushed", false gives "Pending".
        /// </summary>
        public string PushStatus
        {
            get
            {
                if (this.IsPushed)
                {
                    return "Pushed";
                }
                return "Pending";
            }
        }

        public bool IsTickValidated
        {
            get
            {
                return this.isTickValidated;
            }
            set
            {
                this.isTickValidated = value;
            }
        }

        public OrderType OrderType
        {
            get
            {
                return this.orderType;
            }
            // Enum and string setters compare with !=, so assigning the same value raises nothing;
            // for strings, null and empty count as different.
            set
            {
                if (this.orderType != value)
                {
                    this.orderType = value;
                    this.NotifyPropertyChanged("OrderType");
                }
            }
        }

        public BuySellType BuySell
        {
            get
            {
                return this.buySell;
            }
            set
            {
                if (this.buySell != value)
                {
                    this.buySell = value;
                    this.NotifyPropertyChanged("BuySell");
                }
            }
        }

        public Exchange Exchange
        {
            get
            {
                return this.exchange;
            }
            set
            {
                if (this.exchange != value)
                {
                    this.exchange = value;
                    this.NotifyPropertyChanged("Exchange");
                }
            }
        }

        public string ScripName
        {
            get
            {
                return this.scripName;
            }
            set
            {
                if (this.scripName != value)
                {
                    this.scripName = value;
                    this.NotifyPropertyChanged("ScripName");
                }
            }
        }

        public string ScripCode
        {
            get
            {
                return this.scripCode;
            }
            set
            {
                if (this.scripCode != value)
                {
                    this.scripCode = value;
                    this.NotifyPropertyChanged("ScripCode");
                }
            }
        }

        public int? Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                // A change is detected if the values differ or only one side is null; example: old
                // null and new 0 both default to 0, but HasValue differs, so the new value is
                // stored and notified.
                int? nullable = this.quantity;
                int? nullable2 = value;
                if ((nullable.GetValueOrDefault() != nullable2.GetValueOrDefault()) || (nullable.HasValue != nullable2.HasValue))
                {
                    this.quantity = value;
                    this.NotifyPropertyChanged("Quantity");
                }
            }
        }

        public int? LotSize
        {
            get
            {
                return this.lotSize;
            }
            // Stores a changed lot size without raising PropertyChanged, so bound views do not
            // refresh on this value alone.
            set
            {
                int? nullable = this.lotSize;
                int? nullable2 = value;
                if ((nullable.GetValueOrDefault() != nullable2.GetValueOrDefault()) || (nullable.HasValue != nullable2.HasValue))
                {
                    this.lotSize = value;
                }
            }
        }

        public int? DisclosedQty
        {
            get
            {
                return this.disclosedQty;
            }
            set
            {
                int? nullable = this.disclosedQty;
                int? nullable2 = value;
                if ((nullable.GetValueOrDefault() != nullable2.GetValueOrDefault()) || (nullable.HasValue != nullable2.HasValue))
                {
                    this.disclosedQty = value;
                    this.NotifyPropertyChanged("DisclosedQty");
                }
            }
        }

        public decimal? OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                // Same null-aware comparison as Quantity; 10.0 and 10.00 compare equal as
                // decimals, so swapping one for the other raises nothing.
                decimal? nullable = this.orderPrice;
                decimal? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.orderPrice = value;
                    this.NotifyPropertyChanged("OrderPrice");
                }
            }
        }

        public decimal? TriggerPrice
        {
            get
            {
                return this.triggerPrice;
            }
            set
            {
                decimal? nullable = this.triggerPrice;
                decimal? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.triggerPrice = value;
                    this.NotifyPropertyChanged("TriggerPrice");
                }
            }
        }

        public ProductType ProductType
        {
            get
            {
                return this.productType;
            }
            set
            {
                if (this.productType != value)
                {
                    this.productType = value;
                    this.NotifyPropertyChanged("ProductType");
                }
            }
        }

        public OrderValidity? Validity
        {
            get
            {
                return this.validity;
            }
            set
            {
                OrderValidity? nullable = this.validity;
                OrderValidity? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.validity = value;
                    this.NotifyPropertyChanged("Validity");
                }
            }
        }

        public DateTime? GTDDate
        {
            get
            {
                return this.gtdDate;
            }
            set
            {
                // Checks HasValue first and compares dates only when both are set; example: old
                // null and new 1 Jan differ in HasValue, so the new date is stored.
                DateTime? nullable = this.gtdDate;
                DateTime? nullable3 = value;
                if ((nullable.HasValue != nullable3.HasValue) || (nullable.HasValue && (nullable.GetValueOrDefault() != nullable3.GetValueOrDefault())))
                {
                    this.gtdDate = value;
                    this.NotifyPropertyChanged("GTDDate");
                }
            }
        }

        public AdvOrderType AdvOrderType
        {
            get
            {
                return this.advOrderType;
            }
            // Stored without a change check or notification.
            set
            {
                this.advOrderType = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return this.customerId;
            }
            set
            {
                if (this.customerId != value)
                {
                    this.customerId = value;
                    this.NotifyPropertyChanged("CustomerID");
                }
            }
        }

        public string S2kID
        {
            get
            {
                return this.s2kId;
            }
            set
            {
                if (this.s2kId != value)
                {
                    this.s2kId = value;
                    this.NotifyPropertyChanged("S2kID");
                }
            }
        }

        public string OrderId
        {
            get
            {
                return this.orderId;
            }
            set
            {
                if (this.orderId != value)
                {
                    this.orderId = value;
                    this.NotifyPropertyChanged("OrderId");
                }
            }
        }

        public OrderCurrentStatus OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                if (this.orderStatus != value)
                {
                    this.orderStatus = value;
                    this.NotifyPropertyChanged("OrderStatus");
                }
            }
        }

        public decimal? ChildStopLoss
        {
            get
            {
                return this.childStopLoss;
            }
            set
            {
                decimal? nullable = this.childStopLoss;
                decimal? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.childStopLoss = value;
                    this.NotifyPropertyChanged("ChildStopLoss");
                }
            }
        }

        public decimal? ChildBookProfit
        {
            get
            {
                return this.childBookProfit;
            }
            set
            {
                decimal? nullable = this.childBookProfit;
                decimal? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.childBookProfit = value;
                    this.NotifyPropertyChanged("ChildBookProfit");
                }
            }
        }

        public decimal? ChildLimitLoss
        {
            get
            {
                return this.childLimitLoss;
            }
            set
            {
                decimal? nullable = this.childLimitLoss;
                decimal? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.childLimitLoss = value;
                    this.NotifyPropertyChanged("ChildLimitLoss");
                }
            }
        }

        public decimal? ChildTrailStartAt
        {
            get
            {
                return this.childTrailStartAt;
            }
            set
            {
                decimal? nullable = this.childTrailStartAt;
                decimal? nullable3 = value;
                if ((nullable.GetValueOrDefault() != nullable3.GetValueOrDefault()) || (nullable.HasValue != nullable3.HasValue))
                {
                    this.childTrailStartAt = value;
                    this.NotifyPropertyChanged("ChildTrailStartAt");
                }
            }
        }

        public TSLStatergy TSLStatergy
        {
            get
            {
                return this.tslStatergy;
            }
            set
            {
                if (this.tslStatergy != value)
                {
                    this.tslStatergy = value;
                    this.NotifyPropertyChanged("TSLStatergy");
                }
            }
        }

        public IOrder RefOrder
        {
            get
            {
                return this.refOrder;
            }
            set
            {
                this.refOrder = value;
            }
        }

        /// <summary>
        /// IDataErrorInfo row-level text: the fixed string "Error" when any column has a message,
        /// otherwise null meaning valid.
        /// </summary>
        public string Error
        {
            get
            {
                if (this.dicErrorInfo.Count > 0)
                {
                    return "Error";
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the message stored for that column, or null when none is stored; the Count guard
        /// skips the lookup when no errors exist.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if ((this.dicErrorInfo.Count > 0) && this.dicErrorInfo.ContainsKey(columnName))
                {
                    return this.dicErrorInfo[columnName];
                }
                return null;
            }
        }

        public int RowId
        {
            get
            {
                return this.rowId;
            }
            set
            {
                if (this.rowId != value)
                {
                    this.rowId = value;
                    this.NotifyPropertyChanged("RowId");
                }
            }
        }

        /// <summary>
        /// Exposes the live dictionary, not a copy; callers add and remove entries here, and since
        /// no notification is raised, views see the change only when they query the indexer again.
        /// </summary>
        public Dictionary<string, string> DicErrorInfo
        {
            get
            {
                return this.dicErrorInfo;
            }
        }

        /// <summary>
        /// Latest tick held for the row; assigned without notification, and Clone shares the same
        /// instance.
        /// </summary>
        public TickDetail CurrentTick
        {
            get
            {
                return this.currentTick;
            }
            set
            {
                this.currentTick = value;
            }
        }
    }
}
