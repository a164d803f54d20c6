/*
 * Holds one alert row: strategy, exchange, scrip and side, the entry, stop-loss and target prices,
 * CMP, status and ratio, plus the price and time at which the alert fired. The class derives from
 * Notifier, but each property only reads or writes its backing field. No setter calls
 * NotifyPropertyChanged, so changing a value raises no change notification.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class Alerts : Notifier
    {
        #region DATA MEMBERS

        private string strategyName;
        private string trading;
        private string exchange;
        private string scripname;
        private string remark;
        private string buysell;
        private double entry;
        private double stoploss;
        private double target;
        private double cmp;
        private string status;
        private string ratio;
        private double alertPrice;
        private DateTime alertDateTime;
        #endregion

        #region PUBLIC PROPERITES

        /// <summary>
        /// Leaves every field at its default: strings are null, the doubles are 0 and AlertDateTime
        /// is DateTime.MinValue. Callers fill the object through the setters.
        /// </summary>
        public Alerts()
        {
        }
        /// <summary>
        ///     Gets/Sets StrategyName
        /// </summary>
        public string StrategyName
        {
            get { return this.strategyName; }
            set { this.strategyName = value; }
        }

        /// <summary>
        ///     Gets/Sets Trading
        /// </summary>
        public string Trading
        {
            get { return this.trading; }
            set { this.trading = value; }
        }

        /// <summary>
        ///     Gets/Sets Exchange
        /// </summary>
        public string Exchange
        {
            get { return this.exchange; }
            set { this.exchange = value; }
        }

        /// <summary>
        ///     Gets/Sets ScripName
        /// </summary>
        public string ScripName
        {
            get { return this.scripname; }
            set { this.scripname = value; }
        }

        /// <summary>
        ///     Gets/Sets Remark
        /// </summary>
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        /// <summary>
        ///     Gets/Sets BuySell
        /// </summary>
        public string BuySell
        {
            get { return this.buysell; }
            set { this.buysell = value; }
        }

        /// <summary>
        ///     Gets/Sets Entry
        /// </summary>
        public double Entry
        {
            get { return this.entry; }
            set { this.entry = value; }
        }

        /// <summary>
        ///     Gets/Sets StopLoss
        /// </summary>
        public double StopLoss
        {
            get { return this.stoploss; }
            set { this.stoploss = value; }
        }
        /// <summary>
        ///     Gets/Sets Target
        /// </summary>
        public double Target
        {
            get { return this.target; }
            set { this.target = value; }
        }

        /// <summary>
        ///     Gets/Sets Status
        /// </summary>
        public string Status
        {
            get { return this.status; }
            // Status is free text. Nothing here compares CMP with Entry, StopLoss or Target to set
            // it.
            set { this.status = value; }
        }

        /// <summary>
        ///     Gets/Sets Ratio
        /// </summary>
        public string Ratio
        {
            // Ratio is stored as a string and is not computed from Entry, StopLoss and Target;
            // whatever the caller sets is returned unchanged.
            get { return this.ratio; }
            set { this.ratio = value; }
        }

        /// <summary>
        ///     Gets/Sets CMP
        /// </summary>
        public double CMP
        {
            get { return this.cmp; }
            set { this.cmp = value; }
        }

        /// <summary>
        ///     Gets/Sets AlertPrice
        /// </summary>
        public double AlertPrice
        {
            // AlertPrice is kept apart from Entry and CMP, and none of the three is derived from
            // the others.
            get { return this.alertPrice; }
            set { this.alertPrice = value; }
        }

        /// <summary>
        ///     Gets/Sets AlertDateTime
        /// </summary>
        public DateTime AlertDateTime
        {
            // A value that was never set reads as DateTime.MinValue, so callers may need to tell
            // it apart from a real alert time.
            get { return this.alertDateTime; }
            set { this.alertDateTime = value; }
        }
        #endregion
    }
}
