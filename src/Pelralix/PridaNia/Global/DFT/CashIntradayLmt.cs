/*
 * Holds one set of intraday limit values for a scrip and exchange as a plain mutable record. Each
 * private field is read and written through one matching uppercase property with no validation,
 * conversion or side effects, so callers can fill it in any order and read back exactly what they
 * stored.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global.DFT
{
    using System;

    /// <summary>
    /// Nothing here computes or checks values; any relation between the quantities, positions and
    /// margins must be kept by the code that sets them.
    /// </summary>
    public class CashIntradayLmt
    {
        /// <summary>
        /// Starts as null until SCRIPCODE is set, and no null or empty check is made.
        /// </summary>
        private string scripCode;
        private string exchange;
        /// <summary>
        /// Int64 and long name the same type, so the long properties below expose these fields
        /// without conversion; unset values read as zero.
        /// </summary>
        private Int64 inoq;
        private Int64 inop;
        /// <summary>
        /// A float keeps about seven significant digits, so large values round: 16777217 is stored
        /// as 16777216.
        /// </summary>
        private float osval;
        private float iScripMargin;
        private Int64 mnoq;
        private Int64 mnop;
        private Int64 mposval;
        private float mScripMargin;
        /// <summary>
        /// TOTAL is stored as given and is not derived from the other fields.
        /// </summary>
        private Int64 total;
        private Int64 mpoq;
        private Int64 mpop;
        private Int64 mpposval;
        private float intradayMPlusMar;
        private Int64 emfoq;
        private Int64 emfop;
        private Int64 emfposval;

        public string SCRIPCODE
        {
            get
            {
                return scripCode;
            }

            set
            {
                scripCode = value;
            }
        }

        public string EXCHANGE
        {
            get
            {
                return exchange;
            }

            set
            {
                exchange = value;
            }
        }

        public long INOQ
        {
            get
            {
                return inoq;
            }

            set
            {
                inoq = value;
            }
        }

        public long INOP
        {
            get
            {
                return inop;
            }

            set
            {
                inop = value;
            }
        }

        /// <summary>
        /// Unlike MPOSVAL, which is long, this value is a float, so an expression combining the two
        /// is evaluated in float and can round.
        /// </summary>
        public float OSVAL
        {
            get
            {
                return osval;
            }

            set
            {
                osval = value;
            }
        }

        public float ISCRIPMARGIN
        {
            get
            {
                return iScripMargin;
            }

            set
            {
                iScripMargin = value;
            }
        }

        public long MNOQ
        {
            get
            {
                return mnoq;
            }

            set
            {
                mnoq = value;
            }
        }

        public long MNOP
        {
            get
            {
                return mnop;
            }

            set
            {
                mnop = value;
            }
        }

        public long MPOSVAL
        {
            get
            {
                return mposval;
            }

            set
            {
                mposval = value;
            }
        }

        public float MSCRIPMARGIN
        {
            get
            {
                return mScripMargin;
            }

            set
            {
                mScripMargin = value;
            }
        }

        public long TOTAL
        {
            get
            {
                return total;
            }

            set
            {
                total = value;
            }
        }

        public long MPOQ
        {
            get
            {
                return mpoq;
            }

            set
            {
                mpoq = value;
            }
        }

        public long MPOP
        {
            get
            {
                return mpop;
            }

            set
            {
                mpop = value;
            }
        }

        public long MPPOSVAL
        {
            get
            {
                return mpposval;
            }

            set
            {
                mpposval = value;
            }
        }

        /// <summary>
        /// A float like ISCRIPMARGIN and MSCRIPMARGIN, so the same rounding applies.
        /// </summary>
        public float INTRADAYMPLUSMAR
        {
            get
            {
                return intradayMPlusMar;
            }

            set
            {
                intradayMPlusMar = value;
            }
        }

        public long EMFOQ
        {
            get
            {
                return emfoq;
            }

            set
            {
                emfoq = value;
            }
        }

        public long EMFOP
        {
            get
            {
                return emfop;
            }

            set
            {
                emfop = value;
            }
        }

        /// <summary>
        /// The setter does no range check, so negative values are kept as they are.
        /// </summary>
        public long EMFPOSVAL
        {
            get
            {
                return emfposval;
            }

            set
            {
                emfposval = value;
            }
        }
    }
}
