/*
 * Computes a relative strength index from the AvgInput column of a DataTable and then smooths it
 * with one of the CMAverage generators. The constructor sets StartIndexInData to the RSI period
 * plus the first-result offset of the chosen average type, and GenerateRSIData uses that index
 * both as the first row given an RSI value and as the start row of the smoothing pass. Running
 * averages of gains and losses live in two temporary columns, read back from the previous row at
 * each step and removed in a finally block.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System;
    using System.Data;

    [Serializable]
    public class CRSI : CBaseParam
    {
        /// <summary>
        /// Divisor for the averaged gains and losses and weight in the per-row smoothing; set by
        /// the constructor and by RSIPeriod.
        /// </summary>
        private int iRSIPeriod;
        private float fShowOver_Bought;
        private float fShowOver_Sold;
        public bool isOverLimit = true;

        /// <summary>
        /// A period of zero counts as one. For RSI period 14 with a 5-period average, simple,
        /// weighted or exponential give 14+5-1=18; triangular gives 14+3*2-2=18; variable gives
        /// 14+10=24. An unmatched type leaves the index at the RSI period.
        /// </summary>
        public CRSI(string sInput, string sAvgType, int iAvgPeriod, int iRSIPeriod, float fShowOver_Bought, float fShowOver_Sold, bool isOverLimit) : base(sInput, sAvgType, iAvgPeriod)
        {
            this.isOverLimit = isOverLimit;
            this.StartIndexInData = iRSIPeriod == 0 ? 1 : iRSIPeriod;
            switch (sAvgType)
            {
                case "Simple":
                case "Weighted":
                case "Expotential":
                    this.StartIndexInData = (this.StartIndexInData + ((iAvgPeriod == 0) ? 1 : iAvgPeriod)) - 1;
                    break;

                case "Triangular":
                {
                    int num = (int) Math.Ceiling((float) (((iAvgPeriod == 0) ? 1 : iAvgPeriod) + 1) / 2f);
                    this.StartIndexInData = (this.StartIndexInData + (num * 2)) - 1 - 1;
                    break;
                }

                case "Variable":
                    this.StartIndexInData = this.StartIndexInData + ((iAvgPeriod == 0) ? 1 : iAvgPeriod) * 2;
                    break;
            }
            this.iRSIPeriod = iRSIPeriod;
            this.fShowOver_Bought = fShowOver_Bought;
            this.fShowOver_Sold = fShowOver_Sold;
        }

        /// <summary>
        /// Writes the RSI into feildResult1 and its smoothed form into feildResult2, adding either
        /// float column when missing. Any exception inside is discarded, so the call returns
        /// normally with whatever cells were already written.
        /// </summary>
        public void GenerateRSIData(DataTable derivedData, string feildResult1, string feildResult2)
        {
            try
            {
                int index;
                if (derivedData.Columns[feildResult1] == null)
                {
                    DataColumn column = derivedData.Columns.Add(feildResult1, typeof(float));
                }
                if (derivedData.Columns[feildResult2] == null)
                {
                    DataColumn column2 = derivedData.Columns.Add(feildResult2, typeof(float));
                }
                // With no row past this.StartIndexInData there is nothing to compute, so both columns are filled
                // entirely with -9999.
                if (derivedData.Rows.Count <= this.StartIndexInData)
                {
                    for (index = 0; index < derivedData.Rows.Count; index++)
                    {
                        derivedData.Rows[index][feildResult1] = -9999;
                        derivedData.Rows[index][feildResult2] = -9999;
                    }
                    return;
                }
                // The temporary columns are created only once the table is long enough; the
                // finally block checks for them before removing, which also covers the early
                // return.
                if (derivedData.Columns["__DiffPos"] == null)
                {
                    DataColumn column3 = derivedData.Columns.Add("__DiffPos", typeof(float));
                }
                if (derivedData.Columns["__DiffNeg"] == null)
                {
                    DataColumn column4 = derivedData.Columns.Add("__DiffNeg", typeof(float));
                }
                // Rows before this.StartIndexInData have too little history for an RSI value.
                for (index = 0; index < this.StartIndexInData; index++)
                {
                    derivedData.Rows[index][feildResult1] = -9999;
                }
                float avgGain = 0f;
                float avgLoss = 0f;
                // The seed sums the gains and losses between each pair of neighbouring rows from 0
                // to this.StartIndexInData. Equal neighbours add to neither sum.
                for (int i = this.StartIndexInData; i > 0; i--)
                {
                    float currentValue = Convert.ToSingle(derivedData.Rows[i][this.AvgInput]);
                    float previousValue = Convert.ToSingle(derivedData.Rows[i - 1][this.AvgInput]);
                    if (currentValue > previousValue)
                    {
                        avgGain += currentValue - previousValue;
                    }
                    else if (previousValue > currentValue)
                    {
                        avgLoss += previousValue - currentValue;
                    }
                }
                // The stored averages divide the sums by iRSIPeriod, but the seed RSI uses the raw
                // sums, since the same divisor on both leaves their ratio unchanged. Example:
                // gains 6 and losses 2 give 100-100/(1+3)=75.
                derivedData.Rows[this.StartIndexInData]["__DiffPos"] = avgGain / ((float) this.iRSIPeriod);
                // With no loss in the seed window, the RSI is written as 100 without dividing by
                // zero.
                if (avgLoss == 0f)
                {
                    derivedData.Rows[this.StartIndexInData]["__DiffNeg"] = 0;
                    derivedData.Rows[this.StartIndexInData][feildResult1] = 100;
                }
                else
                {
                    derivedData.Rows[this.StartIndexInData]["__DiffNeg"] = avgLoss / ((float) this.iRSIPeriod);
                    derivedData.Rows[this.StartIndexInData][feildResult1] = 100f - (100f / (1f + (avgGain / avgLoss)));
                }
                // Each later row updates the averages Wilder-style: the previous average times
                // (period-1), plus this row's gain or loss, over the period, while the side with
                // no move only decays. With period 14, previous gain 1.0 and a rise of 2, the gain
                // becomes (13+2)/14 ≈ 1.07. Every row reads the previous row's temporary cells, so
                // rows must be handled in order.
                for (int j = this.StartIndexInData + 1; j < derivedData.Rows.Count; j++)
                {
                    avgGain = 0f;
                    avgLoss = 0f;
                    float change = Convert.ToSingle(derivedData.Rows[j][this.AvgInput]) - Convert.ToSingle(derivedData.Rows[j - 1][this.AvgInput]);
                    if (change > 0f)
                    {
                        avgGain = ((Convert.ToSingle((object) derivedData.Rows[j - 1]["__DiffPos"]) * (this.iRSIPeriod - 1)) + change) / ((float) this.iRSIPeriod);
                        avgLoss = (Convert.ToSingle((object) derivedData.Rows[j - 1]["__DiffNeg"]) * (this.iRSIPeriod - 1)) / ((float) this.iRSIPeriod);
                    }
                    else if (change < 0f)
                    {
                        avgGain = (Convert.ToSingle((object) derivedData.Rows[j - 1]["__DiffPos"]) * (this.iRSIPeriod - 1)) / ((float) this.iRSIPeriod);
                        // change is negative here, so subtracting it adds the size of the fall to
                        // the loss.
                        avgLoss = ((Convert.ToSingle((object) derivedData.Rows[j - 1]["__DiffNeg"]) * (this.iRSIPeriod - 1)) - change) / ((float) this.iRSIPeriod);
                    }
                    else
                    {
                        avgGain = (Convert.ToSingle((object) derivedData.Rows[j - 1]["__DiffPos"]) * (this.iRSIPeriod - 1)) / ((float) this.iRSIPeriod);
                        avgLoss = (Convert.ToSingle((object) derivedData.Rows[j - 1]["__DiffNeg"]) * (this.iRSIPeriod - 1)) / ((float) this.iRSIPeriod);
                    }
                    derivedData.Rows[j]["__DiffPos"] = avgGain;
                    derivedData.Rows[j]["__DiffNeg"] = avgLoss;
                    // A zero smoothed loss again writes 100 rather than dividing.
                    if (avgLoss == 0f)
                    {
                        derivedData.Rows[j][feildResult1] = 100;
                    }
                    else
                    {
                        derivedData.Rows[j][feildResult1] = 100f - (100f / (1f + (avgGain / avgLoss)));
                    }
                }
                // Smoothing starts at this.StartIndexInData, the first row that has an RSI value. An unmatched
                // type string leaves feildResult2 unwritten.
                switch (this.AvgType)
                {
                    case "Simple":
                        CMAverage.GenerateSimpleAvgData(derivedData, this.AvgPeriod, feildResult1, feildResult2, this.StartIndexInData);
                        break;

                    case "Weighted":
                        CMAverage.GenerateWeightedAvgData(derivedData, this.AvgPeriod, feildResult1, feildResult2, this.StartIndexInData);
                        break;

                    case "Expotential":
                        CMAverage.GenerateExpAvgData(derivedData, this.AvgPeriod, feildResult1, feildResult2, this.StartIndexInData);
                        break;

                    case "Triangular":
                        CMAverage.GenerateTriangularAvgData(derivedData, this.AvgPeriod, feildResult1, feildResult2, this.StartIndexInData);
                        break;

                    case "Variable":
                        CMAverage.GenerateVariableAvgData(derivedData, this.AvgPeriod, feildResult1, feildResult2, this.StartIndexInData);
                        break;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Removal runs whether the method finished, returned early or failed, so no
                // temporary column is left in the caller's table.
                if (derivedData.Columns["__DiffPos"] != null)
                {
                    derivedData.Columns.Remove("__DiffPos");
                }
                if (derivedData.Columns["__DiffNeg"] != null)
                {
                    derivedData.Columns.Remove("__DiffNeg");
                }
            }
        }

        /// <summary>
        /// Setting this changes the divisor used by GenerateRSIData but leaves StartIndexInData as
        /// the constructor computed it.
        /// </summary>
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
}
