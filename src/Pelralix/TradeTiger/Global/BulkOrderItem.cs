/*
 * Holds one bulk order row as named string fields kept in a dictionary, so each property reads or
 * writes its own entry and ToString can write every field in a single loop. The constructor seeds
 * every key the dictionary-backed properties use, so their getters work on a fresh object.
 * RowIndex and OrderType1 live in plain fields outside the dictionary, so ToString never writes
 * them.
 */
using A;
using System;
using System.Collections.Generic;
using System.Text;
using StringTable = Pelralix.TradeTiger.Downloader.StringTable;
namespace Pelralix.TradeTiger.Global
{
	public class BulkOrderItem
	{
		/// <summary>
		/// Maps each field key, taken from StringTable, to its text value; these entries are
		/// exactly what ToString writes, keys and values both.
		/// </summary>
		private Dictionary<string, string> dictionaryContainer;

		/// <summary>
		/// Kept outside dictionaryContainer, like orderType below, so it never appears in
		/// ToString's output.
		/// </summary>
		private string rowIndex;

		private string orderType;

		public BulkOrderItem()
		{
			// Seeds all 22 keys up front: a getter on a key that was never added would throw
			// KeyNotFoundException, so each property relies on its entry existing from
			// construction.
			this.dictionaryContainer = new Dictionary<string, string>();
			this.dictionaryContainer[StringTable.Get(25332)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25349)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(1614)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25372)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25383)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25424)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(27003)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25451)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25468)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25487)] = string.Empty;
			// These four entries (used by TriggerPrice, DisclosedQty, ExecutedQty and
			// ExecutedPrice) start from the StringTable 1338 value rather than an empty string, so
			// an untouched row still carries that value for them in ToString.
			this.dictionaryContainer[StringTable.Get(25510)] = StringTable.Get(1338);
			this.dictionaryContainer[StringTable.Get(25549)] = StringTable.Get(1338);
			this.dictionaryContainer[StringTable.Get(25578)] = StringTable.Get(1338);
			this.dictionaryContainer[StringTable.Get(25622)] = StringTable.Get(1338);
			this.dictionaryContainer[StringTable.Get(25605)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25653)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25672)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25693)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25714)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25737)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25758)] = string.Empty;
			this.dictionaryContainer[StringTable.Get(25781)] = string.Empty;
		}

		/// <summary>
		/// Each dictionary-backed property reads and writes through the indexer with a seeded key,
		/// so a setter replaces the existing value in place and adds no new entry.
		/// </summary>
		public string OrderID
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25332)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25332)] = value;
			}
		}

		public string CustomerID
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25349)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25349)] = value;
			}
		}

		public string S2KID
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(1614)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(1614)] = value;
			}
		}

		public string Token
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25372)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25372)] = value;
			}
		}

		public string ScripSymbol
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25383)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25383)] = value;
			}
		}

		public string ExchangeCode
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25424)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25424)] = value;
			}
		}

		public string SegmentCode
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(27003)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(27003)] = value;
			}
		}

		public string BuySell
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25451)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25451)] = value;
			}
		}

		public string OrderQty
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25468)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25468)] = value;
			}
		}

		public string OrderPrice
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25487)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25487)] = value;
			}
		}

		public string TriggerPrice
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25510)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25510)] = value;
			}
		}

		public string DisclosedQty
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25549)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25549)] = value;
			}
		}

		public string ExecutedQty
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25578)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25578)] = value;
			}
		}

		public string RMSCode
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25605)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25605)] = value;
			}
		}

		public string ExecutedPrice
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25622)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25622)] = value;
			}
		}

		public string CTCLCode
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25653)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25653)] = value;
			}
		}

		public string AfterHour
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25672)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25672)] = value;
			}
		}

		/// <summary>
		/// Unlike OrderType1, this value lives in the dictionary and so is written by ToString.
		/// </summary>
		public string OrderType
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25693)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25693)] = value;
			}
		}

		public string ExpiryDate
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25714)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25714)] = value;
			}
		}

		public string InstrumentType
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25737)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25737)] = value;
			}
		}

		public string OptionType
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25758)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25758)] = value;
			}
		}

		public string StrikePrice
		{
			get
			{
				return this.dictionaryContainer[StringTable.Get(25781)];
			}
			set
			{
				this.dictionaryContainer[StringTable.Get(25781)] = value;
			}
		}

		public string RowIndex
		{
			get
			{
				return this.rowIndex;
			}
			set
			{
				this.rowIndex = value;
			}
		}

		public string OrderType1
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

		/// <summary>
		/// Writes each entry as key, the StringTable 4215 text, value and the 4212 text, in the
		/// dictionary's enumeration order, then drops the final character; any exception is logged
		/// and an empty string returned.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			try
			{
				foreach (KeyValuePair<string, string> item in this.dictionaryContainer)
				{
					stringBuilder.Append(item.Key).Append(StringTable.Get(4215)).Append(item.Value).Append(StringTable.Get(4212));
				}
				// Trims one trailing character left after the last entry; a builder of length zero
				// would make Remove throw, which the catch turns into an empty result.
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				string str = stringBuilder.ToString();
				// Clearing the local builder after copying its text does not affect the string
				// already taken.
				stringBuilder.Remove(0, stringBuilder.Length);
				return str;
			}
			catch (Exception ex)
			{
				EventLogger.Log(GeneralEvents.Reference, this, ex.ToString());
				return "";
			}
		}
	}
}
