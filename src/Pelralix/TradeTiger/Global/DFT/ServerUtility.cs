/*
 * Static helpers for building requests. GetUrl maps a TransCode and an optional SubTransCode to an
 * endpoint address read from ServerConstant. GetReportTranCode maps a ReportsName to the
 * SubTransCode used for reports. GetServicePoint adjusts the shared connection settings for a
 * server address. GetIndex finds the position just past the Nth occurrence of a character, and
 * ConvertDFTToTradingStringArray uses reflection to flatten a header and a list of objects into
 * delimited rows. The methods share no state; GetUrl, GetServicePoint, GetReportTranCode and
 * ConvertDFTToTradingStringArray catch exceptions, log them through TTLogger and return an empty,
 * default or null result instead of throwing.
 */
using System;
using System.Linq;

namespace Pelralix.TradeTiger.Global.DFT
{
	/// <summary>
	/// ServerUtility
	/// </summary>
	public static class ServerUtility
	{
		/// <summary>
		/// Construct Request Url
		/// </summary>
		/// <param name="transCode">TransCode</param>
		/// <param name="subTransCode">SubTransCode</param>
		/// <returns>Constructed Url</returns>
		public static string GetUrl(TransCode transCode, SubTransCode subTransCode = SubTransCode.NONE)
		{
			// Starts empty and is returned unchanged whenever no branch below assigns it. Examples
			// are ScripMaster with a sub code other than the three it checks, ChartData or Feed
			// with an unlisted sub code, and any TransCode without a case.
			var url = string.Empty;
			try
			{
				switch (transCode)
				{
					case TransCode.SessionValidator:
						url = ServerConstant.GetSPLoginUrl(); // SessionValidator
						break;
					case TransCode.UAT:
						url = ServerConstant.GetUATUrl();
						break;
					case TransCode.DNTDetails:
						url = ServerConstant.GetLandPageUrl();
						break;
					case TransCode.ScripMaster:
						// Only three sub codes are handled here, so the default argument
						// SubTransCode.NONE leaves url empty.
						if (subTransCode == SubTransCode.SCRIPMASTER)
						{
							url = ServerConstant.GetScripMasterFetch();
						}
						else if (subTransCode == SubTransCode.FO_MAXTRADE_INFO)
						{
							url = ServerConstant.GetFOMaxTradeInfoFetch();
						}
						else if (subTransCode == SubTransCode.SplitOrderFreezeQty)
						{
							url = ServerConstant.GetScripcodeandFreezeQty();
						}
						break;
					case TransCode.Report:
						// Unlisted report sub codes, including NONE, fall to the default branch
						// and get the general reports address; ChartData and Feed have no such
						// default.
						switch (subTransCode)
						{
							case SubTransCode.EQSCRIPMARGIN_REPORT:
								url = ServerConstant.BrokerageCharges();
								break;
							case SubTransCode.EXCHANGETRANSFER_REPORT:
								url = ServerConstant.Limit();
								break;
							case SubTransCode.DPDETAILS_REPORT:
								url = ServerConstant.TradeStatus();
								break;
							case SubTransCode.DPSRDPTOMARGIN_REPORT:
							case SubTransCode.DPSRMARGINTODP_REPORT:
								url = ServerConstant.OrderStatus();
								break;
							case SubTransCode.BIGTOINVEST_REPORT:
							case SubTransCode.BIGTOCNC_REPORT:
								url = ServerConstant.Margin();
								break;
							case SubTransCode.EMFHOLDING_REPORT:
							case SubTransCode.EMFCOLATERAL_REPORT:
								url = ServerConstant.NetPosition();
								break;
							case SubTransCode.CAPITALGAIN_REPORT:
								url = ServerConstant.BenPositions();
								break;
							case SubTransCode.CORPORATEACTIONS_REPORT:
								url = ServerConstant.CorporateActions();
								break;
							case SubTransCode.CHECKSELLDPQTY_REPORT:
								url = ServerConstant.CheckSellDPQty();
								break;
							case SubTransCode.USERSERVICES_FUNDAMENTALS_DATA:
								url = ServerConstant.FundamentalsData();
								break;
							case SubTransCode.USERSERVICES_EMF_ACTIVATION:
								url = ServerConstant.UserServices();
								break;
							case SubTransCode.STOCKSQOFF_REPORT:
								url = ServerConstant.SquareOffFO();
								break;
							case SubTransCode.IPOReports:
							case SubTransCode.OFSReports:
							case SubTransCode.BondReports:
								url = ServerConstant.OrderStatusDetail();
								break;
							case SubTransCode.BASKETORDERRPT:
								url = ServerConstant.BasketOrderReport();
								break;
							default:
								url = ServerConstant.GetReports();
								break;
						}
						break;
					case TransCode.Order:
						// IPO, OFS and bond orders share the GetDPIOrders address, and any other
						// order sub code, including NONE, goes to OrdersApi.
						switch (subTransCode)
						{
							case SubTransCode.IPOOrder:
							case SubTransCode.OFSOrder:
							case SubTransCode.BondOrder:
								url = ServerConstant.GetDPIOrders();
								break;
							case SubTransCode.IPOPendingOrderStatus:
								url = ServerConstant.GetIPOPendingOrderStatus();
								break;
							case SubTransCode.CREATEUPDATEDELETE_BASKETORDER:
								url = ServerConstant.CreateBasketOrder();
								break;
							case SubTransCode.RETRIEVE_BASKETORDER:
							case SubTransCode.RETRIEVEONE_BASKETORDER:
								url = ServerConstant.RetrieveBasketOrder();
								break;
							case SubTransCode.SPANCALC_CNF:
								url = ServerConstant.SPANCALCandCNF();
								break;
							case SubTransCode.SPANCALC_MISPLUS:
								url = ServerConstant.SPANCALCandMISPLUS();
								break;
							case SubTransCode.SPANCALC:
								url = ServerConstant.SPANCALC();
								break;
							case SubTransCode.PRE_OHLC:
								url = ServerConstant.Prnopening();
								break;
							default:
								url = ServerConstant.OrdersApi();
								break;
						}
						break;
					case TransCode.OCF:
						url = ServerConstant.GetOCF();
						break;
					case TransCode.News:
						url = ServerConstant.CompanyEventsService();
						break;
					case TransCode.ChartData:
						switch (subTransCode)
						{
							case SubTransCode.INTRADAY_CHART:
							case SubTransCode.DAILY_CHART:
							case SubTransCode.HISTORY_CHART:
								url = ServerConstant.Chartdata();
								break;
							case SubTransCode.DAILY_FUT_CONTRACT_CHART:
							case SubTransCode.HISTORY_FUT_CONTRACT_CHART:
								url = ServerConstant.ChartdataFuture();
								break;
							case SubTransCode.PIVOT_DATA:
								url = ServerConstant.Pivotdata();
								break;
							case SubTransCode.OI_DATA:
								url = ServerConstant.OIdata();
								break;
							case SubTransCode.IV_DATA:
								url = ServerConstant.IVdata();
								break;
							case SubTransCode.PUTCALL_RATIO:
								url = ServerConstant.PUTCALLRATIO();
								break;
							case SubTransCode.DELIVERY_QTY_PER:
								url = ServerConstant.DeliveryQtyPerc();
								break;
							case SubTransCode.CORPORATEACTION_DATA:
							case SubTransCode.CORPORATEACTION_VERSION_DATA:
								url = ServerConstant.CorporateActions();
								break;
							case SubTransCode.CUSTOM_OI_DATA:
								url = ServerConstant.CustomOIdata();
								break;
							case SubTransCode.VOLATILITY:
								url = ServerConstant.VolatilityData();
								break;
						}
						break;
					case TransCode.Feed:
						switch (subTransCode)
						{
							// PRE_OHLC resolves to Prnopening under both Order and Feed, so either
							// TransCode reaches the same address.
							case SubTransCode.PRE_OHLC:
								url = ServerConstant.Prnopening();
								break;
						}
						break;
					default:
						// Reached only by TransCodes without a case above; the value is logged and
						// url stays empty.
						TTLogger.Log(GeneralEvents.Reference, "GetUrl", $"Invalid Product Code Detected {transCode.ToString()}");
						break;
				}
			}
			catch (Exception e)
			{
				// The only assignments are single getter calls, so an exception from a
				// ServerConstant getter leaves url unassigned and the method returns an empty
				// string.
				TTLogger.Log(GeneralEvents.Reference, "Error occured in GetUrl ", e);
			}
			return url;
		}

		/// <summary>
		/// This Method will give the service point for the server address.
		/// </summary>
		/// <param name="serverAddress">Server Address</param>
		/// <returns>ServicePoint, or null on error</returns>
		internal static System.Net.ServicePoint GetServicePoint(Uri serverAddress)
		{
			try
			{
				// FindServicePoint returns the ServicePoint that ServicePointManager keeps per
				// scheme and host. The Expect100Continue setting below therefore applies to every
				// request sent to that endpoint through it, not only the caller's.
				System.Net.ServicePoint servicePoint = System.Net.ServicePointManager.FindServicePoint(serverAddress);
				servicePoint.Expect100Continue = true;
				return servicePoint;
			}
			catch (Exception exception)
			{
				TTLogger.Log(GeneralEvents.Reference, "Error occured in GetServicePoint", exception);
				// Callers get null on any failure and must check the result before using it.
				return null;
			}
		}

		/// <summary>
		/// This Method will give the report transaction code.
		/// </summary>
		/// <param name="reportsName">Report Name</param>
		/// <returns>SubTransCode</returns>
		public static SubTransCode GetReportTranCode(ReportsName reportsName)
		{
			// Report names without a case, and any failure, leave the result at NONE; Order and
			// NFOrders both map to ORDER_REPORT.
			SubTransCode reportDetail = SubTransCode.NONE;
			try
			{
				switch (reportsName)
				{
					case ReportsName.Order:
					case ReportsName.NFOrders:
						reportDetail = SubTransCode.ORDER_REPORT;
						break;
					case ReportsName.NetPostion:
						reportDetail = SubTransCode.NETPOSTION_REPORT;
						break;
					case ReportsName.DPSR:
						reportDetail = SubTransCode.DPSR_REPORT;
						break;
					case ReportsName.Limit:
						reportDetail = SubTransCode.LIMIT_REPORT;
						break;
					case ReportsName.EMFLimit:
						reportDetail = SubTransCode.EMFLIMIT_REPORT;
						break;
					case ReportsName.NFTradeDetails:
						reportDetail = SubTransCode.NFTRADEDETAIL_REPORT;
						break;
					case ReportsName.NFOrderDetails:
						reportDetail = SubTransCode.NFORDERDETAIL_REPORT;
						break;
					case ReportsName.NCCurLimit:
						reportDetail = SubTransCode.NCCURLIMIT_REPORT;
						break;
					case ReportsName.CommLimit:
						reportDetail = SubTransCode.COMMLIMIT_REPORT;
						break;
					case ReportsName.ClientavailLimit:
						reportDetail = SubTransCode.CLIENT_AVAIL_LIMIT_REPORT;
						break;
					case ReportsName.BigtoInvest:
						reportDetail = SubTransCode.BIGTOINVEST_REPORT;
						break;
					case ReportsName.UnsettledPos:
						reportDetail = SubTransCode.UNSETTLEDPOS_REPORT;
						break;
					case ReportsName.IntradayLimit:
						reportDetail = SubTransCode.INTRADAYLIMIT_REPORT;
						break;
					case ReportsName.NFULWiseMargin:
						reportDetail = SubTransCode.NFULWISEMARGIN_REPORT;
						break;
					case ReportsName.EMFHolding:
						reportDetail = SubTransCode.EMFHOLDING_REPORT;
						break;
					case ReportsName.EMFColateral:
						reportDetail = SubTransCode.EMFCOLATERAL_REPORT;
						break;
					case ReportsName.OrderDetails:
						reportDetail = SubTransCode.ORDERDETAILS_REPORT;
						break;
					case ReportsName.NewTradeDetails:
						reportDetail = SubTransCode.TRADEDETAILS_REPORT;
						break;
					case ReportsName.TrailDetails:
						reportDetail = SubTransCode.TRAILDETAILS_REPORT;
						break;
					case ReportsName.DPDetails:
						reportDetail = SubTransCode.DPDETAILS_REPORT;
						break;
					case ReportsName.DPSRDPtoMargin:
						reportDetail = SubTransCode.DPSRDPTOMARGIN_REPORT;
						break;
					case ReportsName.DPSRMargintoDP:
						reportDetail = SubTransCode.DPSRMARGINTODP_REPORT;
						break;
				}
			}
			catch (Exception e)
			{
				TTLogger.Log(GeneralEvents.Reference, "Error occured in GetReportTranCode", e);
			}
			return reportDetail;
		}

		/// <summary>
		/// Get the Nth index of the given character in a string
		/// </summary>
		/// <param name="fullString">Original String</param>
		/// <param name="findString">Character to be searched for</param>
		/// <param name="fromNthIndex">Index to be searched from</param>
		/// <returns></returns>
		public static int GetIndex(string fullString, char findString, int fromNthIndex)
		{
			var indexFrom = 0;
			// Returns the index just past the Nth occurrence, which equals that occurrence's index
			// plus one. A null fullString throws here, since nothing guards it.
			var index = fullString.IndexOf(findString);
			// -1 is returned only when the character does not occur at all.
			if (index > -1)
			{
				// Worked example: "a,b,c" with ',' and N = 2. The first comma at 1 gives count 1
				// and lastIndex 2. The search from 2 finds 3, so count becomes 2 and lastIndex 4,
				// and 4 is returned on the next pass.
				indexFrom = 1;
				var lastIndex = index + 1;
				// lastIndex is at most one past the final character, so it never exceeds Length
				// and the loop ends only through a return.
				while (lastIndex <= fullString.Length)
				{
					if (indexFrom == fromNthIndex)
					{
						return lastIndex;
					}
					
					var nIndex = fullString.IndexOf(findString, lastIndex);
					// When there are fewer than N occurrences, or N is zero or negative so the
					// count never matches, the search runs out and the position just past the last
					// occurrence is returned.
					if (nIndex > -1)
					{
						indexFrom++;
						lastIndex = nIndex + 1;
					}
					else
						return lastIndex;
				}
			}
			return index;
		}

		/// <summary>
		/// This method will take the epoch millisecond value and round it to 2 decimals.
		/// </summary>
		/// <param name="epochMilliSeconds">Epoch millisec</param>
		/// <returns>Rounded value</returns>
		internal static long GetMilliSeconds2Decimal(long epochMilliSeconds)
		{
			return Convert.ToInt64(decimal.Round(Convert.ToDecimal(epochMilliSeconds), 2));
		}

		/// <summary>
		/// Builds one text: header text, a field delimiter, the column names, then one row per
		/// element of objectlist holding public field values followed by public property values,
		/// with nulls written as empty strings. The text is then split on '|'. Returns null when
		/// the builder is empty or when any step throws.
		/// </summary>
		public static string[] ConvertDFTToTradingStringArray<T>(OrderReportHeader headerData, System.Array objectlist)
		{
			try
			{
				System.Text.StringBuilder Data = new System.Text.StringBuilder();

				Data.Append(headerData.ToString());
				Data.Append(Constants.FieldDelimiter);

				// The same fields and properties arrays drive both the column names and every row,
				// so each value sits in the same position as its name.
				var fields = typeof(T).GetFields();
				var properties = typeof(T).GetProperties();

				//convert header Data to Trading-String
				if (typeof(T).ToString().Equals("MSSTrading.Interfaces.TradingData.OCF.OCFEntity"))
				{
					// Taken only when T's full type name matches the string above exactly. The
					// header then lists field names only and is not followed by a record
					// delimiter.
					Data.Append(System.String.Join(Constants.FieldDelimiter, fields.Select(f => f.Name).ToArray()));
				}
				else
				{
					Data.Append(System.String.Join(Constants.FieldDelimiter, fields.Select(f => f.Name).Concat(properties.Select(f => f.Name)).ToArray<string>()));
					// Only the first character of RecordDelimiter ends each record.
					Data.Append(Constants.RecordDelimiter[0]);
				}

				foreach (object trade in objectlist)
				{
					// Elements of objectlist are not checked against T. One of another type makes
					// GetValue throw, and the catch turns that into a null result.
					Data.Append(System.String.Join(Constants.FieldDelimiter, fields.Select(f => (f.GetValue(trade) ?? "").ToString()).Concat(properties.Select(p => (p.GetValue(trade, null) ?? "").ToString())).ToArray<string>()));
					Data.Append(Constants.RecordDelimiter[0]);
				}

				if (Data.Length > 0)
				{
					return Data.ToString().Split(new char[] { '|' });
				}
				return null;
			}

			catch (Exception e)
			{
				TTLogger.Log(GeneralEvents.Reference, "Error occured in ConvertDFTToTradingStringArray", e);
				return null;
			}
		}
	}
}
