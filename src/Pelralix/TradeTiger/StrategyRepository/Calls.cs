/*
 * Builds one strategy trade call from a row of string fields. It looks up the strategy, exchange
 * and segment names through StrategyMasterDatas.Reference and works out profit/loss and percent
 * return from the entry and exit prices. The string[] constructor writes most backing fields
 * directly, so most of its assignments raise no notification. After that, the name, date, quantity
 * and price properties notify through NotifyPropertyChanged. ProfitLoss, Return, ExitDate, Remark,
 * AlertStatus and LstAlert are auto-properties without that call.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

#endregion

namespace Pelralix.TradeTiger.StrategyRepository
{
    public class Calls : Notifier
    {
        #region PROPERITES

        /// <summary>
        /// Set only by the string[] constructor from field 0. The parameterless constructor leaves
        /// it at 0, and because it is readonly it cannot change later.
        /// </summary>
        public readonly long StrategyCallID;

        #endregion

        #region DATA MEMBERS

        private int remarkId;
        private DateTime timeStamp;
        private DateTime creationTimeStamp;
        private string exchange;
        private string strategy;
        private string instru;
        private DateTime tradeDate;
        private string scrip;
        private string orderType;
        private long qty;
        private double entryPrice;
        private double exitPrice;
        private double reportedProfitLoss;
        private double reportedReturn;

        #endregion

        #region PUBLIC PROPERITES

        /// <summary>
        /// Leaves StrategyCallID at 0 and LstAlert null; only the string[] constructor creates the
        /// alert list.
        /// </summary>
        public Calls()
        {
        }

        /// <summary>
        ///     INITIALIZE CALLS
        /// </summary>
        /// <param name="data">Trade Call</param>
        public Calls(string[] data)
        {
            // Expects at least 15 fields. Non-numeric text makes Convert throw FormatException,
            // and a short array throws IndexOutOfRangeException, so a malformed row aborts
            // construction. Doubles are parsed with the current culture.
            StrategyCallID = Convert.ToInt64(data[0]);
            // Field 1 is a strategy ID. Its lookup result is used directly, so the ID must exist
            // in the master data.
            this.strategy = StrategyMasterDatas.Reference.GetStrategybyStrategyID(Convert.ToInt32(data[1])).StrategyName;
            // Field 2 is an asset ID used twice: here for the exchange name, and at the end of the
            // constructor for the segment name.
            this.exchange = StrategyMasterDatas.Reference.GetAssetExchangeName(Convert.ToInt32(data[2]));
            this.scrip = data[3];
            // Field 4 is the side code. Exactly "1" maps to "Loss Buy" and any other value to
            // "Profit Sell", and the same test later picks the profit formula. This assignment
            // goes through the OrderType property, so it does call NotifyPropertyChanged.
            this.OrderType = data[4] == "1" ? "Loss Buy" : "Profit Sell";
            this.qty = Convert.ToInt64(data[5]);
            this.entryPrice = Convert.ToDouble(data[6]);
            // An empty field 7 leaves exitPrice at 0, and that zero later skips the profit and
            // return calculation.
            if (data[7] != string.Empty)
                this.exitPrice = Convert.ToDouble(data[7]);
                // Timestamp fields 8, 9, 12 and 13 are parsed as 32-bit ints, so a value above
                // Int32.MaxValue throws OverflowException before it reaches Utility.
                this.tradeDate = Utility.ConvertLongTimestampToDateTime(Convert.ToInt32(data[8]));
                // ExitDate is stored as formatted text only when field 9 is non-empty; otherwise
                // it stays null.
                if (data[9] != string.Empty) this.ExitDate = Utility.ConvertLongTimestampToDateTime(Convert.ToInt32(data[9])).ToString("dd/MM/yy hh:mm:ss");
                this.reportedProfitLoss = Convert.ToDouble(data[10]);
                this.reportedReturn = Convert.ToDouble(data[11]);
                this.timeStamp = Utility.ConvertLongTimestampToDateTime(Convert.ToInt32(data[12]));
                this.creationTimeStamp = Utility.ConvertLongTimestampToDateTime(Convert.ToInt32(data[13]));
                this.remarkId = Convert.ToInt32(data[14]);
                // Profit/loss is filled only when both prices are nonzero, which also keeps a zero
                // entryPrice out of the return division below; otherwise it stays 0. For code "1",
                // entry 100, exit 110 and qty 5 give (110 − 100) × 5 = 50. Any other code gives
                // (100 − 110) × 5 = −50.
                if (this.exitPrice != 0 && entryPrice != 0)
                this.ProfitLoss = data[4] == "1" ? (this.exitPrice - this.entryPrice) * (long)this.Qty : (this.entryPrice - this.exitPrice) * (long)this.Qty;
                // Return is the same price difference as a percentage of entry. The example above
                // gives 10 / 100 × 100 = 10 for code "1" and −10 for any other code.
                if (this.exitPrice != 0 && entryPrice != 0)
                this.Return = data[4] == "1"
                              ? ((this.exitPrice - this.entryPrice) / this.entryPrice) * 100
                              : ((this.entryPrice - this.exitPrice) / this.entryPrice) * 100;
            // Uses field 2 again, this time to look up the segment name.
            this.instru = StrategyMasterDatas.Reference.GetSegmentName(Convert.ToInt32(data[2]));
            // LstAlert starts empty here.
            this.LstAlert = new ObservableCollection<StrategyCall>();
        }

        /// <summary>
        ///     Gets/Sets Exchange
        /// </summary>
        public string Exchange
        {
            get
            {
                return this.exchange;
            }

            set
            {
                // The setter's only storage of the value is this call, which receives the field by
                // reference. The name string must match the property name for listeners to match
                // the change.
                NotifyPropertyChanged("Exchange", ref this.exchange, value);
            }
        }

        /// <summary>
        ///     Gets/Sets Instru
        /// </summary>
        public string Instru
        {
            get
            {
                return this.instru;
            }

            set
            {
                NotifyPropertyChanged("Instru", ref this.instru, value);
            }
        }

        /// <summary>
        ///     Gets/Sets Strategy
        /// </summary>
        public string Strategy
        {
            get
            {
                return this.strategy;
            }

            set
            {
                NotifyPropertyChanged("Strategy", ref this.strategy, value);
            }
        }

        /// <summary>
        ///     Gets/Sets TradeDate
        /// </summary>
        public DateTime TradeDate
        {
            get
            {
                return this.tradeDate;
            }

            set
            {
                NotifyPropertyChanged("TradeDate", ref this.tradeDate, value);
            }
        }

        /// <summary>
        ///     Gets/Sets Scrip
        /// </summary>
        public string Scrip
        {
            get { return this.scrip; }
            set { NotifyPropertyChanged("Scrip", ref this.scrip, value); }
        }

        /// <summary>
        ///     Gets/Sets OrderType
        /// </summary>
        public string OrderType
        {
            get { return this.orderType; }
            set { NotifyPropertyChanged("OrderType", ref this.orderType, value); }
        }

        /// <summary>
        ///     Gets/Sets Qty
        /// </summary>
        public long Qty
        {
            get { return this.qty; }
            set { NotifyPropertyChanged("Qty", ref this.qty, value); }
        }

        /// <summary>
        ///     Gets/Sets EntryPrice
        /// </summary>
        public double EntryPrice
        {
            get { return this.entryPrice; }
            set 
            { 
                NotifyPropertyChanged("EntryPrice", ref this.entryPrice, value);
            }
        }

        /// <summary>
        ///     Gets/Sets ExitPrice
        /// </summary>
        public double ExitPrice
        {
            get { return this.exitPrice; }
            set
            {
                NotifyPropertyChanged("ExitPrice", ref this.exitPrice, value);
            }
        }

        /// <summary>
        ///     Gets/Sets ProfitLoss
        /// </summary>
        public double ProfitLoss { get; set; }

        /// <summary>
        ///     Gets/Sets Return
        /// </summary>
        public double Return { get; set; }

        /// <summary>
        ///     Gets/Sets ExitDate
        /// </summary>
        public string ExitDate { get; set; }

        /// <summary>
        ///     Gets/Sets Remark
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        ///     Gets/Sets AlertStatus
        /// </summary>
        public string AlertStatus { get; set; }

        /// <summary>
        ///     Gets/Sets LstAlert
        /// </summary>
        public ObservableCollection<StrategyCall> LstAlert { get; set; }

        #endregion
    }
}
