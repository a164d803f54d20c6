/*
 * Models one nominee record as a string map of field names to text. The default constructor seeds
 * 31 fields with empty strings. The parsing constructor fills the map only from a pipe-delimited
 * "key=value" reply, so on a parsed instance any getter whose key the reply lacked throws
 * KeyNotFoundException. IsNomineeAvailble simply returns IsParsed. Unlike the ledger and
 * fund-transfer parsers, a failure while parsing is not logged. ToString writes the stored pairs
 * back as "key=value|".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund 
{
    public class NamineeDetailsResponce
    {
        /// <summary>
        /// After parsing, this holds exactly the reply's keys, including any that no property here
        /// reads.
        /// </summary>
        private Dictionary<string, string> properties;
        /// <summary>
        /// Responce Parameters
        /// </summary>
        public NamineeDetailsResponce()
        {
            // Seeding every key lets each getter on a default instance return an empty string
            // instead of throwing.
            properties = new Dictionary<string, string>();

            properties["CreatedDate"] = string.Empty;
            properties["FirstName"] = string.Empty;
            properties["MiddleName"] = string.Empty;
            properties["LastName"] = string.Empty;
            properties["PanNo"] = string.Empty;

            // The current address is four separate lines plus city, state, country and phone, each
            // kept as its own key and never joined.
            properties["CurrentAddress1"] = string.Empty;
            properties["CurrentAddress2"] = string.Empty;
            properties["CurrentAddress3"] = string.Empty;
            properties["CurrentAddress4"] = string.Empty;
            properties["CurrentCity"] = string.Empty;
            properties["CurrentState"] = string.Empty;
            properties["CurrentCountry"] = string.Empty;
            properties["CurrentPhoneNo"] = string.Empty;

            // The permanent address uses the same eight-part layout as the current one under its
            // own keys, and the two groups are stored independently.
            properties["PermanentAddress1"] = string.Empty;
            properties["PermanentAddress2"] = string.Empty;
            properties["PermanentAddress3"] = string.Empty;
            properties["PermanentAddress4"] = string.Empty;
            properties["PermanentCity"] = string.Empty;
            properties["PermanentState"] = string.Empty;
            properties["PermanentCountry"] = string.Empty;
            properties["PermanentPhoneNo"] = string.Empty;

            // Flag-like fields such as this one and IsEligible_Abv50k are held as raw text, not
            // bool. A default instance holds an empty string, which is neither a true nor a false
            // value.
            properties["IsMfKycRecieved"] = string.Empty;
            properties["CreatedBy"] = string.Empty;
            properties["EmailId"] = string.Empty;
            properties["MobileNo"] = string.Empty;
            properties["NomineeRelation"] = string.Empty;
            properties["Holnom_Invacc_Assoid"] = string.Empty;

            properties["HolderType"] = string.Empty;
            properties["InvestmentAccountName"] = string.Empty;
            properties["IsEligible_Abv50k"] = string.Empty;
            properties["HoldingNature"] = string.Empty;
            
        }

        bool isParsed;

        public NamineeDetailsResponce(string param)
        {
            // param must not be null, because Split would throw here, outside the try, before
            // IsParsed is set.
            var pairs = param.Split('|');

            properties = new Dictionary<string, string>();

            this.IsParsed = false;

            foreach (var pair in pairs)
            {
                try
                {
                    // Segments without '=' are skipped silently, so "NoRecord|FirstName=A" stores
                    // only FirstName and still sets IsParsed.
                    if (pair.Contains("="))
                    {
                        // Splitting on the first '=' only, so an address or email value holding '='
                        // is kept whole.
                        var keyValue = pair.Split(new[] { '=' }, 2);

                        // Keys and values are trimmed, and a repeated key keeps the value of its
                        // last occurrence.
                        properties[keyValue[0].Trim()] = keyValue[1].Trim();

                        this.IsParsed = true;
                    }
                }
                catch
                {
                    // Nothing is logged. Parsing ends here, and pairs stored from earlier segments
                    // remain.
                    this.IsParsed = false;
                    break;
                }

            }
        }

        /// <summary>
        /// Transaction response parsed
        /// </summary>
        [Browsable(false)]
        public bool IsParsed
        {
            get { return this.isParsed; }
            set { this.isParsed = value; }
        }

        /// <summary>
        /// A reply row that carried no key=value pair holds no record.
        /// </summary>
        public bool IsNomineeAvailble { get { return IsParsed; } }

        /// <summary>
        /// Response Created Date
        /// </summary>
        public string CreatedDate
        {
            // Read straight from the map. Like every getter below, it throws on a parsed instance
            // whose reply omitted the key, even when IsNomineeAvailble is true, since that flag
            // only means some key was present.
            get { return properties["CreatedDate"]; }
            set { properties["CreatedDate"] = value; }
        }

        public string FirstName
        {
            get { return properties["FirstName"]; }
            set { properties["FirstName"] = value; }
        }


        public string MiddleName
        {
            get { return properties["MiddleName"]; }
            set { properties["MiddleName"] = value; }
        }

        public string LastName
        {
            get { return properties["LastName"]; }
            set { properties["LastName"] = value; }
        }

        /// <summary>
        /// Returned as received, with no format check applied to the number.
        /// </summary>
        public string PanNo
        {
            get { return properties["PanNo"]; }
            set { properties["PanNo"] = value; }
        }


        public string CurrentAddress1
        {
            get { return properties["CurrentAddress1"]; }
            set { properties["CurrentAddress1"] = value; }
        }

        public string CurrentAddress2
        {
            get { return properties["CurrentAddress2"]; }
            set { properties["CurrentAddress2"] = value; }
        }

        public string CurrentAddress3
        {
            get { return properties["CurrentAddress3"]; }
            set { properties["CurrentAddress3"] = value; }
        }


        public string CurrentAddress4
        {
            get { return properties["CurrentAddress4"]; }
            set { properties["CurrentAddress4"] = value; }
        }

        /// <summary>
        /// City, state and country are free text, and no lookup or normalisation happens here.
        /// </summary>
        public string CurrentCity
        {
            get { return properties["CurrentCity"]; }
            set { properties["CurrentCity"] = value; }
        }


        public string CurrentState
        {
            get { return properties["CurrentState"]; }
            set { properties["CurrentState"] = value; }
        }

        public string CurrentCountry
        {
            get { return properties["CurrentCountry"]; }
            set { properties["CurrentCountry"] = value; }
        }

        /// <summary>
        /// Phone numbers are plain text, so leading zeros or a '+' sign are kept as received.
        /// </summary>
        public string CurrentPhoneNo
        {
            get { return properties["CurrentPhoneNo"]; }
            set { properties["CurrentPhoneNo"] = value; }
        }


        public string PermanentAddress1
        {
            get { return properties["PermanentAddress1"]; }
            set { properties["PermanentAddress1"] = value; }
        }

        public string PermanentAddress2
        {
            get { return properties["PermanentAddress2"]; }
            set { properties["PermanentAddress2"] = value; }
        }

        public string PermanentAddress3
        {
            get { return properties["PermanentAddress3"]; }
            set { properties["PermanentAddress3"] = value; }
        }


        public string PermanentAddress4
        {
            get { return properties["PermanentAddress4"]; }
            set { properties["PermanentAddress4"] = value; }
        }

        public string PermanentCity
        {
            get { return properties["PermanentCity"]; }
            set { properties["PermanentCity"] = value; }
        }


        public string PermanentState
        {
            get { return properties["PermanentState"]; }
            set { properties["PermanentState"] = value; }
        }

        public string PermanentCountry
        {
            get { return properties["PermanentCountry"]; }
            set { properties["PermanentCountry"] = value; }
        }

        public string PermanentPhoneNo
        {
            get { return properties["PermanentPhoneNo"]; }
            set { properties["PermanentPhoneNo"] = value; }
        }

        public string IsMfKycRecieved
        {
            get { return properties["IsMfKycRecieved"]; }
            set { properties["IsMfKycRecieved"] = value; }
        }

        /// <summary>
        /// CreatedBy and CreatedDate are plain text set from the reply, and nothing here fills them
        /// automatically.
        /// </summary>
        public string CreatedBy
        {
            get { return properties["CreatedBy"]; }
            set { properties["CreatedBy"] = value; }
        }

        public string EmailId
        {
            get { return properties["EmailId"]; }
            set { properties["EmailId"] = value; }
        }

        /// <summary>
        /// Held as text like every other field, with no digit or length check applied.
        /// </summary>
        public string MobileNo
        {
            get { return properties["MobileNo"]; }
            set { properties["MobileNo"] = value; }
        }

        public string NomineeRelation
        {
            get { return properties["NomineeRelation"]; }
            set { properties["NomineeRelation"] = value; }
        }

        /// <summary>
        /// The key string must match the reply exactly, underscores and case included, for parsing
        /// to fill it.
        /// </summary>
        public string Holnom_Invacc_Assoid
        {
            get { return properties["Holnom_Invacc_Assoid"]; }
            set { properties["Holnom_Invacc_Assoid"] = value; }
        }

        /// <summary>
        /// HolderType and InvestmentAccountName come back exactly as the reply sent them, after
        /// trimming.
        /// </summary>
        public string HolderType
        {
            get { return properties["HolderType"]; }
            set { properties["HolderType"] = value; }
        }

        public string InvestmentAccountName
        {
            get { return properties["InvestmentAccountName"]; }
            set { properties["InvestmentAccountName"] = value; }
        }

        public string IsEligible_Abv50k
        {
            get { return properties["IsEligible_Abv50k"]; }
            set { properties["IsEligible_Abv50k"] = value; }
        }

        public string HoldingNature
        {
            get { return properties["HoldingNature"]; }
            set { properties["HoldingNature"] = value; }
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();

            string result = string.Empty;

            try
            {
                // Writes every stored pair. A parsed instance echoes any extra keys the reply
                // carried, and a default instance writes all 31 seeded keys.
                foreach (var pair in properties)
                {
                    // Values are not escaped, so an address holding '|' would split into extra
                    // segments if this text were parsed again.
                    str.Append(pair.Key + "=" + pair.Value + "|");
                }

                result = str.ToString();

                str.Remove(0, str.Length);

                return result;
            }
            catch (Exception ex)
            {
                // A failure is logged and turns into an empty string rather than a partial one.
                Global.GeneralEvents.Reference.FireLogEvent(this, ex.ToString());

                return "";
            }
        }


    }
}
