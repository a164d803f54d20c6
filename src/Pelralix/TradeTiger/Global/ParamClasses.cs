/*
 * EditPortfolioName, DelStock and DeletePortfolio each keep their parameters in a dictionary under
 * one-letter keys and turn them into one request string. ToString writes the header's text, then
 * key=value pairs joined by '&', then two fixed trailing strings. Header must be set before
 * ToString. If it is null, the exception is logged and an empty string is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Global
{
    public class EditPortfolioName
    {
        private Dictionary<string, string> dicParam;
        OrderReportHeader orderReportHeader;

        public EditPortfolioName()
        {

            // Every key exists from construction with an empty value, so ToString writes all three
            // even when a property was never set. With only CustomerID set, P and D appear as "P="
            // and "D=".
            dicParam = new Dictionary<string, string>();
            dicParam.Add("C", string.Empty);
            dicParam.Add("P", string.Empty);
            dicParam.Add("D", string.Empty);
        }

        public OrderReportHeader Header
        {
            get { return orderReportHeader; }
            set
            {
                orderReportHeader = value;
            }
        }

        public string CustomerID
        {
            get
            {
                // Reads use Util.Constants.getVal and writes use setVal with the same key, so each
                // property and its pair in the request share one dictionary entry.
                return Util.Constants.getVal(dicParam, "C");
            }
            set
            {
                Util.Constants.setVal(dicParam, "C", value);
            }
        }

        public string PortfolioName
        {
            get
            {
                return Util.Constants.getVal(dicParam, "P");
            }
            set
            {
                Util.Constants.setVal(dicParam, "P", value);
            }
        }

        public string PortfolioID
        {
            get
            {
                return Util.Constants.getVal(dicParam, "D");
            }
            set
            {
                Util.Constants.setVal(dicParam, "D", value);
            }
        }

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            string strBuffer = string.Empty;
            string strSend = string.Empty;
            try
            {
                // A null Header throws here. The catch below logs the exception and the method
                // returns an empty string.
                buffer.Append(Header.ToString());

                // Pairs are written in the dictionary's enumeration order, each followed by '&'.
                foreach (var par in dicParam)
                {
                    strSend += par.Key;
                    strSend += "=";
                    strSend += par.Value;
                    strSend += '&';
                }
                // TrimEnd removes every trailing '&', so "C=1&P=A&D=7&" becomes "C=1&P=A&D=7", and
                // a last value that itself ends in '&' loses it too.
                strSend = strSend.TrimEnd('&');
                buffer.Append(strSend).Append("<unreadable-1>").Append("<unreadable-2>");
                strBuffer = buffer.ToString();
                // The builder is cleared only after its text has been copied into strBuffer, so
                // the returned string is unaffected.
                buffer.Clear();

                return strBuffer;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "Mapping for EditPortfolioName: " + " Exception: " + ex);
            }

            // Reached only after an exception, so a caller sees an empty string on any failure.
            return string.Empty;
        }
    }

    public class DelStock
    {
        private Dictionary<string, string> dicParam;
        OrderReportHeader orderReportHeader;

        /// <summary>
        /// Keys are C, D and E for CustomerID, PortfolioID and ScripID. All start empty, so every
        /// pair is always written.
        /// </summary>
        public DelStock()
        {
            dicParam = new Dictionary<string, string>();
            dicParam.Add("C", string.Empty);
            dicParam.Add("D", string.Empty);
            dicParam.Add("E", string.Empty);
        }

        public OrderReportHeader Header
        {
            get { return orderReportHeader; }
            set
            {
                orderReportHeader = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return Util.Constants.getVal(dicParam, "C");
            }
            set
            {
                Util.Constants.setVal(dicParam, "C", value);
            }
        }

        public string PortfolioID
        {
            get
            {
                return Util.Constants.getVal(dicParam, "D");
            }
            set
            {
                Util.Constants.setVal(dicParam, "D", value);
            }
        }

        public string ScripID
        {
            get
            {
                return Util.Constants.getVal(dicParam, "E");
            }
            set
            {
                Util.Constants.setVal(dicParam, "E", value);
            }
        }

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            string strBuffer = string.Empty;
            string strSend = string.Empty;
            try
            {
                // As in EditPortfolioName, a null Header is logged and yields an empty string.
                buffer.Append(Header.ToString());

                foreach (var par in dicParam)
                {
                    strSend += par.Key;
                    strSend += "=";
                    strSend += par.Value;
                    strSend += '&';
                }
                // For example, "C=5&D=9&E=X&" becomes "C=5&D=9&E=X" before the trailing strings
                // are added.
                strSend = strSend.TrimEnd('&');
                buffer.Append(strSend).Append("<unreadable-1>").Append("<unreadable-2>");
                strBuffer = buffer.ToString();
                buffer.Clear();

                return strBuffer;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "Mapping for DelStockRequest: " + " Exception: " + ex);
            }

            return string.Empty;
        }
    }

    public class DeletePortfolio
    {
        private Dictionary<string, string> dicParam;
        OrderReportHeader orderReportHeader;

        /// <summary>
        /// Uses only keys C and D, so the request carries two pairs, for example "C=5&amp;D=9".
        /// </summary>
        public DeletePortfolio()
        {
            dicParam = new Dictionary<string, string>();
            dicParam.Add("C", string.Empty);
            dicParam.Add("D", string.Empty);
        }

        public OrderReportHeader Header
        {
            get { return orderReportHeader; }
            set
            {
                orderReportHeader = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return Util.Constants.getVal(dicParam, "C");
            }
            set
            {
                Util.Constants.setVal(dicParam, "C", value);
            }
        }

        public string PortfolioID
        {
            get
            {
                return Util.Constants.getVal(dicParam, "D");
            }
            set
            {
                Util.Constants.setVal(dicParam, "D", value);
            }
        }

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            string strBuffer = string.Empty;
            string strSend = string.Empty;
            try
            {
                // A null Header throws here, and the exception is logged under this class's own
                // message.
                buffer.Append(Header.ToString());

                foreach (var par in dicParam)
                {
                    strSend += par.Key;
                    strSend += "=";
                    strSend += par.Value;
                    strSend += '&';
                }
                strSend = strSend.TrimEnd('&');
                // The same two fixed strings close this request as in the other two classes.
                buffer.Append(strSend).Append("<unreadable-1>").Append("<unreadable-2>");
                strBuffer = buffer.ToString();
                buffer.Clear();

                return strBuffer;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLog(this, "Mapping for DeletePortfolioRequest: " + " Exception: " + ex);
            }

            return string.Empty;
        }
    }

}
