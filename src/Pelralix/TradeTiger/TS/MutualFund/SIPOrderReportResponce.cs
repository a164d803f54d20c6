/*
 * Holds one record in a private Dictionary<string, string>, with a flag that IsParsed exposes.
 * Every property getter passes that dictionary and a DUCB.A key to IUCB.A, and every setter passes
 * the same key and the new value to HUCB.A. The parameterless constructor seeds all the keys the
 * properties use. The string constructor starts from an empty dictionary and feeds it from
 * '|'-separated entries. ToString walks the dictionary and writes every pair back out, using the
 * same DUCB.A(370) string that the string constructor tests each entry against.
 */
using System;
using System.Collections.Generic;
using System.Text;
using A;
namespace Pelralix.TradeTiger.TS.MutualFund
{
    public partial class SIPOrderReportResponce
    {
        /// <summary>
        /// Backing field for IsParsed. It is false by default, and the string constructor changes
        /// it through DWCB.A calls on this instance.
        /// </summary>
        private bool isParsed;
        /// <summary>
        /// Created fresh in each constructor and never replaced afterward. It is the only storage
        /// that the properties and ToString work from.
        /// </summary>
        private Dictionary<string, string> values;
        /// <summary>
        /// Each key number seeded here is one that a property below reads, and each property's key
        /// number appears here once. A new instance therefore has an entry for every property
        /// before any setter runs.
        /// </summary>
        public SIPOrderReportResponce()
        {
            values = new Dictionary<string, string>();
            // The keys read by Amount, InitialAmount, InstallmentAmount, Rate, Units and
            // NextInstallmentDate are seeded with DUCB.A(383). All other keys get string.Empty.
            HUCB.A(values, DUCB.A(35), DUCB.A(383));
            HUCB.A(values, DUCB.A(622), string.Empty);
            HUCB.A(values, DUCB.A(2741), string.Empty);
            HUCB.A(values, DUCB.A(2314), string.Empty);
            HUCB.A(values, DUCB.A(2337), string.Empty);
            HUCB.A(values, DUCB.A(1), string.Empty);
            HUCB.A(values, DUCB.A(2360), string.Empty);
            HUCB.A(values, DUCB.A(257), DUCB.A(383));
            HUCB.A(values, DUCB.A(284), DUCB.A(383));
            HUCB.A(values, DUCB.A(2375), string.Empty);
            HUCB.A(values, DUCB.A(2400), string.Empty);
            HUCB.A(values, DUCB.A(218), DUCB.A(383));
            HUCB.A(values, DUCB.A(2945), string.Empty);
            HUCB.A(values, DUCB.A(4430), string.Empty);
            HUCB.A(values, DUCB.A(2964), DUCB.A(383));
            HUCB.A(values, DUCB.A(2973), string.Empty);
            HUCB.A(values, DUCB.A(340), string.Empty);
            HUCB.A(values, DUCB.A(48), string.Empty);
            HUCB.A(values, DUCB.A(2457), string.Empty);
            HUCB.A(values, DUCB.A(871), string.Empty);
            HUCB.A(values, DUCB.A(2480), string.Empty);
            HUCB.A(values, DUCB.A(2495), string.Empty);
            HUCB.A(values, DUCB.A(141), string.Empty);
            HUCB.A(values, DUCB.A(162), string.Empty);
            HUCB.A(values, DUCB.A(187), string.Empty);
            HUCB.A(values, DUCB.A(22), string.Empty);
            HUCB.A(values, DUCB.A(116), string.Empty);
            HUCB.A(values, DUCB.A(4415), string.Empty);
            HUCB.A(values, DUCB.A(3037), string.Empty);
            HUCB.A(values, DUCB.A(3060), string.Empty);
            HUCB.A(values, DUCB.A(2537), string.Empty);
            HUCB.A(values, DUCB.A(2554), DUCB.A(383));
            HUCB.A(values, DUCB.A(414), string.Empty);
            HUCB.A(values, DUCB.A(319), string.Empty);
            HUCB.A(values, DUCB.A(3185), string.Empty);
            HUCB.A(values, DUCB.A(3210), string.Empty);
            HUCB.A(values, DUCB.A(3229), string.Empty);
            // Key 2635 is the one SchName reads. The string constructor passes the same key an
            // empty string after its loop when CWCB.A(this) holds.
            HUCB.A(values, DUCB.A(2635), string.Empty);
        }
        /// <summary>
        /// Builds an instance from a single reply string. Unlike the parameterless constructor, it
        /// runs none of the seeding calls, so values starts empty here.
        /// </summary>
        public SIPOrderReportResponce(string param)
        {
            // The separator array holds only '|', and the loop below visits whatever entries
            // DVCB.A returns for param.
            string[] entries = DVCB.A(param, new char[]
            {
                '|'
            });
            values = new Dictionary<string, string>();
            // The flag is set to false before the loop, so the last value passed to DWCB.A stays
            // false when no entry passes the check below.
            DWCB.A(this, false);
            foreach (string entry in entries)
            {
                try
                {
                    // Entries that fail this check are skipped without touching values or the flag
                    // and without reaching the catch.
                    if (EVCB.A(entry, DUCB.A(370)))
                    {
                        // The entry is split at the first '=' only, so a value may itself
                        // contain '='.
                        string[] pair = entry.Split(new char[]
                        {
                            '='
                        }, 2);
                        // If an entry has no '=', Split returns one element and pair[1] throws
                        // IndexOutOfRangeException. That lands in the catch below.
                        HUCB.A(values, CVCB.A(pair[0]), CVCB.A(pair[1]));
                        // This runs after each accepted entry, so one good entry is enough to
                        // leave the last flag value true, unless a later entry fails.
                        DWCB.A(this, true);
                    }
                }
                catch (Exception ex)
                {
                    // A failure sets the flag back to false even when earlier entries succeeded.
                    DWCB.A(this, false);
                    MUCB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, YUCB.A(DUCB.A(4599), AVCB.A(ex), DUCB.A(503), ZUCB.A(ex)));
                    // The break stops the loop at the first failing entry, so later entries are
                    // never processed. Whatever the earlier entries passed to HUCB.A stays in
                    // values.
                    break;
                }
            }
            // This runs after the loop whether it finished or stopped at a break.
            if (CWCB.A(this))
            {
                HUCB.A(values, DUCB.A(2635), string.Empty);
            }
        }
        /// <summary>
        /// BrowsableAttribute(false) from System.ComponentModel hides the property from property
        /// grids and designers. It does not change what code can read or write.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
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
        public bool IsOrderAvailable { get { return IsParsed; } }
        /// <summary>
        /// Getter and setter use the same key number, 22, so a value set here is read back through
        /// that same key. Every string property below follows this pattern with its own number.
        /// </summary>
        public string SipSeq
        {
            get
            {
                return IUCB.A(values, DUCB.A(22));
            }
            set
            {
                HUCB.A(values, DUCB.A(22), value);
            }
        }
        public string RequestStatus
        {
            get
            {
                return IUCB.A(values, DUCB.A(48));
            }
            set
            {
                HUCB.A(values, DUCB.A(48), value);
            }
        }
        public string TranType
        {
            get
            {
                return IUCB.A(values, DUCB.A(2537));
            }
            set
            {
                HUCB.A(values, DUCB.A(2537), value);
            }
        }
        public string SchName
        {
            get
            {
                return IUCB.A(values, DUCB.A(2635));
            }
            set
            {
                HUCB.A(values, DUCB.A(2635), value);
            }
        }
        public string SchemeType
        {
            get
            {
                return IUCB.A(values, DUCB.A(2495));
            }
            set
            {
                HUCB.A(values, DUCB.A(2495), value);
            }
        }
        /// <summary>
        /// The double properties pass their key's string through FVCB.A on read and their value
        /// through LUCB.A(ref value) on write. The ref refers to the setter's own value parameter,
        /// not to the caller's variable.
        /// </summary>
        public double Amount
        {
            get
            {
                return FVCB.A(IUCB.A(values, DUCB.A(35)));
            }
            set
            {
                HUCB.A(values, DUCB.A(35), LUCB.A(ref value));
            }
        }
        public double InstallmentAmount
        {
            get
            {
                return FVCB.A(IUCB.A(values, DUCB.A(284)));
            }
            set
            {
                HUCB.A(values, DUCB.A(284), LUCB.A(ref value));
            }
        }
        public string FolioNo
        {
            get
            {
                return IUCB.A(values, DUCB.A(2360));
            }
            set
            {
                HUCB.A(values, DUCB.A(2360), value);
            }
        }
        /// <summary>
        /// DateTime properties read through RVCB.A and write through SVCB.A(ref value), each time
        /// on the same key, 116 here.
        /// </summary>
        public DateTime SipStartDate
        {
            get
            {
                return RVCB.A(IUCB.A(values, DUCB.A(116)));
            }
            set
            {
                HUCB.A(values, DUCB.A(116), SVCB.A(ref value));
            }
        }
        public DateTime SipEndDate
        {
            get
            {
                return RVCB.A(IUCB.A(values, DUCB.A(141)));
            }
            set
            {
                HUCB.A(values, DUCB.A(141), SVCB.A(ref value));
            }
        }
        public string SipType
        {
            get
            {
                return IUCB.A(values, DUCB.A(4415));
            }
            set
            {
                HUCB.A(values, DUCB.A(4415), value);
            }
        }
        public string SipFrequency
        {
            get
            {
                return IUCB.A(values, DUCB.A(162));
            }
            set
            {
                HUCB.A(values, DUCB.A(162), value);
            }
        }
        public string SipInstallments
        {
            get
            {
                return IUCB.A(values, DUCB.A(187));
            }
            set
            {
                HUCB.A(values, DUCB.A(187), value);
            }
        }
        public DateTime PrevInstallmentDate
        {
            get
            {
                return RVCB.A(IUCB.A(values, DUCB.A(4430)));
            }
            set
            {
                HUCB.A(values, DUCB.A(4430), SVCB.A(ref value));
            }
        }
        public DateTime NextInstallmentDate
        {
            get
            {
                return RVCB.A(IUCB.A(values, DUCB.A(218)));
            }
            set
            {
                HUCB.A(values, DUCB.A(218), SVCB.A(ref value));
            }
        }
        public DateTime UpdateDate
        {
            get
            {
                return RVCB.A(IUCB.A(values, DUCB.A(414)));
            }
            set
            {
                HUCB.A(values, DUCB.A(414), SVCB.A(ref value));
            }
        }
        public string UpdateUser
        {
            get
            {
                return IUCB.A(values, DUCB.A(319));
            }
            set
            {
                HUCB.A(values, DUCB.A(319), value);
            }
        }
        public string ChannelUser
        {
            get
            {
                return IUCB.A(values, DUCB.A(2337));
            }
            set
            {
                HUCB.A(values, DUCB.A(2337), value);
            }
        }
        /// <summary>
        /// The properties from here on carry Browsable(false), except InitialAmount and SchCode,
        /// which are marked true.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string BranchCode
        {
            get
            {
                return IUCB.A(values, DUCB.A(622));
            }
            set
            {
                HUCB.A(values, DUCB.A(622), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string BrokerID
        {
            get
            {
                return IUCB.A(values, DUCB.A(2741));
            }
            set
            {
                HUCB.A(values, DUCB.A(2741), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string ChannelCode
        {
            get
            {
                return IUCB.A(values, DUCB.A(2314));
            }
            set
            {
                HUCB.A(values, DUCB.A(2314), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string CustomerID
        {
            get
            {
                return IUCB.A(values, DUCB.A(1));
            }
            set
            {
                HUCB.A(values, DUCB.A(1), value);
            }
        }
        /// <summary>
        /// A property with no BrowsableAttribute is browsable by default, so true here behaves the
        /// same as having no attribute.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public double InitialAmount
        {
            get
            {
                return FVCB.A(IUCB.A(values, DUCB.A(257)));
            }
            set
            {
                HUCB.A(values, DUCB.A(257), LUCB.A(ref value));
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string InvestorType
        {
            get
            {
                return IUCB.A(values, DUCB.A(2375));
            }
            set
            {
                HUCB.A(values, DUCB.A(2375), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string MutCode
        {
            get
            {
                return IUCB.A(values, DUCB.A(2400));
            }
            set
            {
                HUCB.A(values, DUCB.A(2400), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string PanNumber
        {
            get
            {
                return IUCB.A(values, DUCB.A(2945));
            }
            set
            {
                HUCB.A(values, DUCB.A(2945), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public double Rate
        {
            get
            {
                return FVCB.A(IUCB.A(values, DUCB.A(2964)));
            }
            set
            {
                HUCB.A(values, DUCB.A(2964), LUCB.A(ref value));
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string ReInvt
        {
            get
            {
                return IUCB.A(values, DUCB.A(2973));
            }
            set
            {
                HUCB.A(values, DUCB.A(2973), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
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
        [System.ComponentModel.Browsable(false)]
        public string RequestType
        {
            get
            {
                return IUCB.A(values, DUCB.A(2457));
            }
            set
            {
                HUCB.A(values, DUCB.A(2457), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string RmCode
        {
            get
            {
                return IUCB.A(values, DUCB.A(871));
            }
            set
            {
                HUCB.A(values, DUCB.A(871), value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string SchCode
        {
            get
            {
                return IUCB.A(values, DUCB.A(2480));
            }
            set
            {
                HUCB.A(values, DUCB.A(2480), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string SwitchFolio
        {
            get
            {
                return IUCB.A(values, DUCB.A(3037));
            }
            set
            {
                HUCB.A(values, DUCB.A(3037), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string SwitchScheme
        {
            get
            {
                return IUCB.A(values, DUCB.A(3060));
            }
            set
            {
                HUCB.A(values, DUCB.A(3060), value);
            }
        }
        [System.ComponentModel.Browsable(false)]
        public double Units
        {
            get
            {
                return KUCB.A(IUCB.A(values, DUCB.A(2554)));
            }
            set
            {
                HUCB.A(values, DUCB.A(2554), LUCB.A(ref value));
            }
        }
        public string AdvisoryCode
        {
            get
            {
                return IUCB.A(values, DUCB.A(3185));
            }
            set
            {
                HUCB.A(values, DUCB.A(3185), value);
            }
        }
        public string AutoSweep
        {
            get
            {
                return IUCB.A(values, DUCB.A(3210));
            }
            set
            {
                HUCB.A(values, DUCB.A(3210), value);
            }
        }
        public string InvestmentAcSerialNo
        {
            get
            {
                return IUCB.A(values, DUCB.A(3229));
            }
            set
            {
                HUCB.A(values, DUCB.A(3229), value);
            }
        }
        /// <summary>
        /// Writes every dictionary pair into a builder from WUCB.A. Any exception inside the try is
        /// sent to MUCB.A and ends in the empty-string return.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = WUCB.A();
            try
            {
                // Dictionary<string, string>.Enumerator is a struct. Passing it by ref to QUCB.A
                // and TUCB.A lets those calls work on this local rather than on a copy.
                Dictionary<string, string>.Enumerator enumerator = UUCB.A(values);
                try
                {
                    while (QUCB.A(ref enumerator))
                    {
                        KeyValuePair<string, string> keyValuePair = TUCB.A(ref enumerator);
                        // For each pair, the builder receives, in order, SUCB.A of the pair, the
                        // DUCB.A(370) string, RUCB.A of the pair and the DUCB.A(373) string. The
                        // nested calls are chained on the value each PUCB.A returns.
                        PUCB.A(PUCB.A(PUCB.A(PUCB.A(builder, SUCB.A(ref keyValuePair)), DUCB.A(370)), RUCB.A(ref keyValuePair)), DUCB.A(373));
                    }
                }
                finally
                {
                    // The finally block disposes the enumerator even when an append throws partway
                    // through the loop.
                    enumerator.Dispose();
                }
                // The result is taken before the NUCB.A call. Strings are immutable, so whatever
                // that call does to the builder cannot change the returned value.
                string result = JUCB.A(builder);
                NUCB.A(builder, 0, OUCB.A(builder));
                return result;
            }
            catch (Exception ex)
            {
                MUCB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, JUCB.A(ex));
            }
            // This is reached only after the catch has run. Callers get an empty string instead of
            // an exception.
            return "";
        }
    }
}
