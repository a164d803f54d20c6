/*
 * Holds a set of report figures as strings: four limits, the BPL, MTM and open position values for
 * the CASH, NCCURR, FNO and COM groups, and a further block of auto-properties named after
 * exchanges, broker values and turnover totals. The first block uses explicit private backing
 * fields with a plain get and set. The second block uses compiler-generated backing fields.
 * Nothing here parses, checks or formats the values, so callers store and read the text exactly as
 * given.
 */
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// As a struct, assigning or passing a value copies every field. Setting a property on a copy,
    /// such as a local taken from a collection, leaves the original unchanged. A default instance
    /// has every property null.
    /// </summary>
    public struct RepGlobalEnum
    {
        #region Variable_Declaration

        /// <summary>
        /// Fields without an access modifier are private; each backs the matching LIMIT property
        /// and starts null.
        /// </summary>
        string _cashLimit;
        string _EMfLimit;
        string _cOMMLimit;
        string _CNCLimit;


        /// <summary>
        /// These backing names differ from their properties: _CSBPL, _CSMTM and _CSOPOS back
        /// CASHBPL, CASHMTM and CASHOPOS, so trace usages by the property name.
        /// </summary>
        string _CSBPL;
        string _CSMTM;
        string _CSOPOS;

        /// <summary>
        /// Each NCCURR field backs the property with the same name, minus the leading underscore.
        /// </summary>
        string _NCCURROPOS;
        string _NCCURRBPL;
        string _NCCURRMTM;

        /// <summary>
        /// _fNOBPL, _fNOMTM and _fNOOPOS back FNOBPL, FNOMTM and FNOOPOS; only the case of the
        /// first letter differs.
        /// </summary>
        string _fNOBPL;
        string _fNOMTM;
        string _fNOOPOS;

        /// <summary>
        /// COMBPL, COMMTM and COMOPOS read these three fields, while COMMLIMIT uses _cOMMLimit
        /// above, so the COM and COMM names refer to separate values.
        /// </summary>
        string _COMBPL;
        string _COMMTM;
        string _COMOPOS;

        #endregion Variable_Declaration
        /// <summary>
        /// Every property in this block is a pass-through: the getter returns its field and the
        /// setter stores the value unchanged, including null or empty text.
        /// </summary>
        public string CASHLIMIT
        {
            get
            {
                return _cashLimit;
            }

            set
            {
                _cashLimit = value;
            }
        }
        public string EMFLIMIT
        {
            get
            {
                return _EMfLimit;
            }

            set
            {
                _EMfLimit = value;
            }
        }
        public string COMMLIMIT
        {
            get
            {
                return _cOMMLimit;
            }

            set
            {
                _cOMMLimit = value;
            }
        }
        public string CNCLIMIT
        {
            get
            {
                return _CNCLimit;
            }

            set
            {
                _CNCLimit = value;
            }
        }
        public string CASHBPL
        {
            get
            {
                return _CSBPL;
            }

            set
            {
                _CSBPL = value;
            }
        }
        public string CASHMTM
        {
            get
            {
                return _CSMTM;
            }

            set
            {
                _CSMTM = value;
            }
        }
        public string CASHOPOS
        {
            get
            {
                return _CSOPOS;
            }

            set
            {
                _CSOPOS = value;
            }
        }
        public string NCCURROPOS
        {
            get
            {
                return _NCCURROPOS;
            }

            set
            {
                _NCCURROPOS = value;
            }
        }
        public string NCCURRBPL
        {
            get
            {
                return _NCCURRBPL;
            }

            set
            {
                _NCCURRBPL = value;
            }
        }
        public string NCCURRMTM
        {
            get
            {
                return _NCCURRMTM;
            }

            set
            {
                _NCCURRMTM = value;
            }
        }
        public string FNOBPL
        {
            get
            {
                return _fNOBPL;
            }

            set
            {
                _fNOBPL = value;
            }
        }
        public string FNOMTM
        {
            get
            {
                return _fNOMTM;
            }

            set
            {
                _fNOMTM = value;
            }
        }
        public string FNOOPOS
        {
            get
            {
                return _fNOOPOS;
            }

            set
            {
                _fNOOPOS = value;
            }
        }
        public string COMBPL
        {
            get
            {
                return _COMBPL;
            }

            set
            {
                _COMBPL = value;
            }
        }
        public string COMMTM
        {
            get
            {
                return _COMMTM;
            }

            set
            {
                _COMMTM = value;
            }
        }
        public string COMOPOS
        {
            get
            {
                return _COMOPOS;
            }

            set
            {
                _COMOPOS = value;
            }
        }

        /// <summary>
        /// The figures GetClientPosDetails (RequestUtility) fills for the dynamic report: the cash limits
        /// per exchange, the F&amp;O open position counts and broker-wise margins, and the net turnover
        /// totals; "--" where the report has no rows.
        /// </summary>
        public string NSE { get; set; }
        /// <summary>
        /// Unlike the block above, these properties have compiler-generated backing fields, so they
        /// can only be reached through the property; each starts null.
        /// </summary>
        public string BSE { get; set; }
        public string NCDEX { get; set; }
        public string MCX { get; set; }
        public string BrokerFUTIDX { get; set; }
        public string BrokerFUTSTK { get; set; }
        public string BrokerOPTIDX { get; set; }
        public string BrokerMIS { get; set; }
        public string BrokerNRML { get; set; }
        public string FUTIDX { get; set; }
        public string FUTIDX1 { get; set; }
        public string FUTSTK { get; set; }
        public string FUTSTK1 { get; set; }
        public string NetTurnOverGrossExposer { get; set; }
        public string TotalTurnoverValue { get; set; }
        public string NetTurnOverTotalBuySell { get; set; }
    }
    
}
