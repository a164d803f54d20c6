/*
 * Holds one reply record in a private Dictionary<string, string>, with a flag that IsParsed
 * exposes. The string constructor fills the dictionary from '|'-separated entries, following the
 * same steps as the SIP order reply but with its own flag call, FWCB.A, and no follow-up step
 * after the loop. CustomerId reads the dictionary directly, while Remarks and TermsnCondition go
 * through IUCB.A. ToString writes every pair in the same format the constructor tests for.
 */
using System;
using System.Collections.Generic;
using System.Text;
using A;
namespace Pelralix.TradeTiger.TS.MutualFund
{
    public class TermsnConditionResponce
    {
        /// <summary>
        /// Backing field for IsParsed. It is false by default, and the string constructor changes
        /// it through FWCB.A calls on this instance.
        /// </summary>
        private bool isParsed;
        private Dictionary<string, string> values;
        /// <summary>
        /// Remarks and TermsnCondition use key numbers 340 and 4650, and both are seeded here. No
        /// property in this class uses key number 4695.
        /// </summary>
        public TermsnConditionResponce()
        {
            values = new Dictionary<string, string>();
            // The seeded keys differ from the ones the properties read. CustomerId reads a key
            // that is not seeded here; its getter gives an empty string until one is set.
            HUCB.A(values, DUCB.A(4695), string.Empty);
            HUCB.A(values, DUCB.A(340), string.Empty);
            HUCB.A(values, DUCB.A(4650), string.Empty);
        }
        /// <summary>
        /// Parses a reply string. It makes no seeding calls, so values starts empty and CustomerId
        /// gives string.Empty until an entry or a setter supplies key 1.
        /// </summary>
        public TermsnConditionResponce(string param)
        {
            string[] entries = DVCB.A(param, new char[]
            {
                '|'
            });
            values = new Dictionary<string, string>();
            // The flag starts false, so the last value passed to FWCB.A stays false when no entry
            // passes the check below.
            FWCB.A(this, false);
            foreach (string entry in entries)
            {
                try
                {
                    if (EVCB.A(entry, DUCB.A(370)))
                    {
                        // The entry is split at the first '=' only, so a value may itself
                        // contain '='.
                        string[] pair = entry.Split(new char[]
                        {
                            '='
                        }, 2);
                        HUCB.A(values, CVCB.A(pair[0]), CVCB.A(pair[1]));
                        // This runs after each accepted entry, so one good entry leaves the last
                        // flag value true unless a later entry fails.
                        FWCB.A(this, true);
                    }
                }
                catch (Exception ex)
                {
                    // On failure, the flag goes back to false and the error is sent to MUCB.A with
                    // its own DUCB.A(4716) text.
                    FWCB.A(this, false);
                    MUCB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, YUCB.A(DUCB.A(4716), AVCB.A(ex), DUCB.A(503), ZUCB.A(ex)));
                    // Processing stops at the first failing entry. Entries handled earlier stay in
                    // values.
                    break;
                }
            }
        }
        public bool IsParsed
        {
            get
            {
                return isParsed;
            }
            set
            {
                isParsed = value;
            }
        }

        /// <summary>
        /// A reply row that carried no key=value pair holds no record.
        /// </summary>
        public bool IsTermsnConditionAvailable { get { return IsParsed; } }
        /// <summary>
        /// CustomerId is the one getter that skips IUCB.A. It uses TryGetValue, so a missing key
        /// yields string.Empty and no exception. Because values is built with the default string
        /// comparer, the key match is ordinal and case-sensitive.
        /// </summary>
        public string CustomerId
        {
            get
            {
                string customerId;
                return values.TryGetValue(DUCB.A(1), out customerId) ? customerId : string.Empty;
            }
            set
            {
                HUCB.A(values, DUCB.A(1), value);
            }
        }
        public string Remarks
        {
            get
            {
                return IUCB.A(values, DUCB.A(340));
            }
            set
            {
                HUCB.A(values, DUCB.A(340), value);
            }
        }
        public string TermsnCondition
        {
            get
            {
                return IUCB.A(values, DUCB.A(4650));
            }
            set
            {
                HUCB.A(values, DUCB.A(4650), value);
            }
        }
        /// <summary>
        /// Writes the pairs with no prefix and no trailer, unlike TermsnCondition. An exception is
        /// passed to MUCB.A and ends in an empty-string return.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = WUCB.A();
            try
            {
                Dictionary<string, string>.Enumerator enumerator = UUCB.A(values);
                try
                {
                    while (QUCB.A(ref enumerator))
                    {
                        KeyValuePair<string, string> keyValuePair = TUCB.A(ref enumerator);
                        PUCB.A(PUCB.A(PUCB.A(PUCB.A(builder, SUCB.A(ref keyValuePair)), DUCB.A(370)), RUCB.A(ref keyValuePair)), DUCB.A(373));
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
                string result = JUCB.A(builder);
                // The result is taken before this call, so whatever NUCB.A does to the builder
                // cannot alter the returned string.
                NUCB.A(builder, 0, OUCB.A(builder));
                return result;
            }
            catch (Exception ex)
            {
                MUCB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, JUCB.A(ex));
            }
            return "";
        }
    }
}
