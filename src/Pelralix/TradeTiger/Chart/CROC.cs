/*
 * Computes the percentage rate of change of an input column over a fixed row lag, then smooths it
 * with a moving average. The constructor turns the ROC period and average type into
 * StartIndexInData. GenerateROCData fills the first result column, writes -9999 into rows without
 * enough history, and passes both result columns and that start index to the CMAverage routine
 * chosen by AvgType.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public class CROC : CBaseParam
    {
        #region DataMember
        /// <summary>
        /// Row lag between the two compared values; zero is treated as one wherever it is used.
        /// </summary>
        private int iROCPeriod;
        #endregion

        #region Constructor
        public CROC(string sInput, string sAvgType, int iAvgPeriod, int iROCPeriod)
            : base(sInput, sAvgType, iAvgPeriod)
        {
            // The start index begins at the ROC lag, with period 0 becoming 1; average types
            // matching no case keep this value.
            this.StartIndexInData = ((iROCPeriod == 0) ? 1 : iROCPeriod);

            switch (sAvgType)
            {
                case CConstants.SMA:
                case CConstants.EMA:
                case CConstants.WILDER:
                    // Adds the period minus one, so period 5 with SMA gives 5 + 4 = 9.
                    StartIndexInData = StartIndexInData + (((iROCPeriod == 0) ? 1 : iROCPeriod) - 1);
                    break;

                case CConstants.TMA:
                    //TMA Average has Lagtime of (n/2)
                    int n = (int)Math.Ceiling((((iROCPeriod == 0) ? 1 : iROCPeriod) + 1) / 2.0);
                    // With period 4, n = ceil(5 / 2) = 3, giving 4 + 6 - 1 - 1 = 8.
                    StartIndexInData = StartIndexInData + (n * 2) - 1 - 1;
                    break;

                case CConstants.WMA:
                    // This case adds twice the average period instead, so ROC 5 with average 3
                    // gives 5 + 6 = 11.
                    StartIndexInData = StartIndexInData + (iAvgPeriod * 2);
                    break;
            }

            this.iROCPeriod = iROCPeriod;
        }

        #endregion
        #region  Property
        #region ROCPeriod

        public int ROCPeriod
        {
            get
            {
                return iROCPeriod;
            }
            set
            {
                iROCPeriod = value;
            }
        }
        #endregion
        #endregion

        #region "Generate Indi Output"
        public void GenerateROCData(System.Data.DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                // Zero periods map to one, so the lag and the averaging window are at least one
                // row.
                int localiROCPeriod = (iROCPeriod == 0) ? 1 : iROCPeriod;
                int localiAvgPeriod = (AvgPeriod == 0) ? 1 : AvgPeriod;

                //Result Feild exists or not
                if (!derivedData.Columns.Contains(feildResult1))
                    derivedData.Columns.Add(feildResult1, typeof(float));
                // Result columns are added as float only when missing, so repeated calls reuse
                // them.
                if (!derivedData.Columns.Contains(feildResult2))
                    derivedData.Columns.Add(feildResult2, typeof(float));

                //Lag Validation
                if (derivedData.Rows.Count < localiROCPeriod)
                {
                    // With fewer rows than the lag, every row gets the placeholder and no ROC or
                    // average is computed.
                    for (int i = 0; i < derivedData.Rows.Count; i++)
                    {
                        derivedData.Rows[i][feildResult1] = -9999;
                        derivedData.Rows[i][feildResult2] = -9999;
                    }
                    return;
                }

                // The first lag rows have no earlier row to compare with, so both results get
                // -9999.
                for (int i = 0; i < localiROCPeriod; i++)
                {
                    derivedData.Rows[i][feildResult1] = -9999;
                    derivedData.Rows[i][feildResult2] = -9999;
                }

                for (int i = localiROCPeriod; i < derivedData.Rows.Count; i++)
                {
                    // With lag 2, an input of 50 two rows back and 55 now gives (55 - 50) / 50 *
                    // 100 = 10.
                    float res1Data = (((Convert.ToSingle(derivedData.Rows[i][AvgInput]) - Convert.ToSingle(derivedData.Rows[i - localiROCPeriod][AvgInput])) / Convert.ToSingle(derivedData.Rows[i - localiROCPeriod][AvgInput])) * 100);
                    derivedData.Rows[i][feildResult1] = res1Data;
                }

                //==Average Calc
                switch (AvgType)
                {
                    // Each case passes the ROC column as source and the second column as target.
                    // An AvgType matching no case leaves the second column unwritten past the
                    // placeholder rows.
                    case CConstants.SMA:
                        CMAverage.GenerateSimpleAvgData(derivedData, localiAvgPeriod, feildResult1, feildResult2, StartIndexInData);
                        break;

                    case CConstants.WILDER:
                        CMAverage.GenerateWeightedAvgData(derivedData, localiAvgPeriod, feildResult1, feildResult2, StartIndexInData);
                        break;

                    case CConstants.EMA:
                        CMAverage.GenerateExpAvgData(derivedData, localiAvgPeriod, feildResult1, feildResult2, StartIndexInData);
                        break;

                    case CConstants.TMA:
                        CMAverage.GenerateTriangularAvgData(derivedData, localiAvgPeriod, feildResult1, feildResult2, StartIndexInData);
                        break;

                    case CConstants.WMA:
                        CMAverage.GenerateWeightedAvgData(derivedData, localiAvgPeriod, feildResult1, feildResult2, StartIndexInData);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
