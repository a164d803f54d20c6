namespace Pelralix.TradeTiger.Global.UAT
{
	public partial class UATDataLog
	{
		/// <summary>
		/// The session's data log: the entry that MainWindow's closing handler keeps (LogDataForUAT) before it logs it.
		/// </summary>
		public static UATDataLog Reference = new UATDataLog();

		/// <summary>
		/// Hands this data log to the tracking queue, as UATLogger.Log does with the other records.
		/// </summary>
		public void LogUATData()
		{
			UATLogger.Log(this);
		}
	}
}
