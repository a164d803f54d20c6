/*
 * Holds one mutual fund order report row as a dictionary from field name to text value, read from
 * and written back as a pipe-separated "Key=Value|" string. The zero-argument constructor seeds
 * the full set of known keys with empty values. The string constructor parses the pairs, then
 * copies in any of those keys the text lacked, so every property getter finds its key. Amount,
 * Rate and Units convert to doubles with the invariant culture, AppDate and UpdateDate convert to
 * current-culture dates, and the rest return raw strings. ToString writes the dictionary back in
 * the pair format the string constructor reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.MutualFund
{
	/// <summary>
	/// The OrderReportResponce class provides support for broad casting response data to application
	/// </summary>
	public class OrderReportResponce
	{
		//variables
		bool _IsParsed = false;
		/// <summary>
		/// Backing store for every property, keyed by field name with the default case-sensitive
		/// comparer, so "orderid" and "OrderId" are different keys. A parsed key outside the
		/// default list is kept here and written by ToString, but no property reads it.
		/// </summary>
		Dictionary<string, string> m_orderResponce;

		#region Message Constants
		/// <summary>
		/// Only ToString uses this constant; the parser splits on a literal '=' character.
		/// </summary>
		private const string FIELD_VALUE_SEPARATOR = "=";
		#endregion

		/// <summary>
		/// Zero-args constructor
		/// </summary>
		public OrderReportResponce()
		{
			//initialize varibale
			m_orderResponce = new Dictionary<string, string>();
			// This list is the single source of known keys. Both constructors depend on it, and a
			// getter whose key is not added here throws KeyNotFoundException.
			m_orderResponce.Add("Amount", "");
			m_orderResponce.Add("AppDate", string.Empty);
			m_orderResponce.Add("AppNo", string.Empty);
			m_orderResponce.Add("Asa", string.Empty);
			m_orderResponce.Add("Asr", string.Empty);
			m_orderResponce.Add("BankAcNo", string.Empty);
			m_orderResponce.Add("BankBranch", string.Empty);
			m_orderResponce.Add("BankName", string.Empty);
			m_orderResponce.Add("BillGen", string.Empty);
			m_orderResponce.Add("BranchCode", string.Empty);
			m_orderResponce.Add("BrokCal", string.Empty);
			m_orderResponce.Add("BrokerId", string.Empty);
			m_orderResponce.Add("ChallanFl", string.Empty);
			m_orderResponce.Add("ChannelCode", string.Empty);
			m_orderResponce.Add("ChannelUser", string.Empty);
			m_orderResponce.Add("ChequeDate", string.Empty);
			m_orderResponce.Add("ChequeNo", string.Empty);
			m_orderResponce.Add("CustomerId", string.Empty);
			m_orderResponce.Add("DividendPayout", string.Empty);
			m_orderResponce.Add("DividendReinvestment", string.Empty);
			m_orderResponce.Add("EmailFlag", string.Empty);
			m_orderResponce.Add("FolioNo", string.Empty);
			m_orderResponce.Add("Inter", string.Empty);
			m_orderResponce.Add("InvestorType", string.Empty);
			m_orderResponce.Add("LoggedUserId", string.Empty);
			m_orderResponce.Add("ManualArno", string.Empty);
			m_orderResponce.Add("MutCode", string.Empty);
			m_orderResponce.Add("NavDate", string.Empty);
			m_orderResponce.Add("NewFromBrokStat", string.Empty);
			m_orderResponce.Add("OrderId", string.Empty);
			m_orderResponce.Add("PanNumber", string.Empty);
			m_orderResponce.Add("PaymentMode", string.Empty);
			m_orderResponce.Add("Rate", ""); 
			m_orderResponce.Add("ReInvt", "");
			m_orderResponce.Add("RedeemAll", string.Empty);
			m_orderResponce.Add("RefTranCode", string.Empty);
			m_orderResponce.Add("Remarks", string.Empty);
			m_orderResponce.Add("RequestStatus", string.Empty);
			m_orderResponce.Add("RequestType", string.Empty);
			m_orderResponce.Add("Rmcode", string.Empty);
			m_orderResponce.Add("SchCode", string.Empty);
			m_orderResponce.Add("SchName", string.Empty);
			m_orderResponce.Add("SchType", string.Empty);
			m_orderResponce.Add("SourceCode", string.Empty);
			m_orderResponce.Add("Stt", string.Empty);
			m_orderResponce.Add("SwitchFolio", string.Empty);
			m_orderResponce.Add("SwitchScheme", string.Empty);
			m_orderResponce.Add("SwitchTrancode", string.Empty);
			m_orderResponce.Add("SysTran", string.Empty);
			m_orderResponce.Add("TimeSt", string.Empty);
			m_orderResponce.Add("TrDate", string.Empty);
			m_orderResponce.Add("TranCode", string.Empty);
			m_orderResponce.Add("TranId", string.Empty);
			m_orderResponce.Add("TranType", string.Empty);
			m_orderResponce.Add("Units", "");
			m_orderResponce.Add("UpdateDate", "");
			m_orderResponce.Add("UpdateUser", string.Empty);
			m_orderResponce.Add("AdvisoryCode", string.Empty);
			m_orderResponce.Add("AutoSweep", string.Empty);
			m_orderResponce.Add("InvestmentAcSerialNo", string.Empty);
		}
		
		/// <summary>
		/// Single-parameter constructor
		/// </summary>
		/// <param name="param"></param>
		public OrderReportResponce(string param)
		{
			// The text must not be null, since Split runs outside the try block. An empty string
			// gives one empty token, which is skipped, so the result is all defaults with IsParsed
			// false.
			string[] vals = param.Split(new char[] {'|'});
			// This constructor starts from an empty dictionary, unlike the zero-args one. Keys
			// absent from the text are filled with the zero-args defaults after parsing.
			m_orderResponce = new Dictionary<string, string>();
			// Ends true only if at least one pair was stored and no later token failed.
			IsParsed = false;
			foreach (string k in vals)
			{
				try
				{
					// Tokens without '=' are ignored, such as the empty token after the trailing
					// '|' that ToString writes.
					if (k.Contains("="))
					{
						// Splitting on the first '=' only, so a value that itself contains '=' is
						// kept whole; "Remarks=a=b" stores "a=b".
						string[] vv = k.Split(new char[] { '=' }, 2);
						// Add throws ArgumentException if the same key appears twice, for example
						// "OrderId=1|OrderId=2". That sends control to the catch below.
						m_orderResponce.Add(vv[0].Trim(), vv[1].Trim());
						IsParsed = true;
					}
				}
				catch(Exception exp)
				{
					// A failure clears IsParsed even if earlier pairs were stored, so one bad
					// token marks the whole row as unparsed.
					IsParsed = false;
					GeneralEvents.Reference.CreateLog(this, "General Exception=[" + exp.Message +"][Stack Trace = [" + exp.StackTrace);
					// Stops reading the remaining tokens. Their keys still get empty defaults from
					// the loop below, so getters keep working.
					break;
				}
			}
			// A throwaway default instance supplies the key list, so new keys need adding only in
			// the zero-argument constructor. Keys already parsed keep their parsed values.
			foreach (KeyValuePair<string, string> d in new OrderReportResponce().m_orderResponce)
			{
				if (!m_orderResponce.ContainsKey(d.Key))
					m_orderResponce.Add(d.Key, d.Value);
			}
		}


		/// <summary>
		/// Parsing bit of message
		/// </summary>
		[Browsable(false)]
		public bool IsParsed
		{
			get { return _IsParsed; }
			set { _IsParsed = value; }
		}

		/// <summary>
		/// A reply row that carried no key=value pair holds no record.
		/// </summary>
		public bool IsOrderAvailable { get { return IsParsed; } }

		/// <summary>
		/// Properties without [Browsable(false)], like this one, stay visible to grids and
		/// designers that read BrowsableAttribute through TypeDescriptor. The marked ones below are
		/// hidden there but still readable in code.
		/// </summary>
		public string RequestStatus
		{
			get { return m_orderResponce["RequestStatus"]; }
			set { m_orderResponce["RequestStatus"] = value; }
		}

		public string OrderId
		{
			get { return m_orderResponce["OrderId"]; }
			set { m_orderResponce["OrderId"] = value; }
		}

		public string SchName
		{
			get { return m_orderResponce["SchName"]; }
			set { m_orderResponce["SchName"] = value; }
		}

		public string SchType
		{
			get { return m_orderResponce["SchType"]; }
			set { m_orderResponce["SchType"] = value; }
		}

		public string TranType
		{
			get { return m_orderResponce["TranType"]; }
			set { m_orderResponce["TranType"] = value; }
		}
		
		/// <summary>
		/// Text such as "1250.75" returns 1250.75 and empty text returns 0. Text that is not a
		/// number throws FormatException here at read time, since parsing never checks values.
		/// </summary>
		public Double Amount
		{
			get { return string.IsNullOrEmpty(m_orderResponce["Amount"]) ? 0 : Convert.ToDouble(m_orderResponce["Amount"], CultureInfo.InvariantCulture); }
			// Written and read with the invariant culture, so the text reads the same across
			// locales.
			set { m_orderResponce["Amount"] = value.ToString(CultureInfo.InvariantCulture); }
		} 
		
		public DateTime AppDate
		{
			// An empty value gives DateTime.MinValue here. The text is read
			// with the current culture's date format.
			get { return string.IsNullOrEmpty(m_orderResponce["AppDate"]) ? DateTime.MinValue : Convert.ToDateTime(m_orderResponce["AppDate"]); }
			// Written with the current culture's default date format, so the getter reads it back
			// under the same culture.
			set { m_orderResponce["AppDate"] = value.ToString(); }
		} 

		public string FolioNo
		{
			get { return m_orderResponce["FolioNo"]; }
			set { m_orderResponce["FolioNo"] = value; }
		}

		public DateTime UpdateDate
		{
			// Same rules as AppDate: an empty default gives DateTime.MinValue, and the value is
			// parsed with the current culture.
			get { return string.IsNullOrEmpty(m_orderResponce["UpdateDate"]) ? DateTime.MinValue : Convert.ToDateTime(m_orderResponce["UpdateDate"]); }
			// Written with the current culture, matching the current-culture parse in the getter.
			set { m_orderResponce["UpdateDate"] = value.ToString(); }
		}

		public string UpdateUser
		{
			get { return m_orderResponce["UpdateUser"]; }
			set { m_orderResponce["UpdateUser"] = value; }
		}

		[Browsable(false)]
		public string AppNo
		{
			get { return m_orderResponce["AppNo"]; }
			set { m_orderResponce["AppNo"] = value; }
		}

		[Browsable(false)]
		public string Asa
		{
			get { return m_orderResponce["Asa"]; }
			set { m_orderResponce["Asa"] = value; }
		}

		[Browsable(false)]
		public string Asr
		{
			get { return m_orderResponce["Asr"]; }
			set { m_orderResponce["Asr"] = value; }
		}

		[Browsable(false)]
		public string BankAcNo
		{
			get { return m_orderResponce["BankAcNo"]; }
			set { m_orderResponce["BankAcNo"] = value; }
		}
		
		[Browsable(false)]
		public string BankBranch
		{
			get { return m_orderResponce["BankBranch"]; }
			set { m_orderResponce["BankBranch"] = value; }
		}

		[Browsable(false)]
		public string BankName
		{
			get { return m_orderResponce["BankName"]; }
			set { m_orderResponce["BankName"] = value; }
		}

		[Browsable(false)]
		public string BillGen
		{
			get { return m_orderResponce["BillGen"]; }
			set { m_orderResponce["BillGen"] = value; }
		}

		[Browsable(false)]
		public string BranchCode
		{
			get { return m_orderResponce["BranchCode"]; }
			set { m_orderResponce["BranchCode"] = value; }
		}

		[Browsable(false)]
		public string BrokCal
		{
			get { return m_orderResponce["BrokCal"]; }
			set { m_orderResponce["BrokCal"] = value; }
		}

		[Browsable(false)]
		public string BrokerId
		{
			get { return m_orderResponce["BrokerId"]; }
			set { m_orderResponce["BrokerId"] = value; }
		}

		[Browsable(false)]
		public string ChallanFl
		{
			get { return m_orderResponce["ChallanFl"]; }
			set { m_orderResponce["ChallanFl"] = value; }
		}

		[Browsable(false)]
		public string ChannelCode
		{
			get { return m_orderResponce["ChannelCode"]; }
			set { m_orderResponce["ChannelCode"] = value; }
		}

		[Browsable(false)]
		public string ChannelUser
		{
			get { return m_orderResponce["ChannelUser"]; }
			set { m_orderResponce["ChannelUser"] = value; }
		}

		[Browsable(false)]
		public string ChequeDate
		{
			get { return m_orderResponce["ChequeDate"]; }
			set { m_orderResponce["ChequeDate"] = value; }
		}

		[Browsable(false)]
		public string ChequeNo
		{
			get { return m_orderResponce["ChequeNo"]; }
			set { m_orderResponce["ChequeNo"] = value; }
		}

		[Browsable(false)]
		public string CustomerId
		{
			get { return m_orderResponce["CustomerId"]; }
			set { m_orderResponce["CustomerId"] = value; }
		}

		[Browsable(false)]
		public string DividendPayout
		{
			get { return m_orderResponce["DividendPayout"]; }
			set { m_orderResponce["DividendPayout"] = value; }
		}

		[Browsable(false)]
		public string DividendReinvestment
		{
			get { return m_orderResponce["DividendReinvestment"]; }
			set { m_orderResponce["DividendReinvestment"] = value; }
		}

		[Browsable(false)]
		public string EmailFlag
		{
			get { return m_orderResponce["EmailFlag"]; }
			set { m_orderResponce["EmailFlag"] = value; }
		}

		[Browsable(false)]
		public string Inter
		{
			get { return m_orderResponce["Inter"]; }
			set { m_orderResponce["Inter"] = value; }
		}

		[Browsable(false)]
		public string InvestorType
		{
			get { return m_orderResponce["InvestorType"]; }
			set { m_orderResponce["InvestorType"] = value; }
		}

		[Browsable(false)]
		public string LoggedUserId
		{
			get { return m_orderResponce["LoggedUserId"]; }
			set { m_orderResponce["LoggedUserId"] = value; }
		}


		[Browsable(false)]
		public string ManualArno
		{
			get { return m_orderResponce["ManualArno"]; }
			set { m_orderResponce["ManualArno"] = value; }
		}

		[Browsable(false)]
		public string MutCode
		{
			get { return m_orderResponce["MutCode"]; }
			set { m_orderResponce["MutCode"] = value; }
		}

		[Browsable(false)]
		public string NavDate
		{
			get { return m_orderResponce["NavDate"]; }
			set { m_orderResponce["NavDate"] = value; }
		}

		[Browsable(false)]
		public string NewFromBrokStat
		{
			get { return m_orderResponce["NewFromBrokStat"]; }
			set { m_orderResponce["NewFromBrokStat"] = value; }
		}

		[Browsable(false)]
		public string PanNumber
		{
			get { return m_orderResponce["PanNumber"]; }
			set { m_orderResponce["PanNumber"] = value; }
		}

		[Browsable(false)]
		public string PaymentMode
		{
			get { return m_orderResponce["PaymentMode"]; }
			set { m_orderResponce["PaymentMode"] = value; }
		}

		[Browsable(false)]
		public Double Rate
		{
			// Same conversion rules as Amount: empty text gives 0, invariant culture both ways,
			// and non-numeric text throws on read.
			get { return string.IsNullOrEmpty(m_orderResponce["Rate"]) ? 0 : Convert.ToDouble(m_orderResponce["Rate"], CultureInfo.InvariantCulture); }
			set { m_orderResponce["Rate"] = value.ToString(CultureInfo.InvariantCulture); }
		} 
		/// <summary>
		/// ReInvt stays a raw string, unlike the numeric Rate above it, so any text passes through
		/// unchanged.
		/// </summary>
		[Browsable(false)]
		public string ReInvt
		{
			get { return m_orderResponce["ReInvt"]; }
			set { m_orderResponce["ReInvt"] = value; }
		}

		[Browsable(false)]
		public string RedeemAll
		{
			get { return m_orderResponce["RedeemAll"]; }
			set { m_orderResponce["RedeemAll"] = value; }
		}

		[Browsable(false)]
		public string RefTranCode
		{
			get { return m_orderResponce["RefTranCode"]; }
			set { m_orderResponce["RefTranCode"] = value; }
		}

		[Browsable(false)]
		public string Remarks
		{
			get { return m_orderResponce["Remarks"]; }
			set { m_orderResponce["Remarks"] = value; }
		}

		[Browsable(false)]
		public string RequestType
		{
			get { return m_orderResponce["RequestType"]; }
			set { m_orderResponce["RequestType"] = value; }
		}

		[Browsable(false)]
		public string Rmcode
		{
			get { return m_orderResponce["Rmcode"]; }
			set { m_orderResponce["Rmcode"] = value; }
		}

		/// <summary>
		/// Browsable(true) leaves SchCode visible, the same as having no attribute.
		/// </summary>
		[Browsable(true)]
		public string SchCode
		{
			get { return m_orderResponce["SchCode"]; }
			set { m_orderResponce["SchCode"] = value; }
		}

		[Browsable(false)]
		public string SourceCode
		{
			get { return m_orderResponce["SourceCode"]; }
			set { m_orderResponce["SourceCode"] = value; }
		}

		[Browsable(false)]
		public string Stt
		{
			get { return m_orderResponce["Stt"]; }
			set { m_orderResponce["Stt"] = value; }
		}

		[Browsable(false)]
		public string SwitchFolio
		{
			get { return m_orderResponce["SwitchFolio"]; }
			set { m_orderResponce["SwitchFolio"] = value; }
		}

		[Browsable(false)]
		public string SwitchScheme
		{
			get { return m_orderResponce["SwitchScheme"]; }
			set { m_orderResponce["SwitchScheme"] = value; }
		}

		[Browsable(false)]
		public string SwitchTrancode
		{
			get { return m_orderResponce["SwitchTrancode"]; }
			set { m_orderResponce["SwitchTrancode"] = value; }
		}

		[Browsable(false)]
		public string SysTran
		{
			get { return m_orderResponce["SysTran"]; }
			set { m_orderResponce["SysTran"] = value; }
		}

		[Browsable(false)]
		public string TimeSt
		{
			get { return m_orderResponce["TimeSt"]; }
			set { m_orderResponce["TimeSt"] = value; }
		}

		[Browsable(false)]
		public string TrDate
		{
			get { return m_orderResponce["TrDate"]; }
			set { m_orderResponce["TrDate"] = value; }
		}

		[Browsable(false)]
		public string TranCode
		{
			get { return m_orderResponce["TranCode"]; }
			set { m_orderResponce["TranCode"] = value; }
		}

		[Browsable(false)]
		public string TranId
		{
			get { return m_orderResponce["TranId"]; }
			set { m_orderResponce["TranId"] = value; }
		}

		[Browsable(false)]
		public Double Units
		{
			// Same conversion rules as Amount. For example, a value of 10.5 is stored as "10.5"
			// and read back as 10.5.
			get { return string.IsNullOrEmpty(m_orderResponce["Units"]) ? 0 : Convert.ToDouble(m_orderResponce["Units"], CultureInfo.InvariantCulture); }
			set { m_orderResponce["Units"] = value.ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// The last three keys in the default list are exposed as plain strings with no Browsable
		/// attribute, so they show in grids.
		/// </summary>
		public string AdvisoryCode
		{
			get { return m_orderResponce["AdvisoryCode"]; }
			set { m_orderResponce["AdvisoryCode"] = value; }
		}

		public string AutoSweep
		{
			get { return m_orderResponce["AutoSweep"]; }
			set { m_orderResponce["AutoSweep"] = value; }
		}

		public string InvestmentAcSerialNo
		{
			get { return m_orderResponce["InvestmentAcSerialNo"]; }
			set { m_orderResponce["InvestmentAcSerialNo"] = value; }
		}


		/// <summary>
		///  Overrides the ToString method
		/// </summary>
		/// <returns>Returns the String</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			string message = String.Empty;
			try
			{
				foreach (KeyValuePair<string, string> item in m_orderResponce)
				{
					// Each pair is written as "Key=Value|". For example, OrderId "7" gives
					// "OrderId=7|". A value containing '|' would split into extra tokens when read
					// back by the string constructor.
					sb.Append(item.Key + FIELD_VALUE_SEPARATOR + item.Value + "|");
				}
				message = sb.ToString();
				// Clears the builder after its text is copied to message, so the returned string
				// is unaffected.
				sb.Remove(0, sb.Length);
				return message;
			}
			catch (Exception e)
			{
				// On any failure the error is logged and an empty string is returned in place of a
				// partial message.
				GeneralEvents.Reference.CreateLog(this, e.ToString());
				return "";
			}
		}
	}
}
