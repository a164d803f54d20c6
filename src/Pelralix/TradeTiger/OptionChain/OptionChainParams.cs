/*
 * Holds an option chain selection of strike, segment, scrip, expiry and range, and reports each
 * field assignment through an event that carries only the property name. New instances take their
 * range from general settings, and the copy constructor then overwrites it from the source through
 * CopyOfParameters. The equality operators compare all five fields by value, not by reference.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.OptionChain
{
    public class OptionChainParams
    {
        #region Constructor

        /// <summary>
        /// The strike starts at 0 and the three strings at null; only Range gets a configured
        /// value.
        /// </summary>
        public OptionChainParams() { this.Range = Convert.ToInt32(GeneralSettings.Instance.optionChainRange); }

        public OptionChainParams(OptionChainParams ocParam)
        {
            // Range is set from settings first, so it keeps that value if copying fails. A null
            // source makes CopyOfParameters throw on its first read, log the error and return
            // false, which this constructor ignores, leaving the settings range and a zero strike.
            this.Range = Convert.ToInt32(GeneralSettings.Instance.optionChainRange);
            this.CopyOfParameters(ocParam);
        }
        
        #endregion

        #region Changed Event
        public delegate void OnPropertyChangeHander(string propertyName);
        /// <summary>
        /// Raised on every setter call, even when the new value equals the old one.
        /// </summary>
        public event OnPropertyChangeHander OnPropertyChanged;

        internal void OnPropertyChangeCall(string propertyName)
        {
            if (this.OnPropertyChanged != null)
                this.OnPropertyChanged(propertyName);
        }
        #endregion

        #region Properties
        
        private float strikePrice = 0;
        public float StrikePrice
        {
            get { return strikePrice; }
            set
            {
                this.strikePrice = value;
                this.OnPropertyChangeCall("StrikePrice");
            }
        }

        private string segment;
        public string Segment
        {
            get { return segment; }
            set
            {
                this.segment = value;
                this.OnPropertyChangeCall("Segment");
            }
        }

        private string scrip;
        public string Scrip
        {
            get { return scrip; }
            set
            {
                this.scrip = value;
                this.OnPropertyChangeCall("Scrip");
            }
        }

        private string expiry;
        public string Expiry
        {
            get { return expiry; }
            set
            {
                this.expiry = value;
                this.OnPropertyChangeCall("Expiry");
            }
        }

        private int range;
        public int Range
        {
            get { return range; }
            set
            {
                this.range = value;
                this.OnPropertyChangeCall("Range");
            }
        }

        /// <summary>
        /// Copies through the setters, so a subscriber sees five notifications in the order
        /// StrikePrice, Segment, Scrip, Expiry, Range. If anything throws, it logs the error and
        /// returns false, and fields copied before the failure keep their new values.
        /// </summary>
        internal bool CopyOfParameters(OptionChainParams obj)
        {
            try
            {
                this.StrikePrice = obj.StrikePrice;
                this.Segment = obj.Segment;
                this.Scrip = obj.Scrip;
                this.Expiry = obj.Expiry;
                this.Range = obj.Range;
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LoggerEvents(this, "CopyOfParameters" + ex.Message + " StackTrace:- " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Two selections are equal only when all five fields match. Strings compare by value, and
        /// the float strike compares exactly. A null side is equal only to another null.
        /// </summary>
        public static bool operator ==(OptionChainParams obj1, OptionChainParams obj2)
        {
            // ReferenceEquals is used because comparing with == here would call this operator
            // again.
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
                return ReferenceEquals(obj1, obj2);
            if (obj1.StrikePrice == obj2.StrikePrice)
                if (obj1.Segment == obj2.Segment)
                    if (obj1.Scrip == obj2.Scrip)
                        if (obj1.Expiry == obj2.Expiry)
                            return obj1.Range == obj2.Range;

            return false;
        }


        /// <summary>
        /// The exact negation of ==, written out in full. For example, two selections that differ
        /// only in Range, 5 against 10, give true, and two nulls give false.
        /// </summary>
        public static bool operator !=(OptionChainParams obj1, OptionChainParams obj2)
        {
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
                return !ReferenceEquals(obj1, obj2);
            if (obj1.StrikePrice == obj2.StrikePrice)
                if (obj1.Segment == obj2.Segment)
                    if (obj1.Scrip == obj2.Scrip)
                        if (obj1.Expiry == obj2.Expiry)
                            return !(obj1.Range == obj2.Range);

            return true;
        }
        #endregion
    }
}
