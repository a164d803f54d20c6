using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		public OptionCalculator.OptionCalculatorControl OptionCalculatorWindow
		{
			get
			{
				return this.oOptionCalculatorControl;
			}
			private set
			{
				this.oOptionCalculatorControl = value;
			}
		}



		public CustomerInfo.CustomerInfoControl CustomerInfoWindow
		{
			get
			{
				return this.myProfileControl;
			}
			private set
			{
				this.myProfileControl = value;
			}
		}

		public ResearchCallControl ResearchCallControlWindow
		{
			get
			{
				return this.researchCallWindow;
			}
			private set
			{
				this.researchCallWindow = value;
			}
		}


		public CloseResearchCall CloseResearchCallWindow
		{
			get
			{
				return this.closeResearchCallWindow;
			}
			private set
			{
				this.closeResearchCallWindow = value;
			}
		}

		public Distributor ResearchPopupAlertToolNew
		{
			get
			{
				return this.researchUCCtrlDistributor;
			}
			private set
			{
				this.researchUCCtrlDistributor = value;
			}
		}











	}
}
