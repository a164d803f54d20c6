/*
 * Holds a position-analysis record as name-to-text entries in a dictionary that CreateNewSource
 * pre-fills with every known key, empty for ScripCode and "0" for the quantities. The parsing
 * constructor splits its input on '|' and then on '=' and overwrites or adds entries. Typed
 * properties convert the text on read and format it on write. ToString writes the entries back as
 * key=value| in the dictionary's enumeration order, a shape the parsing constructor accepts again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    public class PosAnalysisReport
    {
        private bool isParsed;
        private Dictionary<string, string> propertyDictionary;

        public PosAnalysisReport()
        {
            CreateNewSource();
        }

        public PosAnalysisReport(string param) //param: Field=Value|...
        {
            //prop=val|prop=Val|...
            var varPropArray = param.Split('|');            

            // The dictionary must be filled before the loop so keys absent from the input keep
            // their defaults.
            CreateNewSource();
            IsParsed = false;

            // For example "ScripCode=ABC|BullishFutQty=5|" stores two entries and skips the empty
            // segment after the trailing '|'; IsParsed turns true at the first stored segment.
            foreach (var varProp in varPropArray)
            {
                try
                {
                    if (varProp.Contains("="))
                    {
                        //varPropValue[0]:prop, varPropValue[1]:val
                        var varPropValue = varProp.Split('=');
                        // Keys and values are trimmed, unknown keys are added rather than
                        // rejected, and a repeated key keeps its last value; a value containing
                        // '=' keeps only the text before its next '='.
                        propertyDictionary[varPropValue[0].Trim()] = varPropValue[1].Trim();
                        IsParsed = true;
                    }
                }
                catch (Exception varException)
                {
                    // Entries stored before the failing segment stay in place even though IsParsed
                    // reports false.
                    IsParsed = false;
                    GeneralEvents.Reference.PushUpdate(this, "Error while parsing |" + varException.Message + "| Stack Trace |" + varException.StackTrace);
                    break;
                }
            }
        }

        /// <summary>
        /// Whether params are parsed into members
        /// </summary>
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
        /// ScripCode
        /// </summary>
        public string ScripCode
        {
            get { return propertyDictionary.GetValue("ScripCode"); }
            set { propertyDictionary["ScripCode"] = value; }
        }

        /// <summary>
		/// BullishFutQty
		/// </summary>
		public long BullishFutQty 
		{
			// Each read converts the stored text again, and the "0" format writes 5 as "5".
			get{return propertyDictionary.GetValue("BullishFutQty").ToLong();} 
			set{propertyDictionary["BullishFutQty"]= value.ToString("0");}
		}

        /// <summary>
		/// BearishFutQty
		/// </summary>
		public long BearishFutQty 
		{
			get{return propertyDictionary.GetValue("BearishFutQty").ToLong();} 
			set{propertyDictionary["BearishFutQty"]= value.ToString("0");}
		}

        /// <summary>
		/// BullishOptionsQty
		/// </summary>
		public long BullishOptionsQty 
		{
			get{return propertyDictionary.GetValue("BullishOptionsQty").ToLong();} 
			set{propertyDictionary["BullishOptionsQty"]= value.ToString("0");}
		}

        /// <summary>
		/// BearishOptionsQty
		/// </summary>
		public long BearishOptionsQty 
		{
			get{return propertyDictionary.GetValue("BearishOptionsQty").ToLong();} 
			set{propertyDictionary["BearishOptionsQty"]= value.ToString("0");}
		}

        /// <summary>
        /// Called only on a newly created dictionary, so no key is added twice.
        /// </summary>
        private void CreateNewSource()
        {
            propertyDictionary = new Dictionary<string, string>();

            propertyDictionary.Add("ScripCode", String.Empty);
            propertyDictionary.Add("BullishFutQty", "0");
            propertyDictionary.Add("BearishFutQty", "0");
            propertyDictionary.Add("BullishOptionsQty", "0");
            propertyDictionary.Add("BearishOptionsQty", "0");
        }

        public override string ToString()
        {
            StringBuilder varStringBuilder = new StringBuilder();

            try
            {
                foreach (var varPair in propertyDictionary)
                {
                    varStringBuilder.Append(varPair.Key).Append("=").Append(varPair.Value).Append("|");
                }

                string varString = varStringBuilder.ToString();
                varStringBuilder.Remove(0, varStringBuilder.Length);

                return varString;
            }
            catch (Exception varException)
            {
                // On failure the exception text is pushed as an update and an empty string is
                // returned instead of a partial list.
                GeneralEvents.Reference.PushUpdate(this, varException.ToString());
                return string.Empty;
            }
        }
    }
}
