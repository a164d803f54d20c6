using System;

namespace TradeTiger
{
	/// <summary>
	/// Old scrip list file (*.scl) of the market watch.
	/// </summary>
	[Serializable]
	public class ScripList
	{
		public ScripMaster[] ScripListcontents;
	}

	/// <summary>
	/// Old mutual-fund scrip list file (*.scl).
	/// </summary>
	[Serializable]
	public class ScripListMF
	{
		public MFScripMaster[] ScripListcontents;
	}

	/// <summary>
	/// One scrip of an old scrip list.
	/// </summary>
	[Serializable]
	public class ScripMaster
	{
		public string EXCHANGENAME;

		public string SCRIPCODE;

		public string SCRIPNAME;
	}

	/// <summary>
	/// One scheme of an old mutual-fund scrip list.
	/// </summary>
	[Serializable]
	public class MFScripMaster
	{
		public string MFNAME;

		public string MFCODE;

		public string SCHEMECODE;

		public string SCHEMENAME;
	}
}
