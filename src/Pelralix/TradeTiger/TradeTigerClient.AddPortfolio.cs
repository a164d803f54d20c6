/*
 * Adds two public-facing members to the partial TradeTigerClient class, and neither holds any
 * statements. Calling either one returns at once, changes no shared client state, and needs no
 * particular order relative to the class's other members.
 */
namespace Pelralix.TradeTiger
{
	using ActiproSoftware.Windows.Controls.Docking;
	using Pelralix.TradeTiger.Chart;
	using Pelralix.TradeTiger.CustomMessageBox;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.Links;
	using Pelralix.TradeTiger.MarketWatch;
	using Pelralix.TradeTiger.OrderReport;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.TradeTigerLayer;
	using Pelralix.TradeTiger.TraderLibrary;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using System.Windows.Threading;
	using Constants = Pelralix.TradeTiger.Global.Constants;

	public sealed partial class TradeTigerClient
	{
		#region MethodsForHeatMap


		#endregion MethodsForHeatMap

		#region MiscellaneousMethods










		#endregion MiscellaneousMethods

		/// <summary>
		/// Method not in use
		/// </summary>
		public void InitilaizeAddNewPortfolio()
		{
		}














		/// <summary>
		/// The body is empty, so neither updateCPR nor scripInformation is read, and a call leaves
		/// client state as it was.
		/// </summary>
		private void UpdateCPRInformation(bool updateCPR, string scripInformation)
		{
		}












	}
}
