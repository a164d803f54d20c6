/*
 * Holds an outgoing record of three string entries in a private Dictionary<string, string>, plus
 * an OrderReportHeader field. The properties read through IUCB.A and write through HUCB.A, each
 * using its own DUCB.A key. ToString writes a prefix built from EWCB.A(this), then every
 * dictionary pair, then a closing DUCB.A(376) string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using A;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.TS.MutualFund
{
    public class TermsnCondition
    {
        private Dictionary<string, string> values;
        /// <summary>
        /// There is no initializer and the constructor does not set this field, so Header is null
        /// until a caller assigns it.
        /// </summary>
        private OrderReportHeader header;
        /// <summary>
        /// Seeds keys 1, 4650 and 319, which are exactly the keys used by CustomerID,
        /// TermsnConditionAccepted and UpdateUser, each with string.Empty.
        /// </summary>
        public TermsnCondition()
        {
            this.values = new Dictionary<string, string>();
            HUCB.A(this.values, DUCB.A(1), string.Empty);
            HUCB.A(this.values, DUCB.A(4650), string.Empty);
            HUCB.A(this.values, DUCB.A(319), string.Empty);
        }
        public OrderReportHeader Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }
        public string CustomerID
        {
            get
            {
                return IUCB.A(this.values, DUCB.A(1));
            }
            set
            {
                HUCB.A(this.values, DUCB.A(1), value);
            }
        }
        public string TermsnConditionAccepted
        {
            get
            {
                return IUCB.A(this.values, DUCB.A(4650));
            }
            set
            {
                HUCB.A(this.values, DUCB.A(4650), value);
            }
        }
        public string UpdateUser
        {
            get
            {
                return IUCB.A(this.values, DUCB.A(319));
            }
            set
            {
                HUCB.A(this.values, DUCB.A(319), value);
            }
        }
        public override string ToString()
        {
            StringBuilder builder = WUCB.A();
            try
            {
                // The prefix from JUCB.A(EWCB.A(this)) is appended before any pair, so it always
                // comes first in the result.
                PUCB.A(builder, JUCB.A(EWCB.A(this)));
                Dictionary<string, string>.Enumerator enumerator = UUCB.A(this.values);
                try
                {
                    while (QUCB.A(ref enumerator))
                    {
                        KeyValuePair<string, string> keyValuePair = TUCB.A(ref enumerator);
                        // Each pair is written in the same order as in the other record types:
                        // SUCB.A of the pair, DUCB.A(370), RUCB.A of the pair, then DUCB.A(373).
                        PUCB.A(PUCB.A(PUCB.A(PUCB.A(builder, SUCB.A(ref keyValuePair)), DUCB.A(370)), RUCB.A(ref keyValuePair)), DUCB.A(373));
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
                // The DUCB.A(376) string is appended once after the last pair. The result is
                // therefore the prefix, the pairs each followed by DUCB.A(373), and then this
                // trailer.
                PUCB.A(builder, DUCB.A(376));
                string result = JUCB.A(builder);
                NUCB.A(builder, 0, OUCB.A(builder));
                return result;
            }
            catch (Exception ex)
            {
                MUCB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, JUCB.A(ex));
            }
            // Returned only after an exception has been passed to MUCB.A, so a failed build yields
            // string.Empty.
            return string.Empty;
        }
    }
}
