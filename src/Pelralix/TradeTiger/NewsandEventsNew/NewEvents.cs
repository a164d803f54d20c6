/*
 * Builds a request string from a header object's text, then five field values each separated by
 * the \x0001 character, then an end-of-data delimiter. The field values live in a dictionary whose
 * keys are fixed by the constructor, and each string property reads or writes one key. Set
 * headerrequest and the properties first, then call ToString to get the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewEvents
    {
        private Dictionary<string, string> arrOfRequests;
        HeaderRequest _headerrequest = new HeaderRequest();
        public NewEvents()
        {
            // Keys are added only here and the properties use only the indexer, so the key set
            // never changes and every value starts empty.
            arrOfRequests = new Dictionary<string, string>();
            arrOfRequests.Add("ExchCode", string.Empty);
            arrOfRequests.Add("Code", string.Empty);
            arrOfRequests.Add("Header", string.Empty);
            arrOfRequests.Add("Version", string.Empty);
            arrOfRequests.Add("Scripcode", string.Empty);
        }

        /// <summary>
        /// Supplies the prefix text; it is separate from the Header property, which is one of the
        /// delimited field values.
        /// </summary>
        public HeaderRequest headerrequest
        {
            get { return _headerrequest; }
            set { _headerrequest = value; }
        }

        public string Exchcode
        {
            get { return arrOfRequests["ExchCode"]; }
            set { arrOfRequests["ExchCode"] = value; }
        }
        public string Code
        {
            get { return arrOfRequests["Code"]; }
            set { arrOfRequests["Code"] = value; }
        }
        public string Header
        {
            get { return arrOfRequests["Header"]; }
            set { arrOfRequests["Header"] = value; }
        }
        public string Version
        {
            get { return arrOfRequests["Version"]; }
            set { arrOfRequests["Version"] = value; }
        }


        public string Scripcode
        {
            get { return arrOfRequests["Scripcode"]; }
            set { arrOfRequests["Scripcode"] = value; }
        }

        public override string ToString()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            try
            {
                str = str.Append(headerrequest.ToString());
                // Values come out in the dictionary's enumeration order, which for this add-only
                // dictionary follows insertion: ExchCode, Code, Header, Version, Scripcode. Empty
                // or null values still add a separator, so positions stay fixed: Exchcode "AB" and
                // Code "X" with the rest empty give "AB\x0001X\x0001\x0001\x0001" once the
                // trailing separator is removed.
                foreach (KeyValuePair<string, string> pair in arrOfRequests)
                {
                    str = str.Append(pair.Value).Append("\x0001");
                }
                str = str.Remove(str.Length - 1, 1);
                str = str.Append(CConstants.EndDataDelimeter);
                string ret = str.ToString();
                str.Remove(0, str.Length);
                return ret;

            }

            catch (Exception ex)
            {
                // Any failure, such as a null headerrequest, is logged and yields an empty string
                // instead of an exception.
                GeneralEvents.EventProblemLog(GeneralEvents.Reference, this, ex.ToString());
                return string.Empty;
            }
        }
    }
}
