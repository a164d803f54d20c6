/*
 * Builds a request string in the same layout as NewEvents but with an extra Quarter field, making
 * six values. The output is the header object's text, then the values each separated by \x0001,
 * then the end-of-data delimiter. Each string property maps to one fixed dictionary key, so set
 * headerrequest and the fields before calling ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class NewEventsEarnings
    {
        private Dictionary<string, string> arrOfRequests;
        HeaderRequest _headerrequest = new HeaderRequest();

        public NewEventsEarnings()
        {
            // Quarter is inserted between Header and Version, and this insertion order is the
            // order in which ToString writes the values.
            arrOfRequests = new Dictionary<string, string>();
            arrOfRequests.Add("ExchCode", string.Empty);
            arrOfRequests.Add("Code", string.Empty);
            arrOfRequests.Add("Header", string.Empty);
            arrOfRequests.Add("Quarter", string.Empty);
            arrOfRequests.Add("Version", string.Empty);
            arrOfRequests.Add("Scripcode", string.Empty);
        }

        /// <summary>
        /// Provides the prefix text and is unrelated to the Header field value.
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
        public string Quarter
        {
            get { return arrOfRequests["Quarter"]; }
            set { arrOfRequests["Quarter"] = value; }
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
                // Each value gets a trailing \x0001 whether it is empty or not: Quarter "Q1" with
                // all else empty gives "\x0001\x0001\x0001Q1\x0001\x0001\x0001", and the Remove
                // below drops the last one, leaving five separators between six fields.
                foreach (KeyValuePair<string, string> pair in arrOfRequests)
                {
                    str = str.Append(pair.Value).Append("\x0001");
                }
                // The dictionary always holds six entries, so there is always a trailing separator
                // here to remove.
                str = str.Remove(str.Length - 1, 1);
                str = str.Append(CConstants.EndDataDelimeter);
                string ret = str.ToString();
                str.Remove(0, str.Length);
                return ret;

            }

            catch (Exception ex)
            {
                // On any exception, for example a null headerrequest, the problem is logged and an
                // empty string is returned.
                GeneralEvents.EventProblemLog(GeneralEvents.Reference, this, ex.ToString());
                return string.Empty;
            }
        }
    }
}
