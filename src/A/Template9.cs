/*
 * Builds request objects for DFT transactions and records each outgoing request under a generated
 * key. DftRequestTracker serializes a request or header into RequestText and builds TrackerKey
 * from a stamp and an optional request id. Then, depending on checks on the input, it passes the
 * key, trans code, subcode and original text to OXI.A. The structure classes below fill their
 * properties in their constructors from a dictionary, a pipe-separated string or user-type
 * lookups. Most constructors catch exceptions and hand them to EHE.A, so properties not yet
 * assigned stay at their defaults; ReportReqStructure has no such guard.
 */
using System;
using A;
using Pelralix.TradeTiger.Global.DFT;
using static Pelralix.TradeTiger.Global.Constants;
using System.Collections.Generic;

namespace A
{
	internal class DftRequestTracker
	{
		/// <summary>
		/// Text form of the trans code's integer value, written by BuildTrackerKey through VZD.A.
		/// </summary>
		public string TransCodeValue;

		/// <summary>
		/// Serialized request or header; stays null when SerializeRequest catches an exception.
		/// </summary>
		public string RequestText;

		public string ResponseText;

		/// <summary>
		/// Key built by BuildTrackerKey and used for registration with OXI.A; stays null if key
		/// building fails before it is assigned.
		/// </summary>
		public string TrackerKey;

		/// <summary>
		/// Tracks a request body. No request id is passed to BuildTrackerKey here, so the key's
		/// last piece is null. Registration happens only when LAE.A returns false for
		/// PXI.A(request). Any failure is caught, so the object can exist with only some fields
		/// set.
		/// </summary>
		public DftRequestTracker(Pelralix.TradeTiger.Global.DFT.TransCode transCode, Pelralix.TradeTiger.Global.DFT.SubTransCode subCode, Pelralix.TradeTiger.Global.DFT.IDFTRequest request, string originalRequest, string marker = "")
		{
			try
			{
				// Serialization runs first, so RequestText is set even if key building or
				// registration fails afterwards.
				RequestText = SerializeRequest(request);
				BuildTrackerKey(transCode, subCode, marker);
				if (!LAE.A(PXI.A(request)))
				{
					OXI.A(TrackerKey, new Pelralix.TradeTiger.Global.DFT.TrackerParams
					{
						TCode = transCode,
						SubCode = subCode,
						OriginalRequest = originalRequest
					});
				}
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116682), ex);
			}
		}

		/// <summary>
		/// Tracks a header. QXI.A(header) is both the last piece of the key and the value that the
		/// registration checks inspect, and it is evaluated again at each use.
		/// </summary>
		public DftRequestTracker(Pelralix.TradeTiger.Global.DFT.TransCode transCode, Pelralix.TradeTiger.Global.DFT.SubTransCode subCode, Pelralix.TradeTiger.Global.DFT.IDFTHeader header, string originalRequest, string marker = "")
		{
			try
			{
				RequestText = SerializeRequest(header);
				BuildTrackerKey(transCode, subCode, marker, QXI.A(header));
				if (!LAE.A(QXI.A(header)))
				{
					// Registration needs both TCE.A calls, against the SUB and UNSUB names, to
					// return true; otherwise the tracker is built but nothing is passed to OXI.A.
					if (TCE.A(QXI.A(header), Pelralix.TradeTiger.Global.DFT.SubscriptionType.SUB.ToString()) && TCE.A(QXI.A(header), Pelralix.TradeTiger.Global.DFT.SubscriptionType.UNSUB.ToString()))
					{
						OXI.A(TrackerKey, new Pelralix.TradeTiger.Global.DFT.TrackerParams
						{
							TCode = transCode,
							SubCode = subCode,
							OriginalRequest = originalRequest
						});
					}
				}
				else if (!LAE.A(TrackerKey) && (TCE.A(QXI.A(header), Pelralix.TradeTiger.Global.DFT.SubscriptionType.SUB.ToString()) && TCE.A(QXI.A(header), Pelralix.TradeTiger.Global.DFT.SubscriptionType.UNSUB.ToString())))
				{
					OXI.A(TrackerKey, new Pelralix.TradeTiger.Global.DFT.TrackerParams
					{
						TCode = transCode,
						SubCode = subCode,
						OriginalRequest = originalRequest
					});
				}
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116721), ex);
			}
		}

		/// <summary>
		/// Passes the object to RXI.A with two true flags and passes that result to BBE.A. Any
		/// exception is handed to EHE.A and null is returned.
		/// </summary>
		private string SerializeRequest(object request)
		{
			try
			{
				return BBE.A(RXI.A(request, true, true));
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116519), ex);
			}
			return null;
		}

		/// <summary>
		/// The marker only chooses the key layout; its text never enters the key. Both layouts
		/// start with ATF.A(), carry a stamp from ZSF.A(SQF.A()), and end with the VVD.A(4212)
		/// separator followed by requestId, which is null for request trackers.
		/// </summary>
		private void BuildTrackerKey(Pelralix.TradeTiger.Global.DFT.TransCode transCode, Pelralix.TradeTiger.Global.DFT.SubTransCode subCode, string marker = "", string requestId = null)
		{
			try
			{
				// The enum is copied to a local int because VZD.A takes its argument by ref.
				int tCode = (int)transCode;
				TransCodeValue = VZD.A(ref tCode);
				long stamp;
				// When LAE.A returns false for marker, DGE.A() is inserted between ATF.A() and the
				// stamp, with a piece on each side, giving seven pieces instead of five.
				if (!LAE.A(marker))
				{
					stamp = ZSF.A(SQF.A());
					TrackerKey = UZD.A(new[]
					{
						ATF.A(),
						VVD.A(4595),
						DGE.A(),
						VVD.A(4212),
						QZD.A(ref stamp),
						VVD.A(4212),
						requestId
					});
				}
				else
				{
					stamp = ZSF.A(SQF.A());
					TrackerKey = UZD.A(new[]
					{
						ATF.A(),
						VVD.A(116564),
						QZD.A(ref stamp),
						VVD.A(4212),
						requestId
					});
				}
				// Passes the finished key to AXD.A together with the trans code and subcode names,
				// joined by VVD.A(8966). A failure here is caught, but TrackerKey is already set
				// by then.
				AXD.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116579), UZD.A(new[]
				{
					VVD.A(116612),
					TrackerKey,
					VVD.A(8966),
					transCode.ToString(),
					VVD.A(8966),
					subCode.ToString()
				}));
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116641), ex);
			}
		}
	}
}

namespace Pelralix.TradeTiger.Global.DFT
{
	/// <summary>
	/// Report request header filled from a dictionary. Req, Digits and CompressType can only be set
	/// inside the class.
	/// </summary>
	public class ReportReqStructure : IDFTHeader
	{
		private string padminId;

		private string ploginId;

		private long pcustId;

		private string pdatetime;

		private string pscrip;

		private int ptype;

		private string porderId;

		private long req;

		private int digits;

		private CompressTypeCode compressType;

		private string reqId;

		public string PADMIN_ID
		{
			get
			{
				return padminId;
			}
			set
			{
				padminId = value;
			}
		}

		public string PLOGIN_ID
		{
			get
			{
				return ploginId;
			}
			set
			{
				ploginId = value;
			}
		}

		public long PCUST_ID
		{
			get
			{
				return pcustId;
			}
			set
			{
				pcustId = value;
			}
		}

		/// <summary>
		/// Has no setter and always returns the enum default, whatever the input dictionary holds.
		/// </summary>
		public ExchangeCode PEXCHANGE_CODE
		{
			get
			{
				return default(ExchangeCode);
			}
		}

		public string PDATETIME
		{
			get
			{
				return pdatetime;
			}
			set
			{
				pdatetime = value;
			}
		}

		public string PSCRIP
		{
			get
			{
				return pscrip;
			}
			set
			{
				pscrip = value;
			}
		}

		public int PTYPE
		{
			get
			{
				return ptype;
			}
			set
			{
				ptype = value;
			}
		}

		public string PORDERID
		{
			get
			{
				return porderId;
			}
			set
			{
				porderId = value;
			}
		}

		public long Req
		{
			get
			{
				return req;
			}
			private set
			{
				req = value;
			}
		}

		public int Digits
		{
			get
			{
				return digits;
			}
			private set
			{
				digits = value;
			}
		}

		public CompressTypeCode CompressType
		{
			get
			{
				return compressType;
			}
			private set
			{
				compressType = value;
			}
		}

		public string ReqID
		{
			get
			{
				return reqId;
			}
			set
			{
				reqId = value;
			}
		}

		/// <summary>
		/// Reads each field from data by key; GetValueOrDefault gives null for a missing key. There
		/// is no try block, so a null dictionary or a throwing conversion propagates to the caller.
		/// </summary>
		public ReportReqStructure(Dictionary<string, string> data)
		{
			PADMIN_ID = data.GetValueOrDefault(VVD.A(4069));
			PLOGIN_ID = data.GetValueOrDefault(VVD.A(4088));
			long pCUST_ID;
			// PCUST_ID becomes 0 when LAE.A returns true for the value; otherwise the value goes
			// through WME.A.
			if (!LAE.A(data.GetValueOrDefault(VVD.A(4107))))
			{
				pCUST_ID = WME.A(data.GetValueOrDefault(VVD.A(4107)));
			}
			else
			{
				pCUST_ID = 0L;
			}
			PCUST_ID = pCUST_ID;
			PDATETIME = data.GetValueOrDefault(VVD.A(4153));
			PORDERID = data.GetValueOrDefault(VVD.A(4172));
			// The same key, VVD.A(4185), feeds both PTYPE (through DCE.A) and the report name
			// (through TXI.A), so one input value sets both.
			PTYPE = (LAE.A(data.GetValueOrDefault(VVD.A(4185))) ? 0 : DCE.A(data.GetValueOrDefault(VVD.A(4185))));
			PSCRIP = data.GetValueOrDefault(VVD.A(45810));
			ReportsName reportsName = TXI.A(data.GetValueOrDefault(VVD.A(4185)));
			ApplyReportSize(reportsName);
			// Compression is fixed to None. ReqID is not set by this constructor.
			CompressType = CompressTypeCode.None;
		}

		/// <summary>
		/// Sets Req and Digits together for each report. Every case with literal values keeps Req =
		/// 2^Digits − 1: Order gives 2^50 − 1 = 1125899906842623, TrailDetails gives 2^6 − 1 = 63,
		/// and ClientavailLimit gives 2^8 − 1 = 255. A report name with no case leaves both at 0.
		/// </summary>
		private void ApplyReportSize(ReportsName reportName)
		{
			try
			{
				switch (reportName)
				{
				case ReportsName.Order:
					Req = 1125899906842623L;
					Digits = 50;
					break;
				case ReportsName.NFOrders:
					Req = 288230376151711743L;
					Digits = 58;
					break;
				case ReportsName.NetPostion:
					Req = 137438953471L;
					Digits = 37;
					break;
				case ReportsName.DPSR:
					Req = 16777215L;
					Digits = 24;
					break;
				case ReportsName.Limit:
				case ReportsName.EMFLimit:
					Req = 2097151L;
					Digits = 21;
					break;
				case ReportsName.IntradayLimit:
					Req = 8388607L;
					Digits = 23;
					break;
				case ReportsName.UnsettledPos:
					Req = 32767L;
					Digits = 15;
					break;
				case ReportsName.OrderDetails:
					Req = 16383L;
					Digits = 14;
					break;
				case ReportsName.TrailDetails:
					Req = 63L;
					Digits = 6;
					break;
				case ReportsName.NFOrderDetails:
					Req = 4611686018427387903L;
					Digits = 62;
					break;
				case ReportsName.NFNetPostion:
					Req = 4294967295L;
					Digits = 32;
					break;
				case ReportsName.NFULWiseMargin:
				case ReportsName.CommLimit:
				case ReportsName.NCCurLimit:
					// These three reports take Req from Utility.B rather than a literal. Its
					// argument has nine 1 digits, the same count as Digits.
					Digits = 9;
					Req = Utility.B(111111111L);
					break;
				case ReportsName.ClientavailLimit:
					Req = 255L;
					Digits = 8;
					break;
				}
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116760), ex);
			}
		}
	}

	/// <summary>
	/// Exchange transfer request. The constructor ignores data and fills only CUSTOMER_ID and
	/// DP_MARGIN_QTY, so the quantity, scrip, exchange and user fields keep their defaults until
	/// set.
	/// </summary>
	public class ExchangeTransferReportReqStructure : IDFTRequest
	{
		private long clientStockQty;

		private long dpNetQty;

		private string scripCode;

		private int buySell;

		private string exchangeCode;

		private long customerId;

		private long transClientStockQty;

		private long transDpMarginQty;

		private long transDpNetQty;

		private int dpMarginQty;

		private long user;

		private string parameter;

		public long CLIENT_STOCK_QTY
		{
			get
			{
				return clientStockQty;
			}
			set
			{
				clientStockQty = value;
			}
		}

		public long DP_NET_QTY
		{
			get
			{
				return dpNetQty;
			}
			set
			{
				dpNetQty = value;
			}
		}

		public string SCRIP_CODE
		{
			get
			{
				return scripCode;
			}
			set
			{
				scripCode = value;
			}
		}

		public int BUY_SELL
		{
			get
			{
				return buySell;
			}
			set
			{
				buySell = value;
			}
		}

		public string EXCHANGE_CODE
		{
			get
			{
				return exchangeCode;
			}
			set
			{
				exchangeCode = value;
			}
		}

		public long CUSTOMER_ID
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

		public long TRANS_CLIENT_STOCK_QTY
		{
			get
			{
				return transClientStockQty;
			}
			set
			{
				transClientStockQty = value;
			}
		}

		public long TRANS_DP_MARGIN_QTY
		{
			get
			{
				return transDpMarginQty;
			}
			set
			{
				transDpMarginQty = value;
			}
		}

		public long TRANS_DP_NET_QTY
		{
			get
			{
				return transDpNetQty;
			}
			set
			{
				transDpNetQty = value;
			}
		}

		public int DP_MARGIN_QTY
		{
			get
			{
				return dpMarginQty;
			}
			set
			{
				dpMarginQty = value;
			}
		}

		public long USER
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
			}
		}

		/// <summary>
		/// This is an explicit interface member, so Parameter is reachable only through an
		/// IDFTRequest reference.
		/// </summary>
		string IDFTRequest.Parameter
		{
			get
			{
				return parameter;
			}
			set
			{
				parameter = value;
			}
		}

		public ExchangeTransferReportReqStructure(Dictionary<string, string> data)
		{
			try
			{
				string myCustId;
				// The customer id source depends on RIE.A(): QSG.A() for any user type other than
				// Normal, and CGE.A() for Normal. The chosen value becomes 0 when LAE.A returns
				// true for it.
				if (RIE.A() != UserType.Normal)
				{
					myCustId = QSG.A();
				}
				else
				{
					myCustId = CGE.A();
				}
				CUSTOMER_ID = (LAE.A(myCustId) ? 0L : WME.A(myCustId));
				// Stores the integer value of the user type returned by RIE.A(), not a quantity
				// read from data.
				DP_MARGIN_QTY = (int)RIE.A();
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116827), ex);
			}
		}
	}

	/// <summary>
	/// Request that holds only the customer id. It uses the same user-type rule as
	/// ExchangeTransferReportReqStructure and shares its error message key.
	/// </summary>
	public class DpsrDpDetailsReqStructure : IDFTRequest
	{
		private long customerId;

		private string parameter;

		public long CUSTOMER_ID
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

		string IDFTRequest.Parameter
		{
			get
			{
				return parameter;
			}
			set
			{
				parameter = value;
			}
		}

		public DpsrDpDetailsReqStructure()
		{
			try
			{
				string myCustId;
				if (RIE.A() != UserType.Normal)
				{
					myCustId = QSG.A();
				}
				else
				{
					myCustId = CGE.A();
				}
				CUSTOMER_ID = (LAE.A(myCustId) ? 0L : WME.A(myCustId));
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116827), ex);
			}
		}
	}

	/// <summary>
	/// Scrip margin header with a fixed Req of 16383, which is 2^14 − 1, and a Digits of 14.
	/// </summary>
	public class ScripMarginDetailsReqStructure : IDFTHeader
	{
		private long req;

		private int digits;

		private string scripSymbol;

		private ExchangeCode exchangeCode;

		private string groupId;

		private int customerId;

		private CompressTypeCode compressType;

		private string reqId;

		public long Req
		{
			get
			{
				return req;
			}
			private set
			{
				req = value;
			}
		}

		public int Digits
		{
			get
			{
				return digits;
			}
			private set
			{
				digits = value;
			}
		}

		public string ScripSymbol
		{
			get
			{
				return scripSymbol;
			}
			set
			{
				scripSymbol = value;
			}
		}

		public ExchangeCode ExchangeCode
		{
			get
			{
				return exchangeCode;
			}
			set
			{
				exchangeCode = value;
			}
		}

		public string GroupID
		{
			get
			{
				return groupId;
			}
			set
			{
				groupId = value;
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

		public CompressTypeCode CompressType
		{
			get
			{
				return compressType;
			}
			private set
			{
				compressType = value;
			}
		}

		public string ReqID
		{
			get
			{
				return reqId;
			}
			set
			{
				reqId = value;
			}
		}

		public ScripMarginDetailsReqStructure(string data)
		{
			try
			{
				// These are set before parsing, so they hold even when data is empty or parsing
				// throws.
				Req = 16383L;
				Digits = 14;
				CompressType = CompressTypeCode.None;
				if (!LAE.A(data))
				{
					string[] array = NZD.A(data, new[]
					{
						'|'
					});
					// Needs more than four entries in the array NZD.A returns for data and '|'.
					// Entry 0 is never read; entries 1 to 4 go to GroupID, ExchangeCode (looked up
					// by description), ScripSymbol and CustomerID. With fewer entries, all four
					// keep their defaults.
					if (array != null && array.Length > 4)
					{
						GroupID = array[1];
						ExchangeCode = Utility.GetEnumValueFromDescription<ExchangeCode>(array[2]);
						ScripSymbol = array[3];
						// CustomerID is an int here, unlike the long customer ids of the other
						// structures.
						CustomerID = DCE.A(array[4]);
					}
				}
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(116908), ex);
			}
		}
	}

	/// <summary>
	/// Header with a fixed Req of 8191, which is 2^13 − 1, and a Digits of 13, plus order fields
	/// read from a dictionary.
	/// </summary>
	public class BigToInvestDFTReqStructure : IDFTHeader
	{
		private long req;

		private int digits;

		private long custId;

		private long quantity;

		private ExchangeCode exchange;

		private string symbol;

		private BuySellType buySellType;

		private short channelCode;

		private string channelUserName;

		private string reqId;

		public long Req
		{
			get
			{
				return req;
			}
			private set
			{
				req = value;
			}
		}

		public int Digits
		{
			get
			{
				return digits;
			}
			private set
			{
				digits = value;
			}
		}

		public long Custid
		{
			get
			{
				return custId;
			}
			set
			{
				custId = value;
			}
		}

		public long qty
		{
			get
			{
				return quantity;
			}
			set
			{
				quantity = value;
			}
		}

		public ExchangeCode Exchange
		{
			get
			{
				return exchange;
			}
			set
			{
				exchange = value;
			}
		}

		public string scripSymbol
		{
			get
			{
				return symbol;
			}
			set
			{
				symbol = value;
			}
		}

		public BuySellType BuySellType
		{
			get
			{
				return buySellType;
			}
			set
			{
				buySellType = value;
			}
		}

		public short Channelcode
		{
			get
			{
				return channelCode;
			}
			set
			{
				channelCode = value;
			}
		}

		public string channeluser
		{
			get
			{
				return channelUserName;
			}
			set
			{
				channelUserName = value;
			}
		}

		public string ReqID
		{
			get
			{
				return reqId;
			}
			set
			{
				reqId = value;
			}
		}

		public BigToInvestDFTReqStructure(Dictionary<string, string> data)
		{
			try
			{
				// Req and Digits are assigned first, so they survive a later failure. A null data
				// makes GetValueOrDefault throw; that exception is caught and the remaining fields
				// stay at their defaults. Likewise, the first failing conversion stops every
				// assignment after it.
				Req = 8191L;
				Digits = 13;
				Custid = WME.A(data.GetValueOrDefault(VVD.A(4236)));
				qty = WME.A(data.GetValueOrDefault(VVD.A(20626)));
				Exchange = Utility.GetEnumValueFromDescription<ExchangeCode>(data.GetValueOrDefault(VVD.A(1123)));
				scripSymbol = data.GetValueOrDefault(VVD.A(116981));
				BuySellType = Utility.GetEnumValueFromDescription<BuySellType>(data.GetValueOrDefault(VVD.A(116992)));
				Channelcode = NSE.A(data.GetValueOrDefault(VVD.A(117007)));
				channeluser = data.GetValueOrDefault(VVD.A(117030));
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(117053), ex);
			}
		}
	}

	/// <summary>
	/// Request read from dictionary keys. VVD.A(4236), VVD.A(116981) and VVD.A(1123) are the same
	/// keys BigToInvestDFTReqStructure reads for the customer, scrip and exchange.
	/// </summary>
	public class DpToMarginDftReqStructure : IDFTRequest
	{
		private long custId;

		private string scrip;

		private long transferQuantity;

		private ExchangeCode exchangeCode;

		private string userName;

		private long controlValue;

		private string parameter;

		public long customerId
		{
			get
			{
				return custId;
			}
			set
			{
				custId = value;
			}
		}

		public string scripName
		{
			get
			{
				return scrip;
			}
			set
			{
				scrip = value;
			}
		}

		public long transferQty
		{
			get
			{
				return transferQuantity;
			}
			set
			{
				transferQuantity = value;
			}
		}

		public ExchangeCode exchange
		{
			get
			{
				return exchangeCode;
			}
			set
			{
				exchangeCode = value;
			}
		}

		public string user
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}

		public long control
		{
			get
			{
				return controlValue;
			}
			set
			{
				controlValue = value;
			}
		}

		/// <summary>
		/// Unlike the other request classes, Parameter is public here and reachable without casting
		/// to IDFTRequest.
		/// </summary>
		public string Parameter
		{
			get
			{
				return parameter;
			}
			set
			{
				parameter = value;
			}
		}

		public DpToMarginDftReqStructure(Dictionary<string, string> data)
		{
			try
			{
				// A null dictionary returns early with all fields at their defaults, rather than
				// throwing inside the try.
				if (data == null)
				{
					return;
				}
				customerId = WME.A(data.GetValueOrDefault(VVD.A(4236)));
				scripName = data.GetValueOrDefault(VVD.A(116981));
				transferQty = WME.A(data.GetValueOrDefault(VVD.A(117118)));
				exchange = Utility.GetEnumValueFromDescription<ExchangeCode>(data.GetValueOrDefault(VVD.A(1123)));
				user = data.GetValueOrDefault(VVD.A(117141));
				// Assignments run in order, so an exception from one conversion leaves that field
				// and every later one at its default, while earlier fields keep their values.
				control = WME.A(data.GetValueOrDefault(VVD.A(76888)));
			}
			catch (Exception ex)
			{
				EHE.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, VVD.A(117164), ex);
			}
		}
	}
}
