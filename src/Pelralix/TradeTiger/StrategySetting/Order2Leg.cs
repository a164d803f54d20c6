/*
 * Holds the settings and running results of one order made of two legs, as a plain mutable data
 * object with no logic of its own. Each leg has its own instrument, side, quantity, price,
 * tolerance and depth values, named with a 1 or 2 suffix, and callers set them through read-write
 * properties. The execution results (executed and cancelled quantities and prices, the square-off
 * price and the profit value) are internal fields with getter-only properties, so code outside
 * this assembly can read them but not change them. No member checks one value against another.
 */
using System.Diagnostics;
namespace Pelralix.TradeTiger.StrategySetting
{
	public class Order2Leg
	{
		/// <summary>
		/// Hiding each backing field from the debugger's variable view leaves only the matching
		/// public property listed, so a value is not shown twice while inspecting an order.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int userRefId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int custEEId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int customerId;

		/// <summary>
		/// Leg 1 instrument and order values; the leg 2 block further down mirrors them field for
		/// field, so a change to one leg's shape usually needs the same change to the other.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string exchange1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string segment1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string symbol1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int token1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string optionType1;

		/// <summary>
		/// Strike price is kept as a string, while order price below is a float, so any arithmetic
		/// on the strike needs a parse first.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string strikePrice1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int lotSize1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int buySellIndicator1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int orderQty1;

		/// <summary>
		/// Order prices are floats while the executed prices further down are doubles, so comparing
		/// them converts the float to double.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float orderPrice1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string exchange2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string segment2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string symbol2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int token2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string optionType2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string strikePrice2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int lotSize2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int buySellIndicator2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int orderQty2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float orderPrice2;

		/// <summary>
		/// Two pairs of per-leg tolerance settings held as whole numbers; the class stores whatever
		/// it is given, including zero or negative values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int optMktTol1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int optMktTol2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int tol1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int tol2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int orderFlag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool raiseTrade;

		/// <summary>
		/// These result fields are internal and carry no debugger attribute, so the debugger shows
		/// them next to their read-only properties. Being internal lets code in this assembly write
		/// results that outside callers can only read.
		/// </summary>
		internal int executedQty1;

		internal double executedPrice1;

		internal int cancelledQty1;

		internal int executedQty2;

		internal double executedPrice2;

		internal int cancelledQty2;

		/// <summary>
		/// Only leg 1 has an average square-off price, and a single profit value covers the whole
		/// order rather than one per leg.
		/// </summary>
		internal double avgSqOffPrice1;

		internal double pnl;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int orderEntry;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string remarks1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string remarks2;

		/// <summary>
		/// Retry settings are a count and a minimum difference; neither is validated, so zero or
		/// negative values pass through unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int retries;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double retryMinDiff;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double minPL1Leg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool sqOff1LAllowed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool wtAvg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int depth1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int depth2;

		/// <summary>
		/// A whole-number percentage for leg 1; any int is accepted, including values outside 0 to
		/// 100.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int leg1FillPercent;

		/// <summary>
		/// Status codes for each leg as plain ints; their meanings are not defined in this class,
		/// and both start at 0.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int leg1Status;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int leg2Status;

		/// <summary>
		/// A public field rather than a property, so it stays null until a caller assigns it and it
		/// shows in the debugger directly.
		/// </summary>
		public string ErrorCode;

		// The order's own id in the engine, and the versions of its reversal and hedge legs sent.
		public int SheruID { get; set; }
		public int ActvVersion { get; set; }
		public int HdggVersion { get; set; }

		public int User_Ref_Id
		{
			get
			{
				return userRefId;
			}
			set
			{
				userRefId = value;
			}
		}

		public int CustEE_Id
		{
			get
			{
				return custEEId;
			}
			set
			{
				custEEId = value;
			}
		}

		public int CustomerID
		{
			get
			{
				return customerId;
			}
			set
			{
				customerId = value;
			}
		}

		public string Exchange1
		{
			get
			{
				return exchange1;
			}
			set
			{
				exchange1 = value;
			}
		}

		public string Segment1
		{
			get
			{
				return segment1;
			}
			set
			{
				segment1 = value;
			}
		}

		public string Symbol1
		{
			get
			{
				return symbol1;
			}
			set
			{
				symbol1 = value;
			}
		}

		public int Token1
		{
			get
			{
				return token1;
			}
			set
			{
				token1 = value;
			}
		}

		public string OptionType1
		{
			get
			{
				return optionType1;
			}
			set
			{
				optionType1 = value;
			}
		}

		public string StrikePrice1
		{
			get
			{
				return strikePrice1;
			}
			set
			{
				strikePrice1 = value;
			}
		}

		public int LotSize1
		{
			get
			{
				return lotSize1;
			}
			set
			{
				lotSize1 = value;
			}
		}

		public int BuySellIndicator1
		{
			get
			{
				return buySellIndicator1;
			}
			set
			{
				buySellIndicator1 = value;
			}
		}

		public int OrderQty1
		{
			get
			{
				return orderQty1;
			}
			set
			{
				orderQty1 = value;
			}
		}

		public float OrderPrice1
		{
			get
			{
				return orderPrice1;
			}
			set
			{
				orderPrice1 = value;
			}
		}

		public string Exchange2
		{
			get
			{
				return exchange2;
			}
			set
			{
				exchange2 = value;
			}
		}

		public string Segment2
		{
			get
			{
				return segment2;
			}
			set
			{
				segment2 = value;
			}
		}

		public string Symbol2
		{
			get
			{
				return symbol2;
			}
			set
			{
				symbol2 = value;
			}
		}

		public int Token2
		{
			get
			{
				return token2;
			}
			set
			{
				token2 = value;
			}
		}

		public string OptionType2
		{
			get
			{
				return optionType2;
			}
			set
			{
				optionType2 = value;
			}
		}

		public string StrikePrice2
		{
			get
			{
				return strikePrice2;
			}
			set
			{
				strikePrice2 = value;
			}
		}

		public int LotSize2
		{
			get
			{
				return lotSize2;
			}
			set
			{
				lotSize2 = value;
			}
		}

		public int BuySellIndicator2
		{
			get
			{
				return buySellIndicator2;
			}
			set
			{
				buySellIndicator2 = value;
			}
		}

		public int OrderQty2
		{
			get
			{
				return orderQty2;
			}
			set
			{
				orderQty2 = value;
			}
		}

		public float OrderPrice2
		{
			get
			{
				return orderPrice2;
			}
			set
			{
				orderPrice2 = value;
			}
		}

		public int OptMktTol1
		{
			get
			{
				return optMktTol1;
			}
			set
			{
				optMktTol1 = value;
			}
		}

		public int OptMktTol2
		{
			get
			{
				return optMktTol2;
			}
			set
			{
				optMktTol2 = value;
			}
		}

		public int Tol1
		{
			get
			{
				return tol1;
			}
			set
			{
				tol1 = value;
			}
		}

		public int Tol2
		{
			get
			{
				return tol2;
			}
			set
			{
				tol2 = value;
			}
		}

		public int OrderFlag
		{
			get
			{
				return orderFlag;
			}
			set
			{
				orderFlag = value;
			}
		}

		/// <summary>
		/// Unlike most properties here, this boolean and isWtAvg take an is prefix; both default to
		/// false.
		/// </summary>
		public bool isRaiseTrade
		{
			get
			{
				return raiseTrade;
			}
			set
			{
				raiseTrade = value;
			}
		}

		/// <summary>
		/// Getter only; the value stays 0 until code in this assembly records a fill in the backing
		/// field.
		/// </summary>
		public int ExecutedQty1
		{
			get
			{
				return executedQty1;
			}
		}

		public double ExecutedPrice1
		{
			get
			{
				return executedPrice1;
			}
		}

		public int CancelledQty1
		{
			get
			{
				return cancelledQty1;
			}
		}

		public int ExecutedQty2
		{
			get
			{
				return executedQty2;
			}
		}

		public double ExecutedPrice2
		{
			get
			{
				return executedPrice2;
			}
		}

		public int CancelledQty2
		{
			get
			{
				return cancelledQty2;
			}
		}

		/// <summary>
		/// Reads the leg 1 average square-off price; there is no leg 2 counterpart.
		/// </summary>
		public double AvgSqOffPrice1
		{
			get
			{
				return avgSqOffPrice1;
			}
		}

		/// <summary>
		/// Reads the single profit value for the whole order, which is 0.0 until assembly code sets
		/// it.
		/// </summary>
		public double PNL
		{
			get
			{
				return pnl;
			}
		}

		public int OrderEntry
		{
			get
			{
				return orderEntry;
			}
			set
			{
				orderEntry = value;
			}
		}

		public string Remarks1
		{
			get
			{
				return remarks1;
			}
			set
			{
				remarks1 = value;
			}
		}

		public string Remarks2
		{
			get
			{
				return remarks2;
			}
			set
			{
				remarks2 = value;
			}
		}

		public int Retries
		{
			get
			{
				return retries;
			}
			set
			{
				retries = value;
			}
		}

		public double RetryMinDiff
		{
			get
			{
				return retryMinDiff;
			}
			set
			{
				retryMinDiff = value;
			}
		}

		public double MinPL1Leg
		{
			get
			{
				return minPL1Leg;
			}
			set
			{
				minPL1Leg = value;
			}
		}

		public bool SqOff_1L_Allowed
		{
			get
			{
				return sqOff1LAllowed;
			}
			set
			{
				sqOff1LAllowed = value;
			}
		}

		public bool isWtAvg
		{
			get
			{
				return wtAvg;
			}
			set
			{
				wtAvg = value;
			}
		}

		public int Depth1
		{
			get
			{
				return depth1;
			}
			set
			{
				depth1 = value;
			}
		}

		public int Depth2
		{
			get
			{
				return depth2;
			}
			set
			{
				depth2 = value;
			}
		}

		public int Leg1FillPercent
		{
			get
			{
				return leg1FillPercent;
			}
			set
			{
				leg1FillPercent = value;
			}
		}

		/// <summary>
		/// Internal in both directions, so code outside the assembly can neither read nor set a
		/// leg's status.
		/// </summary>
		internal int Leg1Status
		{
			get
			{
				return leg1Status;
			}
			set
			{
				leg1Status = value;
			}
		}

		internal int Leg2Status
		{
			get
			{
				return leg2Status;
			}
			set
			{
				leg2Status = value;
			}
		}

		/// <summary>
		/// Leaves every field at its default: ints, floats and doubles 0, strings null, bools
		/// false. A new order therefore has no instrument and both legs at status 0 until callers
		/// fill it in.
		/// </summary>
		public Order2Leg()
		{
		}
	}
}
