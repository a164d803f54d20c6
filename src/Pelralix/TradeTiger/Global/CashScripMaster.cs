using A;
using System;
using System.Linq;
using StringTable = Pelralix.TradeTiger.Downloader.StringTable;
namespace Pelralix.TradeTiger.Global
{
	[Serializable]
	public class CashScripMaster : ScripMaster
	{
		private decimal priceTick;

		private string[] aliasName;

		private string oldCompanyName;

		private short scripType;

		private string t_1ScripType;

		public decimal PriceTick
		{
			get
			{
				return this.priceTick;
			}
			// The setter divides by 100, so setting 5 stores 0.05; reading the value and setting
			// it back divides again.
			set
			{
				this.priceTick = value / 100m;
			}
		}

		public string[] AliasName
		{
			get
			{
				return this.aliasName;
			}
			set
			{
				this.aliasName = value;
			}
		}

		public string OldCompanyName
		{
			get
			{
				return this.oldCompanyName;
			}
			set
			{
				this.oldCompanyName = value;
			}
		}

		public short ScripType
		{
			get
			{
				return this.scripType;
			}
			set
			{
				this.scripType = value;
			}
		}

		public string T_1ScripType
		{
			get
			{
				return this.t_1ScripType;
			}
		}

		public string ScripTypeCode { get; set; }

		public string Symbol { get; set; }
		public string TradingSymbol { get { return Symbol; } set { Symbol = value; } }
		public decimal TickSize { get { return PriceTick; } set { PriceTick = value; } }
		/// <summary>The instrument type of the scrip (the option chain reads it beside the derivative types).</summary>
		public string InstType { get; set; }

		/// <summary>Priority of the search match that listed this scrip (set by PriorityList).</summary>
		public string Priority { get; set; }

		public string Series { get; set; }

		public string IndexList { get; set; }

		public string DerivativeType { get; set; }

		public string IsinCode { get; set; }
		public string Expiry { get; set; }
		public int ExchangeInstrumentID { get; set; }

		/// <summary>The scrip's aliases as the company master gives them, for display (BCExchange).</summary>
		public string DisplayAliasInfo { get; set; }

		/// <summary>The scrip's statuses, which the add-scrip search matches its text against (underscores aside).</summary>
		public string[] SCRIP_STATUS { get; set; }

		public string SurvIndCode
		{
			get;
			set;
		}

		public CashScripMaster()
		{
		}

		public CashScripMaster(string exchName, string scripCode, string[] sdata)
		{
			this.ScripCode = scripCode;
			try
			{
				this.ExchangeName = exchName;
				// The check is on the element count, but the symbol is taken from index 0 and the
				// series from index 1.
				if (sdata.Length > 2)
				{
					this.Series = sdata[1].Trim();
					this.Symbol = sdata[0].Trim();
					// The record names no company: the scrip goes by its symbol, and its company name is empty, as
					// the DFT master's shares are until a company record names one.
					this.ScripName = this.Symbol;
					this.CompanyName = string.Empty;
					// Nor does it name the indices the scrip belongs to: its index list is empty (the relative strength
					// page's index pickers read every scrip's list).
					this.IndexList = string.Empty;
				}
			}
			catch (Exception ex)
			{
				EventLogger.Log(GeneralEvents.Reference, null, ex.ToString());
			}
		}

		public CashScripMaster(string exchName, string sdata)
		{
			try
			{
				string[] array = sdata.Split(new char[]
				{
					'|'
				});
				this.ExchangeName = exchName;
				// This tests the raw string length, not the field count, so a short line still
				// reaches the array[5] read, and any exception is logged and swallowed.
				if (sdata.Length > 2)
				{
					this.ScripTypeCode = array[0];
					this.ScripCode = array[1];
					this.Symbol = array[2].Split(new char[]
					{
						' '
					})[0].ToUpper();
					// The symbol comes before the space in field 2 and the series after it; without
					// a space the series stays unset and the remaining fields are still read.
					if (array[2].IndexOf(' ') >= 0)
					{
						this.Series = array[2].Split(new char[]
						{
							' '
						})[1];
					}
					// The company name comes from the line only when the leading type code is 1;
					// otherwise a fixed string is used.
					if (Convert.ToInt16(sdata.Split(new char[]
					{
						'|'
					})[0]) == 1)
					{
						this.CompanyName = array[3].ToUpper();
					}
					else
					{
						this.CompanyName = StringTable.Get(27203);
					}
					if (!string.IsNullOrEmpty(array[4]))
					{
						this.IndexList = string.Concat(array[4], StringTable.Get(24035));
					}
					this.PriceTick = Convert.ToDecimal(array[5]);
					// If field 4 was empty, IndexList is never assigned here and this split
					// depends on its inherited value.
					string[] source = this.IndexList.Split(new char[]
					{
						','
					});
					// T_1ScripType depends on the derivative type and on whether a given index
					// code appears in the comma-separated index list.
					if (this.DerivativeType == StringTable.Get(20473))
					{
						if (source.Contains(StringTable.Get(27210)))
						{
							this.t_1ScripType = StringTable.Get(27221);
						}
						else
						{
							this.t_1ScripType = StringTable.Get(27228);
						}
					}
					else if (this.DerivativeType == StringTable.Get(20491))
					{
						if (source.Contains(StringTable.Get(27233)))
						{
							this.t_1ScripType = StringTable.Get(27221);
						}
						else
						{
							this.t_1ScripType = StringTable.Get(27228);
						}
					}
					else
					{
						this.t_1ScripType = StringTable.Get(27228);
					}
				}
				// Parsed again outside the length check, so a non-numeric first field throws here
				// even for short lines.
				this.ScripType = Convert.ToInt16(sdata.Split(new char[]
				{
					'|'
				})[0]);
				if (array.Length > 6)
				{
					this.OldCompanyName = array[6];
				}
				if (array.Length > 7)
				{
					this.SurvIndCode = array[7];
				}
				if (array.Length > 8)
				{
					this.IsinCode = array[8];
				}
			}
			catch (Exception ex)
			{
				EventLogger.Log(GeneralEvents.Reference, null, ex.ToString());
			}
		}
	}
}
