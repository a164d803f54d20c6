/*
 * Turns one row of summary fields for a strategy into report figures: trade counts, net
 * profit/loss, average gain and loss, win and loss percentages and return. The strategy name and
 * trade style are looked up in StrategyMasterDatas.Reference. The string[] constructor writes
 * backing fields directly, so it raises no change notifications. After construction, most
 * properties notify through NotifyPropertyChanged, while Exchange and the public SummaryDate field
 * are plain storage. The constructor starts LstCalls empty for Calls added by callers.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

#endregion

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class StrategyReport : Notifier
    {
        #region PROPERITES

        /// <summary>
        /// Assigned only by the string[] constructor from field 0; the parameterless constructor
        /// leaves it at 0.
        /// </summary>
        public readonly int StrategyID;

        #endregion

        #region DATA MEMBERS

        private string tradeStyle;
        private string strategyName;
        private double netProfitLoss;
        private double strategyPl;

        /// <summary>
        /// The constructor never sets deviation, so Deviation reads 0 until a caller assigns it.
        /// </summary>
        private double deviation;
        private int noOfTrades;
        private int winningTrades;

        /// <summary>
        /// Backs the LossingTrades property.
        /// </summary>
        private int loosingTrades;
        private decimal percentWin;
        private decimal percentLoss;

        private decimal avgGain;
        private decimal avgLoss;

        private decimal returns;

        /// <summary>
        /// A public field rather than a property. The constructor never sets it, and writing to it
        /// calls no NotifyPropertyChanged.
        /// </summary>
        public DateTime SummaryDate;

        /// <summary>
        /// The string[] constructor does not fill exchange.
        /// </summary>
        private string exchange;

        #endregion

        #region PUBLIC PROPERITES

        /// <summary>
        ///     INTIALIZE STRATEGY SUMMARY
        /// </summary>
        public StrategyReport()
        {
        }

        /// <summary>
        ///     INTIALIZE STRATEGY SUMMARY
        /// </summary>
        public StrategyReport(string[] data)
        {
            // Reads fields 0 to 6 and 9, so the row needs at least ten entries. Non-numeric text
            // makes Convert throw FormatException and aborts construction.
            StrategyID = Convert.ToInt32(data[0]);
            // Needs the strategy master data to hold this ID; the lookup result is dereferenced with no null
            // check.
            this.strategyName = StrategyMasterDatas.Reference.GetStrategybyStrategyID(StrategyID).StrategyName;
            // Fields 1 to 3 are the trade, win and loss counts. The later divisions depend on them
            // being positive.
            noOfTrades = Convert.ToInt32(data[1]);
            winningTrades = Convert.ToInt32(data[2]);
            loosingTrades = Convert.ToInt32(data[3]);
            // The averages below treat field 4 as the total over winning trades and field 5 as the
            // total over losing trades. Net is their difference, for example 1500 − 600 = 900.
            this.netProfitLoss = Convert.ToDouble(data[4]) - Convert.ToDouble(data[5]);
            // Field 6 is stored unchanged as StrategyPl, separately from the net computed above.
            this.strategyPl = Convert.ToDouble(data[6]);
            // The averages are only computed when the count is positive, so zero wins or zero
            // losses leave the average at 0 rather than throwing DivideByZeroException. Example:
            // 1500 over 3 wins is 500, and 600 over 2 losses is 300.
            if (winningTrades > 0)
            avgGain = Convert.ToDecimal(data[4]) / Convert.ToDecimal(winningTrades);
            if (loosingTrades > 0)
            avgLoss = Convert.ToDecimal(data[5]) / Convert.ToDecimal(loosingTrades);
            // Field 9 is taken as the return directly; it is not computed from the other fields.
            returns = Convert.ToDecimal(data[9]);
            // With zero trades both percentages stay 0. Example: 3
            // wins of 5 trades gives 60.
            if (noOfTrades > 0)
            this.percentWin = (Convert.ToDecimal(winningTrades) / Convert.ToDecimal(noOfTrades)) * 100;
            // The two percentages are computed separately from the counts, so they add up to 100
            // only when wins plus losses equal the trade count.
            if (noOfTrades > 0)
            this.percentLoss = (Convert.ToDecimal(loosingTrades) / Convert.ToDecimal(noOfTrades)) * 100;
            // The trade style is looked up by the same strategy ID as the name.
            this.tradeStyle = StrategyMasterDatas.Reference.GetTradeNameByStrategyID(StrategyID);
            // Starts empty; the constructor reads no calls from the row.
            this.LstCalls = new ObservableCollection<Calls>();
        }

        /// <summary>
        ///     GET/SET EXCHANGE
        /// </summary>
        public string Exchange
        {
            get { return this.exchange; }
            // Plain storage without NotifyPropertyChanged, unlike the other properties here.
            set { this.exchange = value; }
        }

        /// <summary>
        ///     Gets/Sets TradeStyle
        /// </summary>
        public string TradeStyle
        {
            get
            {
                return this.tradeStyle;
            }

            set
            {
                NotifyPropertyChanged("TradeStyle", ref this.tradeStyle, value);
            }
        }

        /// <summary>
        ///     Gets/Sets StrategyName
        /// </summary>
        public string StrategyName
        {
            get
            {
                return this.strategyName;
            }

            set
            {
                NotifyPropertyChanged("StrategyName", ref this.strategyName, value);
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
        ///     Gets/Sets StrategyPl
        /// </summary>
        public double StrategyPl
        {
            get
            {
                return this.strategyPl;
            }

            set
            {
                NotifyPropertyChanged("StrategyPl", ref this.strategyPl, value);
            }
        }

        /// <summary>
        ///     Gets/Sets Deviation
        /// </summary>
        public double Deviation
        {
            get
            {
                return this.deviation;
            }

            set
            {
                // Until this setter runs, Deviation keeps the 0 left by the constructor.
                NotifyPropertyChanged("Deviation", ref this.deviation, value);
            }
        }

        /// <summary>
        ///     Gets/Sets NoOfTrades
        /// </summary>
        public int NoOfTrades
        {
            get
            {
                return this.noOfTrades;
            }

            set
            {
                NotifyPropertyChanged("NoOfTrades", ref this.noOfTrades, value);
            }
        }

        /// <summary>
        ///     Gets/Sets WinningTrades
        /// </summary>
        public int WinningTrades
        {
            get
            {
                return this.winningTrades;
            }

            set
            {
                NotifyPropertyChanged("WinningTrades", ref this.winningTrades, value);
            }
        }

        /// <summary>
        ///     Gets/Sets LossingTrades
        /// </summary>
        public int LossingTrades
        {
            get
            {
                return this.loosingTrades;
            }

            set
            {
                // The notification name is LossingTrades while the field is loosingTrades. The
                // string must match the property name, not the field.
                NotifyPropertyChanged("LossingTrades", ref this.loosingTrades, value);
            }
        }

        /// <summary>
        ///     Gets/Sets PercentWin
        /// </summary>
        public decimal PercentWin
        {
            get
            {
                return this.percentWin;
            }

            set
            {
                NotifyPropertyChanged("PercentWin", ref this.percentWin, value);
            }
        }

        /// <summary>
        ///     Gets/Sets PercentLoss
        /// </summary>
        public decimal PercentLoss
        {
            get
            {
                return this.percentLoss;
            }

            set
            {
                NotifyPropertyChanged("PercentLoss", ref this.percentLoss, value);
            }
        }

        /// <summary>
        ///     Gets/Sets AvgGain
        /// </summary>
        public decimal AvgGain
        {
            get
            {
                return this.avgGain;
            }

            set
            {
                NotifyPropertyChanged("AvgGain", ref this.avgGain, value);
            }
        }

        /// <summary>
        ///     Gets/Sets AvgLoss
        /// </summary>
        public decimal AvgLoss
        {
            get
            {
                return this.avgLoss;
            }

            set
            {
                NotifyPropertyChanged("AvgLoss", ref this.avgLoss, value);
            }
        }

        /// <summary>
        ///     Gets/Sets Return
        /// </summary>
        public decimal Return
        {
            get
            {
                return this.returns;
            }

            set
            {
                // Notifies under the name Return, although the backing field is returns.
                NotifyPropertyChanged("Return", ref this.returns, value);
            }
        }

        /// <summary>
        ///     Gets/Sets LstCalls
        /// </summary>
        public ObservableCollection<Calls> LstCalls { get; set; }

        #endregion
    }
}
