/*
 * Parameter sets for chart indicators, each built on CBaseParam, which receives the input name,
 * average type and average period. Each constructor works out StartIndexInData from its own
 * periods plus the extra lookback of the average drawn over the indicator; cAdx also fills
 * StartIndexSecInData. Average types are matched by case-sensitive string: "EMA", "SMA" and "WMA"
 * add period - 1, "TMA" adds ceil((period + 1) / 2) * 2 - 2, "WiMA" adds period * 2, and null or
 * any other string adds nothing. Most branches count a period of 0 as 1. The lookback is computed
 * once, from the constructor arguments only.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;

    /// <summary>
    /// Settings for a MACD indicator. The base part holds the signal average; this class adds the
    /// short and long averages. StartIndexInData is the number of earlier bars needed before the
    /// first value can be drawn.
    /// </summary>
    [Serializable]
    public class cMACD : CBaseParam
    {
        private string sShortType;
        private int iShortPeriod;
        private string sLongType;
        private int iLongPeriod;

        /// <summary>
        /// The short and long lookbacks are computed separately and only the larger is kept, then
        /// the signal average's lookback is added on top. Example: short EMA 12, long EMA 26 and
        /// signal EMA 9 give 11 and 25, the larger is 25, and adding 8 gives 33. TMA rounds odd and
        /// even periods to the same step: period 9 gives ceil(10 / 2) * 2 - 2 = 8, and period 10
        /// gives ceil(11 / 2) * 2 - 2 = 10.
        /// </summary>
        public cMACD(string sInput, string sAvgType, int iAvgPeriod, string sShortType, int iShortPeriod, string sLongType, int iLongPeriod) : base(sInput, sAvgType, iAvgPeriod)
        {
            // Lookbacks of the short and long averages. Each stays 0 when its type is null or not
            // one of the four names.
            int AverageEMAPeriodtoCheck = 0;
            int LongEMAPeriodtoCheck = 0;

            if (sShortType != null)
            {

                if (sShortType == "EMA" || sShortType == "SMA" || sShortType == "WMA")
                    AverageEMAPeriodtoCheck = (iShortPeriod == 0 ? 1 : iShortPeriod) - 1;
                else if (sShortType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                    AverageEMAPeriodtoCheck = (int)Math.Ceiling(((float)(iShortPeriod == 0 ? 1 : iShortPeriod) + 1) / 2) * 2 - 1 - 1;
                else if (sShortType == "WiMA")
                    AverageEMAPeriodtoCheck = (iShortPeriod == 0 ? 1 : iShortPeriod) * 2;
            }
            if (sLongType != null)
            {
                if (sLongType == "EMA" || sLongType == "SMA" || sLongType == "WMA")
                    LongEMAPeriodtoCheck = (iLongPeriod == 0 ? 1 : iLongPeriod) - 1;
                else if (sLongType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                    LongEMAPeriodtoCheck = (int)Math.Ceiling(((float)(iLongPeriod == 0 ? 1 : iLongPeriod) + 1) / 2) * 2 - 1 - 1;
                else if (sLongType == "WiMA")
                    LongEMAPeriodtoCheck = (iLongPeriod == 0 ? 1 : iLongPeriod) * 2;
            }
            this.StartIndexInData = AverageEMAPeriodtoCheck > LongEMAPeriodtoCheck ? AverageEMAPeriodtoCheck : LongEMAPeriodtoCheck;
            if (sAvgType != null)
            {
                if (sAvgType == "EMA" || sAvgType == "SMA" || sAvgType == "WMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                else if (sAvgType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                {
                    int AvgPeriod = (int)Math.Ceiling(((float)(iAvgPeriod == 0 ? 1 : iAvgPeriod) + 1) / 2);
                    this.StartIndexInData += AvgPeriod * 2 - 1 - 1;
                }
                else if (sAvgType == "WiMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
            }
            // The fields are stored after the lookback is worked out. Changing them later through
            // the properties does not update StartIndexInData.
            this.sShortType = sShortType;
            this.iShortPeriod = iShortPeriod;
            this.sLongType = sLongType;
            this.iLongPeriod = iLongPeriod;
        }

        public string LongType
        {
            get
            {
                return this.sLongType;
            }
            set
            {
                this.sLongType = value;
            }
        }

        public int ShortPeriod
        {
            get
            {
                return this.iShortPeriod;
            }
            set
            {
                this.iShortPeriod = value;
            }
        }

        public int LongPeriod
        {
            get
            {
                return this.iLongPeriod;
            }
            set
            {
                this.iLongPeriod = value;
            }
        }

        public string ShortType
        {
            get
            {
                return this.sShortType;
            }
            set
            {
                this.sShortType = value;
            }
        }
    }

    [Serializable]
    public class cROC : CBaseParam
    {
        private int iROCPeriod;

        /// <summary>
        /// The lookback starts at the ROC period itself, with 0 counted as 1, rather than period -
        /// 1, and the average's part is added to it. Example: ROC 12 with SMA 5 gives 12 + 4 = 16.
        /// </summary>
        public cROC(string sInput, string sAvgType, int iAvgPeriod, int iROCPeriod) : base(sInput, sAvgType, iAvgPeriod)
        {
            this.StartIndexInData = (iROCPeriod == 0 ? 1 : iROCPeriod);
            if (sAvgType != null)
            {
                // Each branch sizes its addition from the average period, as in cRSI.
                if (sAvgType == "EMA" || sAvgType == "SMA" || sAvgType == "WMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                else if (sAvgType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                {
                    int AvgPeriod = (int)Math.Ceiling(((float)(iAvgPeriod == 0 ? 1 : iAvgPeriod) + 1) / 2);
                    this.StartIndexInData += AvgPeriod * 2 - 1 - 1;
                }
                else if (sAvgType == "WiMA")
                {
                    // Doubling is done only up to 1073741823, whose double, 2147483646, still fits
                    // an int; larger periods are added undoubled. This branch has no 0-to-1 step,
                    // so WiMA with period 0 adds 0. The change affects only the local iAvgPeriod,
                    // not the value already passed to the base constructor.
                    if (iAvgPeriod <= 1073741823)
                        iAvgPeriod *= 2;
                    this.StartIndexInData += iAvgPeriod;
                }
            }
            // Changing ROCPeriod later does not update StartIndexInData.
            this.iROCPeriod = iROCPeriod;
        }

        public int ROCPeriod
        {
            get
            {
                return this.iROCPeriod;
            }
            set
            {

                this.iROCPeriod = value;
            }
        }
    }

    [Serializable]
    public class cRSI : CBaseParam
    {
        private int iRSIPeriod;
        /// <summary>
        /// Overbought and oversold levels, stored as given, with no check that they are ordered or
        /// lie within any range.
        /// </summary>
        private float fShowOver_Bought;
        private float fShowOver_Sold;
        /// <summary>
        /// Always overwritten by the constructor argument, so its initial true never survives
        /// construction.
        /// </summary>
        public bool isOverLimit = true;

        /// <summary>
        /// The lookback is the RSI period, with 0 counted as 1, plus the average's part. Example:
        /// RSI 14 with WiMA 9 gives 14 + 18 = 32, and with TMA 9 it gives 14 + 8 = 22.
        /// </summary>
        public cRSI(string sInput, string sAvgType, int iAvgPeriod, int iRSIPeriod, float fShowOver_Bought, float fShowOver_Sold, bool isOverLimit) : base(sInput, sAvgType, iAvgPeriod)
        {
            this.isOverLimit = isOverLimit;
            this.StartIndexInData = (iRSIPeriod == 0 ? 1 : iRSIPeriod);
            if (sAvgType != null)
            {
                if (sAvgType == "EMA" || sAvgType == "SMA" || sAvgType == "WMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                else if (sAvgType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                {
                    int AvgPeriod = (int)Math.Ceiling(((float)(iAvgPeriod == 0 ? 1 : iAvgPeriod) + 1) / 2);
                    this.StartIndexInData += AvgPeriod * 2 - 1 - 1;
                }
                else if (sAvgType == "WiMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
            }
            // Stored after the lookback is computed, so later changes through RSIPeriod leave
            // StartIndexInData unchanged.
            this.iRSIPeriod = iRSIPeriod;
            this.fShowOver_Bought = fShowOver_Bought;
            this.fShowOver_Sold = fShowOver_Sold;
        }

        public int RSIPeriod
        {
            get
            {
                return this.iRSIPeriod;
            }
            set
            {
                this.iRSIPeriod = value;
            }
        }

        public float ShowOver_Sold
        {
            get
            {
                return this.fShowOver_Sold;
            }
            set
            {
                this.fShowOver_Sold = value;
            }
        }

        public float ShowOver_Bought
        {
            get
            {
                return this.fShowOver_Bought;
            }
            set
            {
                this.fShowOver_Bought = value;
            }
        }
    }

    [Serializable]
    public class CStochastic : CBaseParam
    {
        private int iKPeriod;
        private int iKSPeriod;
        private float fShowOver_Bought;
        private float fShowOver_Sold;
        public bool isOverLimit = true;

        /// <summary>
        /// The base lookback is K + KS - 2, with each 0 counted as 1, and the average's part is
        /// added to it. Example: K 14 and KS 3 give 14 + 3 - 2 = 15, and SMA 3 on top brings the
        /// total to 17.
        /// </summary>
        public CStochastic(string sInput, string sAvgType, int iAvgPeriod, int iKPeriod, int iKSPeriod, float fShowOver_Bought, float fShowOver_Sold, bool isOverLimit) : base(sInput, sAvgType, iAvgPeriod)
        {
            this.isOverLimit = isOverLimit;
            this.StartIndexInData = (iKPeriod == 0 ? 1 : iKPeriod) + (iKSPeriod == 0 ? 1 : iKSPeriod) - 2;
            if (sAvgType != null)
            {
                if (sAvgType == "SMA" || sAvgType == "EMA" || sAvgType == "WMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                else if (sAvgType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                {
                    // The +1 is skipped at int.MaxValue so the increment cannot overflow. There is
                    // no 0-to-1 step, but period 0 still ends at 0, as period 1 does: ceil(1 / 2)
                    // * 2 - 2 = 0. Other periods match the TMA formula used elsewhere, so 9
                    // becomes 10, ceil(10 / 2) = 5, and 5 * 2 - 2 = 8.
                    if (iAvgPeriod != int.MaxValue)
                        iAvgPeriod += 1;
                    int AvgPeriod = (int)Math.Ceiling((float)iAvgPeriod / 2);
                    this.StartIndexInData += AvgPeriod * 2 - 1 - 1;
                }
                else if (sAvgType == "WiMA")
                    this.StartIndexInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
            }
            // Periods are stored after the lookback is computed, so changing KPeriod or KSPeriod
            // later leaves StartIndexInData as it is.
            this.iKSPeriod = iKSPeriod;
            this.iKPeriod = iKPeriod;
            this.fShowOver_Bought = fShowOver_Bought;
            this.fShowOver_Sold = fShowOver_Sold;
        }

        public int KSPeriod
        {
            get
            {
                return this.iKSPeriod;
            }
            set
            {
                this.iKSPeriod = value;
            }
        }

        public int KPeriod
        {
            get
            {
                return this.iKPeriod;
            }
            set
            {
                this.iKPeriod = value;
            }
        }

        public float ShowOver_Sold
        {
            get
            {
                return this.fShowOver_Sold;
            }
            set
            {
                this.fShowOver_Sold = value;
            }
        }

        public float ShowOver_Bought
        {
            get
            {
                return this.fShowOver_Bought;
            }
            set
            {
                this.fShowOver_Bought = value;
            }
        }
    }

    /// <summary>
    /// Settings for an ADX indicator. It keeps two lookbacks: StartIndexInData for the base period
    /// alone, and StartIndexSecInData for the period plus the average drawn on top.
    /// </summary>
    [Serializable]
    public class cAdx : CBaseParam
    {
        private float fShowOver_Bought;
        private float fShowOver_Sold;
        public bool isOverLimit = true;

        /// <summary>
        /// The single iAvgPeriod serves both as the base period and as the period of the average
        /// drawn on it. Example: period 14 with SMA gives StartIndexInData 14 and
        /// StartIndexSecInData 14 + 13 = 27. With TMA, 14 becomes 15, ceil(7.5) = 8, and adding 8 *
        /// 2 - 2 = 14 gives 28.
        /// </summary>
        public cAdx(string sInput, string sAvgType, int iAvgPeriod, float fShowOver_Bought, float fShowOver_Sold, bool isOverLimit) : base(sInput, sAvgType, iAvgPeriod)
        {
            this.isOverLimit = isOverLimit;
            this.StartIndexInData = iAvgPeriod == 0 ? 1 : iAvgPeriod;
            this.StartIndexSecInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod);

            if (sAvgType != null)
            {
                if (sAvgType == "SMA" || sAvgType == "EMA" || sAvgType == "WMA")
                    this.StartIndexSecInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                else if (sAvgType == "TMA")//TMA, need twice bigger, using SMA(SMA(...)_
                {
                    // Same overflow guard and zero handling as in CStochastic.
                    if (iAvgPeriod != int.MaxValue)
                        iAvgPeriod += 1;
                    int AvgPeriod = (int)Math.Ceiling((float)iAvgPeriod / 2);
                    this.StartIndexSecInData += AvgPeriod * 2 - 1 - 1;
                }
                else if (sAvgType == "WiMA")
                    this.StartIndexSecInData += (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
            }
            this.fShowOver_Bought = fShowOver_Bought;
            this.fShowOver_Sold = fShowOver_Sold;
        }

        public float ShowOver_Sold
        {
            get
            {
                return this.fShowOver_Sold;
            }
            set
            {
                this.fShowOver_Sold = value;
            }
        }

        public float ShowOver_Bought
        {
            get
            {
                return this.fShowOver_Bought;
            }
            set
            {
                this.fShowOver_Bought = value;
            }
        }
    }

    /// <summary>
    /// Lookback is 0, and only CBaseParam's parameterless constructor runs, so no input, average
    /// type or period is set here.
    /// </summary>
    [Serializable]
    public class cPrice : CBaseParam
    {
        public cPrice()
        {
            this.StartIndexInData = 0;
        }
    }

    /// <summary>
    /// Same as cPrice: the lookback is 0 and only the base class's parameterless constructor runs.
    /// </summary>
    [Serializable]
    public class cVol : CBaseParam
    {
        public cVol()
        {
            this.StartIndexInData = 0;
        }
    }
}
