/*
 * Holds the search criteria for an order report, such as customer, order, exchange, scrip, status,
 * order types and which detail sections are ticked, as a bindable object. Each property setter
 * stores its value and then raises PropertyChanged with that property's own name through
 * OnPropertyChanged, so bound controls refresh. The enum and string setters raise the event only
 * when the value actually changes. The three boolean setters raise it on every assignment, even
 * when the value is unchanged.
 */
#pragma warning disable
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
namespace Pelralix.TradeTiger.OrderReport
{
	internal class OrderReportCriteria : System.ComponentModel.INotifyPropertyChanged
	{
		private Pelralix.TradeTiger.Global.ReportsName reportType;

		private string custId;

		private string orderId;

		private string exchange;

		private string scripName;

		private bool isOrderDetailChecked;

		private bool isTradeDetailChecked;

		private bool isTrailDetailChecked;

		private string orderStatus;

		private string orderType;

		private string orderType1;

		private string childTrailingPrice;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public Pelralix.TradeTiger.Global.ReportsName ReportType
		{
			get
			{
				return this.reportType;
			}
			set
			{
				// The enum is compared by value, so assigning the current report type again raises
				// no event.
				if (this.reportType != value)
				{
					this.reportType = value;
					this.OnPropertyChanged("ReportType");
				}
			}
		}

		public string CustId
		{
			get
			{
				return this.custId;
			}
			set
			{
				// String != compares contents ordinally, so an equal string assigned again is
				// ignored, while a change between null and empty still counts as a change and
				// raises the event.
				if (this.custId != value)
				{
					this.custId = value;
					this.OnPropertyChanged("CustId");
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
					this.OnPropertyChanged("OrderId");
				}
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
				if (this.exchange != value)
				{
					this.exchange = value;
					this.OnPropertyChanged("Exchange");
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
					this.OnPropertyChanged("ScripName");
				}
			}
		}

		public bool IsOrderDetailChecked
		{
			get
			{
				return this.isOrderDetailChecked;
			}
			set
			{
				// No equality check here: assigning the same bool again still stores it and
				// notifies every listener.
				this.isOrderDetailChecked = value;
				this.OnPropertyChanged("IsOrderDetailChecked");
			}
		}

		public bool IsTradeDetailChecked
		{
			get
			{
				return this.isTradeDetailChecked;
			}
			set
			{
				this.isTradeDetailChecked = value;
				this.OnPropertyChanged("IsTradeDetailChecked");
			}
		}

		public bool IsTrailDetailChecked
		{
			get
			{
				return this.isTrailDetailChecked;
			}
			set
			{
				this.isTrailDetailChecked = value;
				this.OnPropertyChanged("IsTrailDetailChecked");
			}
		}

		public string OrderStatus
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
					this.OnPropertyChanged("OrderStatus");
				}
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
				if (this.orderType != value)
				{
					this.orderType = value;
					this.OnPropertyChanged("OrderType");
				}
			}
		}

		public string OrderType1
		{
			get
			{
				return this.orderType1;
			}
			set
			{
				if (this.orderType1 != value)
				{
					this.orderType1 = value;
					this.OnPropertyChanged("OrderType1");
				}
			}
		}

		public string CHILD_TRAILING_PRICE
		{
			get
			{
				return this.childTrailingPrice;
			}
			set
			{
				if (this.childTrailingPrice != value)
				{
					this.childTrailingPrice = value;
					// The event name is the upper-case property name itself, which a binding needs
					// in order to match this property.
					this.OnPropertyChanged("CHILD_TRAILING_PRICE");
				}
			}
		}

		/// <summary>
		/// The handler is read from the event twice; when no listener is attached the call does
		/// nothing, and the criteria object is passed as sender.
		/// </summary>
		public void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
