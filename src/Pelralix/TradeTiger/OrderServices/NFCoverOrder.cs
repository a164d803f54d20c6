/*
 * Models an order that its constructor marks as a cover order, with parent fields and child-leg
 * fields, as a bindable object. Most setters store and raise PropertyChanged only on change, while
 * some raise every time and some never. The current exchange decides which of three stored scrip
 * names GetScripName, GetScripCode and SetScripName use. Exchange and ProductType together feed
 * Utilities.GetRMSCode to keep OrderRMSCode current, and changing Exchange also zeroes an attached
 * margin calculator's buy requirement.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderServices
{
	public partial class NFCoverOrder : ICustomer, IOrderDetail, IOrder, ITracking, IBracketOrder, INotifyPropertyChanged, ICloneable
	{
		/// <summary>
		/// Assigned through IgPlan, which keeps isPlanExists in step with whether this is null; the
		/// plan field below has no link to it.
		/// </summary>
		private IPlan igPlan;

		private bool isPlanExists;

		private Pelralix.TradeTiger.Global.IgnitePlan plan;

		/// <summary>
		/// One scrip name per exchange case: NSEFO reads scripNameNF, BSEFO reads scripNameBF, and
		/// any other exchange reads scripName.
		/// </summary>
		private string scripName;

		private string scripNameNF;

		private string scripNameBF;

		private Exchange exchange;

		private string segmentName;

		private string displaySegmentName;

		private BuySellType buySell;

		private OrderType orderType;

		private string customerID;

		private int quantity;

		private int disclosedQty;

		private decimal orderPrice;

		private decimal triggerPrice;

		private string dpClientID;

		private ProductType productType;

		private bool isSAM;

		private OrderValidity validity;

		private string gtdDate;

		private string channelCode;

		private AdvOrderType advOrderType;

		/// <summary>
		/// Null means no bound is set; the setters treat null and 0 as different values.
		/// </summary>
		private decimal? lowerPrice;

		private decimal? upperPrice;

		private decimal childSLPrice;

		private OrderTrackStatus ordTrackStatus;

		private OrderType childOrderType;

		private BuySellType childBuySell;

		private decimal targetPrice;

		private string recommendedLoginID;

		private string recommendedExchangeName;

		private string recommendedScripName;

		private string recommendedRequestID;

		private string recommendedOrderType;

		private string recommendedOrderTradeType;

		private RecommendedSource recommendedSource;

		private string surveillanceIndicator;

		private string customerName;

		private string s2kID;

		private string dpID;

		private string shareOrdID;

		private string executedPrice;

		private string executedQty;

		private string orderRMSCode;

		private OrderCurrentStatus currentStatus;

		private int bracketQty;

		private string expiryDate;

		private string futOption;

		private float strikePrice;

		private IScripInfo scripInfo;

		private ProductCode productID;

		private string productSubCode;

		private bool isValidOrder;

		private string instrType;

		private string optionType;

		private bool isPriceFromOtherModule;

		/// <summary>
		/// Read here only by the Exchange setter, which zeroes its buy requirement when ScripInfo
		/// is also set.
		/// </summary>
		private IMargin riskMargin;

		private decimal childExecutedPrice;

		private bool isParentCompleted;

		private string edisRefNo;

		private int edisPlacedQty;

		public bool IsPlanExists
		{
			get
			{
				return this.isPlanExists;
			}
			private set
			{
				this.isPlanExists = value;
			}
		}

		public IgnitePlan Plan
		{
			get
			{
				return this.plan;
			}
			set
			{
				this.plan = value;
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
				if (!(this.scripName != value))
				{
					return;
				}
				this.scripName = value;
				this.OnPropertyChanged("ScripName");
			}
		}

		public string ScripNameNF
		{
			get
			{
				return this.scripNameNF;
			}
			set
			{
				// Unlike ScripName, this setter stores and raises on every assignment, even when
				// the value is unchanged; ScripNameBF does the same.
				this.scripNameNF = value;
				this.OnPropertyChanged("ScripNameNF");
			}
		}

		public string ScripNameBF
		{
			get
			{
				return this.scripNameBF;
			}
			set
			{
				this.scripNameBF = value;
				this.OnPropertyChanged("ScripNameBF");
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
				// Equal values return before any side effect, so assigning the same exchange again
				// neither recomputes OrderRMSCode nor resets margins.
				if (value == this.exchange)
				{
					return;
				}
				this.exchange = value;
				this.OnPropertyChanged("Exchange");
				// Derived from the new exchange and whatever product type is stored at this
				// moment; the ProductType setter recomputes it from the other side.
				this.OrderRMSCode = Utilities.GetRMSCode(this.exchange, this.productType);
				// Margins are touched only when both ScripInfo and RiskMargin are set; the
				// displayed buy margin becomes 0, not null.
				if (this.ScripInfo != null)
				{
					if (this.RiskMargin != null)
					{
						this.RiskMargin.BuyMarginReq = 0m;
						this.RiskMargin.DisplayBuyMarginReq = new decimal?(0m);
						// LotQty exists only on derivative margin calculators; other IMargin kinds
						// keep their lot count.
						if (this.RiskMargin is IDerivativeMarginCalc)
						{
							(this.RiskMargin as IDerivativeMarginCalc).LotQty = new int?(0);
						}
					}
				}
				// The second notification comes after the reset, so a handler that reads
				// RiskMargin on an Exchange change sees the zeroed figures.
				this.OnPropertyChanged("Exchange");
			}
		}

		public string SegmentName
		{
			get
			{
				return this.segmentName;
			}
			set
			{
				if (!(this.segmentName != value))
				{
					return;
				}
				this.segmentName = value;
				this.OnPropertyChanged("SegmentName");
			}
		}

		public string DisplaySegmentName
		{
			get
			{
				return this.displaySegmentName;
			}
			set
			{
				if (!(this.displaySegmentName != value))
				{
					return;
				}
				this.displaySegmentName = value;
				this.OnPropertyChanged("DisplaySegmentName");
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
				if (this.buySell == value)
				{
					return;
				}
				this.buySell = value;
				this.OnPropertyChanged("BuySell");
			}
		}

		public OrderType OrderType
		{
			get
			{
				return this.orderType;
			}
			set
			{
				if (this.orderType == value)
				{
					return;
				}
				this.orderType = value;
				this.OnPropertyChanged("OrderType");
			}
		}

		public string CustomerID
		{
			get
			{
				return this.customerID;
			}
			set
			{
				if (!(this.customerID != value))
				{
					return;
				}
				this.customerID = value;
				this.OnPropertyChanged("CustomerID");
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
				if (this.quantity == value)
				{
					return;
				}
				this.quantity = value;
				this.OnPropertyChanged("Quantity");
			}
		}

		public int DisclosedQty
		{
			get
			{
				return this.disclosedQty;
			}
			set
			{
				if (this.disclosedQty == value)
				{
					return;
				}
				this.disclosedQty = value;
				this.OnPropertyChanged("DisclosedQty");
			}
		}

		public decimal OrderPrice
		{
			get
			{
				return this.orderPrice;
			}
			set
			{
				if (this.orderPrice == value)
				{
					return;
				}
				this.orderPrice = value;
				this.OnPropertyChanged("OrderPrice");
			}
		}

		public decimal TriggerPrice
		{
			get
			{
				return this.triggerPrice;
			}
			set
			{
				if (this.triggerPrice == value)
				{
					return;
				}
				this.triggerPrice = value;
				this.OnPropertyChanged("TriggerPrice");
			}
		}

		public string DPClientID
		{
			get
			{
				return this.dpClientID;
			}
			set
			{
				if (!(this.dpClientID != value))
				{
					return;
				}
				this.dpClientID = value;
				this.OnPropertyChanged("DPClientID");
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
				if (this.productType == value)
				{
					return;
				}
				this.productType = value;
				this.OnPropertyChanged("ProductType");
				this.OrderRMSCode = Utilities.GetRMSCode(this.exchange, this.productType);
				// Exchange is raised as well, so bindings watching Exchange refresh after the RMS
				// code is recomputed for a new product type.
				this.OnPropertyChanged("Exchange");
			}
		}

		public bool ValidatePriceFlage { get; set; }
		public decimal ProfitOrder { get; set; }
		public bool IsProfitOrder { get; set; }
		public string ERMode { get; set; }
		public string PortfolioName { get; set; }
		
		public bool IsSAM
		{
			get
			{
				// The stored flag counts only for sells. TRANSACTION_BUY and any side other than
				// TRANSACTION_SELL read false. With isSAM true and BuySell BUY this returns false,
				// and switching BuySell to SELL brings true back without touching isSAM.
				BuySellType buySellType = this.buySell;
				if (buySellType != BuySellType.TRANSACTION_BUY)
				{
					if (buySellType != BuySellType.TRANSACTION_SELL)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
				return this.isSAM;
			}
			set
			{
				if (this.isSAM == value)
				{
					return;
				}
				this.isSAM = value;
				this.OnPropertyChanged("IsSAM");
			}
		}

		public OrderValidity Validity
		{
			get
			{
				return this.validity;
			}
			set
			{
				if (value == this.validity)
				{
					return;
				}
				this.validity = value;
				this.OnPropertyChanged("Validity");
			}
		}

		public string GTDDate
		{
			get
			{
				return this.gtdDate;
			}
			set
			{
				if (!(this.gtdDate != value))
				{
					return;
				}
				this.gtdDate = value;
				this.OnPropertyChanged("GTDDate");
			}
		}

		public string ChannelCode
		{
			get
			{
				return this.channelCode;
			}
			set
			{
				if (!(this.channelCode != value))
				{
					return;
				}
				this.channelCode = value;
				this.OnPropertyChanged("ChannelCode");
			}
		}

		public AdvOrderType AdvOrderType
		{
			get
			{
				return this.advOrderType;
			}
			private set
			{
				this.advOrderType = value;
			}
		}

		/// <summary>
		/// PropertyChanged starts with an empty handler, so it is not null here unless it is
		/// reassigned inside this class.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public decimal? LowerPrice
		{
			get
			{
				return this.lowerPrice;
			}
			set
			{
				decimal? nullable = this.lowerPrice;
				decimal? nullable1 = value;
				// Raises when the numbers differ or when exactly one side is null. Old null and
				// new 0 both read 0 through GetValueOrDefault, but HasValue differs, so the change
				// fires; old 5 and new 5 fire nothing.
				if ((nullable.GetValueOrDefault() == nullable1.GetValueOrDefault() ? nullable.HasValue != nullable1.HasValue : true))
				{
					this.lowerPrice = value;
					this.OnPropertyChanged("LowerPrice");
				}
			}
		}

		public decimal? UpperPrice
		{
			get
			{
				return this.upperPrice;
			}
			set
			{
				decimal? nullable = this.upperPrice;
				decimal? nullable1 = value;
				if ((nullable.GetValueOrDefault() == nullable1.GetValueOrDefault() ? nullable.HasValue != nullable1.HasValue : true))
				{
					this.upperPrice = value;
					this.OnPropertyChanged("UpperPrice");
				}
			}
		}

		public decimal ChildSLPrice
		{
			get
			{
				return this.childSLPrice;
			}
			set
			{
				if (this.childSLPrice == value)
				{
					return;
				}
				this.childSLPrice = value;
				this.OnPropertyChanged("ChildSLPrice");
			}
		}

		public OrderTrackStatus OrdTrackStatus
		{
			get
			{
				return this.ordTrackStatus;
			}
			set
			{
				if (this.ordTrackStatus == value)
				{
					return;
				}
				this.ordTrackStatus = value;
				this.OnPropertyChanged("OrdTrackStatus");
			}
		}

		public OrderType ChildOrderType
		{
			get
			{
				return this.childOrderType;
			}
			set
			{
				if (this.childOrderType == value)
				{
					return;
				}
				this.childOrderType = value;
				this.OnPropertyChanged("ChildOrderType");
			}
		}

		public BuySellType ChildBuySell
		{
			get
			{
				return this.childBuySell;
			}
			set
			{
				if (this.childBuySell == value)
				{
					return;
				}
				this.childBuySell = value;
				this.OnPropertyChanged("ChildBuySell");
			}
		}

		public decimal TargetPrice
		{
			get
			{
				return this.targetPrice;
			}
			set
			{
				if (this.targetPrice == value)
				{
					return;
				}
				this.targetPrice = value;
				this.OnPropertyChanged("TargetPrice");
			}
		}

		/// <summary>
		/// The recommendation fields, like the share, execution and surveillance fields, store
		/// without raising PropertyChanged, so bound views do not see their changes.
		/// </summary>
		public string RecommendedLoginID
		{
			get
			{
				return this.recommendedLoginID;
			}
			set
			{
				this.recommendedLoginID = value;
			}
		}

		public string RecommendedExchangeName
		{
			get
			{
				return this.recommendedExchangeName;
			}
			set
			{
				this.recommendedExchangeName = value;
			}
		}

		public string RecommendedScripName
		{
			get
			{
				return this.recommendedScripName;
			}
			set
			{
				this.recommendedScripName = value;
			}
		}

		public string RecommendedRequestID
		{
			get
			{
				return this.recommendedRequestID;
			}
			set
			{
				this.recommendedRequestID = value;
			}
		}

		public string RecommendedOrderType
		{
			get
			{
				return this.recommendedOrderType;
			}
			set
			{
				this.recommendedOrderType = value;
			}
		}

		public string RecommendedOrderTradeType
		{
			get
			{
				return this.recommendedOrderTradeType;
			}
			set
			{
				this.recommendedOrderTradeType = value;
			}
		}

		public RecommendedSource RecommendedSource
		{
			get
			{
				return this.recommendedSource;
			}
			set
			{
				this.recommendedSource = value;
			}
		}

		public string SurveillanceIndicator
		{
			get
			{
				return this.surveillanceIndicator;
			}
			set
			{
				this.surveillanceIndicator = value;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged = (sender, e) => { };

		public string CustomerName
		{
			get
			{
				return this.customerName;
			}
			set
			{
				if (!(this.customerName != value))
				{
					return;
				}
				this.customerName = value;
				this.OnPropertyChanged("CustomerName");
			}
		}

		public string S2kID
		{
			get
			{
				return this.s2kID;
			}
			set
			{
				if (!(this.s2kID != value))
				{
					return;
				}
				this.s2kID = value;
				this.OnPropertyChanged("S2kID");
			}
		}

		public string DPID
		{
			get
			{
				return this.dpID;
			}
			set
			{
				if (!(this.dpID != value))
				{
					return;
				}
				this.dpID = value;
				this.OnPropertyChanged("DPID");
			}
		}

		public OrderPriceType OrderPriceType
		{
			get
			{
				// Zero reads as Market and any other price, negative included, as Limit: 0m gives
				// Market, 101.50m gives Limit.
				if (this.OrderPrice != new decimal(0))
				{
					return OrderPriceType.Limit;
				}
				return OrderPriceType.Market;
			}
		}

		public string ShareOrdID
		{
			get
			{
				return this.shareOrdID;
			}
			set
			{
				this.shareOrdID = value;
			}
		}

		public string ExecutedPrice
		{
			get
			{
				return this.executedPrice;
			}
			set
			{
				this.executedPrice = value;
			}
		}

		public string ExecutedQty
		{
			get
			{
				return this.executedQty;
			}
			set
			{
				this.executedQty = value;
			}
		}

		/// <summary>
		/// Written by the Exchange and ProductType setters and by the constructor, so a value set
		/// directly is replaced at the next change of either.
		/// </summary>
		public string OrderRMSCode
		{
			get
			{
				return this.orderRMSCode;
			}
			set
			{
				this.orderRMSCode = value;
			}
		}

		public IPlan IgPlan
		{
			get
			{
				return this.igPlan;
			}
			set
			{
				// IgPlan and IsPlanExists are raised on every assignment, even of the same plan,
				// because the private IsPlanExists setter raises nothing itself.
				this.igPlan = value;
				this.OnPropertyChanged("IgPlan");
				if (this.igPlan != null)
				{
					this.IsPlanExists = true;
				}
				else
				{
					this.IsPlanExists = false;
				}
				this.OnPropertyChanged("IsPlanExists");
			}
		}

		public string GetScripCode()
		{
			try
			{
				// The result is the exchange enum's name followed by that exchange's scrip name:
				// Exchange NSEFO with scripNameNF "X" gives "NSEFOX". A null name concatenates as
				// empty, leaving just the exchange name.
				switch (this.exchange)
				{
					case Exchange.NSEFO:
						return string.Concat(this.exchange.ToString(), this.scripNameNF);
					case Exchange.BSEFO:
						return string.Concat(this.exchange.ToString(), this.scripNameBF);
					default:
						return string.Concat(this.exchange.ToString(), this.scripName);
				}
			}
			catch (Exception ex)
			{
				// Any exception is reported through GeneralEvents with a null sender and turned
				// into an empty result instead of propagating; GetScripName does the same.
				GeneralEvents.Reference.RaiseOnException(null, ex);
				return string.Empty;
			}
		}

		public string GetScripName()
		{
			try
			{
				switch (this.exchange)
				{
					case Exchange.NSEFO:
						return this.scripNameNF;
					case Exchange.BSEFO:
						return this.scripNameBF;
					default:
						return this.scripName;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnException(null, ex);
				return string.Empty;
			}
		}

		public void SetScripName(string scrpName)
		{
			// Writes the field directly, so no PropertyChanged is raised and ScripName bindings do
			// not refresh. The target follows the exchange at call time, so Exchange must be set
			// first.
			switch (this.exchange)
			{
				case Exchange.NSEFO:
					this.scripNameNF = scrpName;
					break;
				case Exchange.BSEFO:
					this.scripNameBF = scrpName;
					break;
				default:
					this.scripName = scrpName;
					break;
			}
		}

		/// <summary>
		/// The note the placing module writes on the order, read back when its status arrives; the
		/// code, transaction type and status below are this order's own values under the names those
		/// readers use.
		/// </summary>
		public string OrderNote { get; set; }
		/// <summary>
		/// Recomputed on every read from the current exchange and scrip names; nothing is cached.
		/// </summary>
		public string ScripCode { get { return GetScripCode(); } }
		public OrderType TransactionType { get { return OrderType; } }
		public OrderCurrentStatus SKOrderStatus { get { return CurrentStatus; } }

		public OrderCurrentStatus CurrentStatus
		{
			get
			{
				return this.currentStatus;
			}
			set
			{
				// Raises on every assignment, including one that repeats the current status.
				this.currentStatus = value;
				this.OnPropertyChanged("CurrentStatus");
			}
		}

		public OrderTradeType GetOrderTradeType()
		{
			// Margin and intraday products map to BM or SM, other products to BUY or SELL, and an
			// unknown side falls to BUY. On a sell, IsSAM is checked first and wins over the
			// product type. Since IsSAM is false for anything but a sell, SAM can come only from
			// this branch.
			switch (this.buySell)
			{
				case BuySellType.TRANSACTION_BUY:
					if (this.productType == ProductType.MARGIN || this.productType == ProductType.INTRADAY)
					{
						return OrderTradeType.BM;
					}
					return OrderTradeType.BUY;
				case BuySellType.TRANSACTION_SELL:
					if (this.IsSAM)
					{
						return OrderTradeType.SAM;
					}
					if (this.productType == ProductType.MARGIN || this.productType == ProductType.INTRADAY)
					{
						return OrderTradeType.SM;
					}
					return OrderTradeType.SELL;
				default:
					return OrderTradeType.BUY;
			}
		}

		public OrderTradeType GetChildOrderTradeType()
		{
			// Uses the child's side with the parent's product type, and only MARGIN maps to BM or
			// SM here. An INTRADAY order whose child sells gets SELL, whereas GetOrderTradeType
			// gives SM for an intraday sell.
			switch (this.childBuySell)
			{
				case BuySellType.TRANSACTION_BUY:
					if (this.productType == ProductType.MARGIN)
					{
						return OrderTradeType.BM;
					}
					return OrderTradeType.BUY;
				case BuySellType.TRANSACTION_SELL:
					if (this.productType == ProductType.MARGIN)
					{
						return OrderTradeType.SM;
					}
					return OrderTradeType.SELL;
				default:
					return OrderTradeType.BUY;
			}
		}

		public int BracketQty
		{
			get
			{
				return this.bracketQty;
			}
			set
			{
				this.bracketQty = value;
			}
		}

		public string ExpiryDate
		{
			get
			{
				return this.expiryDate;
			}
			set
			{
				this.expiryDate = value;
			}
		}

		public string FutOption
		{
			get
			{
				return this.futOption;
			}
			set
			{
				if (!(this.futOption != value))
				{
					return;
				}
				this.futOption = value;
				this.OnPropertyChanged("FutOption");
			}
		}

		public float StrikePrice
		{
			get
			{
				return this.strikePrice;
			}
			set
			{
				this.strikePrice = value;
			}
		}

		public object Clone()
		{
			// MemberwiseClone is shallow: the clone shares ScripInfo, RiskMargin, IgPlan and Plan
			// with this order. It also copies the PropertyChanged delegate, so the clone's
			// notifications reach the original's subscribers.
			return this.MemberwiseClone();
		}

		public IScripInfo ScripInfo
		{
			get
			{
				return this.scripInfo;
			}
			set
			{
				this.scripInfo = value;
				this.OnPropertyChanged("ScripInfo");
			}
		}

		public ProductCode ProductID
		{
			get
			{
				return this.productID;
			}
			set
			{
				if (this.productID == value)
				{
					return;
				}
				this.productID = value;
				this.OnPropertyChanged("ProductID");
			}
		}

		public string ProductSubCode
		{
			get
			{
				return this.productSubCode;
			}
			set
			{
				if (!(this.productSubCode != value))
				{
					return;
				}
				this.productSubCode = value;
				this.OnPropertyChanged("ProductSubCode");
			}
		}

		public bool IsValidOrder
		{
			get
			{
				return this.isValidOrder;
			}
			set
			{
				if (this.isValidOrder == value)
				{
					return;
				}
				this.isValidOrder = value;
				this.OnPropertyChanged("IsValidOrder");
			}
		}

		public string InstrType
		{
			get
			{
				return this.instrType;
			}
			set
			{
				if (!(this.instrType != value))
				{
					return;
				}
				this.instrType = value;
				this.OnPropertyChanged("InstrType");
			}
		}

		public string OptionType
		{
			get
			{
				return this.optionType;
			}
			set
			{
				if (!(this.optionType != value))
				{
					return;
				}
				this.optionType = value;
				this.OnPropertyChanged("OptionType");
			}
		}

		public bool IsPriceFromOtherModule
		{
			get
			{
				return this.isPriceFromOtherModule;
			}
			set
			{
				this.isPriceFromOtherModule = value;
			}
		}

		public IMargin RiskMargin
		{
			get
			{
				return this.riskMargin;
			}
			set
			{
				this.riskMargin = value;
			}
		}

		public decimal ChildExecutedPrice
		{
			get
			{
				return this.childExecutedPrice;
			}
			set
			{
				if (this.childExecutedPrice == value)
				{
					return;
				}
				this.childExecutedPrice = value;
				this.OnPropertyChanged("ChildExecutedPrice");
			}
		}

		public bool IsParentCompleted
		{
			get
			{
				return this.isParentCompleted;
			}
			set
			{
				this.isParentCompleted = value;
			}
		}

		public string CTCLID { get; set; }
		public string OriginalPlatform { get; set; }
		public string EDISRefNo
		{
			get
			{
				return this.edisRefNo;
			}
			set
			{
				this.edisRefNo = value;
			}
		}

		public int EDISPlacedQty
		{
			get
			{
				return this.edisPlacedQty;
			}
			set
			{
				this.edisPlacedQty = value;
			}
		}

		public NFCoverOrder(Exchange exchange, ProductType productType, IPlan plan)
		{
			// Gives the share and execution fields empty strings instead of null before anything
			// reads them.
			this.ShareOrdID = "";
			this.ExecutedPrice = "";
			this.ExecutedQty = "";
			// The plan goes first so IsPlanExists is settled early. Exchange is set before
			// ProductType, so its RMS code sees the default product type until the ProductType
			// setter recomputes it. ScripInfo is still null, so Exchange's margin reset is
			// skipped.
			this.IgPlan = plan;
			this.Exchange = exchange;
			this.ProductType = productType;
			this.AdvOrderType = AdvOrderType.Cover;
			this.ProductID = 0;
			// Whatever productType was passed, the order's ProductType ends up INTRADAY.
			this.ProductType = ProductType.INTRADAY;
			if (plan != null)
			{
				this.IsPlanExists = true;
				this.OnPropertyChanged("IsPlanExists");
			}
			// This last step takes the RMS code from the exchange and productType arguments, and
			// this value is the one left after construction.
			this.OrderRMSCode = Utilities.GetRMSCode(exchange, productType);
		}
	}
}
