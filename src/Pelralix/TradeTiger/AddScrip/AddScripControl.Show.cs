using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl
    {
        /// <summary>
        /// The derivative scrips the Show handler picks futures and options from: the master of the
        /// derivative exchange chosen (index 1 GlobalDictFutList, else GlobalDictDerList, as the scrip
        /// list reads it), narrowed to the scrip picked in the scrip box (its placeholder picks every
        /// scrip) and to the expiry picked in the expiry date box; the handler filters them by instrument.
        /// The expiry box is emptied before it lists a scrip's expiries, so its list is not narrowed.
        /// </summary>
        private Dictionary<string, DerScripMaster> _processedDerFutScrips
        {
            get
            {
                Dictionary<string, DerScripMaster> master = cmbExchangeDerivative.SelectedIndex == 1 ? GlobalDictFutList : GlobalDictDerList;
                string scrip = Convert.ToString(cmbScripDerivative.SelectedItem), expiry = Convert.ToString(cmbDerExpiryDate.SelectedItem);
                return master == null ? null : master.Where(p => (scrip.Length == 0 || scrip == "Select Scrip" || p.Value.UniqueInstrumentID == scrip)
                    && (expiry.Length == 0 || p.Value.Expiry == expiry)).ToDictionary(p => p.Key, p => p.Value);
            }
        }

        private Dictionary<string, DerScripMaster> _processedDerOptScrips
        {
            get { return _processedDerFutScrips; }
        }

        /// <summary>
        /// The currency contracts the currency Show handler lists: the master of the currency exchange
        /// chosen (index 1 GlobalDictCurListAll, else GlobalDictCurList). No scrip master keeps
        /// the weekly (pre-monthly) contracts apart, so that list is empty (null, which the handler skips).
        /// </summary>
        private Dictionary<string, CurrencyScripMaster> currencyScrips
        {
            get { return cmbExchangeCurrency.SelectedIndex == 1 ? GlobalDictCurListAll : GlobalDictCurList; }
        }

        private Dictionary<string, CurrencyScripMaster> currencyScripsPreMonthly
        {
            get { return null; }
        }
    }

    /// <summary>An application error handed to GeneralEvents: its code, message, kind and stack trace.</summary>
    public class ApplicationExceptionEventArgs : System.EventArgs
    {
        public ApplicationExceptionEventArgs(string code, string message, string kind, string stackTrace)
        {
            Code = code;
            Message = message;
            Kind = kind;
            StackTrace = stackTrace;
        }

        public string Code { get; private set; }
        public string Message { get; private set; }
        public string Kind { get; private set; }
        public string StackTrace { get; private set; }

        public override string ToString()
        {
            return string.Concat(Code, " ", Kind, ": ", Message, " ", StackTrace);
        }
    }
}
