/*
 * Holds one net position report response row as plain mutable fields exposed through uppercase
 * properties, with no computation. The members form buy, sell and net groups, each with quantity,
 * value and rate or price fields. Alongside them are identifying strings and market and risk
 * figures. Net, average and value figures are stored exactly as supplied, and nothing here derives
 * them from the buy and sell members, so a caller that changes one member must set any related
 * ones itself.
 */
using System;


namespace Pelralix.TradeTiger.Global.DFT
{
    public class NetPositionDFTRptRespStruct
    {
        #region MemberVariables
        /// <summary>
        /// The field is declared as long and CUSTOMERID exposes it as Int64. In C# these are the
        /// same type, so no conversion or truncation takes place.
        /// </summary>
        long customerId;
        /// <summary>
        /// The identifying strings start as null, not empty, until a caller assigns them.
        /// </summary>
        string s2kId;
        string exchange;
        string scripCode;
        string tt;
        Int64 buyQty;
        Int64 buyValue;
        Int64 buyRate;
        Int64 sellQty;
        Int64 sellValue;
        Int64 sellRate;
        /// <summary>
        /// The net quantity is not computed from the buy and sell quantities. For example, after
        /// BUYQTY is set to 100 and SELLQTY to 40, NETINVQTY still reads 0 until it is assigned
        /// directly.
        /// </summary>
        Int64 netInvQty;
        Int64 invBpl;
        Int64 avgInvPrice;
        Int64 netValue;
        Int64 bmQty;
        Int64 bmValue;
        Int64 bmRate;
        Int64 smQty;
        Int64 smValue;
        Int64 smRate;
        Int64 netMarginQty;
        Int64 marginBpl;
        Int64 avgMarginPrice;
        Int64 netMarginValue;
        Int64 mktPrice;
        Int64 mktValue;
        Int64 riskSqOffValue;
        /// <summary>
        /// This is held as a whole Int64 like the other figures, so it cannot carry any fractional
        /// part of a percentage.
        /// </summary>
        Int64 riskSqOffPerc;
        Int64 dpQty;
        Int64 netRate;
        Int64 bracketedQty;
        Int64 emfBuyQty;
        Int64 emfBuyValue;
        Int64 emfBuyRate;
        Int64 emfSellQty;
        Int64 emfSellValue;
        Int64 emfSellRate;
        Int64 emfNetQty;
        Int64 emfBpl;
        /// <summary>
        /// This is the only float field in the class. It can hold fractions, but a float keeps only
        /// about seven significant digits. For example, 1234567.89 is stored as 1234567.875.
        /// </summary>
        float avgEmfPrice;
        Int64 emfNetValue;
        Int64 btBuyQty;
        Int64 btBuyValue;
        Int64 btBuyRate;
        Int64 btSellQty;
        Int64 btSellValue;
        Int64 btSellRate;
        Int64 btNetQty;
        Int64 btBpl;
        Int64 btAvgPrice;
        Int64 btNetValue;
        #endregion

        /// <summary>
        /// The constructor is empty, so every string member reads null and every numeric member
        /// reads 0 until it is set.
        /// </summary>
        public NetPositionDFTRptRespStruct()
        {
        }

        /// <summary>
        /// Each property below only passes its value through: the getter returns its field and the
        /// setter stores the value with no check, rounding or side effect.
        /// </summary>
        public Int64 CUSTOMERID
        {
            get { return customerId; }
            set
            {
                customerId = value;
            }
        }
        public string S2KID
        {
            get { return s2kId; }
            set
            {
                s2kId = value;
            }
        }
        public string EXCHANGE
        {
            get { return exchange; }
            set
            {
                exchange = value;
            }
        }
        public string SCRIPCODE
        {
            get { return scripCode; }
            set
            {
                scripCode = value;
            }
        }
        public string TT
        {
            get { return tt; }
            set
            {
                tt = value;
            }
        }
        /// <summary>
        /// The buy members are independent stores. Setting BUYQTY to 100 and BUYVALUE to 5000 does
        /// not set BUYRATE to 50; BUYRATE stays 0 until assigned.
        /// </summary>
        public Int64 BUYQTY
        {
            get { return buyQty; }
            set
            {
                buyQty = value;
            }
        }
        public Int64 BUYVALUE
        {
            get { return buyValue; }
            set
            {
                buyValue = value;
            }
        }
        public Int64 BUYRATE
        {
            get { return buyRate; }
            set
            {
                buyRate = value;
            }
        }
        public Int64 SELLQTY
        {
            get { return sellQty; }
            set
            {
                sellQty = value;
            }
        }
        public Int64 SELLVALUE
        {
            get { return sellValue; }
            set
            {
                sellValue = value;
            }
        }
        public Int64 SELLRATE
        {
            get { return sellRate; }
            set
            {
                sellRate = value;
            }
        }
        public Int64 NETINVQTY
        {
            get { return netInvQty; }
            set
            {
                netInvQty = value;
            }
        }
        public Int64 INVBPL
        {
            get { return invBpl; }
            set
            {
                invBpl = value;
            }
        }
        public Int64 AVGINVPRICE
        {
            get { return avgInvPrice; }
            set
            {
                avgInvPrice = value;
            }
        }
        /// <summary>
        /// NETVALUE is not derived from BUYVALUE and SELLVALUE. It keeps whatever value was last
        /// assigned.
        /// </summary>
        public Int64 NETVALUE
        {
            get { return netValue; }
            set
            {
                netValue = value;
            }
        }
        /// <summary>
        /// The BM and SM groups repeat the quantity, value and rate layout of the buy and sell
        /// groups. Each member is filled separately.
        /// </summary>
        public Int64 BMQTY
        {
            get { return bmQty; }
            set
            {
                bmQty = value;
            }
        }
        public Int64 BMVALUE
        {
            get { return bmValue; }
            set
            {
                bmValue = value;
            }
        }
        public Int64 BMRATE
        {
            get { return bmRate; }
            set
            {
                bmRate = value;
            }
        }
        public Int64 SMQTY
        {
            get { return smQty; }
            set
            {
                smQty = value;
            }
        }
        public Int64 SMVALUE
        {
            get { return smValue; }
            set
            {
                smValue = value;
            }
        }
        public Int64 SMRATE
        {
            get { return smRate; }
            set
            {
                smRate = value;
            }
        }
        /// <summary>
        /// The margin net quantity, BPL, average price and net value are plain stores like the
        /// inventory ones above. Keeping them in line with the BM and SM members is the caller's
        /// job.
        /// </summary>
        public Int64 NETMARGINQTY
        {
            get { return netMarginQty; }
            set
            {
                netMarginQty = value;
            }
        }
        public Int64 MARGINBPL
        {
            get { return marginBpl; }
            set
            {
                marginBpl = value;
            }
        }
        public Int64 AVGMARGINPRICE
        {
            get { return avgMarginPrice; }
            set
            {
                avgMarginPrice = value;
            }
        }
        public Int64 NETMARGINVALUE
        {
            get { return netMarginValue; }
            set
            {
                netMarginValue = value;
            }
        }
        /// <summary>
        /// MKTVALUE is not computed from MKTPRICE and any quantity here. The two hold whatever
        /// values the caller assigns.
        /// </summary>
        public Int64 MKTPRICE
        {
            get { return mktPrice; }
            set
            {
                mktPrice = value;
            }
        }
        public Int64 MKTVALUE
        {
            get { return mktValue; }
            set
            {
                mktValue = value;
            }
        }
        /// <summary>
        /// Both risk members are Int64 and take any value, negative included, with no range check.
        /// </summary>
        public Int64 RISKSQOFFVALUE
        {
            get { return riskSqOffValue; }
            set
            {
                riskSqOffValue = value;
            }
        }
        public Int64 RISKSQOFFPERC
        {
            get { return riskSqOffPerc; }
            set
            {
                riskSqOffPerc = value;
            }
        }
        public Int64 DPQTY
        {
            get { return dpQty; }
            set
            {
                dpQty = value;
            }
        }
        public Int64 NETRATE
        {
            get { return netRate; }
            set
            {
                netRate = value;
            }
        }
        public Int64 BRACKETEDQTY
        {
            get { return bracketedQty; }
            set 
            { 
                bracketedQty = value; 
            }
        }
        /// <summary>
        /// The EMF group repeats the buy, sell, net, BPL, average price and value layout, but its
        /// average price is typed as float.
        /// </summary>
        public Int64 EMFBUYQTY
        {
            get { return emfBuyQty; }
            set
            {
                emfBuyQty = value;
            }
        }
        public Int64 EMFBUYVALUE
        {
            get { return emfBuyValue; }
            set
            {
                emfBuyValue = value;
            }
        }
        public Int64 EMFBUYRATE
        {
            get { return emfBuyRate; }
            set
            {
                emfBuyRate = value;
            }
        }
        public Int64 EMFSELLQTY
        {
            get { return emfSellQty; }
            set
            {
                emfSellQty = value;
            }
        }

        public Int64 EMFSELLVALUE
        {
            get { return emfSellValue; }
            set
            {
                emfSellValue = value;
            }
        }

        public Int64 EMFSELLRATE
        {
            get { return emfSellRate; }
            set
            {
                emfSellRate = value;
            }
        }
        public Int64 EMFNETQTY
        {
            get { return emfNetQty; }
            set
            {
                emfNetQty = value;
            }
        }
        public Int64 EMFBPL
        {
            get { return emfBpl; }
            set
            {
                emfBpl = value;
            }
        }
        /// <summary>
        /// Get and set pass the float through unchanged. Assigning an Int64 expression compiles
        /// through C#'s implicit long-to-float conversion, which can round large values.
        /// </summary>
        public float AVGEMFPRICE
        {
            get { return avgEmfPrice; }
            set
            {
                avgEmfPrice = value;
            }
        }
        public Int64 EMFNETVALUE
        {
            get { return emfNetValue; }
            set
            {
                emfNetValue = value;
            }
        }
        /// <summary>
        /// The BT group mirrors the EMF layout member for member, with every field, its average
        /// price included, stored as Int64.
        /// </summary>
        public Int64 BTBUYQTY
        {
            get { return btBuyQty; }
            set
            {
                btBuyQty = value;
            }
        }
        public Int64 BTBUYVALUE
        {
            get { return btBuyValue; }
            set
            {
                btBuyValue = value;
            }
        }
        public Int64 BTBUYRATE
        {
            get { return btBuyRate; }
            set
            {
                btBuyRate = value;
            }
        }
        public Int64 BTSELLQTY
        {
            get { return btSellQty; }
            set
            {
                btSellQty = value;
            }
        }
        public Int64 BTSELLVALUE
        {
            get { return btSellValue; }
            set
            {
                btSellValue = value;
            }
        }
        public Int64 BTSELLRATE
        {
            get { return btSellRate; }
            set
            {
                btSellRate = value;
            }
        }
        public Int64 BTNETQTY
        {
            get { return btNetQty; }
            set
            {
                btNetQty = value;
            }
        }
        public Int64 BTBPL
        {
            get { return btBpl; }
            set
            {
                btBpl = value;
            }
        }
        public Int64 BTAVGPRICE
        {
            get { return btAvgPrice; }
            set
            {
                btAvgPrice = value;
            }
        }
        /// <summary>
        /// Because no setter has a side effect, filling the properties in any order leaves the
        /// object in the same state.
        /// </summary>
        public Int64 BTNETVALUE
        {
            get { return btNetValue; }
            set
            {
                btNetValue = value;
            }
        }
    }
}
