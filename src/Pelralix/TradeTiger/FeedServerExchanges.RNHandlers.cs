/*
 * Handlers on the partial class for events from an RN exchange source; watch actions, tick query
 * results and scrip master version updates are accepted and dropped, and only log messages are
 * passed on.
 */
using System;

using System.Collections.Generic;

using System.Windows;

using System.Windows.Controls;


using System.Windows.Threading;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

using Pelralix.TradeTiger.Chart;

using Pelralix.TradeTiger.DataModel;

using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.MarketDepth;

using Pelralix.TradeTiger.MFMarketWatch;


using Pelralix.TradeTiger.TraderLibrary;

using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger

{
	public partial class FeedServerExchanges
	{








		private void RNExchange_OnActionWatch(object sender, ActionWatchItem item)
		{
		}

		private void RNExchange_OnTickQueryData(object sender, TickQueryData data)
		{
		}



		private void RNExchange_OnScripMasterVersionUpdate(object sender, Constants.ExCode exCode, long version)
		{
		}






		private void RNExchange_OnLogger(object sender, string message)
		{
			// The message goes unchanged to D on the object returned by WBU.A(), with no filtering
			// or formatting here.
			global::A.WBU.A().D(message);
		}





	}
}
