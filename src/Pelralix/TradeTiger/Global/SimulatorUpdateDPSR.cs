/*
 * Carries a simulator DPSR update as key/value pairs in one dictionary and renders them as text.
 * The constructor presets three keys to empty strings, so their property getters can index the
 * dictionary directly. Basket and DPSR enter the dictionary only when first assigned, and their
 * getters return an empty string until then. ToString writes the type name followed by every pair:
 * the first two pairs enumerated end in a line break and the rest end in a pipe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PrivoLin;

namespace Pelralix.TradeTiger.Global
{
    public class SimulatorUpdateDPSR
    {
        OrderReportHeader respHeader;

        public OrderReportHeader Header
        {
            get { return respHeader; }
            set { respHeader = value; }
        }
        #region Public Dictionary

        /// <summary>
        /// Backing store for every property. Keys come from TradeToolKeys, except the two literal
        /// keys "Basket" and "DPSR".
        /// </summary>
        Dictionary<string, string> dic = new Dictionary<string, string>();

        #endregion

        #region Constructor
        public SimulatorUpdateDPSR()
        {

            // Presetting these keys keeps the direct indexer reads in Response, DPClientID and
            // CustomerID from throwing KeyNotFoundException.
            dic[TradeToolKeys.r] = string.Empty;
            dic[TradeToolKeys.FU[0]] = string.Empty;
            dic[TradeToolKeys.iK] = string.Empty;

        }
        #endregion

        #region public fields and properties

        public string Response
        {
            get { return dic[TradeToolKeys.r]; }
            set { dic[TradeToolKeys.r] = value; }
        }

        public string DPClientID
        {
            get { return dic[TradeToolKeys.FU[0]]; }
            set { dic[TradeToolKeys.FU[0]] = value; }
        }

        public string CustomerID
        {
            get { return dic[TradeToolKeys.iK]; }
            set { dic[TradeToolKeys.iK] = value; }
        }

        /// <summary>
        /// The basket and the user the simulator's welcome screen sends (WelcomeScreen); each key holds its
        /// own name and joins the pairs once set.
        /// </summary>
        public string Basket
        {
            get { return dic.ContainsKey("Basket") ? dic["Basket"] : string.Empty; }
            set { dic["Basket"] = value; }
        }

        public string DPSR
        {
            get { return dic.ContainsKey("DPSR") ? dic["DPSR"] : string.Empty; }
            set { dic["DPSR"] = value; }
        }

        #endregion

        #region public methods
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder();
            string retVal = string.Empty;
            try
            {

                // Counts the pairs written. The first pair follows the type name on the same line,
                // and the first two pairs end with \r\n. Later pairs end with a pipe, so five set
                // keys give two lines, then three pipe-terminated pairs and a final \n.
                int firstRun = 0;
                msg.Append(this.GetType().ToString());
                foreach (KeyValuePair<string, string> field in dic)
                {
                    if (firstRun < 2)
                    {
                        msg.Append(field.Key + TradeToolKeys.G0 + field.Value + "\r\n");

                    }
                    else
                    {
                        msg.Append(field.Key + TradeToolKeys.G0 + field.Value + "|");

                    }
                    firstRun++;
                }
                msg.Append("\n");
                retVal = msg.ToString();
                msg.Remove(0, msg.Length);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and an empty string is returned instead of a
                // partial message.
                GeneralEvents.Reference.Write(null, ex.ToString());
                retVal = string.Empty;
            }

            return retVal;
        }

        #endregion

    }
}
