/*
 * Holds one mutual-fund portfolio record as a dictionary of upper-case keys to text values and
 * exposes those fields as typed properties. A record is built either empty, with every key seeded
 * to a default, or from a '|'-separated list of KEY=value tokens. Every property reads and writes
 * that same dictionary: string fields are stored as given, and numeric fields pass through the
 * Common parse and format helpers. IsParsed records whether the parsing constructor stored at
 * least one pair. ToString writes the dictionary back in the same token form the parsing
 * constructor reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    public class PortfolioResponce
    {
        /// <summary>
        /// Shared by every accessor and by ToString. Which keys it holds depends on the
        /// constructor: the default one seeds every field, while the parsing one holds only the
        /// keys present in the reply.
        /// </summary>
        private Dictionary<string, string> ht_ProtfolioDetails;
        /// <summary>
        /// Stays false after the default constructor. The parsing constructor sets it once a pair
        /// is stored.
        /// </summary>
        private bool b_isParsed;

        /// <summary>
        /// The setter is public, so callers can change the flag without touching the stored pairs.
        /// Browsable(false) hides the property from designer and property-grid tools that read
        /// BrowsableAttribute.
        /// </summary>
        [Browsable(false)]
        public bool IsParsed
        {
            get
            {
                return b_isParsed;
            }

            set
            {
                b_isParsed = value;
            }
        }

        /// <summary>
        /// A reply row that carried no key=value pair holds no record.
        /// </summary>
        public bool IsPortfolioAvailable { get { return IsParsed; } }

        /// <summary>
        /// Seeds each known key so that ToString and the getters see a full record. Numeric fields
        /// start as "0.00" and text fields as empty strings. Because Dictionary.Add throws on a
        /// repeated key, each key may appear only once in this list.
        /// </summary>
        public PortfolioResponce()
        {
            ht_ProtfolioDetails = new Dictionary<string, string>();
            ht_ProtfolioDetails.Add("AGE", String.Empty);
            ht_ProtfolioDetails.Add("AMOUNT", "0.00");
            ht_ProtfolioDetails.Add("ASONDATE", String.Empty);
            ht_ProtfolioDetails.Add("BALUNIT", "0.00");
            ht_ProtfolioDetails.Add("CURAMOUNT", "0.00");
            ht_ProtfolioDetails.Add("DIVRECD", String.Empty);
            ht_ProtfolioDetails.Add("FOLIONO", String.Empty);
            ht_ProtfolioDetails.Add("GAINLOSSL", "0.00");
            ht_ProtfolioDetails.Add("GAINLOSSS", "0.00");
            ht_ProtfolioDetails.Add("INDEXAMT", "0.00");
            ht_ProtfolioDetails.Add("INITAMT", "0.00");
            ht_ProtfolioDetails.Add("INVNAME", String.Empty);
            ht_ProtfolioDetails.Add("LATESTNAV", "0.00");
            ht_ProtfolioDetails.Add("NATURE", String.Empty);
            ht_ProtfolioDetails.Add("NAVDATE", String.Empty);
            ht_ProtfolioDetails.Add("PLBOOKED", "0.00");
            ht_ProtfolioDetails.Add("RATE", "0.00");
            ht_ProtfolioDetails.Add("RETABS", String.Empty);
            ht_ProtfolioDetails.Add("RETCAGR", String.Empty);
            ht_ProtfolioDetails.Add("RETINDABS", String.Empty);
            ht_ProtfolioDetails.Add("RETINDCAGR", String.Empty);
            ht_ProtfolioDetails.Add("SCHCODE", String.Empty);
            ht_ProtfolioDetails.Add("SMEMSCHNAME", String.Empty);
            ht_ProtfolioDetails.Add("TRDATE", String.Empty);
            ht_ProtfolioDetails.Add("TRANCODE", String.Empty);
            ht_ProtfolioDetails.Add("TRTYPE", String.Empty);
            ht_ProtfolioDetails.Add("UNITS", "0.00");
        }

        /// <summary>
        /// Builds a record from the reply text without seeding defaults, so any key the reply omits
        /// is absent from the dictionary rather than set to "0.00" or empty.
        /// </summary>
        public PortfolioResponce(string param)
        {
            // A null param throws here, outside the try block, so the exception reaches the caller
            // and no event is raised.
            string[] sessionParam = param.Split('|');

            ht_ProtfolioDetails = new Dictionary<string, string>();

            IsParsed = false;

            foreach (string str in sessionParam)
            {
                try
                {
                    // Tokens without '=' are skipped. These include the empty token left after a
                    // trailing '|' and a bare token such as "FOO".
                    if (!str.Contains("="))
                    {
                        continue;
                    }

                    // The split stops at the first '=', so "A=1=2" stores "1=2". A token like
                    // "A=" stores an empty value.
                    string[] val = str.Split(new[] { '=' }, 2);
                    // The indexer is used rather than Add, so a repeated key overwrites the
                    // earlier value: "UNITS=1|UNITS=2" keeps "2". Trimming stores " RATE = 10.5 "
                    // as key "RATE" with value "10.5".
                    ht_ProtfolioDetails[val[0].Trim()] = val[1].Trim();
                    IsParsed = true;
                }
                catch (Exception fex)
                {
                    // Pairs stored before the failure stay in the dictionary, but the flag reports
                    // false and the remaining tokens are not read.
                    IsParsed = false;
                    GeneralEvents.Reference.Raise(this, "Error during ProtfolioDetails response" + Convert.ToString(fex) + "\n" + fex.StackTrace);
                    break;
                }
            }
        }

        /// <summary>
        /// String properties return the stored text unchanged. Their setters use the indexer, so
        /// assigning on a parsed instance adds a key that the reply lacked.
        /// </summary>
        public string TransType
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "TRTYPE");
            }
            set
            {
                ht_ProtfolioDetails["TRTYPE"] = value;
            }
        }

        public string TRDate
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "TRDATE");
            }
            set
            {
                ht_ProtfolioDetails["TRDATE"] = value;
            }
        }

        /// <summary>
        /// Property names do not always match the wire keys: SchName reads SMEMSCHNAME. ToString
        /// emits the keys, not the property names.
        /// </summary>
        public string SchName
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "SMEMSCHNAME");
            }
            set
            {
                ht_ProtfolioDetails["SMEMSCHNAME"] = value;
            }
        }

        public string FolioNo
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "FOLIONO");
            }
            set
            {
                ht_ProtfolioDetails["FOLIONO"] = value;
            }
        }
        /// <summary>
        /// Each numeric getter parses the stored text with Common.parseDouble. Each setter formats
        /// the value with Common.DoubleToratindot4String and stores the resulting text, so a number
        /// set here is read back through that text form.
        /// </summary>
        public double Amount  
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "AMOUNT"));
            }
            set
            {
                // The helper takes the setter's own value parameter by ref, so any change it makes
                // to that argument stays local to this setter.
                ht_ProtfolioDetails["AMOUNT"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public double Units
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "UNITS"));
            }
            set
            {
                ht_ProtfolioDetails["UNITS"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public double Rate
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "RATE"));
            }
            set
            {
                ht_ProtfolioDetails["RATE"] = Common.DoubleToratindot4String(ref value);
            }
        }
        /// <summary>
        /// BalUnits maps to the key BALUNIT, not BALUNITS.
        /// </summary>
        public double BalUnits
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "BALUNIT"));
            }
            set
            {
                ht_ProtfolioDetails["BALUNIT"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public double CurAmount
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "CURAMOUNT"));
            }
            set
            {
                ht_ProtfolioDetails["CURAMOUNT"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public double LatestNav
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "LATESTNAV"));
            }
            set
            {
                ht_ProtfolioDetails["LATESTNAV"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public string NavDate
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "NAVDATE");
            }
            set
            {
                ht_ProtfolioDetails["NAVDATE"] = value;
            }
        }
        /// <summary>
        /// Like the other numeric getters this one goes through Common.parseDouble; its default
        /// is an empty string rather than "0.00".
        /// </summary>
        public double DivdRecd
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "DIVRECD"));
            }
            set
            {
                ht_ProtfolioDetails["DIVRECD"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public double PLBooked
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "PLBOOKED"));
            }
            set
            {
                ht_ProtfolioDetails["PLBOOKED"] = Common.DoubleToratindot4String(ref value);
            }
        }
        /// <summary>
        /// GainLossLT and GainLossST map to GAINLOSSL and GAINLOSSS; the keys differ only in their
        /// final letter.
        /// </summary>
        public double GainLossLT
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "GAINLOSSL"));
            }
            set
            {
                ht_ProtfolioDetails["GAINLOSSL"] = Common.DoubleToratindot4String(ref value);
            }
        }
        public double GainLossST
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "GAINLOSSS"));
            }
            set
            {
                ht_ProtfolioDetails["GAINLOSSS"] = Common.DoubleToratindot4String(ref value);
            }
        }
        /// <summary>
        /// Return figures are kept as text and are not parsed, so whatever the reply sent,
        /// including an empty string, is returned as is.
        /// </summary>
        public string RetAbs
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "RETABS");
            }
            set
            {
                ht_ProtfolioDetails["RETABS"] = value;
            }
        }
        public string RetCagr
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "RETCAGR");
            }
            set
            {
                ht_ProtfolioDetails["RETCAGR"] = value;
            }
        }

        /// <summary>
        /// This and the following properties marked Browsable(false) are hidden only from tools
        /// that honour BrowsableAttribute. Code can still read and write them like any other public
        /// property.
        /// </summary>
        [Browsable(false)]
        public string Age
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "AGE");
            }
            set
            {
                ht_ProtfolioDetails["AGE"] = value;
            }
        }

        [Browsable(false)]
        public string AsOnDate
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "ASONDATE");
            }
            set
            {
                ht_ProtfolioDetails["ASONDATE"] = value;
            }
        }
        /// <summary>
        /// IndexAmt and InitialAmt follow the same parse and format path as the other numeric
        /// properties, even though they are hidden from browsing.
        /// </summary>
        [Browsable(false)]
        public double IndexAmt
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "INDEXAMT"));
            }
            set
            {
                ht_ProtfolioDetails["INDEXAMT"] = Common.DoubleToratindot4String(ref value);
            }
        }
        [Browsable(false)]
        public double InitialAmt
        {
            get
            {
                return Common.parseDouble(Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "INITAMT"));
            }
            set
            {
                ht_ProtfolioDetails["INITAMT"] = Common.DoubleToratindot4String(ref value);
            }
        }
        [Browsable(false)]
        public string InvestorName
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "INVNAME");
            }
            set
            {
                ht_ProtfolioDetails["INVNAME"] = value;
            }
        }
        [Browsable(false)]
        public string Nature
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "NATURE");
            }
            set
            {
                ht_ProtfolioDetails["NATURE"] = value;
            }
        }
        [Browsable(false)]
        public string RetIndexAbs
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "RETINDABS");
            }
            set
            {
                ht_ProtfolioDetails["RETINDABS"] = value;
            }
        }
        [Browsable(false)]
        public string RetIndexCagr
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "RETINDCAGR");
            }
            set
            {
                ht_ProtfolioDetails["RETINDCAGR"] = value;
            }
        }
        /// <summary>
        /// Browsable(true) is the attribute's default, so SchCode behaves the same as the unmarked
        /// properties such as SchName.
        /// </summary>
        [Browsable(true)]
        public string SchCode
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "SCHCODE");
            }
            set
            {
                ht_ProtfolioDetails["SCHCODE"] = value;
            }
        }
        [Browsable(false)]
        public string TranCode
        {
            get
            {
                return Common.getValueByKeyFromHashtable(ht_ProtfolioDetails, "TRANCODE");
            }
            set
            {
                ht_ProtfolioDetails["TRANCODE"] = value;
            }
        }

        /// <summary>
        /// Writes every stored pair as "KEY=value|" with a trailing separator, e.g.
        /// "UNITS=0.00|RATE=0.00|". Order follows the dictionary's enumeration, which is not
        /// guaranteed to match insertion or the server's order. Feeding the result back to the
        /// string constructor restores the pairs, provided no value contains '|'.
        /// </summary>
        public override string ToString()
        {
            // An empty dictionary, possible on a parsing instance whose reply held no pairs,
            // yields an empty string.
            StringBuilder sb = new StringBuilder();
            string result = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> kvp in ht_ProtfolioDetails)
                {
                    // Keys and values are written without escaping. Because the parsing
                    // constructor trims both, any leading or trailing spaces in a value are lost
                    // on a round trip.
                    sb
                        .Append(kvp.Key)
                        .Append("=")
                        .Append(kvp.Value)
                        .Append("|");
                }

                result = sb.ToString();
                // Clearing the builder after its text has been copied does not change the returned
                // string.
                sb.Remove(0, sb.Length);

                return result;
            }
            catch (Exception fex)
            {
                // On an exception the error is reported through the shared event and control falls
                // through to return an empty string, so callers cannot tell a failure from an
                // empty record.
                GeneralEvents.Reference.Raise(this, fex.ToString());
            }
            return "";
        }
    }
}
