/*
 * Stores seven text values identified by RequestID and hands out shallow copies through
 * ICloneable.
 */
using System;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class SpanCalcResult : ICloneable 
    {
        private String _RequestID;
        private String _ScanRisk;
        private String _Spread;
        private String _AvgNetPositionValue;
        private String _ShortOptionMargin;
        private String _Total;
        private String _GEMargin;

        /// <summary>
        /// Every value stays text, so callers must parse it before doing any arithmetic, and unset
        /// properties are null.
        /// </summary>
        public String RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }
        public String ScanRisk
        {
            get { return _ScanRisk; }
            set { _ScanRisk = value; }
        }
        public String Spread
        {
            get { return _Spread; }
            set { _Spread = value; }
        }
        public String AvgNetPositionValue
        {
            get { return _AvgNetPositionValue; }
            set { _AvgNetPositionValue = value; }
        }
        public String ShortOptionMargin
        {
            get { return _ShortOptionMargin; }
            set { _ShortOptionMargin = value; }
        }

        public String Total
        {
            get { return _Total; }
            set { _Total = value; }
        }
        public String GEMargin
        {
            get { return _GEMargin; }
            set { _GEMargin = value; }
        }

        /// <summary>
        /// MemberwiseClone copies the seven string references. Strings are immutable, so setting a
        /// property on the copy never changes the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
