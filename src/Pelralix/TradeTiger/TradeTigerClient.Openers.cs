using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.XltOption;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger
{
	/// <summary>
	/// The Xlt option calls and management dashboard panes, which MainWindow opens through TradeTigerClient.Reference
	/// (CreateXltOptCallWatchToolWindow, ToolsManagementDashboard_Click).
	/// </summary>
	public sealed partial class TradeTigerClient
	{
		internal void OpenXltOptionCalls(string callType)
		{
			try
			{
				// Each call builds a new window object and replaces the reference held in
				// xltoptCalls. The calls are asked for again (core data, then the calls), and the
				// window takes them as their reply comes in.
				XltOptBusinessObjects.Reference.InitializeLoginRequest();
				xltoptCalls = new XltOptionCalls(callType);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7327), ex);
			}
		}
		internal void CreateManagementDashboard()
		{
			try
			{
				mgtDashBoard = new Management_Dashboard();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7406), ex);
			}
		}
	}
}
