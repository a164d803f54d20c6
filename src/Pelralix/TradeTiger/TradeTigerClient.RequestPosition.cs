/*
 * Forwards a position request string on, logs a trimmed copy of it, then raises a
 * feed-subscription event; a second method creates the confirmation view field lazily, the first
 * time it is needed.
 */
using A;
using FeedStructures;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Ticker;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Markup;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		private void RequestPosition(string e)
		{
			LHU.B(this).A(e, false);
			try
			{
				string text = e;
				// Example: "X|NetPosition|Y" becomes "X||Y"; only the logged copy changes, since e
				// was already passed on unmodified.
				text = text.Replace("|NetPosition", "|");
				text = text.Replace("|D|Position", "|");
				WBU.A().D("[YK]\r\nMarketWatchRequested@1707>>1.16>>GETPOSITION>>userMsg :" + text);
			}
			catch (Exception ex)
			{
				WBU.A().F("Exception in [HC] Method >>  MarketWatchRequested \r\nNative Stack Trace:\r\n" + SDU.A(ex));
			}
			// This sits outside the try, so the subscription event is raised even when building or
			// writing the log message throws.
			VQZ.A(GeneralEvents.Reference, this, "SUBSCRIBE_FEED", false);
		}

		internal void EnsureATViewConfirm()
		{
			// The view is created once; later calls reuse the same instance.
			if (ucATViewConfirm == null)
			{
				ucATViewConfirm = WQZ.A();
			}
		}
	}
}
