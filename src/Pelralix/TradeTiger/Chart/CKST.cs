/*
 * Builds a weighted sum of four rate-of-change series of one input column of a DataTable, then
 * smooths that sum into a second column. The constructor turns the four ROC periods and the
 * average settings into the base start indexes. GenerateKSTData calls the private static overload
 * once per period to fill four temporary percentage-change columns. It combines them 4:3:2:1 into
 * the first result and passes that result to the CMAverage routine chosen by AvgType. Rows without
 * enough history hold -9999, and the temporary columns are dropped in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public class CKST : CBaseParam
    {
        /// <summary>
        /// Lookback in rows of the first rate-of-change series; it gets weight 4 in the sum, while
        /// iROCPeriod2 to iROCPeriod4 get 3, 2 and 1.
        /// </summary>
        private int iROCPeriod1;
        private int iROCPeriod2;
        private int iROCPeriod3;
        private int iROCPeriod4;
        public CKST(string sInput, string sAvgType, int iAvgPeriod,
            int iROCPeriod1, int iROCPeriod2, int iROCPeriod3, int iROCPeriod4)
            : base(sInput, sAvgType, iAvgPeriod)
        {
            
            // StartIndexInData becomes the largest period minus one across the four ROC periods,
            // and any period below 2 counts as a lag of 2. Example: periods 10, 15, 20 and 30 give
            // lags 9, 14, 19 and 29, so the first summed row is 29.
            base.StartIndexInData = iROCPeriod1 >= 2 ? iROCPeriod1 - 1 : 2;
            base.StartIndexInData = Math.Max(base.StartIndexInData, iROCPeriod2 >= 2 ? iROCPeriod2 - 1 : 2);
            base.StartIndexInData = Math.Max(base.StartIndexInData, iROCPeriod3 >= 2 ? iROCPeriod3 - 1: 2);
            base.StartIndexInData = Math.Max(base.StartIndexInData, iROCPeriod4 >= 2 ? iROCPeriod4 - 1: 2);

            // StartIndexSecInData adds the smoothing average's own warm-up, using an average
            // period of at least 2, to StartIndexInData; an unlisted type does not assign it here.
            switch (sAvgType)
            {
                case "EMA":
                case "SMA":
                case "WMA":
                    // Example: StartIndexInData 29 with an EMA of 9 gives 29 + 8 = 37.
                    base.StartIndexSecInData = base.StartIndexInData + ((iAvgPeriod < 2 ? 2 : iAvgPeriod) - 1);
                    break;
                case "VIDYA":
                    int q;
                    // q rounds half the period up. A period of 9 gives q = 5 and 29 + 9 - 1 = 37,
                    // while 8 gives q = 4 (4.5 truncated) and 29 + 7 - 1 = 35.
                    q = (int)(((iAvgPeriod < 2 ? 2 : iAvgPeriod) + 1) / 2f);
                    base.StartIndexSecInData = base.StartIndexInData + ((q * 2) - 1) - 1;
                    break;
                case "Wilder":
                    // Wilder waits twice the period: 29 + 9 * 2 = 47.
                    base.StartIndexSecInData = base.StartIndexInData + (iAvgPeriod < 2 ? 2 : iAvgPeriod) * 2;
                    break;
                default:
                    break;
            }

            this.iROCPeriod1 = iROCPeriod1;
            this.iROCPeriod2 = iROCPeriod2;
            this.iROCPeriod3 = iROCPeriod3;
            this.iROCPeriod4 = iROCPeriod4;
        }

        /// <summary>
        /// Setting a ROC period after construction changes the lookback GenerateKSTData uses, but
        /// not StartIndexInData or StartIndexSecInData, which the constructor computed.
        /// </summary>
        public int ROCPeriod1
        {
            get { return this.iROCPeriod1; }
            set { this.iROCPeriod1 = value; }
        }

        public int ROCPeriod2
        {
            get { return this.iROCPeriod2; }
            set { this.iROCPeriod2 = value; }
        }

        public int ROCPeriod3
        {
            get { return this.iROCPeriod3; }
            set { this.iROCPeriod3 = value; }
        }

        public int ROCPeriod4
        {
            get { return this.iROCPeriod4; }
            set { this.iROCPeriod4 = value; }
        }

        /// <summary>
        /// Writes the weighted ROC sum into feildResult1 and its smoothed version into
        /// feildResult2; both are float columns, created if absent, and AvgInput names the source
        /// column.
        /// </summary>
        public void GenerateKSTData(DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                if (!derivedData.Columns.Contains(feildResult1))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add(feildResult1, typeof(float));
                }
                if (!derivedData.Columns.Contains(feildResult2))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add(feildResult2, typeof(float));
                }

                // When no row lies past the start index, both outputs are filled with -9999 and
                // the method returns before any temporary column exists; the Contains checks in
                // finally handle that.
                if (derivedData.Rows.Count <= (base.StartIndexInData))
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                        derivedData.Rows[i][feildResult2] = -9999;
                    }
                    return;
                }

                if (!derivedData.Columns.Contains("TempKST1"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempKST1", typeof(float));
                }

                if (!derivedData.Columns.Contains("TempKST2"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempKST2", typeof(float));
                }

                if (!derivedData.Columns.Contains("TempKST3"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempKST3", typeof(float));
                }

                if (!derivedData.Columns.Contains("TempKST4"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempKST4", typeof(float));
                }


                // Each call writes the percentage change over one ROC period into its own
                // temporary column.
                GenerateKSTData(derivedData, base.AvgInput, iROCPeriod1, "TempKST1");
                GenerateKSTData(derivedData, base.AvgInput, iROCPeriod2, "TempKST2");
                GenerateKSTData(derivedData, base.AvgInput, iROCPeriod3, "TempKST3");
                GenerateKSTData(derivedData, base.AvgInput, iROCPeriod4, "TempKST4");

                for (int i = 0; i < base.StartIndexInData; i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                }

                // The weights 4, 3, 2 and 1 add up to 10, so dividing by 10 gives a weighted mean
                // that favours the first period. Example: ROC values 2, 1, 0 and -1 give (8 + 3 +
                // 0 - 1) / 10 = 1.
                for (int i = base.StartIndexInData; i < derivedData.Rows.Count; i++)
                {
                    derivedData.Rows[i][feildResult1] =
                        (float)(
                            (
                            (float)Convert.ToSingle(derivedData.Rows[i]["TempKST1"]) * 4 + 
                            (float)Convert.ToSingle(derivedData.Rows[i]["TempKST2"]) * 3 + 
                            (float)Convert.ToSingle(derivedData.Rows[i]["TempKST3"]) * 2 + 
                            (float)Convert.ToSingle(derivedData.Rows[i]["TempKST4"]) * 1
                            ) / 10);
                }

                // A zero average period is passed as 1. Smoothing reads feildResult1 and writes
                // feildResult2 from StartIndexInData on. The "VIDYA" key dispatches to
                // GenerateTriangularAvgData and "Wilder" to GenerateVariableAvgData; any other
                // type leaves feildResult2 unwritten past the early checks.
                int iDerivedInputIndex = (int)base.AvgPeriod == 0 ? 1 : (int)base.AvgPeriod;
                switch (base.AvgType)
                {
                    case "EMA":
                        CMAverage.GenerateExpAvgData(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.StartIndexInData);
                        break;
                    case "SMA":
                        CMAverage.GenerateSimpleAvgData(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.StartIndexInData);
                        break;
                    case "WMA":
                        CMAverage.GenerateWeightedAvgData(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.StartIndexInData);
                        break;
                    case "VIDYA":
                        CMAverage.GenerateTriangularAvgData(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.StartIndexInData);
                        break;
                    case "Wilder":
                        CMAverage.GenerateVariableAvgData(derivedData, iDerivedInputIndex, feildResult1, feildResult2, base.StartIndexInData);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception X)
            {
                // The exception propagates unchanged once the finally block has dropped the
                // temporary columns.
                throw;
            }
            finally
            {
                // Removing the four scratch columns here, even on failure, leaves the caller's
                // table with only the two result columns added.
                if (derivedData.Columns.Contains("TempKST1"))
                {
                    derivedData.Columns.Remove("TempKST1");
                }
                if (derivedData.Columns.Contains("TempKST2"))
                {
                    derivedData.Columns.Remove("TempKST2");
                }
                if (derivedData.Columns.Contains("TempKST3"))
                {
                    derivedData.Columns.Remove("TempKST3");
                }
                if (derivedData.Columns.Contains("TempKST4"))
                {
                    derivedData.Columns.Remove("TempKST4");
                } 
            }
        }
        /// <summary>
        /// Fills field with the percentage change of feildResult between row i and row i - (period
        /// - 1), and period 0 is treated as a lag of 1. Example: period 10 gives a lag of 9, so
        /// rows 0 to 8 get -9999 and row 9 holds (row9 - row0) / row0 * 100.
        /// </summary>
        private static void GenerateKSTData(DataTable driveableData, string feildResult, int period, string field)
        {
            try
            {
                if (!driveableData.Columns.Contains(field))
                {
                    DataColumn tmpcolumn = driveableData.Columns.Add(field, typeof(float));
                }

                {
                    int inPeriod = period == 0 ? 1 : period - 1;
                    int i;
                    for (i = 0; i < inPeriod; i++)
                    {
                        driveableData.Rows[i][field] = -9999;
                    }

                    for (i = inPeriod; i < driveableData.Rows.Count; i++)
                    {
                        driveableData.Rows[i][field] = (float)
                            (
                                (
                                    (float)Convert.ToSingle(driveableData.Rows[i][feildResult]) -
                                    (float)Convert.ToSingle(driveableData.Rows[i -inPeriod][feildResult])
                                ) / (float)Convert.ToSingle(driveableData.Rows[i -inPeriod][feildResult])
                            ) * 100;
                    }
                }
                 
                
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
