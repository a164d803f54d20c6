/*
 * Computes moving averages of one DataTable column into another float column, in five kinds:
 * simple, weighted, exponential, triangular and variable. Each static generator adds the result
 * column when it is missing, writes -9999 into rows that lack enough history, and fills the
 * remaining rows in order from the source column. The triangular generator chains two
 * simple-average passes through a temporary column, and the variable generator keeps a per-row
 * ratio in another; each removes its temporary column in a finally block. The constructor records
 * the first row that has a result when averaging starts at row zero.
 */
using System;
using System.Data;

namespace Pelralix.TradeTiger.Chart
{
    [Serializable()]
    public class CMAverage : CBaseParam
    {
        /// <summary>
        /// A period of zero counts as one. For period 5, simple, weighted and exponential start at
        /// 4; triangular takes ceil(6/2)=3 and starts at 3*2-2=4; variable starts at 10. A type
        /// string that matches no case leaves StartIndexInData unchanged here.
        /// </summary>
        public CMAverage(string sInput, string sAvgType, int iAvgPeriod)
            : base(sInput, sAvgType, iAvgPeriod)
        {
            switch (sAvgType)
            {
                case "Simple":
                case "Weighted":
                case "Expotential":
                    this.StartIndexInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1;
                    break;
                case "Triangular":
                    {
                        int i = (int)Math.Ceiling((double)((iAvgPeriod == 0 ? 1 : iAvgPeriod) + 1) / 2);
                        this.StartIndexInData = i * 2 - 1 - 1;
                        break;
                    }
                case "Variable":
                    this.StartIndexInData = (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2;
                    break;
            }
        }

        /// <summary>
        /// Keeps a running window sum in n: the first full window is summed directly, and each
        /// later row adds its own value and subtracts the one that left the window, so each row
        /// costs constant work. A source cell that does not convert to float throws, and the catch
        /// rethrows it.
        /// </summary>
        public static void GenerateSimpleAvgData(DataTable derivedData, int AvgPeriod, string feildSource, string feildResult, int startIndexZeroBased)
        {
            try
            {
                float n = 0f;
                if (derivedData.Columns[feildResult] == null) { DataColumn col = derivedData.Columns.Add(feildResult, typeof(System.Single)); };
                int n1 = (AvgPeriod == 0 ? 1 : AvgPeriod);
                // iTempCounter is the first row with a full window of n1 rows starting at
                // startIndexZeroBased; period 3 with start 2 gives row 4, averaging rows 2 to 4.
                int iTempCounter = startIndexZeroBased + n1 - 1;
                if (derivedData.Rows.Count < n1 + startIndexZeroBased)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                    return;
                }
                for (int i = 0; i < iTempCounter; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                for (int i = iTempCounter; i < derivedData.Rows.Count; i++)
                {
                    if (i == iTempCounter)
                    {
                        for (int j = iTempCounter; j > iTempCounter - n1; j--) n += Convert.ToSingle(derivedData.Rows[j][feildSource]);
                        derivedData.Rows[i][feildResult] = n / n1;
                    }
                    else
                    {
                        // Trace with period 3, start 0 and values 1, 2, 3, 4: row 2 gets 6/3=2;
                        // row 3 adds 4 and drops row 0's 1, so n=9 and the result is 3.
                        n += Convert.ToSingle(derivedData.Rows[i][feildSource]) - Convert.ToSingle(derivedData.Rows[i - n1][feildSource]);
                        derivedData.Rows[i][feildResult] = n / n1;

                    }
                }
            }
            catch (Exception objException) { throw; }
        }
        /// <summary>
        /// Each value is weighted by its position in the window, counted from one, so
        /// later rows weigh more. The sum is divided by the total weight.
        /// </summary>
        public static void GenerateWeightedAvgData(DataTable derivedData, int AvgPeriod, string feildSource, string feildResult, int startIndexZeroBased)
        {
            try
            {
                int i1 = 0;
                if (derivedData.Columns[feildResult] == null) { DataColumn col = derivedData.Columns.Add(feildResult, typeof(System.Single)); };
                // This length check uses the raw AvgPeriod, while the window below uses n1, in
                // which zero becomes one.
                if (derivedData.Rows.Count < startIndexZeroBased + AvgPeriod)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                    return;
                }
                int n1 = (AvgPeriod == 0 ? 1 : AvgPeriod);
                int iTempCounter = startIndexZeroBased + n1 - 1;
                for (int i = 0; i < iTempCounter; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                for (int k = startIndexZeroBased + n1 - 1; k < derivedData.Rows.Count; k++)
                {
                    // The result cell doubles as the accumulator, and the weight j-k+n1 runs from
                    // n1 at row k down to 1 at the oldest row. With n1=3 and values 1, 2, 3 in
                    // rows 0 to 2, row 2 gets (3*3+2*2+1*1)/6 = 14/6 ≈ 2.33.
                    derivedData.Rows[k][feildResult] = 0;
                    i1 = 0;
                    for (int j = k; j > k - n1; j--)
                    {
                        derivedData.Rows[k][feildResult] = Convert.ToSingle(derivedData.Rows[k][feildResult]) + Convert.ToSingle(derivedData.Rows[j][feildSource]) * (j - k + n1);
                        i1 += j - k + n1;
                    }
                    derivedData.Rows[k][feildResult] = Convert.ToSingle(derivedData.Rows[k][feildResult]) / i1;
                    i1 = i1 - (k - n1 + 1) + k + 1;
                }
            }
            catch (Exception objException) { throw; }
        }
        /// <summary>
        /// Takes a simple average of a simple average, each over n4=ceil((n1+1)/2) rows. Here only
        /// a negative period becomes one; a period of zero stays zero and gives n4=1.
        /// </summary>
        public static void GenerateTriangularAvgData(DataTable derivedData, int AvgPeriod, string feildSource, string feildResult, int startIndexZeroBased)
        {
            try
            {
                if (derivedData.Columns[feildResult] == null) { DataColumn col = derivedData.Columns.Add(feildResult, typeof(System.Single)); };
                int n1 = (AvgPeriod < 0 ? 1 : AvgPeriod);
                int n4 = (int)Math.Ceiling((double)(n1 + 1) / 2);
                // This check ignores startIndexZeroBased; the nested simple-average calls write
                // -9999 themselves when the table is too short for their own start.
                if (derivedData.Rows.Count < n4 * 2 - 1)
                {
                    for (int i = 0; i < derivedData.Rows.Count; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                    return;
                }
                if (derivedData.Columns["__SimpleAvgFeild_Tr"] == null) { DataColumn col = derivedData.Columns.Add("__SimpleAvgFeild_Tr", typeof(System.Single)); };
                GenerateSimpleAvgData(derivedData, n4, feildSource, "__SimpleAvgFeild_Tr", startIndexZeroBased);
                // The second pass starts n4-1 rows later, at the first row whose intermediate
                // value is real, so no -9999 placeholder enters it. For period 5, n4=3: the first
                // pass is valid from start+2 and the result from start+4.
                GenerateSimpleAvgData(derivedData, n4, "__SimpleAvgFeild_Tr", feildResult, (startIndexZeroBased + n4 - 1));
            }
            catch (Exception objException) { throw; }
            finally { if (derivedData.Columns["__SimpleAvgFeild_Tr"] != null) { derivedData.Columns.Remove("__SimpleAvgFeild_Tr"); } }

        }
        /// <summary>
        /// Seeds with the simple average of the n1 rows from startIndexZeroBased, then blends each
        /// row with factor 2/(n1+1). A table shorter than startIndexZeroBased+AvgPeriod returns
        /// without writing any value, not even -9999.
        /// </summary>
        public static void GenerateExpAvgData(DataTable derivedData, int AvgPeriod, string feildSource, string feildResult, int startIndexZeroBased)
        {
            try
            {
                if (derivedData.Columns[feildResult] == null) { DataColumn col = derivedData.Columns.Add(feildResult, typeof(System.Single)); };
                if (derivedData.Rows.Count < startIndexZeroBased + AvgPeriod) return;

                int n1 = (AvgPeriod == 0 ? 1 : AvgPeriod);
                int iTempCounter = startIndexZeroBased + n1 - 1;
                for (int i = 0; i < iTempCounter; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                derivedData.Rows[iTempCounter][feildResult] = 0;
                for (int j = iTempCounter; j >= startIndexZeroBased; j--)
                {
                    derivedData.Rows[iTempCounter][feildResult] = Convert.ToSingle(derivedData.Rows[iTempCounter][feildResult]) + Convert.ToSingle(derivedData.Rows[j][feildSource]);
                }
                derivedData.Rows[iTempCounter][feildResult] = Convert.ToSingle(derivedData.Rows[iTempCounter][feildResult]) / n1;
                float n2 = 2.0f / (n1 + 1);
                float n3 = 1.0f - n2;
                // The seed row is itself blended with its own source value. With n1=3 and values
                // 1, 2, 3, 4: the factor is 0.5, the seed average is 2, row 2 becomes
                // 3*0.5+2*0.5=2.5 and row 3 becomes 4*0.5+2.5*0.5=3.25.
                derivedData.Rows[iTempCounter][feildResult] = Convert.ToSingle(derivedData.Rows[iTempCounter][feildSource]) * n2 + Convert.ToSingle(derivedData.Rows[iTempCounter][feildResult]) * n3;
                for (int j = iTempCounter + 1; j < derivedData.Rows.Count; j++)
                {
                    derivedData.Rows[j][feildResult] = Convert.ToSingle(derivedData.Rows[j][feildSource]) * n2 + Convert.ToSingle(derivedData.Rows[j - 1][feildResult]) * n3;
                }

            }
            catch (Exception objException) { throw; }
        }
        /// <summary>
        /// The period is raised to at least 2 so that each ratio spans at least one step between
        /// rows.
        /// </summary>
        public static void GenerateVariableAvgData(DataTable derivedData, int AvgPeriod, string feildSource, string feildResult, int startIndexZeroBased)
        {
            try
            {
                if (derivedData.Columns[feildResult] == null) { DataColumn col = derivedData.Columns.Add(feildResult, typeof(System.Single)); };
                int i;
                if (derivedData.Rows.Count <= startIndexZeroBased + Math.Max(AvgPeriod, 1))
                {
                    for (i = 0; i < derivedData.Rows.Count; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                    return;
                }
                int n1 = (AvgPeriod < 2 ? 2 : AvgPeriod);
                float F = 2.0f / (n1 + 1);
                float F1 = 1 - F;
                if (derivedData.Columns["__VariableAvgFeild"] == null) { DataColumn col = derivedData.Columns.Add("__VariableAvgFeild", typeof(System.Single)); };
                // For each row i, the ratio divides the high minus low of rows i-n1+1 to i by the
                // sum of the n1-1 absolute steps between them, so it lies from 0 to 1; a flat
                // window, with a step sum of zero, gets 0. Rows before the first i get no ratio.
                for (i = startIndexZeroBased + n1 - 1; i < derivedData.Rows.Count; i++)
                {
                    float n4 = (float)Convert.ToSingle(derivedData.Rows[i][feildSource]);
                    float n5 = n4;
                    float n6 = 0.0f;
                    for (int j = i; j > i - (n1 - 1); j--)
                    {
                        float n7 = Convert.ToSingle(derivedData.Rows[j - 1][feildSource]);
                        n4 = Math.Max(n4, n7);
                        n5 = Math.Min(n5, n7);
                        float n8 = (float)Convert.ToSingle(derivedData.Rows[j][feildSource]);
                        n6 = n6 + Math.Abs(n8 - Convert.ToSingle(derivedData.Rows[j - 1][feildSource]));
                    }
                    derivedData.Rows[i]["__VariableAvgFeild"] = (n6 == 0.0f ? 0.0F : (n4 - n5) / n6);
                }
                // Here iTempCounter is one past the seed row. The seed row first receives -9999 in
                // the loop and is then overwritten with the simple average of the n1 source rows
                // ending there.
                int iTempCounter = startIndexZeroBased + n1;
                for (i = 0; i < startIndexZeroBased + n1; i++) { derivedData.Rows[i][feildResult] = (-9999); }
                derivedData.Rows[iTempCounter - 1][feildResult] = 0;
                for (int j = iTempCounter - 1; j > iTempCounter - 1 - n1; j--)
                {
                    derivedData.Rows[iTempCounter - 1][feildResult] = Convert.ToSingle(derivedData.Rows[iTempCounter - (1)][feildResult]) + Convert.ToSingle(derivedData.Rows[j][feildSource]);
                }
                derivedData.Rows[iTempCounter - 1][feildResult] = Convert.ToSingle(derivedData.Rows[iTempCounter - 1][feildResult]) / n1;
                for (i = iTempCounter; i < derivedData.Rows.Count; i++)
                {
                    // A zero ratio on the previous row makes the scale 0, which keeps the previous
                    // row's result.
                    float n9 = (Convert.ToSingle(derivedData.Rows[i - 1]["__VariableAvgFeild"]) == 0.0f ? 0.0F : Convert.ToSingle(derivedData.Rows[i]["__VariableAvgFeild"]) / Convert.ToSingle(derivedData.Rows[i - 1]["__VariableAvgFeild"]));
                    // A ratio equal to the previous one gives n9=1 and the plain blend: with n1=3,
                    // F=0.5, source 10 and previous result 8, the row gets 10*0.5+0.5*8=9. A
                    // rising ratio gives the new value more weight.
                    derivedData.Rows[i][feildResult] = Convert.ToSingle(derivedData.Rows[i][feildSource]) * F * n9 + (1 - F * n9) * Convert.ToSingle(derivedData.Rows[i - 1][feildResult]);
                }
            }
            catch (Exception objException) { throw; }
            finally { if (derivedData.Columns["__VariableAvgFeild"] != null) { derivedData.Columns.Remove("__VariableAvgFeild"); } }
        }
    }
}
