/*
 * Builds the text of a commodity bulk order request: the header's text, then each order's text,
 * then the request-level field values held in a dictionary. Header must be set before ToString, or
 * the call logs the exception and returns an empty string. Clone copies the dictionary and the
 * header, but the copy gets an empty Orders list and no Series.
 */
using A;
using System;
using System.Collections.Generic;
using System.Text;
using StringTable = Pelralix.TradeTiger.Downloader.StringTable;
namespace Pelralix.TradeTiger.Global
{
	public class BulkOrderRequestCommodity : ICloneable
	{
		/// <summary>
		/// Request-level fields keyed by StringTable strings; ToString writes only their values,
		/// never the keys.
		/// </summary>
		private Dictionary<string, string> dictionaryContainer;

		private OrderReportHeader header;

		public List<BulkorderItemComm> Orders;

		/// <summary>The series of the one order an API split basket carries (TTAPIBulkOrder); not in ToString.</summary>
		public string Series { get; set; }

		public BulkOrderRequestCommodity()
		{
			this.dictionaryContainer = new Dictionary<string, string>();
			this.Orders = new List<BulkorderItemComm>();
			// Seeds six keys; the MsgrSeperator and MsgrData keys are not seeded, so those getters
			// throw KeyNotFoundException until their setters add the entries, after which ToString
			// writes those values too.
			this.dictionaryContainer[StringTable.Get(27028)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(27047)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(27064)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(27089)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(27114)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(27133)] = string.Empty;
		}

		public OrderReportHeader Header
		{
			get
			{
				return this.header;
			}
			set
			{
				this.header = value;
			}
		}

		public string OrderType
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27028)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27028)] = value;
			}
		}

		public string Exchange
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27047)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27047)] = value;
			}
		}

		public string ChannelCode
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27064)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27064)] = value;
			}
		}

		public string ChannelUser
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27089)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27089)] = value;
			}
		}

		public string DateTime
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27114)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27114)] = value;
			}
		}

		public string ClientType
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27133)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27133)] = value;
			}
		}

		public string MsgrSeperator
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27156)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27156)] = value;
			}
		}

		public string MsgrData
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27183)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27183)] = value;
			}
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			try
			{
				stringBuilder.Append(this.Header.ToString());
				foreach (BulkorderItemComm item in this.Orders)
				{
					// Each order's text is followed by the StringTable 27200 text.
					stringBuilder.Append(item.ToString()).Append(StringTable.Get(27200));
				}
				// With at least one order, the last character after the final order is dropped and
				// the 4209 text appended; with no orders, the field values follow the header
				// directly.
				if (this.Orders.Count > 0)
				{
					stringBuilder.Remove(stringBuilder.Length - 1, 1);
					stringBuilder.Append(StringTable.Get(4209));
				}
				// Values follow the dictionary's enumeration order, each ending with the 4212
				// text, and the 4218 text closes the request.
				foreach (KeyValuePair<string, string> item2 in this.dictionaryContainer)
				{
					stringBuilder.Append(item2.Value).Append(StringTable.Get(4212));
				}
				stringBuilder.Append(StringTable.Get(4218));
				string result = stringBuilder.ToString();
				stringBuilder.Remove(0, stringBuilder.Length);
				return result;
			}
			catch (Exception ex)
			{
				EventLogger.Log(GeneralEvents.Reference, this, ex.ToString());
				return string.Empty;
			}
		}

		public object Clone()
		{
			BulkOrderRequestCommodity bulkOrderRequestCommodity = new BulkOrderRequestCommodity();
			// Copies the entries into a new dictionary, so later writes on either object don't
			// reach the other.
			bulkOrderRequestCommodity.dictionaryContainer = new Dictionary<string, string>(this.dictionaryContainer);
			// A null Header throws here, since Clone has no catch.
			bulkOrderRequestCommodity.Header = (OrderReportHeader)this.Header.Clone();
			return bulkOrderRequestCommodity;
		}
	}
}
