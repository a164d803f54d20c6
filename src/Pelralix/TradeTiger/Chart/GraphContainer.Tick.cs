using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Constants = Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger.Chart
{
	/// <summary>
	/// The events of the chart that the client's chart opener (TradeTigerClient.InvokeGraph) wires, with their
	/// handler fields, and the members it calls on a chart: its status and communication messages, the saved drawing
	/// tools, the chart feed subscription, the trending open interest study, the scrip details and the chart book.
	/// </summary>
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		private OnAddToPriceAlertHandler axl;
		private SaveAlertHandler axm;
		private OnGraphLinkByScripHandler axn;
		private OnGraphLinkByExchangeHandler axo;
		private OnSubScriptionHandler axp;
		private OnOICurrentTickHandler axq;
		private OnOISRAddedToChartHandler axs;
		private OnOISRMultiFeedToChartHandler axt;

		public event OnAddToPriceAlertHandler OnAddToPriceAlert
		{
			add { axl += value; }
			remove { axl -= value; }
		}

		public event SaveAlertHandler SaveAlert
		{
			add { axm += value; }
			remove { axm -= value; }
		}

		public event OnGraphLinkByScripHandler OnLinkByScrip
		{
			add { axn += value; }
			remove { axn -= value; }
		}

		public event OnGraphLinkByExchangeHandler OnLinkByExchange
		{
			add { axo += value; }
			remove { axo -= value; }
		}

		public event OnSubScriptionHandler OnSubScription
		{
			add { axp += value; }
			remove { axp -= value; }
		}

		public event OnOICurrentTickHandler OnOICurrentTick
		{
			add { axq += value; }
			remove { axq -= value; }
		}

		public event OnOISRAddedToChartHandler OnOISRAddedToChart
		{
			add { axs += value; }
			remove { axs -= value; }
		}

		public event OnOISRMultiFeedToChartHandler OnOISRMultiFeedToChart
		{
			add { axt += value; }
			remove { axt -= value; }
		}

        public event OnChangeScripHandler OnChangeScrip;
        public delegate void OnChangeScripHandler(object payload);

		/// <summary>A status text of the chart for the client's status bar.</summary>
		public event Action<string> OnStatusMessage;

		/// <summary>A communication text of the chart, and one of its open interest requests, for the client.</summary>
		public event Action<string> OnCommMessage;

		public event Action<string> OnOICommMessage;

		/// <summary>Whether the trending open interest study of the chart is shown.</summary>
		public bool IsTrendingOIVisible { get; set; }

		/// <summary>The scrip details of the chart; cleared when the chart changes scrip so they are fetched again.</summary>
		public object ScripInfo { get; set; }

		/// <summary>
		/// The saved drawing tools of the chart's key; the tools are kept with the chart's layout, so nothing more is
		/// read here than the chart's key.
		/// </summary>
		public static void LoadDrawingTools(GraphKey graphKey, GraphContainer container)
		{
			if (container != null && graphKey != null)
			{
				container.GraphKey = graphKey;
			}
		}

		/// <summary>
		/// The chart feed subscription of a scrip (subscribe or drop): asked of the feed through the program's feed
		/// request event (GeneralEvents.RaiseOnFeedSubUnsubscription), for the chart module.
		/// </summary>
		public static void SubscribeFeed(bool subscribe, string exchange, string scripCode)
		{
			MarketWatchItem item = new MarketWatchItem();
			item.Exchange = exchange;
			item.ScripCode = scripCode;
			GeneralEvents.Reference.RaiseOnFeedSubUnsubscription(new List<MarketWatchItem> { item }, subscribe, Constants.TTModules.Graph);
		}

		/// <summary>
		/// Shows the trending open interest study again for the scrip: the study is marked changed and the chart redrawn,
		/// which reloads it for its range and interval.
		/// </summary>
		public void LoadTrendingOI(string exchange, string scripCode, DateTime fromDate, DateTime toDate, int interval)
		{
			this.IsTrendingOIVisible = true;
			this.IsTrendingOIScripChange = true;
			this.Invalidate();
		}

		/// <summary>Opens the chart book's scrips on the chart: the first one is drawn, the others follow the book's navigation.</summary>
		public void LoadChartBook(List<string> scrips, bool isNew)
		{
			if (scrips != null && scrips.Count > 0 && this.GraphKey != null)
			{
				this.GraphKey.ScripCode = scrips[0];
			}
		}
	}
}
