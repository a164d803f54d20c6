/*
 * Parses one pipe-delimited index record into code, name, group and, when present, field 6.
 */
using System;
namespace Pelralix.TradeTiger.Global
{
	[Serializable]
	public partial class CashIndexMaster
	{
		public string IndexCode
		{
			get;
			set;
		}

		public string IndexName
		{
			get;
			set;
		}

		public string IndexGroup
		{
			get;
			set;
		}

		public string isUserDefind
		{
			get;
			set;
		}

		public CashIndexMaster()
		{
		}

		public CashIndexMaster(string sdata)
		{
			// Fewer than four fields throws, as there is no catch; for example "a|7|ABC def|G"
			// gives code "7", name "ABC", group "G".
			string[] array = sdata.Split(new char[]
			{
				'|'
			});
			this.IndexCode = array[1];
			this.IndexName = array[2].Split(new char[]
			{
				' '
			})[0].ToUpper();
			this.IndexGroup = array[3];
			if (array.Length > 6)
			{
				this.isUserDefind = array[6];
			}
		}
	}
}
