/*
 * CashMarginScrip is a lookup key that names an exchange, a scrip and a customer, and compares
 * them without regard to letter case. CashMarginScripData takes one split message row and writes
 * margin percentages from it into the NSE calculator for each product, then reads two trading
 * flags. OrderConstants.dicBulkCashMargin pairs the two as key and value. Equality and hashing
 * ignore ProductType and ReqID, so two keys that differ only in those fields are the same entry.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;

namespace Pelralix.TradeTiger.OrderServices
{
    public class CashMarginScrip
    {
        public Exchange Exchange { get; set; }
        public ProductType ProductType { get; set; }
        public string ScripName { get; set; }
        public string CustomerID { get; set; }
        public string ReqID { get; set; }

        /// <summary>
        /// ScripName and CustomerID are compared after upper-casing, and a null counts as an empty
        /// string, so "abc" equals "ABC" and null equals "".
        /// </summary>
        public override bool Equals(object oth)
        {
            try
            {
                if (null == oth) return false;
                CashMarginScrip other = oth as CashMarginScrip;
                if (null == other) return false;
                return this.Exchange == other.Exchange
                    && (null == this.ScripName ? "" : this.ScripName.ToUpper()) == (null == other.ScripName ? "" : other.ScripName.ToUpper())
                    && (null == this.CustomerID ? "" : this.CustomerID.ToUpper()) == (null == other.CustomerID ? "" : other.CustomerID.ToUpper());
            }
            catch (Exception ex)
            {
                // Any exception is logged and the two objects are treated as unequal.
                GeneralEvents.Reference.ErrorLogHandler(ex, "CashMarginScrip.Equals");
                return false;
            }
        }

        /// <summary>
        /// The hash XORs the same three fields that Equals compares and upper-cases the strings, so
        /// keys that differ only in case fall into the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.Exchange
                ^ (null != this.CustomerID ? this.CustomerID.ToUpper().GetHashCode() : 0)
                ^ (null == this.ScripName ? 0 : this.ScripName.ToUpper().GetHashCode());
        }
    }

    /// <summary>
    /// Holds one margin calculator per product, filled from a delimited message row; the
    /// calculators are the shared ones GlobalDataDic keeps per exchange and product.
    /// </summary>
    public class CashMarginScripData
    {
        private ICashMarginCalc EMF;
        private ICashMarginCalc DLV;
        private ICashMarginCalc MTF;
        private ICashMarginCalc ESGM;
        private bool _emfTradingAllowed;
        private bool _btpTradingAllowed;

        public bool IsEMFTradingAllowed { get { return _emfTradingAllowed; } private set { _emfTradingAllowed = value; } }
        public bool IsBTPTradingAllowed { get { return _btpTradingAllowed; } private set { _btpTradingAllowed = value; } }

        public CashMarginScripData(string[] splitVal)
        {
            try
            {
                // Joining the fields and splitting them again upper-cases every field in one pass.
                // The index reads below need at least 23 fields in the row.
                string delimiter = GeneralParameters.cMsgDelimiter.ToString();
                string[] arrMargin = string.Join(delimiter, splitVal).ToUpper().Split(delimiter.ToCharArray());

                // The lookup result is cast with 'as', so a missing calculator or one of another
                // type leaves the field null and its percentages unset. Each field is a whole
                // percent: "25" becomes 0.25m.
                EMF = GlobalDataDic.GetCashMarginInstance(Exchange.NSE, ProductType.EMF) as CashRiskMargin;
                if (EMF != null)
                {
                    EMF.CashMarginPer = Convert.ToDecimal(arrMargin[8]) / 100m;
                    EMF.NSETMCashMarginSpecialPer = Convert.ToDecimal(arrMargin[9]) / 100m;
                }

                // DLV reads fields 10 and 16. ESGM reads 19 and 20, and MTF reads 21 and 22.
                DLV = GlobalDataDic.GetCashMarginInstance(Exchange.NSE, ProductType.DLV) as CashRiskMargin;
                if (DLV != null)
                {
                    DLV.CashMarginPer = Convert.ToDecimal(arrMargin[10]) / 100m;
                    DLV.NSETMCashMarginSpecialPer = Convert.ToDecimal(arrMargin[16]) / 100m;
                }

                ESGM = GlobalDataDic.GetCashMarginInstance(Exchange.NSE, ProductType.ESGM) as CashRiskMargin;
                if (ESGM != null)
                {
                    ESGM.CashMarginPer = Convert.ToDecimal(arrMargin[19]) / 100m;
                    ESGM.NSETMCashMarginSpecialPer = Convert.ToDecimal(arrMargin[20]) / 100m;
                }

                MTF = GlobalDataDic.GetCashMarginInstance(Exchange.NSE, ProductType.MTF) as CashRiskMargin;
                if (MTF != null)
                {
                    MTF.CashMarginPer = Convert.ToDecimal(arrMargin[21]) / 100m;
                    MTF.NSETMCashMarginSpecialPer = Convert.ToDecimal(arrMargin[22]) / 100m;
                }

                // The flags are set last. A short row or a non-numeric margin field throws before
                // this point, so both flags stay false and any later calculators stay unset. Only
                // "Y" counts as allowed.
                this.IsEMFTradingAllowed = (arrMargin[18] == null ? false : arrMargin[18].ToUpper().Equals("Y"));
                this.IsBTPTradingAllowed = (arrMargin[5] == null ? false : arrMargin[5].ToUpper().Equals("Y"));
            }
            catch (Exception ex)
            {
                // The failure is logged and not rethrown, so the object is still built, only
                // partly filled.
                GeneralEvents.Reference.ErrorLogHandler(ex, "CashMarginScripData.Constructor");
            }
        }

        /// <summary>
        /// Any product type other than EMF, ESGM or MTF falls through to DLV. The result is null if
        /// that calculator was not found at construction.
        /// </summary>
        public ICashMarginCalc GetMargin(ProductType productType)
        {
            if (productType == ProductType.EMF) return EMF;
            else if (productType == ProductType.ESGM) return ESGM;
            else if (productType == ProductType.MTF) return MTF;

            return DLV;
        }

        public void ClearMargin()
        {
            try
            {
                if (EMF != null)
                {
                    // The chained assignment sets all five values to zero. Null calculators are
                    // skipped.
                    EMF.NSETMCashMarginSpecialPer = EMF.CashMarginPer = EMF.RiskMarginPer = EMF.MarginCheck = EMF.MarginCheckWithExPos = 0;
                }

                if (DLV != null)
                {
                    DLV.NSETMCashMarginSpecialPer = DLV.CashMarginPer = DLV.RiskMarginPer = DLV.MarginCheck = DLV.MarginCheckWithExPos = 0;
                }

                if (ESGM != null)
                {
                    ESGM.NSETMCashMarginSpecialPer = ESGM.CashMarginPer = ESGM.RiskMarginPer = ESGM.MarginCheck = ESGM.MarginCheckWithExPos = 0;
                }

                if (MTF != null)
                {
                    MTF.NSETMCashMarginSpecialPer = MTF.CashMarginPer = MTF.RiskMarginPer = MTF.MarginCheck = MTF.MarginCheckWithExPos = 0;
                }

            }
            catch (Exception ex)
            {
                // If an exception occurs, the calculators after the one that failed keep their
                // values.
                GeneralEvents.Reference.ErrorLogHandler(ex, "CashMarginScripData.ClearMargin");
            }
        }
    }
}
