using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global.DFT
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents Structure of cash Limit Data Feed response.
    /// </summary>
    public class EMFAndEQLimitDFTStruct
    {
        /// <summary>
        /// Represents the CUSTOMERID.
        /// </summary>
        private Int64 customerId;

        /// <summary>
        /// Represents the CURRENTCASHBALANCE.
        /// </summary>
        private Int64 currentCashBalance;

        /// <summary>
        /// Represents the PENDINGWITHDRAWALREQUEST.
        /// </summary>
        private Int64 pendingWithdrawalRequest;

        /// <summary>
        /// Represents the NONCASHLIMIT.
        /// </summary>
        private Int64 nonCashLimit;

        /// <summary>
        /// Represents the CASHBPL.
        /// </summary>
        private Int64 cashBpl;

        /// <summary>
        /// Represents the CASHMTM.
        /// </summary>
        private Int64 cashMtm;

        /// <summary>
        /// Represents the LIMITAGAINSTSHARES.
        /// </summary>
        private Int64 limitAgainstShares;

        /// <summary>
        /// Represents the CASHPREVIOUSSETTLEMENTEXPOSURE.
        /// </summary>
        private Int64 cashPreviousSettlementExposure;

        /// <summary>
        /// Represents the INTRADAYMARGINCASH.
        /// </summary>
        private Int64 intradayMarginCash;

        /// <summary>
        /// Represents the FNOMTM.
        /// </summary>
        private Int64 fnoMtm;

        /// <summary>
        /// Represents the FNOPREMIUM.
        /// </summary>
        private Int64 fnoPremium;

        /// <summary>
        /// Represents the FNOBPL.
        /// </summary>
        private Int64 fnoBpl;

        /// <summary>
        /// Represents the INTRADAYMARGINFNO.
        /// </summary>
        private Int64 intradayMarginFno;

        /// <summary>
        /// Represents the HOLD FUNDS.
        /// </summary>
        private Int64 holdFunds;

        /// <summary>
        /// Represents the TOTAL.
        /// </summary>
        private Int64 total;

        /// <summary>
        /// Represents the EMFBPL.
        /// </summary>
        private Int64 emfBpl;

        /// <summary>
        /// Represents the EMFMTM.
        /// </summary>
        private Int64 emfMtm;

        /// <summary>
        /// Represents the INTRADAYMARGINEMF.
        /// </summary>
        private Int64 intradayMarginEmf;

        /// <summary>
        /// Represents the EMFACCESSMARGIN.
        /// </summary>
        private Int64 emfAccessMargin;

        /// <summary>
        /// Gets or sets the CUSTOMERID.
        /// </summary>
        public long CUSTOMERID
        {
            get
            {
                return customerId;
            }
            set
            {
                customerId = value;
            }
        }

        /// <summary>
        /// Gets or sets the CURRENTCASHBALANCE.
        /// </summary>
        public long CURRENTCASHBALANCE
        {
            get
            {
                return currentCashBalance;
            }
            set
            {
                currentCashBalance = value;
            }
        }

        /// <summary>
        /// Gets or sets the PENDINGWITHDRAWALREQUEST.
        /// </summary>
        public long PENDINGWITHDRAWALREQUEST
        {
            get
            {
                return pendingWithdrawalRequest;
            }
            set
            {
                pendingWithdrawalRequest = value;
            }
        }

        /// <summary>
        /// Gets or sets the NONCASHLIMIT.
        /// </summary>
        public long NONCASHLIMIT
        {
            get
            {
                return nonCashLimit;
            }
            set
            {
                nonCashLimit = value;
            }
        }

        /// <summary>
        /// Gets or sets the CASHBPL.
        /// </summary>
        public long CASHBPL
        {
            get
            {
                return cashBpl;
            }
            set
            {
                cashBpl = value;
            }
        }

        /// <summary>
        /// Gets or sets the CASHMTM.
        /// </summary>
        public long CASHMTM
        {
            get
            {
                return cashMtm;
            }
            set
            {
                cashMtm = value;
            }
        }

        /// <summary>
        /// Gets or sets the LIMITAGAINSTSHARES.
        /// </summary>
        public long LIMITAGAINSTSHARES
        {
            get
            {
                return limitAgainstShares;
            }
            set
            {
                limitAgainstShares = value;
            }
        }

        /// <summary>
        /// Gets or sets the CASHPREVIOUSSETTLEMENTEXPOSURE.
        /// </summary>
        public long CASHPREVIOUSSETTLEMENTEXPOSURE
        {
            get
            {
                return cashPreviousSettlementExposure;
            }
            set
            {
                cashPreviousSettlementExposure = value;
            }
        }

        /// <summary>
        /// Gets or sets the INTRADAYMARGINCASH.
        /// </summary>
        public long INTRADAYMARGINCASH
        {
            get
            {
                return intradayMarginCash;
            }
            set
            {
                intradayMarginCash = value;
            }
        }

        /// <summary>
        /// Gets or sets the FNOMTM.
        /// </summary>
        public long FNOMTM
        {
            get
            {
                return fnoMtm;
            }
            set
            {
                fnoMtm = value;
            }
        }

        /// <summary>
        /// Gets or sets the FNOPREMIUM.
        /// </summary>
        public long FNOPREMIUM
        {
            get
            {
                return fnoPremium;
            }
            set
            {
                fnoPremium = value;
            }
        }

        /// <summary>
        /// Gets or sets the FNOBPL.
        /// </summary>
        public long FNOBPL
        {
            get
            {
                return fnoBpl;
            }
            set
            {
                fnoBpl = value;
            }
        }

        /// <summary>
        /// Gets or sets the INTRADAYMARGINFNO.
        /// </summary>
        public long INTRADAYMARGINFNO
        {
            get
            {
                return intradayMarginFno;
            }
            set
            {
                intradayMarginFno = value;
            }
        }

        /// <summary>
        /// Gets or sets the HOLDFUNDS.
        /// </summary>
        public long HOLD_FUNDS
        {
            get
            {
                return holdFunds;
            }
            set
            {
                holdFunds = value;
            }
        }

        /// <summary>
        /// Gets or sets the TOTAL.
        /// </summary>
        public long TOTAL
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
            }
        }

        /// <summary>
        /// Gets or sets the EMFBPL.
        /// </summary>
        public long EMFBPL
        {
            get
            {
                return emfBpl;
            }
            set
            {
                emfBpl = value;
            }
        }

        /// <summary>
        /// Gets or sets the EMFMTM.
        /// </summary>
        public long EMFMTM
        {
            get
            {
                return emfMtm;
            }
            set
            {
                emfMtm = value;
            }
        }

        /// <summary>
        /// Gets or sets the INTRADAYMARGINEMF.
        /// </summary>
        public long INTRADAYMARGINEMF
        {
            get
            {
                return intradayMarginEmf;
            }
            set
            {
                intradayMarginEmf = value;
            }
        }

        /// <summary>
        /// Gets or sets the EMFACCESSMARGIN.
        /// </summary>
        public long EMFACCESS_MARGIN
        {
            get
            {
                return emfAccessMargin;
            }
            set
            {
                emfAccessMargin = value;
            }
        }

        /// <summary>
        /// To display the values of EMFAndEQLimitDFT.
        /// </summary>
        /// <returns>Converts to string type DFT values.</returns>
        public override string ToString()
        {
            // Builds one comma-separated row of the cash and derivatives limits, in a fixed field
            // order that readers of the row rely on. Adding, removing or reordering an Append
            // shifts every later column, so any consumer that splits on commas must be changed at
            // the same time.
            StringBuilder returnString = new StringBuilder();
            // The customer id is written as a raw integer, not through Utility.GetDisplayValue,
            // because it is an identifier and not an amount.
            returnString.Append(CUSTOMERID.ToString() + Constants.Comma);
            // Every monetary field goes through Utility.GetDisplayValue with Exchange.NSE, so all
            // amounts are formatted by the same exchange rule no matter which segment the value
            // belongs to. A value of zero still produces a field, so the column count stays the
            // same.
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, CURRENTCASHBALANCE) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, PENDINGWITHDRAWALREQUEST) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, NONCASHLIMIT) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, CASHBPL) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, CASHMTM) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, LIMITAGAINSTSHARES) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, CASHPREVIOUSSETTLEMENTEXPOSURE) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, INTRADAYMARGINCASH) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, FNOMTM) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, FNOPREMIUM) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, FNOBPL) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, INTRADAYMARGINFNO) + Constants.Comma);
            // The property is named HOLD_FUNDS, with an underscore, while the backing field is
            // holdFunds. Renaming it would break any code that binds to it by name.
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, HOLD_FUNDS) + Constants.Comma);
            // TOTAL is written exactly as it was received and is not recomputed from the fields
            // before it. This row never checks that it equals the sum of the parts.
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, TOTAL) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, EMFBPL) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, EMFMTM) + Constants.Comma);
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, INTRADAYMARGINEMF) + Constants.Comma);
            // Unlike the unsettled position row, this row ends with a trailing comma and has no
            // record delimiter. A caller that joins several rows has to supply its own separator,
            // and a split on commas yields one empty last element.
            returnString.Append(Utility.GetDisplayValue(Exchange.NSE, EMFACCESS_MARGIN) + Constants.Comma);

            // The result holds nineteen values, each followed by a comma, for example
            // "12345,<bal>,...,<emf>,".
            return returnString.ToString();
        }
    }
}
