using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    public partial class AddScripControl
    {
        /// <summary>
        /// The derivative scrips the Show handler picks futures and options from: the master of the
        /// derivative exchange chosen (index 1 GlobalDictFutList, else GlobalDictDerList, as the scrip
        /// list reads it); the handler filters them by instrument.
        /// </summary>
        private Dictionary<string, DerScripMaster> _processedDerFutScrips
        {
            get { return cmbExchangeDerivative.SelectedIndex == 1 ? GlobalDictFutList : GlobalDictDerList; }
        }

        private Dictionary<string, DerScripMaster> _processedDerOptScrips
        {
            get { return _processedDerFutScrips; }
        }

        /// <summary>
        /// The currency contracts the currency Show handler lists: the master of the currency exchange
        /// chosen (index 1 GlobalDictCurListAll, else GlobalDictCurList). No master in the build keeps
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
