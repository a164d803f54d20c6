namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// A plain holder with no checks; no field is derived from another, so rupee risk is not
    /// recalculated when balance, allocation or percentage change.
    /// </summary>
    public class RiskPosition
    {
        double ccBalance;

        TradingStyles tradingStyle;

        double capitalAllo;

        /// <summary>
        /// A float, while the amounts are doubles; mixing them in arithmetic widens the float to
        /// double.
        /// </summary>
        float riskPerTradePercentage;

        double rskPerTradeRuppees;

        public RiskPosition()
        {

        }

        /// <summary>
        /// Gets or Sets Cash and Commodity Balance.
        /// </summary>
        public double CCBalance
        {
            get
            {
                return ccBalance;
            }

            set
            {
                ccBalance = value;
            }
        }
        /// <summary>
        /// Gets or Sets Trading Style.
        /// </summary>
		public TradingStyles MyProperty
        {
            get
            {
                return tradingStyle;
            }
            set
            {
                tradingStyle = value;
            }
        }
        /// <summary>
        /// Gets or Sets Capital Allocation.
        /// </summary>
        public double CapitalAllocation
        {
            get
            {
                return capitalAllo;
            }
            set
            {
                capitalAllo = value;
            }
        }
        /// <summary>
        /// Gets or Sets Risk Per Trade In Percentage.
        /// </summary>
        public float RiskPerTradePercenrage
        {
            get
            {
                return riskPerTradePercentage;
            }
            set
            {
                riskPerTradePercentage = value;
            }
        }
        /// <summary>
        /// Gets or Sets Risk Per trade In Rupees.
        /// </summary>
        public double RiskPerTradeRupees
        {
            get
            {
                return rskPerTradeRuppees;
            }

            set
            {
                rskPerTradeRuppees = value;
            }
        }
    }
}
