/*
 * Value-type record of a client's KYC state: an indicator, a status text, a link, an optional
 * rectification due date and a unique id, each behind a plain property over its own field.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// As a struct, assigning or passing it copies all five fields, so setting a property on a copy
    /// leaves the original unchanged.
    /// </summary>
    internal struct KYCDetail
    {
        private Pelralix.TradeTiger.Global.Constants.KYCIndicator _KYCIndicator;
             
        public Pelralix.TradeTiger.Global.Constants.KYCIndicator KYCIndicator
        {
            get { return _KYCIndicator; }
            set { _KYCIndicator = value; }
        }
        private string _KYCStatus;

        public string KYCStatus
        {
            get { return _KYCStatus; }
            set { _KYCStatus = value; }
        }
        private string _KYCLink;

        public string KYCLink
        {
            get { return _KYCLink; }
            set { _KYCLink = value; }
        }

        /// <summary>
        /// Nullable, so a missing due date stays null; default(KYCDetail) also has null strings and
        /// the indicator at its zero value.
        /// </summary>
        private DateTime? _KYC_RECT_DUE_DATE;
        public DateTime? KYC_RECT_DUE_DATE
        {
            get { return _KYC_RECT_DUE_DATE; }
            set { _KYC_RECT_DUE_DATE = value; }
        }

        private string _UniqueId;
        public string UniqueId
        {
            get { return _UniqueId; }
            set { _UniqueId = value; }
        }
    }
}
