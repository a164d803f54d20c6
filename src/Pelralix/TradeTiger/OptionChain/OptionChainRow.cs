/*
 * Represents one strike of the option chain, pairing a call leg and a put leg with an exchange
 * name. Exchange, Call and Put raise change notification through Notifier when set. StrikePrice
 * does not, so a binding to it only shows the value present when it was bound.
 */
using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
	internal class OptionChainRow : Notifier
	{
		public OptionChainRow()
		{
		}

		public string Exchange
		{
			get
			{
				return this.m_Exchange;
			}
			set
			{
				this.m_Exchange = value;
				base.NotifyPropertyChanged(XZBB.A(4990));
			}
		}

		public float StrikePrice
		{
			get
			{
				return this.m_StrikePrice;
			}
			set
			{
				this.m_StrikePrice = value;
			}
		}

		public OptionChainLeg Call
		{
			get
			{
				return this.m_Call;
			}
			set
			{
				this.m_Call = value;
				base.NotifyPropertyChanged(XZBB.A(5007));
			}
		}

		public OptionChainLeg Put
		{
			get
			{
				return this.m_Put;
			}
			set
			{
				this.m_Put = value;
				base.NotifyPropertyChanged(XZBB.A(5016));
			}
		}

		private string m_Exchange;

		private float m_StrikePrice;

		private OptionChainLeg m_Call;

		private OptionChainLeg m_Put;
	}
}
