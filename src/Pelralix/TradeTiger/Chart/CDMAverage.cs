/*
 * Holds the settings for two moving averages over one input column: the first average's type and
 * period go to the base constructor, and the second's are kept here. The constructor sets
 * StartIndexInData and StartIndexSecInData from each type and period. GenerateDoubleAverage then
 * sends each type to a CMAverage routine, which writes that average into its own result column of
 * the DataTable.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Data;

    [Serializable]
    public class CDMAverage : CBaseParam
    {
        /// <summary>
        /// Type and period of the second average, kept apart from the first one's so the two can
        /// differ.
        /// </summary>
        private string longType;
        private int longPeriod;

        public CDMAverage(string sInput, string shortType, int shortPeriod, string longType, int longPeriod) : base(sInput, shortType, shortPeriod)
        {
            int num;
            int num2;
            // A null or unrecognised short type leaves StartIndexInData unchanged.
            if (shortType != null)
            {
                if ((shortType == "SMA") || (shortType == "WMA") || (shortType == "VWAP"))
                {
                    // Here and in every branch below a period of 0 counts as 1, so a period of 0
                    // or 1 gives index 0 and period 10 gives 9.
                    this.StartIndexInData = ((shortPeriod == 0) ? 1 : shortPeriod) - 1;
                }
                else if (shortType == "LWMA")
                {
                    // This halves the period, rounding up, and doubles it back less two: period 5
                    // gives num 3 and index 4, and period 4 gives num 2 and index 2.
                    num = (int) Math.Floor((((shortPeriod == 0) ? 1 : shortPeriod) + 1) / 2f);
                    this.StartIndexInData = ((num * 2) - 1) - 1;
                }
                else if (shortType == "TEMA")
                {
                    // The index is twice the period, so period 10 gives 20.
                    this.StartIndexInData = ((shortPeriod == 0) ? 1 : shortPeriod) * 2;
                }
            }
            // The same rules set StartIndexSecInData from the long type and period, and a null or
            // unknown long type leaves it unchanged.
            if (longType != null)
            {
                if ((longType == "SMA") || (longType == "WMA") || (longType == "VWAP"))
                {
                    this.StartIndexSecInData = ((longPeriod == 0) ? 1 : longPeriod) - 1;
                }
                else if (longType == "LWMA")
                {
                    num2 = (int) Math.Floor((((longPeriod == 0) ? 1 : longPeriod) + 1) / 2f);
                    this.StartIndexSecInData = ((num2 * 2) - 1) - 1;
                }
                else if (longType == "TEMA")
                {
                    this.StartIndexSecInData = ((longPeriod == 0) ? 1 : longPeriod) * 2;
                }
            }
            // The fields are stored after the index work, and setting LongType or LongPeriod later
            // does not recompute StartIndexSecInData.
            this.longType = longType;
            this.longPeriod = longPeriod;
        }

        public string LongType
        {
            get
            {
                return this.longType;
            }
            set
            {
                this.longType = value;
            }
        }

        public int LongPeriod
        {
            get
            {
                return this.longPeriod;
            }
            set
            {
                this.longPeriod = value;
            }
        }

        /// <summary>
        /// Fills feildResult1 with the short average and feildResult2 with the long one. An unknown
        /// type leaves its column untouched, and any exception stops the rest and is passed on to
        /// the caller.
        /// </summary>
        public void GenerateDoubleAverage(DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                int num3;
                // As in the constructor, a period of 0 becomes 1 for both averages before any
                // routine sees it.
                if (this.AvgPeriod != 0)
                {
                    num3 = this.AvgPeriod;
                }
                else
                {
                    num3 = 1;
                }
                int num4 = (this.LongPeriod == 0) ? 1 : this.LongPeriod;
                // SMA goes to the simple routine, WMA to weighted, LWMA to triangular, TEMA to
                // variable and VWAP to exponential, and each call passes 0 as the last argument.
                string str = this.AvgType;
                if (str == "SMA")
                {
                    CMAverage.GenerateSimpleAvgData(derivedData, num3, this.AvgInput, feildResult1, 0);
                }
                else if (str == "WMA")
                {
                    CMAverage.GenerateWeightedAvgData(derivedData, num3, this.AvgInput, feildResult1, 0);
                }
                else if (str == "LWMA")
                {
                    CMAverage.GenerateTriangularAvgData(derivedData, num3, this.AvgInput, feildResult1, 0);
                }
                else if (str == "TEMA")
                {
                    CMAverage.GenerateVariableAvgData(derivedData, num3, this.AvgInput, feildResult1, 0);
                }
                else if (str == "VWAP")
                {
                    CMAverage.GenerateExpAvgData(derivedData, num3, this.AvgInput, feildResult1, 0);
                }
                // The long average reads the same AvgInput column as the short one and uses only
                // its own type and period.
                string str2 = this.LongType;
                if (str2 == "SMA")
                {
                    CMAverage.GenerateSimpleAvgData(derivedData, num4, this.AvgInput, feildResult2, 0);
                }
                else if (str2 == "WMA")
                {
                    CMAverage.GenerateWeightedAvgData(derivedData, num4, this.AvgInput, feildResult2, 0);
                }
                else if (str2 == "LWMA")
                {
                    CMAverage.GenerateTriangularAvgData(derivedData, num4, this.AvgInput, feildResult2, 0);
                }
                else if (str2 == "TEMA")
                {
                    CMAverage.GenerateVariableAvgData(derivedData, num4, this.AvgInput, feildResult2, 0);
                }
                else if (str2 == "VWAP")
                {
                    CMAverage.GenerateExpAvgData(derivedData, num4, this.AvgInput, feildResult2, 0);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
