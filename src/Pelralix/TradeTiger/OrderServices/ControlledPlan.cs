using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// A trading plan with limits on capital, cash and risk per trade. Risk per trade, risk ratio
    /// and position are kept as strings, so callers must parse them before doing arithmetic. Every
    /// setter except IgniteEnvironment raises PropertyChanged only when the value actually changes.
    /// </summary>
    public class ControlledPlan : IPlan
    {
        #region IPlan Members
        private IgnitePlan enviornment;
        private decimal capitalAllocation;
        private string riskPerTradePercenrage;
        private string igniteRiskRatio;
        private string ignitePosition;

        /// <summary>
        /// This setter raises no change notification, unlike the other plan members.
        /// </summary>
        public IgnitePlan IgniteEnvironment
        {
            get { return enviornment; }
            set { enviornment = value; }
        }

        public decimal CapitalAllocation
        {
            get { return capitalAllocation; }
            set
            {
                if (capitalAllocation != value)
                {
                    capitalAllocation = value;
                    RaisePropertyChanged("CapitalAllocation");
                }
            }
        }

        /// <summary>
        /// The percentage is kept as text, exactly as entered. No range or format is enforced here.
        /// </summary>
        public string RiskPerTradePercenrage
        {
            get { return riskPerTradePercenrage; }
            set
            {
                if (riskPerTradePercenrage != value)
                {
                    riskPerTradePercenrage = value;
                    RaisePropertyChanged("RiskPerTradePercenrage");
                }
            }
        }

        public string IgniteRiskRatio
        {
            get { return igniteRiskRatio; }
            set
            {
                if (igniteRiskRatio != value)
                {
                    igniteRiskRatio = value;
                    RaisePropertyChanged("IgniteRiskRatio");
                }
            }
        }

        public string IgnitePosition
        {
            get { return ignitePosition; }
            set
            {
                if (ignitePosition != value)
                {
                    ignitePosition = value;
                    RaisePropertyChanged("IgnitePosition");
                }
            }
        }

        private decimal cashLimit;
        public decimal CashLimit
        {
            get
            {
                return cashLimit;
            }
            set
            {
                if (cashLimit != value)
                {
                    cashLimit = value;
                    RaisePropertyChanged("CashLimit");
                }
            }
        }

        private string tradingStyle;
        public string TradingStyle
        {
            get { return tradingStyle; }
            set
            {
                if (tradingStyle != value)
                {
                    tradingStyle = value;
                    RaisePropertyChanged("TradingStyle");
                }
            }
        }

        private string riskPerTradeRupees;
        /// <summary>
        /// The amount is kept as text, exactly as entered. No range or format is enforced here.
        /// </summary>
        public string RiskPerTradeRupees
        {
            get { return riskPerTradeRupees; }
            set
            {
                if (riskPerTradeRupees != value)
                {
                    riskPerTradeRupees = value;
                    RaisePropertyChanged("RiskPerTradeRupees");
                }
            }
        }

        #endregion

        #region INotifyProperty Member
        /// <summary>
        /// Starting with an empty delegate means raising the event needs no subscribers.
        /// </summary>
        public  event PropertyChangedEventHandler PropertyChanged = delegate { };
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
