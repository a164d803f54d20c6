using StringTable = global::TradeTiger.StringTable;
using System;
using System.Net.NetworkInformation;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Handler for when the order tool window is undocked to float. It makes the floating
		/// container size itself to the order content, then refreshes the layout.
		/// </summary>
		private void OrderWindowFloated(object sender, string windowName, int left, int top)
		{
			try
			{
				TradeTigerClient ttClient = Instance;

				if (ttClient.ToolWndOrder != null)
					ttClient.ToolWndOrder.FloatSizingBehavior = FloatSizingBehavior.SizeToContent;

				// This runs even when ToolWndOrder is null, and then throws a
				// NullReferenceException. The catch only logs the message, without the stack
				// trace.
				ttClient.UpdateOrderWindowContainer(ttClient.ToolWndOrder.Parent as ToolWindowContainer);

				orderWindowControl.UpdateLayout();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(ex.Message);
			}
		}
	}
}
