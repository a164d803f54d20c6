/*
 * Handles the chart's change-scrip command by calling the optional open callback, labelling where
 * the request came from, and logging a user-activity record with the current exchange and symbol.
 */
using Pelralix.TradeTiger.Chart.Properties;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		public void mnuGraph_ChangeScrip_Click(object sender, EventArgs e)
		{
			try
			{
				// onOpenAddScrip is optional; when it is null the activity is still recorded.
				if (this.onOpenAddScrip != null)
				{
					this.onOpenAddScrip();
				}
				// The sender's string form becomes the caller label; only the exact text "Menu
				// Click" is renamed to the chart-window label, and any other value is logged as
				// given.
				this.invokefrom = Convert.ToString(sender);
				if (string.Equals(this.invokefrom, "Menu Click"))
				{
					this.invokefrom = "Chart_Window_Change_Scrip";
				}
				UATChangeScrip uATChangeScrip = new UATChangeScrip();
				uATChangeScrip.Exchange = this.GraphKey.Exchange;
				uATChangeScrip.ScripName = this.GraphKey.Symbol;
				uATChangeScrip.ChartInvokFrom = this.invokefrom;
				Global.UAT.UATLogger.Log(uATChangeScrip);
			}
			catch (Exception ex)
			{
				// Errors, such as a missing GraphKey, are recorded with their stack trace and not
				// rethrown.
				GeneralEvents.Reference.Add(this, string.Concat("Change Scrip:mnuGraph_ChangeScrip_Click: ", ex.Message, Environment.NewLine, ex.StackTrace));
			}
		}
	}
}
