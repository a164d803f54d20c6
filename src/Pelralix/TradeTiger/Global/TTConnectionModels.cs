/*
 * Holds research-call data in three shapes: a flat popup record with value equality, a per-scrip
 * line of an advisory call, and a dictionary-backed message that converts to and from
 * pipe-delimited text. ResearchResponse seeds its dictionary with one empty entry for each integer
 * from ResearchTickParameters.MasterResearchID through IsUpdated, keyed by that enum value's
 * ToString, and each of its properties reads or writes the entry named after its own enum member.
 * The string constructor runs the seeding constructor first, then overwrites entries from
 * "key=value" pieces separated by '|'. ToString writes every entry back in that form followed by
 * "000", so its output can be passed to the string constructor again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;


namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Stores a research call shown in the popup
    /// </summary>
    public partial class ResearchPopUpItem
    {
        #region Research Data
        /// <summary>
        /// Together with ResearchUniqueID, this is one of the only two values that feed
        /// GetHashCode, so changing either while the item sits in a hashed collection leaves it
        /// under its old hash.
        /// </summary>
        public string MasterResearchID
        {
            get;
            set;
        }
        public string ResearchUniqueID
        {
            get;
            set;
        }
        public string CallName
        {
            get;
            set;
        }
        /// <summary>
        /// This is a bool here, while ResearchResponse.IsUpdated and AdvPopupItem.IsUpdated hold
        /// the same flag as a string, so copying between them needs a conversion.
        /// </summary>
        public bool IsUpdated
        {
            get;
            set;
        }
        public string Status
        {
            get;
            set;
        }
        public string CloseCallType
        {
            get;
            set;
        }
        public string Instrument
        {
            get;
            set;
        }
        /// <summary>
        /// Dates are kept as text, so Equals compares them character by character and two spellings
        /// of the same moment count as different.
        /// </summary>
        public string CreatedDate
        {
            get;
            set;
        }
        public string UpdatedDate
        {
            get;
            set;
        }
        public string TimeFrame
        {
            get;
            set;
        }
        public string StopLoss1
        {
            get;
            set;
        }
        public string StopLoss2
        {
            get;
            set;
        }
        public string Target2
        {
            get;
            set;
        }
        public string Target1
        {
            get;
            set;
        }
        public string BuySellRange
        {
            get;
            set;
        }
        public string CMP
        {
            get;
            set;
        }
        public string ScripName
        {
            get;
            set;
        }
        public string Recommendation
        {
            get;
            set;
        }
        public string Quantity
        {
            get;
            set;
        }
        public string ProductType
        {
            get;
            set;
        }
        public string Exchange
        {
            get;
            set;
        }
        public string Message
        {
            get;
            set;
        }
        public string AdvCallString
        {
            get;
            set;
        }
        public string RecommendedBy
        {
            get;
            set;
        }
        /// <summary>
        /// Weightage, RecommendedBy, UpdatedBy and ExitPrice are left out of Equals, so two items
        /// that differ only in these compare equal.
        /// </summary>
        public string Weightage
        {
            get;
            set;
        }
        public string UpdatedBy
        {
            get;
            set;
        }
        public string ExitPrice
        {
            get;
            set;
        }
        /// <summary>
        /// There is no initializer, so this starts as null until assigned, and Equals ignores it.
        /// </summary>
        public List<string> LstScripNames
        {
            get;
            set;
        }
        /// <summary>
        /// Also null until assigned and ignored by Equals, so items whose advisory lines differ can
        /// still compare equal.
        /// </summary>
        public List<AdvPopupItem> LstAdvItem
        {
            get;
            set;
        }
        #endregion

        #region Capability______________

        /// <summary>
        /// Returns true only when both objects are exactly ResearchPopUpItem and all 23 listed
        /// string and bool fields match, where string == compares ordinally and case-sensitively
        /// and treats two nulls as equal.
        /// </summary>
        public override bool Equals(object tool)
        {
            // STEP 1 : Check for null if desired
            if (tool == null || tool.GetType() != typeof(ResearchPopUpItem))
            {
                // The exact GetType test means an instance of a derived class never equals a
                // ResearchPopUpItem, even if every field matches, which keeps Equals symmetric.
                return false;
            }

            // STEP 2 : Capture the type being compared
            ResearchPopUpItem tick = tool as ResearchPopUpItem;

            // The as-cast cannot yield null here because the type was checked just above. A field
            // that is null on one side and empty on the other counts as a mismatch.
            if (MasterResearchID == tick.MasterResearchID &&
               ResearchUniqueID == tick.ResearchUniqueID &&
               IsUpdated == tick.IsUpdated &&
               CallName == tick.CallName &&
               Status == tick.Status &&
               CloseCallType == tick.CloseCallType &&
               Instrument == tick.Instrument &&
               CreatedDate == tick.CreatedDate &&
               UpdatedDate == tick.UpdatedDate &&
               TimeFrame == tick.TimeFrame &&
               StopLoss1 == tick.StopLoss1 &&
               StopLoss2 == tick.StopLoss2 &&
               Target2 == tick.Target2 &&
               Target1 == tick.Target1 &&
               BuySellRange == tick.BuySellRange &&
               CMP == tick.CMP &&
               ScripName == tick.ScripName &&
               Recommendation == tick.Recommendation &&
               Quantity == tick.Quantity &&
               ProductType == tick.ProductType &&
               Exchange == tick.Exchange &&
               Message == tick.Message &&
               AdvCallString == tick.AdvCallString
               )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes only the two IDs. This stays consistent with Equals because equal items always
        /// share both IDs, though items with the same IDs and different other fields collide.
        /// </summary>
        public override int GetHashCode()
        {
            // Null IDs hash as empty strings. When both IDs hold the same text, for example "42"
            // and "42", the XOR of two equal hashes gives 0.
            return (MasterResearchID ?? string.Empty).GetHashCode() ^ (ResearchUniqueID ?? string.Empty).GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Stores a scrip line of an advisory call
    /// </summary>
    public class AdvPopupItem
    {
        /// <summary>
        /// AdvPopupItem has no Equals override, so two instances compare by reference, and every
        /// property starts as null.
        /// </summary>
        public string CallTitle
        {
            get; set;
        }
        public string ScripName
        {
            get; set;
        }
        public string ScripCode
        {
            get; set;
        }

        public string BuySellRange
        {
            get; set;
        }
        public string Target1
        {
            get; set;
        }
        public string Target2
        {
            get; set;
        }
        public string StopLoss
        {
            get; set;
        }
        public string Reco
        {
            get; set;
        }
        public string Qty
        {
            get; set;
        }
        public string CMP
        {
            get; set;
        }
        /// <summary>
        /// Unlike ResearchPopUpItem.IsUpdated, this flag is a string, so any text is accepted and
        /// none is checked.
        /// </summary>
        public string IsUpdated
        {
            get; set;
        }
        public string CallStatus
        {
            get; set;
        }
        public string Remarks
        {
            get; set;
        }

    }

    /// <summary>
    /// Stores a research message parsed from key-value fields
    /// </summary>
    [Serializable()]
    public partial class ResearchResponse
    {
        /// <summary>
        /// Clarifies whether the message passed was successfully parsed
        /// </summary>
        public bool IsParsed;

        /// <summary>
        /// Storage for the parsed data from the message
        /// </summary>
        private Dictionary<string, string> data;

        /// <summary>
        /// Initializes a new instance of the ResearchResponse class
        /// </summary>
        public ResearchResponse()
        {
            // The dictionary uses the default ordinal, case-sensitive comparer, so an incoming
            // "masterresearchid" would be stored as a separate key that no property reads.
            data = new Dictionary<string, string>();

            // The upper bound adds 1 so IsUpdated itself is included. For an integer in the range
            // that has no enum name, ToString gives its digits, so such a key is seeded as a
            // numeric string.
            for (int i = (int)ResearchTickParameters.MasterResearchID; i < ((int)ResearchTickParameters.IsUpdated + 1); i++)
            {
                // Every seeded value starts as string.Empty, so a property getter returns empty
                // rather than null for any field the message did not supply.
                data.Add(((ResearchTickParameters)i).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Initializes a new instance of the ResearchResponse class
        /// </summary>
        /// <param name="param">Research details as a string</param>
        public ResearchResponse(string param)
            : this()
        {
            // A null param throws NullReferenceException here before any parsing. An empty param
            // yields a single empty piece, which is skipped as the last piece, so IsParsed stays
            // false.
            string[] tickFields = param.Split('|');

            // The flag is reset before parsing so it ends true only if at least one pair was
            // stored and no piece threw.
            IsParsed = false;

            foreach (string keyValuePair in tickFields)
            {
                // The try wraps each piece separately, but the catch breaks out of the loop, so
                // one bad piece still ends the whole parse.
                try
                {
                    // A piece that is exactly "=" is skipped, as is a last piece with no '=', such
                    // as the empty piece after a trailing '|' or the closing "000". Any other
                    // piece goes through the split below.
                    if (keyValuePair != "=" && (keyValuePair.IndexOf('=') >= 0 || keyValuePair != tickFields[tickFields.Length - 1]))
                    {
                        // Only the first '=' separates key from value. For example,
                        // "Message=a=b" stores "a=b" under Message.
                        string[] keyValue = keyValuePair.Split(new char[] { '=' }, 2);
                        // Keys and values are trimmed. A repeated key overwrites the earlier
                        // value, so the last one wins. A key outside the seeded set is still
                        // stored, but no property reads it. Any other piece with no '=' throws
                        // IndexOutOfRange here.
                        data[keyValue[0].Trim()] = keyValue[1].Trim();

                        // Set after each stored pair, so the first success makes it true and only
                        // a later exception turns it back to false.
                        IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // The first bad piece stops parsing. Pairs stored before it stay in the
                    // dictionary, and any later pieces are ignored. The closing "000" that
                    // ToString appends is skipped as the last piece, so reparsing that output
                    // stores every field.
                    IsParsed = false;
                    // Stopping here keeps IsParsed false even though earlier fields were applied.
                    // Callers must check IsParsed before trusting the values, since the object is
                    // partly filled.
                    break;
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets and sets the master research id
        /// </summary>
        public string MasterResearchID
        {
            get
            {
                // The cast to int and back yields the same enum value, so the key is simply the
                // member name. The getter throws KeyNotFoundException if that name was neither
                // seeded nor parsed.
                return data[((ResearchTickParameters)(int)ResearchTickParameters.MasterResearchID).ToString()];
            }

            set
            {
                // Writing through the indexer adds the key if it is missing and replaces it
                // otherwise, so a setter never throws for an absent key.
                data[((ResearchTickParameters)(int)ResearchTickParameters.MasterResearchID).ToString()] = value;
            }
        }
        /// <summary>
        /// Gets and sets the unique research id
        /// </summary>
        public string ResearchUniqueID
        {
            // Every property from here on follows the same pattern as MasterResearchID: read and
            // write the entry named after its enum member, with no parsing or validation of the
            // text.
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ResearchUniqueID).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ResearchUniqueID).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the product type
        /// </summary>
        public string ProductType
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ProductType).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ProductType).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the source
        /// </summary>
        public string Source
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Source).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Source).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the call name
        /// </summary>
        public string CallName
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.CallName).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.CallName).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the instrument
        /// </summary>
        public string Instrument
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Instrument).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Instrument).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the exchange
        /// </summary>
        public string Exchange
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Exchange).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Exchange).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the recommendation
        /// </summary>
        public string Recommendation
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Recommendation).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Recommendation).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the scrip code
        /// </summary>
        public string ScripCode
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ScripCode).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ScripCode).ToString()] = value; }
        }

        /// <summary>
        /// Gets and sets the scrip name
        /// </summary>
        public string ScripName
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ScripName).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ScripName).ToString()] = value; }
        }
        /// <summary>
        /// CMP, the rates, targets, stop losses and levels below are all stored as raw strings, so
        /// numeric checks and conversions are left to whoever reads them.
        /// </summary>
        public string CMP
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.CMP).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.CMP).ToString()] = value; }
        }
        public string BuySellRate1
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.BuySellRate1).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.BuySellRate1).ToString()] = value; }
        }
        public string BuySellRate2
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.BuySellRate2).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.BuySellRate2).ToString()] = value; }
        }
        public string Quantity
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Quantity).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Quantity).ToString()] = value; }
        }
        public string Target1
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Target1).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Target1).ToString()] = value; }
        }
        public string Target2
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Target2).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Target2).ToString()] = value; }
        }
        public string StopLoss1
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.StopLoss1).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.StopLoss1).ToString()] = value; }
        }
        public string StopLoss2
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.StopLoss2).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.StopLoss2).ToString()] = value; }
        }
        public string Resistance1
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Resistance1).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Resistance1).ToString()] = value; }
        }
        public string Resistance2
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Resistance2).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Resistance2).ToString()] = value; }
        }
        public string Support1
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Support1).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Support1).ToString()] = value; }
        }
        public string Support2
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Support2).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Support2).ToString()] = value; }
        }
        public string Corpus
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Corpus).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Corpus).ToString()] = value; }
        }
        public string Weights
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Weights).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Weights).ToString()] = value; }
        }
        /// <summary>
        /// Here Value is a property name backed by the Value enum member, distinct from the
        /// setter's implicit value parameter that is written into the dictionary.
        /// </summary>
        public string Value
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Value).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Value).ToString()] = value; }
        }
        public string TimeFrame
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.TimeFrame).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.TimeFrame).ToString()] = value; }
        }
        public string Status
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Status).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Status).ToString()] = value; }
        }
        public string CloseCallType
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.CloseCallType).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.CloseCallType).ToString()] = value; }
        }
        public string Message
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Message).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Message).ToString()] = value; }
        }
        public string Sector
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Sector).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Sector).ToString()] = value; }
        }
        public string Rating
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.Rating).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.Rating).ToString()] = value; }
        }
        /// <summary>
        /// The date-times are kept exactly as received, after trimming, with no format enforced.
        /// </summary>
        public string CreatedDateTime
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.CreatedDateTime).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.CreatedDateTime).ToString()] = value; }
        }
        public string UpdatedDateTime
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.UpdatedDateTime).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.UpdatedDateTime).ToString()] = value; }
        }

        public string RecommendedBy
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.RecommendedBy).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.RecommendedBy).ToString()] = value; }
        }
        public string UpdatedBy
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.UpdatedBy).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.UpdatedBy).ToString()] = value; }
        }
        public string ReceiverType
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ReceiverType).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ReceiverType).ToString()] = value; }
        }
        public string ReceiverChannel
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ReceiverChannel).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ReceiverChannel).ToString()] = value; }
        }
        public string ExitPrice
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.ExitPrice).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.ExitPrice).ToString()] = value; }
        }
        public string BPPQty
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.BPPQty).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.BPPQty).ToString()] = value; }
        }
        public string TSLFlag
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.TSLFlag).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.TSLFlag).ToString()] = value; }
        }
        public string BPPPrice
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.BPPPrice).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.BPPPrice).ToString()] = value; }
        }
        /// <summary>
        /// IsUpdated is the last member of the seeded range, so a key whose enum value lies past it
        /// exists only if it arrived in a parsed message or was set earlier.
        /// </summary>
        public string IsUpdated
        {
            get { return data[((ResearchTickParameters)(int)ResearchTickParameters.IsUpdated).ToString()]; }
            set { data[((ResearchTickParameters)(int)ResearchTickParameters.IsUpdated).ToString()] = value; }
        }

        /// <summary>
        /// String representation of the research message
        /// </summary>
        /// <returns>Research message as string</returns>
        public override string ToString()
        {
            // The builder is local to each call, so concurrent ToString calls do not share it.
            StringBuilder sb = new StringBuilder();

            try
            {
                // Every entry is written, including seeded keys still empty and unknown keys
                // picked up while parsing, in the dictionary's enumeration order. For example,
                // MasterResearchID "7" followed by an empty ResearchUniqueID gives
                // "MasterResearchID=7|ResearchUniqueID=|...".
                foreach (KeyValuePair<string, string> kv in data)
                {
                    // Values are written without escaping, so on reparse a value holding '|' is
                    // split into separate pieces, while an '=' inside a value survives because
                    // only the first '=' is split.
                    sb.Append(kv.Key).Append("=").Append(kv.Value).Append("|");
                }

                // The trailing "000" follows the last '|', so when the string is parsed again it
                // becomes the final piece and is skipped rather than raising an error.
                sb.Append("000");

                string result = sb.ToString();
                // The builder is cleared only after the result string has been taken from it, so
                // the returned text is unaffected.
                sb.Remove(0, sb.Length);
                return result;


            }
            catch (Exception ex)
            {
                // Any exception while building is logged against this instance, and the caller
                // receives an empty string rather than an exception.
                GeneralEvents.Reference.LogException(this, ex.ToString());
                // The string constructor treats an empty string as a single skipped piece, so
                // reparsing this failure result gives default fields with IsParsed false.
                return string.Empty;
            }
        }

        #endregion
    }
}
