/*
 * Computes the difference between a long and a short moving average of one DataTable column, a
 * smoothed signal of that difference, and a histogram of difference minus signal. The constructor
 * converts the short, long and signal types and periods into the base start indexes.
 * GenerateMACDData builds both averages of AvgInput in temporary columns, subtracts them, and
 * smooths the result through the CMAverage routine chosen by AvgType. GenerateMACDHistogramData
 * runs GenerateMACDData into its own scratch columns and writes their difference. Each method
 * removes its scratch columns in finally, and rows lacking history hold -9999.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The short and long type and period pairs choose the two averages being subtracted, and
    /// AvgType and AvgPeriod from the base choose the smoothing for the second output.
    /// </summary>
    [Serializable()]
    public class CMACD : CBaseParam
    {
        /// <summary>
        /// Type strings are matched against "SMA", "EMA", "WMA", "VIDYA" and "Wilder". For any
        /// other value the constructor counts no lag and GenerateMACDData computes no such average.
        /// </summary>
        private string sShortType;
        private int iShortPeriod;
        private string sLongType;
        private int iLongPeriod;

        public CMACD(string sInput, string sAvgType, int iAvgPeriod, string sShortType,
            int iShortPeriod, string sLongType, int iLongPeriod)
            : base(sInput, sAvgType, iAvgPeriod)
        {
            int iLongestPeriod = 0;
            int iShortestPeriod = 0;

            // Lag per type, with period 0 counted as 1: SMA, EMA and WMA lag period - 1, VIDYA
            // lags 2q - 2 where q is half the period rounded up, and Wilder lags period + 1.
            switch (sShortType)
            {
                case "SMA":
                case "EMA":
                case "WMA":
                    // Example: a short EMA of 12 lags 11.
                    iShortestPeriod = ((iShortPeriod == 0) ? 1 : iShortPeriod) - 1;
                    break;
                case "VIDYA":
                    int q;
                    // Example: period 9 gives q = 5 and a lag of 8; period 8 gives q = 4 and a lag
                    // of 6.
                    q = (int)((((iShortPeriod == 0) ? 1 : iShortPeriod) + 1) / 2f);
                    iShortestPeriod = ((q * 2) - 1) - 1;
                    break;
                case "Wilder":
                    iShortestPeriod = ((iShortPeriod == 0) ? 1 : iShortPeriod) + 1;
                    break;
                default:
                    break;
            }

            switch (sLongType)
            {
                case "SMA":
                case "EMA":
                case "WMA":
                    // Example: a long EMA of 26 lags 25.
                    iLongestPeriod = ((iLongPeriod == 0) ? 1 : iLongPeriod) - 1;
                    break;
                case "VIDYA":
                    int q;
                    q = (int)((((iLongPeriod == 0) ? 1 : iLongPeriod) + 1) / 2f);
                    iLongestPeriod = ((q * 2) - 1) - 1;
                    break;
                case "Wilder":
                    iLongestPeriod = ((iLongPeriod == 0) ? 1 : iLongPeriod) + 1;
                    break;
                default:
                    break;
            }

            // The larger lag becomes StartIndexInData, which is 25 for a short EMA of 12 and a
            // long EMA of 26.
            base.StartIndexInData = (iShortestPeriod >= iLongestPeriod) ? iShortestPeriod : iLongestPeriod;

            // The signal's warm-up is added on top: an EMA of 9 gives 25 + 9 - 1 = 33, and a
            // Wilder of 9 gives 25 + 9 + 1 = 35. An unknown type does not assign
            // StartIndexSecInData here.
            switch (sAvgType)
            {
                case "SMA":
                case "EMA":
                case "WMA":
                    base.StartIndexSecInData = base.StartIndexInData + ((iAvgPeriod == 0) ? 1 : iAvgPeriod) - 1;
                    break;
                case "VIDYA":
                    int yyyy;
                    yyyy = (int)((((iAvgPeriod == 0) ? 1 : iAvgPeriod) + 1) / 2f);
                    base.StartIndexSecInData = base.StartIndexInData + ((yyyy * 2) - 1) - 1;
                    break;
                case "Wilder":
                    base.StartIndexSecInData = base.StartIndexInData + ((iAvgPeriod == 0) ? 1 : iAvgPeriod) + 1;
                    break;
                default:
                    break;
            }

            this.sShortType = sShortType;
            this.iShortPeriod = iShortPeriod;

            this.sLongType = sLongType;
            this.iLongPeriod = iLongPeriod;            
        }

        /// <summary>
        /// These setters change what the generate methods use, but the start indexes computed in
        /// the constructor stay as they were.
        /// </summary>
        public string LongType
        {
            get { return this.sLongType; }
            set { this.sLongType = value; }
        }

        public int ShortPeriod
        {
            get { return this.iShortPeriod; }
            set { this.iShortPeriod = value; }
        }

        public int LongPeriod
        {
            get { return this.iLongPeriod; }
            set { this.iLongPeriod = value; }
        }

        public string ShortType
        {
            get { return this.sShortType; }
            set { this.sShortType = value; }
        }

        /// <summary>
        /// Writes the long average minus the short average of AvgInput into feildResult1, and its
        /// smoothed signal into feildResult2.
        /// </summary>
        public void GenerateMACDData(DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                // Unlike StartIndexInData, this start uses the raw periods without the per-type
                // adjustment, with 0 read as 1; the first difference row is iStartIndexPeriod - 1.
                int iLongestPeriod = this.iLongPeriod == 0 ? 1 : this.iLongPeriod;
                int iShortestPeriod = this.iShortPeriod == 0 ? 1 : this.iShortPeriod;
                int iStartIndexPeriod = iLongestPeriod >= iShortestPeriod ? iLongestPeriod : iShortestPeriod;

                #region Over Riding Base Methods not to save data
                

                if (!derivedData.Columns.Contains("TempMACD1"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempMACD1", typeof(float));
                }

                // Both averages read base.AvgInput and start at row 0; the long one goes to
                // TempMACD1 and the short one to TempMACD2.
                switch(this.sLongType)
                {
                    case "SMA":
                        CMAverage.GenerateSimpleAvgData(derivedData, iLongestPeriod, base.AvgInput, "TempMACD1", 0);
                        break;
                    case "EMA":
                        CMAverage.GenerateExpAvgData(derivedData, iLongestPeriod, base.AvgInput, "TempMACD1", 0);
                        break;
                    case "WMA":
                        CMAverage.GenerateWeightedAvgData(derivedData, iLongestPeriod, base.AvgInput, "TempMACD1", 0);
                        break;
                    case "VIDYA":
                        CMAverage.GenerateTriangularAvgData(derivedData, iLongestPeriod, base.AvgInput, "TempMACD1", 0);
                        break;
                    case "Wilder":
                        CMAverage.GenerateVariableAvgData(derivedData, iLongestPeriod, base.AvgInput, "TempMACD1", 0);
                        break;
                    default:
                         break;
                }

                if (!derivedData.Columns.Contains("TempMACD2"))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add("TempMACD2", typeof(float));
                }

                switch (this.sShortType)
                {
                    case "SMA":
                        CMAverage.GenerateSimpleAvgData(derivedData, iShortestPeriod, base.AvgInput, "TempMACD2", 0);
                        break;
                    case "EMA":
                        CMAverage.GenerateExpAvgData(derivedData, iShortestPeriod, base.AvgInput, "TempMACD2", 0);
                        break;
                    case "WMA":
                        CMAverage.GenerateWeightedAvgData(derivedData, iShortestPeriod, base.AvgInput, "TempMACD2", 0);
                        break;
                    case "VIDYA":
                        CMAverage.GenerateTriangularAvgData(derivedData, iShortestPeriod, base.AvgInput, "TempMACD2", 0);
                        break;
                    case "Wilder":
                        CMAverage.GenerateVariableAvgData(derivedData, iShortestPeriod, base.AvgInput, "TempMACD2", 0);
                        break;
                    default:
                        break;
                }

                if (!derivedData.Columns.Contains(feildResult1))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add(feildResult1, typeof(float));
                }

                if (!derivedData.Columns.Contains(feildResult2))
                {
                    DataColumn tmpcolumn = derivedData.Columns.Add(feildResult2, typeof(float));
                }
                
                #endregion

                // With fewer rows than the longer period, both outputs are -9999 throughout and
                // the method returns; the finally block still drops the temporary averages.
                if (derivedData.Rows.Count < iStartIndexPeriod)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                        derivedData.Rows[i][feildResult2] = -9999;
                    }
                    return;
                }

                // Example: periods 12 and 26 set rows 0 to 24 to -9999 in both outputs, so row 25
                // is the first difference.
                for (int i = 0; i < (iStartIndexPeriod - 1); i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                    derivedData.Rows[i][feildResult2] = -9999;
                }

                for (int i = (iStartIndexPeriod - 1); i < derivedData.Rows.Count; i++)
                {
                    derivedData.Rows[i][feildResult1] =
                        (float)((float)Convert.ToSingle(derivedData.Rows[i]["TempMACD1"])
                        - (float)Convert.ToSingle(derivedData.Rows[i]["TempMACD2"]));
                }

                // A zero signal period becomes 1. The signal reads feildResult1 and writes
                // feildResult2 from StartIndexInData on. The "VIDYA" key dispatches to
                // GenerateTriangularAvgData and "Wilder" to GenerateVariableAvgData.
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
            }
            finally
            {
                // Dropping the temporary averages here, even after an exception, keeps them out of
                // the caller's table.
                if (derivedData.Columns.Contains("TempMACD1"))
                {
                    derivedData.Columns.Remove("TempMACD1");
                }

                if (derivedData.Columns.Contains("TempMACD2"))
                {
                    derivedData.Columns.Remove("TempMACD2");
                }
            }
        }


        /// <summary>
        /// Writes into feildResult1 the difference line minus the signal line, both produced by
        /// GenerateMACDData.
        /// </summary>
        public void GenerateMACDHistogramData(DataTable derivedData, string feildResult1)
        {
            
            try
            {
                DataColumn tmpcolumn;

                // These scratch columns become the two outputs of GenerateMACDData, which finds
                // them already present and reuses them.
                tmpcolumn = derivedData.Columns.Add("TempHist_MACD1", typeof(float));

                tmpcolumn = derivedData.Columns.Add("TempHist_MACD2", typeof(float));

                GenerateMACDData(derivedData, "TempHist_MACD1", "TempHist_MACD2");


                if (!derivedData.Columns.Contains(feildResult1))
                {
                    DataColumn tmpcolumn1 = derivedData.Columns.Add(feildResult1, typeof(float));
                }

                int iLongestPeriod = this.iLongPeriod == 0 ? 1 : this.iLongPeriod;
                int iShortestPeriod = this.iShortPeriod == 0 ? 1 : this.iShortPeriod;
                // Uses the same start as GenerateMACDData, so the histogram's -9999 rows line up
                // with those of the difference line.
                int iStartIndexPeriod = iLongestPeriod >= iShortestPeriod ? iLongestPeriod : iShortestPeriod;


                if (derivedData.Rows.Count < iStartIndexPeriod)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                    }
                    return;
                }

                for (int i = 0; i < (iStartIndexPeriod - 1); i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                }

                for (int i = (iStartIndexPeriod - 1); i < derivedData.Rows.Count; i++)
                {
                    // Where the signal is still the -9999 marker, the histogram is written as 0
                    // instead of subtracting the marker. Example: a difference of 1.5 with signal
                    // -9999 gives 0, not 10000.5.
                    if ((float)Convert.ToSingle(derivedData.Rows[i]["TempHist_MACD2"]) == -9999f)
                    {
                        derivedData.Rows[i][feildResult1] = 0.0;
                    }
                    else
                    {
                        derivedData.Rows[i][feildResult1] =
                        (float)((float)Convert.ToSingle(derivedData.Rows[i]["TempHist_MACD1"])
                        - (float)Convert.ToSingle(derivedData.Rows[i]["TempHist_MACD2"]));
                    }

                    
                }
            }
            catch (Exception X)
            {
            }

            finally
            {
                // The scratch columns are removed even if the work above failed, so the caller's
                // table keeps feildResult1 but neither temporary column.
                if (derivedData.Columns.Contains("TempHist_MACD1"))
                {
                    derivedData.Columns.Remove("TempHist_MACD1");
                }

                if (derivedData.Columns.Contains("TempHist_MACD2"))
                {
                    derivedData.Columns.Remove("TempHist_MACD2");
                }
            }
            
        }

    }
}
