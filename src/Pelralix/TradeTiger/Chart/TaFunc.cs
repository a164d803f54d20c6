/*
 * Holds parameter sets for moving-average-based indicators and works out start offsets into the
 * data from each average type and period. CBaseParam stores the input name, the average type
 * string, the period and three start indexes. The derived constructors pass input, type and period
 * to the base. They then set StartIndexInData and StartIndexSecInData by exact, case-sensitive
 * switches on type strings such as EXPO, TRIMA, WMA, TEMA and DEMA. Inside those ternaries a zero
 * period is replaced by one.
 */
using System;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The attribute lets a serialized instance carry its fields, including the computed start
    /// indexes. Each derived class repeats the attribute.
    /// </summary>
    [Serializable()]
    public class CBaseParam
    {
        string sInput;

        int iStartIndexInData = 0;

        int iStartIndexSecInData = 0;

        /// <summary>
        /// None of these constructors assign it, so it stays zero unless it is set through
        /// StartIndexTriInData.
        /// </summary>
        int iStartIndexTriInData;

        string sAvgType;

        int iAvgPeriod;

        public CBaseParam(string sInput, string sAvgType, int iAvgPeriod)
        {
            this.sInput = sInput;

            this.sAvgType = sAvgType;

            this.iAvgPeriod = iAvgPeriod;
        }

        /// <summary>
        /// Leaves AvgInput and AvgType null and every period and index at zero.
        /// </summary>
        public CBaseParam()
        {
        }

        public int StartIndexInData
        {
            get { return iStartIndexInData; }
            set { iStartIndexInData = value; }
        }

        public int StartIndexSecInData
        {
            get { return iStartIndexSecInData; }
            set { iStartIndexSecInData = value; }
        }

        public int StartIndexTriInData
        {
            get { return iStartIndexTriInData; }
            set { iStartIndexTriInData = value; }
        }

        public string AvgType
        {
            get { return sAvgType; }
            set { sAvgType = value; }
        }

        public int AvgPeriod
        {
            get { return iAvgPeriod; }
            set { iAvgPeriod = value; }
        }

        public string AvgInput
        {
            get { return sInput; }
            set { sInput = value; }
        }
    }



    [Serializable()]
    public class cMAverage : CBaseParam
    {
        public cMAverage(string sInput, string sAvgType, int iAvgPeriod) : base(sInput, sAvgType, iAvgPeriod)
        {

            // A type string that matches no case leaves StartIndexInData at the zero it starts
            // with.
            switch (sAvgType)
            {
                case "EXPO":
                case "TRIMA":
                case "WMA":
                    // A period of 14 gives 13, and a period of 0 is treated as 1, giving 0.
                    StartIndexInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                    break;

                case "TEMA":
                    // The ternary binds as period == 0 ? 1 : period + 1. For period 10, 11 / 2 =
                    // 5.5 stays fractional because of the decimal cast, so the ceiling is 6 and
                    // the index is 6 * 2 - 2 = 10. Period 0 gives ceiling(0.5) = 1 and an index of
                    // 0.
                    int sqrt = (int)Math.Ceiling((decimal)(iAvgPeriod == 0 ? 1 : iAvgPeriod + 1) / 2);
                    StartIndexInData = (sqrt * 2 - 1) - 1;
                    break;

                case "DEMA":
                    // Period 10 gives 20, and period 0 gives 2.
                    StartIndexInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
                    break;
            }

        }
    }

    [Serializable()]
    public class CBolligar : CBaseParam
    {
        float fStd;

        public CBolligar(string sInput, string sAvgType, int iAvgPeriod, float fStd) : base(sInput, sAvgType, iAvgPeriod)
        {
            // Two indexes are set here, the second from the same type and period as the first.
            switch (sAvgType)
            {
                case "EXPO":
                case "TRIMA":
                case "WMA":
                    StartIndexInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                    StartIndexSecInData = StartIndexInData;
                    break;
                case "TEMA":
                    int sqrt = (int)Math.Ceiling((decimal)(iAvgPeriod == 0 ? 1 : iAvgPeriod + 1) / 2);
                    StartIndexInData = (sqrt * 2 - 1) - 1;
                    // For period 10, sqrt is 6, so the first index is 10 and the second is 10 + 6
                    // - 2 = 14. This line uses iAvgPeriod without replacing zero.
                    StartIndexSecInData = iAvgPeriod + sqrt - 1 - 1;
                    break;
                case "DEMA":
                    // Unlike cMAverage, DEMA is not doubled here: period 10 gives 9 and 10.
                    StartIndexInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                    StartIndexSecInData = StartIndexInData + 1;
                    break;
            }

            // The deviation value is kept but plays no part in the index arithmetic above.
            this.fStd = fStd;
        }

        public float STD
        {
            get { return fStd; }
            set { fStd = value; }
        }
    }

    [Serializable()]
    public class cKST : CBaseParam
    {
        int iROCPeriod1;
        int iROCPeriod2;
        int iROCPeriod3;
        int iROCPeriod4;

        public cKST(string sInput, string sAvgType, int iAvgPeriod, int iROCPeriod1, int iROCPeriod2, int iROCPeriod3, int iROCPeriod4) : base(sInput, sAvgType, iAvgPeriod)
        {
            // The first index is the largest of the four ROC periods, each zero counted as one.
            // For example, 10, 15, 20 and 30 give 30.
            StartIndexInData = Math.Max((iROCPeriod1 == 0 ? 1 : iROCPeriod1), (iROCPeriod2 == 0 ? 1 : iROCPeriod2));
            StartIndexInData = Math.Max(StartIndexInData, (iROCPeriod3 == 0 ? 1 : iROCPeriod3));
            StartIndexInData = Math.Max(StartIndexInData, (iROCPeriod4 == 0 ? 1 : iROCPeriod4));

            // The smoothing offset is added on top of the ROC index. With an index of 30 and an
            // average period of 10, EXPO gives 39, TEMA gives 40 and DEMA gives 50. Other types
            // leave the second index at zero.
            switch (sAvgType)
            {
                case "EXPO":
                case "TRIMA":
                case "WMA":
                    StartIndexSecInData = StartIndexInData + (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                    break;

                case "TEMA":
                    int sqrt = (int)Math.Ceiling((decimal)(iAvgPeriod == 0 ? 1 : iAvgPeriod + 1) / 2);
                    StartIndexSecInData = StartIndexInData + (sqrt * 2 - 1) - 1;
                    break;

                case "DEMA":
                    StartIndexSecInData = StartIndexInData + (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
                    break;
            }
            
            this.iROCPeriod1 = iROCPeriod1;
            this.iROCPeriod2 = iROCPeriod2;
            this.iROCPeriod3 = iROCPeriod3;
            this.iROCPeriod4 = iROCPeriod4;

        }

        public int ROCPeriod1
        {
            get { return iROCPeriod1; }
            set { iROCPeriod1 = value; }
        }

        public int ROCPeriod2
        {
            get { return iROCPeriod2; }
            set { iROCPeriod2 = value; }
        }

        public int ROCPeriod3
        {
            get { return iROCPeriod3; }
            set { iROCPeriod3 = value; }
        }

        public int ROCPeriod4
        {
            get { return iROCPeriod4; }
            set { iROCPeriod4 = value; }
        }
    }


    [Serializable()]
    public class cDMAverage : CBaseParam
    {
        string longType;
        int longPeriod;

        /// <summary>
        /// The base receives the short type and period, so AvgType and AvgPeriod report the short
        /// average. The long pair is kept in its own fields.
        /// </summary>
        public cDMAverage(string sInput, string shortType, int shortPeriod, string longType, int longPeriod) : base(sInput, shortType, shortPeriod)
        {

            // Same rules as cMAverage. For example, a short EXPO with period 5 gives 4.
            switch (shortType)
            {
                case "EXPO":
                case "TRIMA":
                case "WMA":
                    StartIndexInData = (shortPeriod == 0 ? 1 : shortPeriod) - 1;
                    break;

                case "TEMA":
                    int sqrt = (int)Math.Ceiling((decimal)(shortPeriod == 0 ? 1 : shortPeriod + 1) / 2);
                    StartIndexInData = (sqrt * 2 - 1) - 1;
                    break;

                case "DEMA":
                    StartIndexInData = (shortPeriod == 0 ? 1 : shortPeriod) * 2;
                    break;
            }
            // The long average fills the second index by the same rules. For example, a long DEMA
            // with period 20 gives 40.
            switch (longType)
            {
                case "EXPO":
                case "TRIMA":
                case "WMA":
                    StartIndexSecInData = (longPeriod == 0 ? 1 : longPeriod) - 1;
                    break;

                case "TEMA":
                    int sqrt = (int)Math.Ceiling((decimal)(longPeriod == 0 ? 1 : longPeriod + 1) / 2);
                    StartIndexSecInData = (sqrt * 2 - 1) - 1;
                    break;

                case "DEMA":
                    StartIndexSecInData = (longPeriod == 0 ? 1 : longPeriod) * 2;
                    break;
            }

            this.longType = longType;
            this.longPeriod = longPeriod;
        }

        public string LongType
        {
            get { return longType; }
            set { longType = value; }
        }

        public int LongPeriod
        {
            get { return longPeriod; }
            set { longPeriod = value; }
        }


    }

}
