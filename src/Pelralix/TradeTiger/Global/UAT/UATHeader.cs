using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Pelralix.TradeTiger.Global.UAT
{
	#region BaseClass

	/// <summary>
	/// UATHeader
	/// </summary>
	public abstract class UATHeader
	{
		public int TranCode;
		public readonly string SessionId;
		public readonly string LoginId;
		public readonly string DateTimeTicks;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATHeader()
		{
			SessionId = Constants.SessionID.ToString();
			LoginId = Constants.LoginID;
			long exchangeTime = Constants.ExchangeTime.Ticks;
			DateTimeTicks = exchangeTime.ToString();
		}
		#endregion

		#region ToString
		/// <summary>
		/// ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Produces "Name:value;" pairs for every instance field. For example, a session record
			// gives "IsLogin:True;...;TranCode:3;...". The dictionary built here is never
			// returned, and any reflection failure gives an empty string.
			try
			{
				FieldInfo[] parentFields = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				StringBuilder data = new StringBuilder();
				StringBuilder ChildData = new StringBuilder();
				Dictionary<string, string> dicTran = new Dictionary<string, string>();

				// Strings counted as FieldInfo
				foreach (FieldInfo item in parentFields)
				{
					if (item.Name == "TranCode" || item.Name == "LoginId" || item.Name == "SessionId" || item.Name == "DateTimeTicks" || item.Name == "UnknownField")
					{
						if (item.GetValue(this) != null)
						{
							dicTran.Add(item.Name, item.GetValue(this).ToString());
							data.Append(item.Name + ":" + item.GetValue(this) + ";");
						}
						else
						{
							// A null header field is written using the type name of the first
							// reflected field, not its own value.
							dicTran.Add(item.Name, parentFields[0].FieldType.Name.ToString());
							data.Append(item.Name + ":" + parentFields[0].FieldType.Name + ";");
						}
					}
					else
					{
						ChildData.Append(item.Name + ":" + item.GetValue(this) + ";");
						data.Append(item.Name + ":" + item.GetValue(this) + ";");
					}
				}
				dicTran.Add("ChildData", ChildData.ToString());
				return data.ToString();
			}
			catch (Exception e)
			{
				return string.Empty;
			}
		}
		#endregion

		#region toDictionary
		/// <summary>
		/// Sends the four header fields as separate keys and packs every other field into a single
		/// "ChildData" string. For example, a record with ScripName "ABC" and Range 5 gives
		/// ChildData "ScripName:ABC;Range:5;". List fields appear as their type name, not their
		/// items.
		/// </summary>
		public virtual Dictionary<string, object> toDictionary()
		{
			// All normal FieldInfo
			FieldInfo[] objectFields = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			StringBuilder ChildData = new StringBuilder();

			Dictionary<string, object> dicTran = new Dictionary<string, object>();

			// Strings counted as FieldInfo
			foreach (FieldInfo item in objectFields)
			{
				if (item.Name == "TranCode" || item.Name == "LoginId" || item.Name == "SessionId" || item.Name == "DateTimeTicks")
				{
					// A null header field, such as LoginId before login, makes ToString throw
					// here. This method has no catch block, so the exception reaches the caller.
					dicTran.Add(item.Name, item.GetValue(this).ToString());
				}
				else
				{
					ChildData.Append(item.Name + ":" + item.GetValue(this) + ";");
				}
			}
			dicTran.Add("ChildData", ChildData.ToString());
			return dicTran;
		}
		#endregion
	}
	#endregion BaseClass	

	#region UATHeader
	#region LoginInfo
	/// <summary>
	/// LoginInfo
	/// </summary>
	public class LoginInfo
	{
		public bool LDUsed;
		public bool ProxyUsed;
		public string ServerName;
	}
	#endregion LoginInfo

	#region UATFile
	/// <summary>
	/// UATFile
	/// </summary>
	public class UATFile : UATHeader
	{
	}
	#endregion

	#region UATSession
	/// <summary>
	/// UATSession
	/// </summary>
	public class UATSession : UATHeader
	{
		public bool IsLogin;
		public bool LDUsed;
		public bool ProxyUsed;
		public string ServerName;
		public int Login_Count;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSession()
		{
			this.TranCode = (int)TTUserTracking.LoginSession;
		}
		#endregion ctor
	}
	#endregion UATSession

	#region UATMarketWatch
	/// <summary>
	/// UATMarketWatch
	/// </summary>	
	public class UATMarketWatch : UATHeader
	{
		public bool IsPredefined;
		public string Scrips;
		public string WatchName;
		public bool ImportScripListUsed;
		public string LayoutName;
		public string DiffMWname;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketWatch()
		{
			this.TranCode = (int)TTUserTracking.MarketWatch;
		}
		#endregion ctor

	}
	#endregion UATMarketWatch

	#region UATSnapToExcel

	public class UATSnapToExcel_Open : UATHeader
	{
		public string Name;
		public string Scrips;
		public bool NewSnap;
        #region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSnapToExcel_Open()
		{
			this.TranCode = (int)TTUserTracking.SnapToExcel;
		}
		#endregion ctor
	}

	public class UATSnapToExcel_Close : UATHeader
	{
		public string Name;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSnapToExcel_Close()
		{
			this.TranCode = (int)TTUserTracking.SnapToExcel;
		}
		#endregion ctor
	}

	#endregion UATSnapToExcel	

	#region UATDataLog
	/// <summary>
	/// UATDataLog
	/// </summary>
	public partial class UATDataLog : UATHeader
	{
		public Dictionary<string, BitSize> dicData;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATDataLog()
		{
			this.TranCode = (int)TTUserTracking.InstructionSize;
		}

		#endregion ctor

		#region Overrides
		/// <summary>
		/// toDictionary
		/// </summary>
		/// <returns></returns>
		public override Dictionary<string, object> toDictionary()
		{
			// All normal FieldInfo
			FieldInfo[] objectFields = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			StringBuilder ChildData = new StringBuilder();

			Dictionary<string, object> dicTran = new Dictionary<string, object>();
			try
			{

			// Strings counted as FieldInfo
				foreach (FieldInfo item in objectFields)
				{
					if (item.Name == "TranCode" || item.Name == "LoginId" || item.Name == "SessionId" || item.Name == "DateTimeTicks")
					{
						dicTran.Add(item.Name, item.GetValue(this).ToString());
					}
					else
					{
						// The whole dicData is written out once for every non-header field of this
						// class. A null dicData throws and is caught below.
						foreach (KeyValuePair<string, BitSize> bitItem in dicData)
						{
							BitSize bitData = bitItem.Value;
							FieldInfo[] bitDataFields = bitData.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
							int ii = 0;
							foreach (FieldInfo bitDataitem in bitDataFields)
							{
								// Only the first four reflected fields of each BitSize are
								// written.
								if (ii <= 3)
								{
									ChildData.Append(bitDataitem.Name + ":" + bitDataitem.GetValue(bitData) + ";");
									ii++;
								}
							}
							// This removes the last comma found anywhere in the text built so far.
							// If there is no comma, LastIndexOf returns -1, Remove throws, and the
							// catch below keeps what was built so far.
							ChildData.Remove(ChildData.ToString().LastIndexOf(','), 1);
							ChildData.Append(";");
						}
						if (ChildData.ToString().Length > 0)
							ChildData.Remove(ChildData.ToString().LastIndexOf('|'), 1);
					}
				}
			}
			catch (Exception ex)
			{
				// On failure the record is still returned, with whatever ChildData was built
				// before the exception.
				GeneralHandlers.WriteDebugLog(GeneralEvents.Reference, ex.Message + " TranCode = " + ex.StackTrace);
			}         
			dicTran.Add("ChildData", ChildData.ToString());
			return dicTran;
		}
		#endregion Overrides
	}
	#endregion UATDataLog

	#region UATMarketWatch_Scrips
	/// <summary>
	/// UATMarketWatch_Scrips
	/// </summary>	
	public class UATMarketWatch_Scrips : UATHeader
	{
		public string ScripSource;
		public string Scrips;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketWatch_Scrips()
		{
			this.TranCode = (int)TTUserTracking.MarketWatch_Scrips;
		}
		#endregion ctor
	}
	#endregion

	#region UATScripMaster_Data
	/// <summary>
	/// UATScripMaster_Data
	/// </summary>	
	public class UATScripMaster_Data : UATHeader
	{
		public string Exchanges;
		public bool IsFromServer; // 1 - Server, 0 - Incremental

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATScripMaster_Data()
		{
			this.TranCode = (int)TTUserTracking.Log_ScripMaster;
		}
		#endregion ctor
	}
	#endregion UATScripMaster_Data

	#region UATScripMaster
	/// <summary>
	/// UATScripMaster
	/// </summary>	
	public class UATScripMaster : UATHeader
	{
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATScripMaster()
		{
			this.TranCode = (int)TTUserTracking.ScripMaster;
		}

		#endregion ctor
	}
	#endregion UATScripMaster

	#region UATActionWatch
	/// <summary>
	/// UATActionWatch
	/// </summary>
	public class UATActionWatch : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATActionWatch()
		{
			this.TranCode = (int)TTUserTracking.ActionWatch;
		}
		#endregion ctor
	}
	#endregion UATActionWatch

	#region UATActionWatch_Data
	/// <summary>
	/// UATActionWatch_Data
	/// </summary>
	public class UATActionWatch_Data : UATHeader
	{
		public string Exchanges;
		public bool IsHigh;
		public bool IsLow;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATActionWatch_Data()
		{
			this.TranCode = (int)TTUserTracking.ActionWatch_Data;
		}
		#endregion ctor
	}
	#endregion UATActionWatch_Data

	#region UATTickQuery
	/// <summary>
	/// UATTickQuery
	/// </summary>
	public class UATTickQuery : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATTickQuery()
		{
			this.TranCode = (int)TTUserTracking.TickQuery;
		}
		#endregion ctor
	}
	#endregion UATTickQuery

	#region UATTickQuery_Data
	/// <summary>
	/// UATTickQuery_Data
	/// </summary>
	public class UATTickQuery_Data : UATHeader
	{
		public string Exchanges;
		public string LTQ;
		public string Value;
		public string Condition;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATTickQuery_Data()
		{
			this.TranCode = (int)TTUserTracking.TickQuery_Data;
		}
		#endregion ctor
	}
	#endregion UATTickQuery_Data

	#region UATOptionCalc
	/// <summary>
	/// UATOptionCalc
	/// </summary>
	public class UATOptionCalc : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATOptionCalc()
		{
			this.TranCode = (int)TTUserTracking.OptionCalc;
		}
		#endregion ctor
	}
	#endregion UATOptionCalc

	#region UATOptionCalc_Data
	/// <summary>
	/// UATOptionCalc_Data
	/// </summary>
	public class UATOptionCalc_Data : UATHeader
	{
		public string StockPrice;
		public string DaysToExpire;
		public string AnnualInterest;
		public string Volatility;
		public string DividentYield;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATOptionCalc_Data()
		{
			this.TranCode = (int)TTUserTracking.OptionCalc_Data;
		}
		#endregion ctor
	}
	#endregion UATOptionCalc_Data

	#region UATSpanCalc
	/// <summary>
	/// UATSpanCalc
	/// </summary>
	public class UATSpanCalc : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSpanCalc()
		{
			this.TranCode = (int)TTUserTracking.SpanCalc;
		}
		#endregion ctor
	}
	#endregion UATSpanCalc

	#region UATSpanCalc_Data
	/// <summary>
	/// UATSpanCalc_Data
	/// </summary>
	public class UATSpanCalc_Data : UATHeader
	{
		public string Records;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSpanCalc_Data()
		{
			this.TranCode = (int)TTUserTracking.SpanCalc_Data;
		}
		#endregion ctor
	}
	#endregion UATSpanCalc_Data

	#region UATFeelItSayIt
	/// <summary>
	/// UATFeelItSayIt
	/// </summary>
	public class UATFeelItSayIt : UATHeader
	{
		public bool IsHappy;
		public string ShareType;
		public string Rating;
		public string Comment;
		public string Email;
		public string PhoneNo;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATFeelItSayIt()
		{
			this.TranCode = (int)TTUserTracking.FeelItSayIt;
		}
		#endregion ctor
	}
	#endregion UATFeelItSayIt

	#region UATTellAFriend
	/// <summary>
	/// UATTellAFriend
	/// </summary>
	public class UATTellAFriend : UATHeader
	{
		public string MailIDs;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATTellAFriend()
		{
			this.TranCode = (int)TTUserTracking.TellAFriend;
		}
		#endregion ctor
	}
	#endregion UATTellAFriend

	#region UATScanner
	/// <summary>
	/// UATScanner
	/// </summary>
	public class UATScanner : UATHeader
	{
		public string LayoutName;
		public bool IsIgniteUser;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATScanner()
		{
			this.TranCode = (int)TTUserTracking.Scanner;
		}
		#endregion ctor
	}
	#endregion UATScanner

	#region UATScanner_Data
	/// <summary>
	/// UATScanner_Data
	/// </summary>
	public class UATScanner_Data : UATHeader
	{
		public string ScanID;
		public string Predefined;
		public string Status;
		public bool IsIgniteUser;
		public string TimeFrame;
		public bool IsAllCriteria;
		public string ScanName;
		public string TradeType;
		public List<string> LstConditions;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATScanner_Data()
		{
			this.TranCode = (int)TTUserTracking.Scanner_Data;
		}
		#endregion ctor
	}
	#endregion UATScanner_Data

	#region UATTools
	/// <summary>
	/// UATTools
	/// </summary>
	public class UATTools : UATHeader
	{
		public string LayoutName;
		public int SubTranCode;
		public string Data;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATTools()
		{
			this.TranCode = (int)TTUserTracking.Tools;
		}
		#endregion ctor
	}
	#endregion UATTools

	#region UATLearnSection
	/// <summary>
	/// UATLearnSection
	/// </summary>
	public class UATLearnSection : UATHeader
	{
		public string Source;
		public string Url;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATLearnSection()
		{
			this.TranCode = (int)TTUserTracking.LearnSection;
		}
		#endregion ctor
	}
	#endregion UATLearnSection

	#region UATPriceAlert
	/// <summary>
	/// UATPriceAlert
	/// </summary>
	public class UATPriceAlert : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATPriceAlert()
		{
			this.TranCode = (int)TTUserTracking.PriceAlert;
		}
		#endregion ctor
	}
	#endregion UATPriceAlert

	#region UATPriceAlert_Data
	/// <summary>
	/// UATPriceAlert_Data
	/// </summary>
	public class UATPriceAlert_Data : UATHeader
	{
		public string ScripInfo;
		public string Condition;
		public string Price;
		public string Message;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATPriceAlert_Data()
		{
			this.TranCode = (int)TTUserTracking.PriceAlert_Data;
		}
		#endregion ctor
	}
	#endregion UATPriceAlert_Data

	#region UATLayOut
	/// <summary>
	/// UATLayOut
	/// </summary>
	public class UATLayOut : UATHeader
	{
		public string Name; // Name.Craiteria
		public string LayoutFile;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATLayOut()
		{
			this.TranCode = (int)TTUserTracking.Layout;
		}
		#endregion ctor
	}
	#endregion UATPriceAlert_Data
	#region UATMarketSummary
	/// <summary>
	/// UATMarketSummary
	/// </summary>
	public class UATMarketSummary : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketSummary()
		{
			this.TranCode = (int)TTUserTracking.MarketSummary;
		}
		#endregion ctor
	}
	#endregion UATMarketSummary

	#region UATMarketSummary_Basic
	/// <summary>
	/// UATMarketSummary_Basic
	/// </summary>
	public class UATMarketSummary_Basic : UATHeader
	{
		public string Exchange;
		public string Filter;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketSummary_Basic()
		{
			this.TranCode = (int)TTUserTracking.MarketSummary_Basic;
		}
		#endregion ctor
	}
	#endregion UATMarketSummary_Basic

	#region UATMarketSummary_Advanced
	/// <summary>
	/// UATMarketSummary_Advanced
	/// </summary>
	public class UATMarketSummary_Advanced : UATHeader
	{
		public string Exchange;
		public string Index;
		public string Condition;
		public string SubCondition;
		public string Interval;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketSummary_Advanced()
		{
			this.TranCode = (int)TTUserTracking.MarketSummary_Advance;
		}
		#endregion ctor
	}
	#endregion UATMarketSummary_Advanced

	#region UATDyMarketSummary
	/// <summary>
	/// UATDyMarketSummary
	/// </summary>
	public class UATDyMarketSummary : UATHeader
	{
		public string LayoutName;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATDyMarketSummary()
		{
			this.TranCode = (int)TTUserTracking.DyMarketSummary;
		}
		#endregion ctor
	}
	#endregion UATDyMarketSummary

	#region UATDyMarketSummaryData
	/// <summary>
	/// UATDyMarketSummaryData
	/// </summary>
	public class UATDyMarketSummaryData : UATHeader
	{
		public string Exchange;
		public bool IsHigh;
		public bool IsLow;
		public bool ISltq;
		public bool IsValue;
		public float Value;
		public float LTQVal;
		public bool IsAND;
		public bool IsOR;
		public bool IsRemoveEnabled;
		public bool IsEditEnabled;
		public bool IsExpression;
		public string CName;
		public bool IsPriceGainer;
		public float PriceGainerVal;
		public bool IsPriceLosser;
		public float PriceLosserVal;
		public bool IsNewHigh;
		public bool IsNewLow;
		public bool Is52WeekWeekHigh;
		public bool Is52WeekWeekLow;
		public bool IsVolAboveOneWeek;
		public bool IsVolAboveTwoWeek;
		public bool IsUpperCircuit;
		public bool IsLowerCircuit;
		public bool IsOIspurt;
		public float OIspurtVal;
		public bool IsOIdown;
		public float OIdownVal;
		public bool IsIVgreater;
		public float IVgreaterVal;
		public bool IsIVLesser;
		public float IVLesserVal;
		public bool IsTrending;
		public bool IsRecoverFromDaysLow;
		public bool IsFallFromDaysHigh;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATDyMarketSummaryData()
		{
			this.TranCode = (int)TTUserTracking.Log_DyMarketSummaryData;
		}
		#endregion ctor
	}
	#endregion UATDyMarketSummaryData

	#region UATMarketDepth
	/// <summary>
	/// UATMarketDepth
	/// </summary>
	public class UATMarketDepth : UATHeader
	{
		public string LayoutName;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketDepth()
		{
			this.TranCode = (int)TTUserTracking.MarketDepth;
		}
		#endregion ctor
	}
	#endregion UATMarketDepth

	#region UATMarketDepth_Data
	/// <summary>
	/// UATMarketDepth_Data
	/// </summary>
	public class UATMarketDepth_Data : UATHeader
	{
		public string ScripInfo;
		public string SourceModule;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMarketDepth_Data()
		{
			this.TranCode = (int)TTUserTracking.MarketDepth_Data;
		}
		#endregion ctor
	}
	#endregion UATMarketDepth_Data

	#region UATModule
	/// <summary>
	/// UATModule
	/// </summary>
	public class UATModule : UATHeader
	{
		public string Exchanges;
		/// <summary>
		/// This record's constructor sets no TranCode, so it goes out with the default value of 0.
		/// </summary>
		public string IsFromServer;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATModule()
		{
		}
		#endregion ctor
	}
	#endregion UATModule

	#region UATHeatMap
    /// <summary>
	/// UATHeatMap
	/// </summary>
	public class UATHeatMap : UATHeader
	{
		public string Exchange;
		public string Index;
		public List<MarketWatchItem> lstMKTItems;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATHeatMap()
		{
			this.TranCode = (int)TTUserTracking.HeatMap;
		}
		#endregion ctor
	}
	#endregion UATHeatMap

	#region UATResearch_Reports
	/// <summary>
	/// UATResearch_Open
	/// </summary>
	public class UATResearch_Open : UATHeader
	{
		public string LayoutName;
		public TTModules ReportType;

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public UATResearch_Open(short module)
		{
			// Maps the module number to a tracking code. Any value outside 0 to 6 falls back to
			// Research_Reports.
			switch (module)
			{
				case 0:
					this.TranCode = (int)TTUserTracking.Research_Reports;
					break;
				case 1:
					this.TranCode = (int)TTUserTracking.Research_Charts;
					break;
                case 2:
                    this.TranCode = (int)TTUserTracking.Research_Charts_Trading;
                    break;
                case 3:
                    this.TranCode = (int)TTUserTracking.Research_Report_POA;
                    break;
                case 4:
                    this.TranCode = (int)TTUserTracking.Research_Report_Regulatory;
                    break;
                case 5:
                    this.TranCode = (int)TTUserTracking.Research_Report_Fundamental;
                    break;
                case 6:
                    this.TranCode = (int)TTUserTracking.Research_Report_Others;
                    break;
				default:
					this.TranCode = (int)TTUserTracking.Research_Reports;
					break;
			}
		}
		#endregion ctor
	}
	#endregion

	#region UATResearch_Reports
	/// <summary>
	/// UATResearch_Data
	/// </summary>
	public class UATResearch_Data : UATHeader
	{
		public TTModules ReportType;
		public bool IsExport;

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public UATResearch_Data(short module)
		{
			// Only 0 and 1 set a code. Any other value leaves TranCode at 0.
			switch (module)
			{
				case 0:
					this.TranCode = (int)TTUserTracking.Research_Reports_Data;
					break;
				case 1:
					this.TranCode = (int)TTUserTracking.Research_Charts_Data;
					break;
			}
		}
		#endregion ctor
	}
	#endregion UATResearch_Reports

	#region UATResearchReports
	/// <summary>
	/// UATResearchReports
	/// </summary>
	public class UATResearchReports : UATHeader
	{
		public string LayoutName;
		public string ReportType;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATResearchReports()
		{
			this.TranCode = (int)TTUserTracking.Research_ReportsNDealSlips;
		}
		#endregion ctor
	}
	#endregion UATMarketWatch

	#region UATATCSettingsData
	/// <summary>
	/// UATATCSettingsData
	/// </summary>
	public class UATATCSettingsData : UATHeader
	{
		public bool IsSaveClicked;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATATCSettingsData()
		{
			this.TranCode = (int)TTUserTracking.ATC_Settings_Data;
		}
		#endregion ctor
	}
	#endregion UATATCSettingsData

	#region UATATCWatchData
	/// <summary>
	/// UATATCWatchData
	/// </summary>
	public class UATATCWatchData : UATHeader
	{
		public string ReportType;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATATCWatchData()
		{
			this.TranCode = (int)TTUserTracking.ATC_Watch_Data;
		}
		#endregion ctor
	}
	#endregion UATATCWatchData

	#region UATATCMyActivityData
	/// <summary>
	/// UATATCMyActivityData
	/// </summary>
	public class UATATCMyActivityData : UATHeader
	{
		public string ReportType;
        public string ReportLevel;
		public string ReportParameter;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATATCMyActivityData()
		{
			this.TranCode = (int)TTUserTracking.ATC_MyActivity_Data;
		}
		#endregion ctor
	}
	#endregion UATATCMyActivityData

	#region UATReportOpen
	/// <summary>
	/// UATReportOpen
	/// </summary>
	public class UATReportOpen : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATReportOpen()
		{
			this.TranCode = (int)TTUserTracking.ReportOpen;
		}
		#endregion ctor
	}
	#endregion

	#region UATReportData
	/// <summary>
	/// UATReportData
	/// </summary>
	public class UATReportData : UATHeader
	{
		public string ReportType;
		public Constants.eUserAction UserAction;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATReportData()
		{
			this.TranCode = (int)TTUserTracking.ReportData;
		}
		#endregion ctor
	}
	#endregion

	#region UATCAanalysis
	/// <summary>
	/// UATCAanalysis
	/// </summary>
	public class UATCAanalysis : UATHeader
	{
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATCAanalysis()
		{
			this.TranCode = (int)TTUserTracking.CAanalysis;
		}
		#endregion ctor
	}
	#endregion UATCAanalysis

	#region UATAdminReport
	/// <summary>
	/// UATAdminReport
	/// </summary>
	public class UATAdminReport : UATHeader
	{
		public string ReportType;
		public string Exchange;
		public Constants.eUserAction UserAction;
        #region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATAdminReport()
		{
			this.TranCode = (int)TTUserTracking.AdminReport;
		}
		#endregion ctor
	}
	#endregion

	#region UATNewReport
	/// <summary>
	/// UATNewReport
	/// </summary>
	public class UATNewReport : UATHeader
	{
		public string ReportType;
		public Constants.eUserAction UserAction;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATNewReport()
		{
			this.TranCode = (int)TTUserTracking.NewReport;
		}
		#endregion ctor
	}
	#endregion

	#region UATBulkOrder_Open
	/// <summary>
	/// UATBulkOrder_Open
	/// </summary>
	public class UATBulkOrder_Open : UATHeader
	{
		public string LayoutName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATBulkOrder_Open()
		{
			this.TranCode = (int)TTUserTracking.BulkOrder;
		}
		#endregion ctor
	}
	#endregion UATBulkOrder_Open

	#region UATBulkOrder_Data
	/// <summary>
	/// UAT_BulkOrder_Data
	/// </summary>
	public class UATBulkOrder_Data : UATHeader
	{
		public string ReqID;
		public string SKOrderID;
		public Constants.eBulOrderUserAction UserAction;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATBulkOrder_Data()
		{
			this.TranCode = (int)TTUserTracking.BulkOrder_Data;
		}
		#endregion ctor
	}
	#endregion UAT_BulkOrder_Data

	#region UATOrder_Open
	/// <summary>
	/// UATOrder_Open
	/// </summary>
	public class UATOrder_Open : UATHeader
	{
		public string LayoutName;
		public string ScripName;
		public string OrderType;
		public bool IsShortcutUsed;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATOrder_Open()
		{
			this.TranCode = (int)TTUserTracking.Order_Open;
		}
		#endregion ctor
	}
	#endregion UATOrder_Open

	#region UATOrder_Data
	/// <summary>
	/// UATOrder_Data
	/// </summary>
	public class UATOrder_Data : UATHeader
	{
		public string ReqID;
		public string SKOrderID;
		public string OrderType;
		public string Scrip;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATOrder_Data()
		{
			this.TranCode = (int)TTUserTracking.Order_Data;
		}
		#endregion ctor
	}
	#endregion UATOrder_Data

	#region UATOrderSettings
	/// <summary>
	/// UATOrderSettings
	/// </summary>
	public class UATOrderSettings : UATHeader
	{
		public bool IsOKClicked;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATOrderSettings()
		{
			this.TranCode = (int)TTUserTracking.OrderSettings;
		}
		#endregion ctor
	}
	#endregion UATOrderSettings

	#region UATRSOpen
	/// <summary>
	/// UATRSOpen
	/// </summary>
	public class UATRSOpen : UATHeader
	{
		public string LayoutName;

		#region ctor
		/// <summary>
		/// UATRSOpen
		/// </summary>
		public UATRSOpen()
		{
			this.TranCode = (int)TTUserTracking.RSOpen;
		}
		#endregion ctor
	}
	#endregion

	#region UATRSData
	/// <summary>
	/// UATRSData
	/// </summary>
	public class UATRSData : UATHeader
	{
		public string Parameter;
		public Constants.eRSUserAction UserAction;

		#region ctor

		/// <summary>
		/// UATRSData
		/// </summary>
		public UATRSData()
		{
			this.TranCode = (int)TTUserTracking.RSData;
		}
		#endregion ctor
	}
	#endregion

	#region OTADisclaimer
	/// <summary>
	/// OTADisclaimer
	/// </summary>
	public class OTADisclaimer : UATHeader
	{
		public bool IsAgree;

		#region ctor

		/// <summary>
		/// OTADisclaimer
		/// </summary>
		public OTADisclaimer()
		{
			this.TranCode = (int)TTUserTracking.OTADisclaimer;
		}
		#endregion ctor
	}
	#endregion OTADisclaimer
	#region UATNewsNEvents_Open
	/// <summary>
	/// UATNewsNEvents
	/// </summary>
	public class UATNewsNEvents : UATHeader
	{
		public string LayoutName;
		public TTModules ReportType;

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public UATNewsNEvents(short module)
		{
			// There is no default case, so a value outside 0 to 5 leaves TranCode at 0.
			switch (module)
			{
				case 0:
					this.TranCode = (int)TTUserTracking.News_RBI;
					break;
                case 1:
                    this.TranCode = (int)TTUserTracking.News_RSS_Feed;
                    break;
				case 2:
					this.TranCode = (int)TTUserTracking.News_Calendar;
					break;
                case 3:
                    this.TranCode = (int)TTUserTracking.News_Results;
                    break;
                case 4:
                    this.TranCode = (int)TTUserTracking.News_Economy_Indicators;
                    break;
                case 5:
                    this.TranCode = (int)TTUserTracking.News_Report;
                    break;
			}
		}
		#endregion ctor
	}
	#endregion
	#region UATSaveGlobalMarketWatch
	public class UATSaveGlobalMarketWatch : UATHeader
	{
		public string Caption;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSaveGlobalMarketWatch()
		{
			this.TranCode = (int)TTUserTracking.SaveGlobalMarketWatch;
		}
		#endregion ctor
	}
	#endregion UAT_Save File

	#region UATLoadGlobalMarketWatch
	public class UATLoadGlobalMarketWatch : UATHeader
	{
		public string Caption;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATLoadGlobalMarketWatch()
		{
			this.TranCode = (int)TTUserTracking.LoadGlobalMarketWatch;
		}
		#endregion ctor
	}
	#endregion UATLoadGlobalMarketWatch
	#region ModuleSwitch

	public class NewTopBarData : UATHeader
	{
		public string IndicesList;
		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public NewTopBarData()
		{
			this.TranCode = (int)TTUserTracking.Global_NewTopBarClicked;
		}
		#endregion ctor
	}
	#endregion

	#region AlphaScreenData
	public class AlphaScreenData : UATHeader
	{
		public string Module;
		public string Status;
		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public AlphaScreenData()
		{
			this.TranCode = (int)TTUserTracking.AlphaScreen;
		}
		#endregion ctor
	}
	#endregion

	#region RibbonMenu
	public class RibbonMenu : UATHeader
	{
		public string Status;
		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public RibbonMenu()
		{
			this.TranCode = (int)TTUserTracking.RibbonMenu;
		}
		#endregion ctor
	}
	#endregion

	#region UATSnapToExcel
	public class UATSnapToExcelWithOrder : UATHeader
	{
		public string Name;
		public string Status;
		public string NewSnap;
		public string ScriptNames;
		public string Version;
		public string TimeStamp;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSnapToExcelWithOrder()
		{
			this.TranCode = (int)TTUserTracking.SnapToExcelWithOrder;
			// This timestamp is taken when the record is built, separately from the header's
			// DateTimeTicks, and it goes out inside ChildData.
			TimeStamp = Constants.ExchangeTime.Ticks.ToString();
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion UATSnapToExcel

	#region UATAdvanceOptionChain
	public class UATAdvanceOptionChain : UATHeader
	{
		public string Status;
		public string Version;
		public string TimeStamp;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATAdvanceOptionChain()
		{
			this.TranCode = (int)TTUserTracking.AdvanceOptionChain;
			TimeStamp = Constants.ExchangeTime.Ticks.ToString();
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion UATAdvanceOptionChain

	#region UATPortfolioGreekWatch
	public class UATPortfolioGreekWatch : UATHeader
	{
		public string OpenFrom;
		public string Status;
		public string Version;
		public string TimeStamp;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATPortfolioGreekWatch()
		{
			this.TranCode = (int)TTUserTracking.PortfolioGreekWatch;
			TimeStamp = Constants.ExchangeTime.Ticks.ToString();
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion UATPortfolioGreekWatch

	#region UATSheruAmbibrokerBridge
	public class UATSheruAmbibrokerBridge : UATHeader
	{
		public string Status;
		public string Version;
		public string TimeStamp;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSheruAmbibrokerBridge()
		{
			this.TranCode = (int)TTUserTracking.SheruAmbibrokerBridge;
			TimeStamp = Constants.ExchangeTime.Ticks.ToString();
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion UATPortfolioGreekWatch


	#region UATStatergyMarketWatch
	public class UATStatergyMarketWatch : UATHeader
	{
		public string Status;
		public string Version;
		public string TimeStamp;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATStatergyMarketWatch()
		{
			this.TranCode = (int)TTUserTracking.StatergyMarketWatch;
			TimeStamp = Constants.ExchangeTime.Ticks.ToString();
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion UATStatergyMarketWatch

	#region Open API Tracking
	public class UATAPI : UATHeader
	{
		/// <summary>
		/// An enum field is written into ChildData by its name, not by its number.
		/// </summary>
		public TTUserTracking ModuleName;
		public string Version;

        #region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATAPI()
		{
			this.TranCode = (int)TTUserTracking.OpenAPI;
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion

	public class UATOAlertOrders : UATHeader
	{
		public TTUserTracking ModuleName;
		public int ModuleTranscode;
		public string RequestID;
		public string SheruID; 
		public string Version;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATOAlertOrders()
		{
			this.TranCode = (int)TTUserTracking.Alerts_Order;
			Version = "V1";
		}
		#endregion ctor
	}

	#region UATSmartsearch

	public class UATSmartSearch : UATHeader
	{
		public TTUserTracking ModuleName;
		public string RequestID;
		public string Version;
		public bool IsCommanded;
		public string CommandName;
		public string SearchText;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSmartSearch()
		{
			this.TranCode = (int)TTUserTracking.SmartOrderSearch;
			Version = "V1";
		}
		#endregion ctor
	}

	#endregion

	#region UATMFPage

	public class UATMF : UATHeader
	{
		public string PageName;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATMF()
		{
			this.TranCode = (int)TTUserTracking.MFPlace_Order;
		}
		#endregion ctor
	}


	#endregion UATMFPage


	//Option Chain

	#region UATOptionChain
	/// <summary>
	/// UATOptionChain
	/// </summary>	
	public class UATOptionChain : UATHeader
	{
		public string Segment;              //Segment E/N
		public string ScripName;            //Symbol name
		public string ExpiryDate;           //Symbol expiry
		public int Range;                   //Option chain range         

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public UATOptionChain()
		{
			this.TranCode = (int)TTUserTracking.OptionChain;
		}
		#endregion
	}
	#endregion

	#region UATOptionSheet
	/// <summary>
	/// UATOptionSheet
	/// </summary>	
	public class UATOptionSheet : UATHeader
	{
		public string Segment;              //Segment E/N
		public string ScripName;            //Symbol name
		public string ExpiryDate;           //Symbol expiry
		public int Range;                   //Option chain range

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public UATOptionSheet()
		{
			this.TranCode = (int)TTUserTracking.OptionSheet;
		}
		#endregion
	}
	#endregion

	#region UATrohitScanner
	public class UATRohitScanner : UATHeader
	{
		public string LayoutName;
		public TTModules ReportType;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATRohitScanner()
		{
			this.TranCode = (int)TTUserTracking.ExclusiveScanner;
		}
		#endregion ctor
	}
	#endregion

	#region UATrohitScannerDetail
	public class UATRohitScannerDetail : UATHeader
	{
		public string LayoutName;
		public string Signal;
		public string Indicator;
		public string StockList;
		public TTModules ReportType;

		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATRohitScannerDetail()
		{
			this.TranCode = (int)TTUserTracking.ExclusiveScannerDetail;
		}
		#endregion ctor
	}
	#endregion

	#region UATSplitOrder
	/// <summary>
	/// UATSplitOrder
	/// </summary>
	public class UATSplitOrder : UATHeader
	{
		public string UserType;
		public string CustomerId;
		public string ScripName;
		public string Qty;
		public string Orders;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATSplitOrder()
		{
			this.TranCode = (int)TTUserTracking.SplitOrder;
		}
		#endregion ctor
	}
	#endregion

	#region UATModuleOpenTracker

	/// <summary>
	/// Universal Tracking for opening any window
	/// </summary>
	public class UATModuleOpenTracker : UATHeader
	{
		public string LayoutName;
		#region ctor

		/// <summary>
		/// ctor
		/// </summary>
		public UATModuleOpenTracker(TTUserTracking transCode)
		{
			this.TranCode = (int)transCode;
		}
		#endregion ctor
	}

	#endregion

	#endregion

}
