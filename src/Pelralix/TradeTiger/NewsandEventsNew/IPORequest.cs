/*
 * Holds the fields of an IPO data request in a string dictionary and renders them as one text
 * line. The constructor seeds the dictionary with five keys, each mapped to an empty string, and
 * each string property reads or writes its own key. ToString walks the dictionary to build the
 * output and ends it with CConstants.EndDataDelimeter. The headerrequest property lives outside
 * the dictionary, so it never appears in ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class IPOrequest
    {
        #region Public Properties
        public HeaderRequest headerrequest { get; set; }

        /// <summary>
        /// Keys are lowercase and must match the literals the properties use. All five exist from
        /// construction, so the getters find a value and the setters overwrite it.
        /// </summary>
        Dictionary<string, string> _data;

        #endregion

        #region Constructor
        public IPOrequest()
        {
            _data = new Dictionary<string, string>();
            _data.Add("exchcode", string.Empty);
            _data.Add("code", string.Empty);
            _data.Add("header", string.Empty);
            _data.Add("version", string.Empty);
            _data.Add("scripcode", String.Empty);
        }
        #endregion

        #region Properties

        public string Exchcode
        {
            get
            {
                return _data.GetValueOrDefault("exchcode");
            }
            set
            {
                _data["exchcode"] = value;
            }
        }

        public string Code
        {
            get
            {
                return _data.GetValueOrDefault("code");
            }
            set
            {
                _data["code"] = value;
            }
        }

        public string Header
        {
            get
            {
                return _data.GetValueOrDefault("header");
            }
            set
            {
                _data["header"] = value;
            }
        }

        public string Version
        {
            get
            {
                return _data.GetValueOrDefault("version");
            }
            set
            {
                _data["version"] = value;
            }
        }

        public string Scripcode
        {
            get
            {
                return _data.GetValueOrDefault("scripcode");
            }
            set
            {
                _data["scripcode"] = value;
            }
        }

        #endregion

        public override string ToString()
        {
            StringBuilder raw = new StringBuilder();

            string str = string.Empty;
            try
            {
                raw.Append(this.GetType().ToString());
                foreach (var item in _data)
                {
                    raw.Append(item).Append(", ");
                }
                // Each pair is written as [key, value] followed by ", ", and the type name is
                // followed directly by the first pair. Removing one character drops only the final
                // space, so with empty values the text ends "[scripcode, ],<SKIN3047E/>".
                raw = raw.Remove(raw.Length - 1, 1);
                raw.Append(CConstants.EndDataDelimeter);
                str = raw.ToString();
                raw.Remove(0, raw.Length);
                return str;
            }
            catch (Exception exp)
            {
                // Any failure is logged with the exception text, and an empty string is returned
                // instead of throwing.
                GeneralEvents.Reference.ShowLog(this, exp.ToString());
                return string.Empty;
            }
        }
    }
}
