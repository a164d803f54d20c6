/*
 * Parses a pipe-delimited scrip record into type code, scrip code, symbol, series, company name
 * and index list; any exception is logged and leaves the later fields unset.
 */
using A;
using System;
using StringTable = Pelralix.TradeTiger.Downloader.StringTable;
namespace Pelralix.TradeTiger.Global
{
	[Serializable]
	public class CashScripMasterNew : ScripMaster
	{
		public string ScripTypeCode { get; set; }

		public string Symbol { get; set; }

		public string Series { get; set; }

		public string IndexList { get; set; }

		public CashScripMasterNew(string exchName, string sdata)
		{
			try
			{
				string[] array = sdata.Split(new char[]
				{
					'|'
				});
				this.ExchangeName = exchName;
				if (sdata.Length > 2)
				{
					this.ScripTypeCode = array[0];
					this.ScripCode = array[1];
					// Field 2 splits at spaces, so "ABC XY" gives symbol "ABC" and series "XY";
					// without a space the series stays null.
					this.Symbol = array[2].Split(new char[]
					{
						' '
					})[0];
					if (array[2].IndexOf(' ') >= 0)
					{
						this.Series = array[2].Split(new char[]
						{
							' '
						})[1];
					}
					this.CompanyName = array[3].ToUpper();
					// The StringTable 24035 text is appended even when field 4 is empty.
					this.IndexList = string.Concat(array[4], StringTable.Get(24035));
				}
			}
			catch (Exception ex)
			{
				EventLogger.Log(GeneralEvents.Reference, null, ex.ToString());
			}
		}
	}
}
