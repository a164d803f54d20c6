/*
 * Holds one month's net profit/loss, built from a two-field row, together with that month's
 * StrategyReport items. The string[] constructor creates LstStrategyReport empty but leaves
 * LstDistributionPL null.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

#endregion

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class Summary : Notifier
    {
        #region PUBLIC PROPERITES
        
        private DateTime month;
        private double netProfitLoss;
        

        /// <summary>
        /// Leaves both lists null and Month at DateTime.MinValue.
        /// </summary>
        public Summary()
        {
        }

        /// <summary>
        ///     INITIALIZE SUMMRAY DATA
        /// </summary>
        /// <param name="data"></param>
        public Summary(string[] data)
        {
            // Field 0 is a timestamp parsed as a 32-bit int, so a larger value throws
            // OverflowException. Field 1 is the net profit/loss, and a missing field throws
            // IndexOutOfRangeException.
            this.month = Utility.ConvertLongTimestampToDateTime(Convert.ToInt32(data[0]));
            this.netProfitLoss = Convert.ToDouble(data[1]);
            this.LstStrategyReport = new ObservableCollection<StrategyReport>();
        }

        /// <summary>
        ///     Gets/Sets Month
        /// </summary>
        public DateTime Month
        {
            get
            {
                return this.month;
            }

            set
            {
                // Month is stored without notification, whereas NetProfitLoss goes through
                // NotifyPropertyChanged.
                this.month = value;
            }
        }

        /// <summary>
        ///     Gets/Sets NetProfitLoss
        /// </summary>
        public double NetProfitLoss
        {
            get
            {
                return this.netProfitLoss;
            }

            set
            {
                NotifyPropertyChanged("NetProfitLoss", ref this.netProfitLoss, value);
            }
        }

        /// <summary>
        ///     Gets/Sets LstStrategyReport
        /// </summary>
        public ObservableCollection<StrategyReport> LstStrategyReport { get; set; }

        /// <summary>
        ///     Gets/Sets LstDistributionPL
        /// </summary>
        public ObservableCollection<DistributionPL> LstDistributionPL { get; set; }

        #endregion
    }
}
