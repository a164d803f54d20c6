namespace Pelralix.TradeTiger
{
	public partial class NCTExchange
	{
		/// <summary>
		/// The kinds of application log line that ParseData writes through GeneralEvents.AddLog and
		/// AddLoggerData.
		/// </summary>
		private static class LogType
		{
			public enum ApplicationLogTypes
			{
				Info,
				Success,
				Error
			}
		}

		/// <summary>
		/// Writes a log-in log line of this link to its logger listeners (OnLogger), with its kind in
		/// front, e.g. "Error: Failed Login Attempt! ...".
		/// </summary>
		private void AddLoggerData(string message, LogType.ApplicationLogTypes logType)
		{
			RaiseOnLogger(logType + ": " + message);
		}
	}
}
