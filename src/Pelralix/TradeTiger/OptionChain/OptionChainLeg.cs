/*
 * Holds the market data for one option contract, the call or the put side of a strike row, as
 * plain get/set properties over private fields. Its setters raise no change notification. A bound
 * view therefore sees new values only when OptionChainRow's Call or Put property is replaced with
 * another leg.
 */
namespace Pelralix.TradeTiger.OptionChain
{
	internal class OptionChainLeg
	{
		public OptionChainLeg()
		{
		}

		/// <summary>
		/// Integer identifier stored as given, with no range or uniqueness check.
		/// </summary>
		public int Token
		{
			get
			{
				return this.m_Token;
			}
			set
			{
				this.m_Token = value;
			}
		}

		public string Symbol
		{
			get
			{
				return this.m_Symbol;
			}
			set
			{
				this.m_Symbol = value;
			}
		}

		/// <summary>
		/// Prices are single-precision floats, while interest, volume, volatility and quantity are
		/// doubles, so arithmetic that mixes them widens to double.
		/// </summary>
		public float LastTradedPrice
		{
			get
			{
				return this.m_LastTradedPrice;
			}
			set
			{
				this.m_LastTradedPrice = value;
			}
		}

		public float NetChange
		{
			get
			{
				return this.m_NetChange;
			}
			set
			{
				this.m_NetChange = value;
			}
		}

		public float BidPrice
		{
			get
			{
				return this.m_BidPrice;
			}
			set
			{
				this.m_BidPrice = value;
			}
		}

		public float AskPrice
		{
			get
			{
				return this.m_AskPrice;
			}
			set
			{
				this.m_AskPrice = value;
			}
		}

		public double OpenInterest
		{
			get
			{
				return this.m_OpenInterest;
			}
			set
			{
				this.m_OpenInterest = value;
			}
		}

		public double ChangeInOpenInterest
		{
			get
			{
				return this.m_ChangeInOpenInterest;
			}
			set
			{
				this.m_ChangeInOpenInterest = value;
			}
		}

		public double Volume
		{
			get
			{
				return this.m_Volume;
			}
			set
			{
				this.m_Volume = value;
			}
		}

		public double ImpliedVolatility
		{
			get
			{
				return this.m_ImpliedVolatility;
			}
			set
			{
				this.m_ImpliedVolatility = value;
			}
		}

		public double TotalQuantity
		{
			get
			{
				return this.m_TotalQuantity;
			}
			set
			{
				this.m_TotalQuantity = value;
			}
		}

		public CallPutPerformance Performance
		{
			get
			{
				return this.m_Performance;
			}
			set
			{
				this.m_Performance = value;
			}
		}

		private int m_Token;

		private string m_Symbol;

		private float m_LastTradedPrice;

		private float m_NetChange;

		private float m_BidPrice;

		private float m_AskPrice;

		private double m_OpenInterest;

		private double m_ChangeInOpenInterest;

		private double m_Volume;

		private double m_ImpliedVolatility;

		private double m_TotalQuantity;

		private CallPutPerformance m_Performance;
	}
}
