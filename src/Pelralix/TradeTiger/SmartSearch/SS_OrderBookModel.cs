/*
 * Holds one order-book row for search results and tells subscribers through PropertyChanged when
 * its mutable order fields change. Quantity, Price, Status, PriceType and ActionIndex raise the
 * event only when the new value differs, and IsSelected raises it on every set. ScripName,
 * ScripCode, Exchange, OrderId, OrderType and OrderDateTime are plain assignments that raise
 * nothing, so a listener is not told if they change after the row is shown.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SS_OrderBookModel : INotifyPropertyChanged, ISearchResult
    {
        public SS_OrderBookModel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with PName and does nothing when there are no subscribers. PName
        /// must match the property name exactly for a listener that filters by name to react.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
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
                this.scripName = value;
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
                this.scripCode = value;
            }
        }
        public string Exchange
        {
            get
            {
                return this.exchange;
            }
            set
            {
                this.exchange = value;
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
                this.orderId = value;
            }
        }
        public string OrderType
        {
            get
            {
                return this.orderType;
            }
            set
            {
                this.orderType = value;
            }
        }
        public DateTime OrderDateTime
        {
            get
            {
                return this.orderDateTime;
            }
            set
            {
                this.orderDateTime = value;
            }
        }
        public int Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                // Example: with quantity at 10, assigning 10 raises nothing, and assigning 12
                // raises PropertyChanged once with "Quantity".
                if (this.quantity != value)
                {
                    this.quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }
        }
        public double Price
        {
            get
            {
                return this.price;
            }
            set
            {
                // Exact double comparison: 100.5 over 100.5 raises nothing. A NaN price compares
                // unequal to itself, so each NaN assignment raises the event again.
                if (this.price != value)
                {
                    this.price = value;
                    this.OnPropertyChanged("Price");
                }
            }
        }
        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                // String != compares contents, so assigning an equal string from another source
                // raises nothing. Changing from null to an empty string does raise.
                if (this.status != value)
                {
                    this.status = value;
                    this.OnPropertyChanged("Status");
                }
            }
        }
        public string PriceType
        {
            get
            {
                return this.priceType;
            }
            set
            {
                if (this.priceType != value)
                {
                    this.priceType = value;
                    this.OnPropertyChanged("PriceType");
                }
            }
        }
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // The field is written before the event fires, so a handler reading IsSelected
                // sees the new value.
                this.isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }
        public int ActionIndex
        {
            get
            {
                return this.actionIndex;
            }
            set
            {
                if (this.actionIndex != value)
                {
                    this.actionIndex = value;
                    this.OnPropertyChanged("ActionIndex");
                }
            }
        }
        /// <summary>
        /// Defaults before any set: strings null, numbers 0, orderDateTime DateTime.MinValue,
        /// isSelected false.
        /// </summary>
        private string scripName;
        private string scripCode;
        private string exchange;
        private string orderId;
        private string orderType;
        private DateTime orderDateTime;
        private int quantity;
        private double price;
        private string status;
        private string priceType;
        private bool isSelected;
        private int actionIndex;
    }
}
