/*
 * Holds one exercise report row as a map of seven text entries behind typed properties, which
 * convert the quantity and the three price fields to long or float on every access. Both
 * constructors seed the map through Initialize. The string constructor then overwrites or adds
 * entries from the key=value pairs of a delimited message and records success in IsParsed.
 * ToString writes the map back as key=value pairs, each followed by the delimiter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    public class ExerciseReport
    {
        private bool isParsed;
        private Dictionary<string, string> ExerciseReportParam;

        public ExerciseReport()
        {
            Initialize();
        }

        public ExerciseReport(string param)
        {
            // A null message throws at this split, outside the try block, so the exception leaves
            // the constructor.
            string[] pairs = param.Split(Common.DELIMITER_CHAR);
            // Seeding before parsing means every property has a key even when the message omits
            // it.
            Initialize();
            this.IsParsed = false;
            foreach (string s in pairs)
            {
                try
                {
                    if (s.Contains(Common.EQUALS))
                    {
                        string[] values = s.Split(Common.EQUALS_CHAR);
                        // The indexer lets a repeated key overwrite the earlier value and adds an
                        // unknown key, with no exception. The value is only the second split part,
                        // so "k=a=b" stores "a".
                        this.ExerciseReportParam[values[0].Trim()] = values[1].Trim();

                        // One stored pair is enough for success.
                        this.IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the loop and marks the report unparsed, while entries
                    // already written over the seeds stay in place.
                    this.IsParsed = false;
                    GeneralEvents.Reference.PublishErrorMsg(this, "error:" + ex.Message + " stack:" + ex.StackTrace);
                    break;
                }
            }
        }
        public bool IsParsed
        {
            get
            {
                return this.isParsed;
            }

            set
            {
                this.isParsed = value;

            }
        }

        public string Date
        {
            get
            {
                return this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_Date];
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_Date] = value;

            }
        }
        public string InstrumentType
        {
            get
            {
                return this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_InstrumentType];
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_InstrumentType] = value;

            }
        }

        public string ContractDesc
        {
            get
            {
                return this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_ContractDesc];
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_ContractDesc] = value;

            }
        }

        /// <summary>
        /// Parses the text with Convert.ToInt64 on every read, so the stored text must be integer
        /// digits; a parsed value such as "10.5" throws FormatException.
        /// </summary>
        public long ExcercisedQty
        {
            get
            {
                return Convert.ToInt64(this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_ExcercisedQty]);
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_ExcercisedQty] = value.ToString(Common.LONG_DEFAULT);

            }
        }

        /// <summary>
        /// Parses with Convert.ToSingle in the current culture each time it is read, and formats
        /// with Common.FLOAT_DEFAULT when set.
        /// </summary>
        public float StrikePrice
        {
            get
            {
                return Convert.ToSingle(this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_StrikePrice]);
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_StrikePrice] = value.ToString(Common.FLOAT_DEFAULT);

            }
        }

        public float SettlementPrice
        {
            get
            {
                return Convert.ToSingle(this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_SettlementPrice]);
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_SettlementPrice] = value.ToString(Common.FLOAT_DEFAULT);

            }
        }

        public float NetAmount
        {
            get
            {
                return Convert.ToSingle(this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_NetAmount]);
            }

            set
            {
                this.ExerciseReportParam[ExerciseReportSpecs.TRADEBOOK_NetAmount] = value.ToString(Common.FLOAT_DEFAULT);

            }
        }

        /// <summary>
        /// Creates a new map, so calling this again drops every stored value. Numeric keys start
        /// from Common.LONG_DEFAULT or Common.FLOAT_DEFAULT, the same constants the setters use as
        /// format strings, while the text keys start empty.
        /// </summary>
        private void Initialize()
        {
            this.ExerciseReportParam = new Dictionary<string, string>();
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_Date, string.Empty);
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_InstrumentType, string.Empty);
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_ContractDesc, string.Empty);
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_ExcercisedQty, Common.LONG_DEFAULT);
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_StrikePrice, Common.FLOAT_DEFAULT);
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_SettlementPrice, Common.FLOAT_DEFAULT);
            this.ExerciseReportParam.Add(ExerciseReportSpecs.TRADEBOOK_NetAmount, Common.FLOAT_DEFAULT);
        }

        /// <summary>
        /// Emits pairs in the map's enumeration order with a trailing delimiter and no type name
        /// prefix.
        /// </summary>
        public override string ToString()
        {
            StringBuilder orderString = new StringBuilder();
            string retVal = string.Empty;

            try
            {
                foreach (var entry in this.ExerciseReportParam)
                {
                    orderString.Append(entry.Key + Common.EQUALS + entry.Value + Common.DELIMITER);
                }
                retVal = orderString.ToString();
                orderString.Length = 0;

                return retVal;
            }
            catch (Exception ex)
            {
                // On any exception the error is published and string.Empty returned, so callers
                // get text either way.
                GeneralEvents.Reference.PublishErrorMsg(this, ex.ToString());
                return string.Empty;
            }
        }
    }
}
