/*
 * A plain serializable record of one customer's position in a scrip, holding buy and sell dates,
 * quantities and rates along with brokerage, net quantity, mark-to-market and booked profit. It
 * has no logic, so nothing links NetQuantity, MTM or BookPL to the other fields; whoever fills it
 * must keep them consistent.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public partial class SessionData
    {
        /// <summary>
        /// Leaves every member at its default value: zero numbers, null strings and
        /// DateTime.MinValue dates.
        /// </summary>
        public SessionData()
        {
        }
        public int SessionID
        {
            get;
            set;
        }
        public string CustomerID
        {
            get;
            set;
        }
        public string Exchange
        {
            get;
            set;
        }
        public string InstrumentType
        {
            get;
            set;
        }
        public int ScripCode
        {
            get;
            set;
        }
        public string ScripName
        {
            get;
            set;
        }
        public DateTime BuyDate
        {
            get;
            set;
        }
        public long BuyQuantity
        {
            get;
            set;
        }
        public decimal BuyRate
        {
            get;
            set;
        }
        public DateTime SellDate
        {
            get;
            set;
        }
        public long SellQuantity
        {
            get;
            set;
        }
        public decimal SellRate
        {
            get;
            set;
        }
        public decimal Brokrage
        {
            get;
            set;
        }
        public long NetQuantity
        {
            get;
            set;
        }
        public decimal MTM
        {
            get;
            set;
        }
        public decimal BookPL
        {
            get;
            set;
        }
        public string PositionType
        {
            get;
            set;
        }
        /// <summary>
        /// Return is held as text, unlike the decimal money fields, and nothing here derives it
        /// from them.
        /// </summary>
        public string Return
        {
            get;
            set;
        }
        public decimal MoneyBlocked
        {
            get;
            set;
        }


    }
}
