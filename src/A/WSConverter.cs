/*
 * Translates between delimited text and the socket request and response types. ConvertToWSRequest
 * splits a '|' line and maps its transaction-code field through ToWSTransCode into a transport
 * code and a request type. ConvertToWSResponse turns a ',' list of scrip tokens into the object
 * chosen by the transport code. ConvertToStruct decodes a byte buffer to text. Each method logs
 * exceptions and returns an empty or default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using static Pelralix.TradeTiger.Global.Constants;

namespace A
{
	internal class WSConverter
	{
		/// <summary>
		/// Decodes from offset 0 and returns the ToString text of the decoded T. A decoding failure
		/// yields an empty string.
		/// </summary>
		public static string ConvertToStruct<T>(byte[] e)
		{
			string result = string.Empty;
			try
			{
				int num = 0;
				result = BSConverter.ConvertToStructPropWS<T>(e, ref num, (string[])null, false, 4, 2, true, true, true).ToString();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("ConvertWSToStruct--->", ex);
			}
			return result;
		}

		/// <summary>
		/// Fields 0 and 1 are ignored. Field 2 names the code, 3 is the request, 4 is the flag and
		/// the optional field 5 is the data. For example "x|y|MarketDepthSubscribe|123|1" gives
		/// DEPTH, Subscribe, Request "123" and Flag true.
		/// </summary>
		public static YUD ConvertToWSRequest(string e)
		{
			YUD result = new YUD();
			try
			{
				string[] array = e.Split(new char[1]
				{
					'|'
				});
				// A line with fewer than five fields leaves the default result unfilled.
				if (array.Length > 4)
				{
					Tuple<WSTransCode, TUD> tuple = ToWSTransCode(Utility.ParseEnumValue<RequestTranCode>(array[2].Trim(), true));
					result.TransCode = tuple.Item1;
					result.RequestType = tuple.Item2;
					result.Request = array[3].Trim();
					// Any value other than exactly "0", such as "00", sets Flag.
					result.Flag = array[4].Trim() != "0";
					if (array.Length > 5)
					{
						result.Data = array[5].Trim();
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("ConvertToWSRequest--->", ex);
			}
			return result;
		}

		/// <summary>
		/// Returns default(T) for codes outside the two cases, when no token yields a pair or a
		/// name, or when Convert.ChangeType cannot turn the list result into T.
		/// </summary>
		internal static T ConvertToWSResponse<T>(WSTransCode e, string i)
		{
			try
			{
				string[] array = i.Split(new char[1]
				{
					','
				});
				switch (e)
				{
				case WSTransCode.BID_OFFER:
				case WSTransCode.DEPTH:
				case WSTransCode.FULL:
				case WSTransCode.GRAPH_HEAD:
				case WSTransCode.GRAPH_DETAIL:
				case WSTransCode.GRAPH_DATA:
				{
					List<ScripData> scripDataList = new List<ScripData>();
					for (int i2 = 0; i2 < array.Length; i2++)
					{
						string[] array2 = new string[2];
						// With '$', "AB$123" gives ("AB","123"). Without it the first two
						// characters are split off, so "AB123" gives the same pair. A token
						// shorter than two characters and without '$' throws, which ends the whole
						// call with default(T).
						array2 = ((!array[i2].Contains("$")) ? new string[2]
						{
							array[i2].Substring(0, 2),
							array[i2].Substring(2)
						} : array[i2].Split(new char[1]
						{
							'$'
						}));
						if (array2 != null && array2.Length > 1)
						{
							string item = array2[0];
							string scripCode = array2[1];
							scripDataList.Add(new ScripData(item, scripCode));
						}
					}
					if (scripDataList.Count > 0)
					{
						return (T)Convert.ChangeType(StockRTData.GetStockRTDatas(scripDataList), typeof(T));
					}
					break;
				}
				case WSTransCode.MKTSTATUS:
				{
					List<string> list = new List<string>();
					for (int i3 = 0; i3 < array.Length; i3++)
					{
						// Only the text before the first '$' is kept, so "X$Y" contributes "X".
						string[] array3 = array[i3].Split(new char[1]
						{
							'$'
						});
						if (array3.Length != 0)
						{
							list.Add(array3[0]);
						}
					}
					if (list.Count > 0)
					{
						return (T)Convert.ChangeType(StockRTData.GetMarketDataList(list), typeof(T));
					}
					break;
				}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("ConvertToWSResponse->", ex);
			}
			return default(T);
		}

		/// <summary>
		/// Index variants share the feed mapping, and any unlisted code gets both enum defaults.
		/// </summary>
		private static Tuple<WSTransCode, TUD> ToWSTransCode(RequestTranCode e)
		{
			try
			{
				switch (e)
				{
				case RequestTranCode.SingleFeedSubscribe:
				case RequestTranCode.MultiFeedSubscribe:
				case RequestTranCode.SingleFeedSubscribeIndex:
				case RequestTranCode.MultiFeedSubscribeIndex:
					return Tuple.Create(WSTransCode.FULL, TUD.Subscribe);
				case RequestTranCode.SingleFeedUnSubscribe:
				case RequestTranCode.MultiFeedUnSubscribe:
				case RequestTranCode.SingleFeedUnSubscribeIndex:
				case RequestTranCode.MultiFeedUnSubscribeIndex:
					return Tuple.Create(WSTransCode.FULL, TUD.UnSubscribe);
				case RequestTranCode.MarketDepthSubscribe:
					return Tuple.Create(WSTransCode.DEPTH, TUD.Subscribe);
				case RequestTranCode.MarketDepthUnSubscribe:
					return Tuple.Create(WSTransCode.DEPTH, TUD.UnSubscribe);
				case RequestTranCode.MWScripAfterSorting:
					return Tuple.Create(WSTransCode.GRAPH_HEAD, TUD.Subscribe);
				case RequestTranCode.MarketStatus:
					return Tuple.Create(WSTransCode.MKTSTATUS, TUD.Subscribe);
				case RequestTranCode.BidOffer:
					return Tuple.Create(WSTransCode.BID_OFFER, TUD.Subscribe);
				}
				return Tuple.Create(default(WSTransCode), default(TUD));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException("ToWSTransCode--->", ex);
				return Tuple.Create(default(WSTransCode), default(TUD));
			}
		}
	}
}
