/*
 * Computes the Average Directional Index into result columns that the caller names in a DataTable.
 * GenerateAdxData reads HighP, LowP and the base class's input column, builds true range and
 * directional movement for each row, Wilder-smooths them into running totals, and turns those into
 * DI+, DI- and a DX series. The constructor fixes the two row indexes the method relies on:
 * StartIndexInData, where the first totals land, and StartIndexSecInData, the row count the table
 * must exceed before DX is averaged. The averaging itself is handed to CMAverage according to
 * AvgType. Scratch columns are added to the same table during the run and removed in a finally
 * block, so the caller is left with the three result columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Indicators;
using System.Data;

namespace Pelralix.TradeTiger.Chart
{
        /// <summary>
        /// ADX settings: the averaging input, type and period kept by the base class, plus two
        /// levels and a flag stored as given.
        /// </summary>
        [Serializable]
        public class CAdx : CBaseParam
        {
           
            /// <summary>
            /// Level passed to the constructor, readable and writable through ShowOver_Bought.
            /// </summary>
            float fShowOver_Bought;
            /// <summary>
            /// Level passed to the constructor, readable and writable through ShowOver_Sold.
            /// </summary>
            float fShowOver_Sold;
            /// <summary>
            /// Defaults to true, but the constructor always overwrites it with its argument.
            /// </summary>
            public bool isOverLimit = true;
    

            public CAdx(string sInput, string sAvgType, Int32 iAvgPeriod, float fShowOver_Bought, float fShowOver_Sold,bool isOverLimit):base( sInput,  sAvgType,  iAvgPeriod)
          
            {
                this.isOverLimit=isOverLimit;
                // A period of 0 is stored as 1, so the later division by AvgPeriod in the
                // smoothing loop cannot divide by zero; a 0 period therefore behaves like period
                // 1.
                this.AvgPeriod = iAvgPeriod == 0 ? 1 : iAvgPeriod;
                // StartIndexInData equals the period N. Rows 1..N supply the first sums, and the
                // first DI values land on row N, because row 0 has no previous bar. With N=14 the
                // first totals are on row 14.
                this.StartIndexInData = iAvgPeriod == 0 ? 1 : iAvgPeriod;
                // StartIndexSecInData is the row count that GenerateAdxData must exceed before it
                // averages DX, and each type reserves extra rows for its own warm-up.
                switch (sAvgType)
                {
                    case "EMA":
                    case "WEMA":
                    case "wilderSmoothing":
                        // The EMA-style types need N-1 more rows: N=14 gives 14+14-1 = 27.
                        this.StartIndexSecInData = (this.StartIndexInData + (iAvgPeriod == 0 ? 1 : iAvgPeriod) - 1);
                        break;
                    case "TEMA":
                        // This uses the raw period, so a 0 period gives cnt = ceil(0.5) = 1 here;
                        // with N=14, cnt = ceil(7.5) = 8.
                        int cnt= Convert.ToInt32(Math.Ceiling((iAvgPeriod + 1) / 2.0));
                        // With N=14 this gives 14 + 8*2 - 2 = 28.
                        this.StartIndexSecInData = (this.StartIndexInData + cnt * 2 - 1 - 1);
                        break;
                    case "VEMA":
                        // This reserves three periods in total: N=14 gives 14 + 28 = 42.
                        this.StartIndexSecInData = (this.StartIndexInData + (iAvgPeriod == 0 ? 1 : iAvgPeriod) * 2);
                        break;
                  
                    // Any other type leaves StartIndexSecInData as it was set before this point,
                    // and the final switch in GenerateAdxData then writes no averaged values.
                    default:
         
                        break;
                }
    
    
                this.fShowOver_Bought = fShowOver_Bought;
                this.fShowOver_Sold = fShowOver_Sold;
            }
    
            public float ShowOver_Sold
            {
                get { return fShowOver_Sold; }
                set { fShowOver_Sold = value; }
            }
    
            public float ShowOver_Bought
            {
                get { return fShowOver_Bought; }
                set { fShowOver_Bought = value; }
            }
    
            /// <summary>
            /// Fills feildResult1 with DI+, feildResult2 with DI- and feildResult3 with the
            /// averaged DX for each row of derivedData. The table must hold HighP, LowP and the
            /// AvgInput column in a form Convert.ToSingle accepts. Rows before the start index
            /// receive -9999 as a no-value marker. Any exception ends the run without being
            /// rethrown, and rows written up to that point keep their values.
            /// </summary>
            public void GenerateAdxData(DataTable derivedData, string feildResult1, string feildResult2, string feildResult3)
            {
                try
                {
                    // Result columns are added as float only when missing, so repeated calls reuse
                    // and overwrite the same columns.
                    if (!derivedData.Columns.Contains(feildResult1))
                    {
                        DataColumn column = derivedData.Columns.Add(feildResult1, typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains(feildResult2))
                    {
                        DataColumn column = derivedData.Columns.Add(feildResult2, typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains(feildResult3))
                    {
                        DataColumn column = derivedData.Columns.Add(feildResult3, typeof(float));
                    }
    
    
                    //*************** If the data count is less than the lookback period ************
                    if (derivedData.Rows.Count <= this.StartIndexInData)
                    {
                        for (int rowCounter = 0; rowCounter < derivedData.Rows.Count; rowCounter++)
                        {
                            derivedData.Rows[rowCounter][feildResult1] = -9999;
                            derivedData.Rows[rowCounter][feildResult2] = -9999;
                            derivedData.Rows[rowCounter][feildResult3] = -9999;
                        }
                        //** No further evaluation is needed
                        return;
                    }
    
    
                    // ******* Add columns to the total implementation table **************
                    if (!derivedData.Columns.Contains("TrueRange"))
                    {
                        DataColumn column = derivedData.Columns.Add("TrueRange", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("DMPlus"))
                    {
                        DataColumn column = derivedData.Columns.Add("DMPlus", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("DMMinus"))
                    {
                        DataColumn column = derivedData.Columns.Add("DMMinus", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("Total_TR"))
                    {
                        DataColumn column = derivedData.Columns.Add("Total_TR", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("Total_DMPlus"))
                    {
                        DataColumn column = derivedData.Columns.Add("Total_DMPlus", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("Total_DMMinus"))
                    {
                        DataColumn column = derivedData.Columns.Add("Total_DMMinus", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("DX"))
                    {
                        DataColumn column = derivedData.Columns.Add("DX", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("DX_DIPLUSMINUS"))
                    {
                        DataColumn column = derivedData.Columns.Add("DX_DIPLUSMINUS", typeof(float));
                    }
    
                    if (!derivedData.Columns.Contains("DX_DIPLUSMINUS_SUM"))
                    {
                        DataColumn column = derivedData.Columns.Add("DX_DIPLUSMINUS_SUM", typeof(float));
                    }
    
    
                    //********************* Initialize the data to a very low value for data rows before the lookback period ***********
    
    
                    for (int counter = 0; counter < this.StartIndexInData; counter++)
                    {
                        derivedData.Rows[counter][feildResult1] = -9999;
                        derivedData.Rows[counter][feildResult2] = -9999;
                        derivedData.Rows[counter]["DX_DIPLUSMINUS_SUM"] = -9999;
                        derivedData.Rows[counter]["Total_TR"] = -9999;
                        derivedData.Rows[counter]["Total_DMPlus"] = -9999;
                        derivedData.Rows[counter]["Total_DMMinus"] = -9999;
                        derivedData.Rows[counter]["DX"] = -9999;
                        derivedData.Rows[counter]["DX_DIPLUSMINUS"] = -9999;
                        derivedData.Rows[counter][feildResult3] = -9999;
                    }
    
                    //********************** Calculate the initial values ***********************
                    for (int counter = 1; counter < derivedData.Rows.Count; counter++)
                    {
    
                        //**************** Caluulte True Range ***************
                        derivedData.Rows[counter]["TrueRange"] = Convert.ToSingle(Math.Max(Convert.ToSingle(derivedData.Rows[counter]["HighP"]) - Convert.ToSingle(derivedData.Rows[counter]["LowP"]),
                                                                    Math.Max(Math.Abs(Convert.ToSingle(derivedData.Rows[counter]["HighP"]) - Convert.ToSingle(derivedData.Rows[counter - 1][this.AvgInput])),
                                                                             Math.Abs(Convert.ToSingle(derivedData.Rows[counter]["LowP"]) - Convert.ToSingle(derivedData.Rows[counter - 1][this.AvgInput])))));
    
                        //**************** Caluulte DM+ ***************
                        if ((Convert.ToSingle(derivedData.Rows[counter]["HighP"]) - Convert.ToSingle(derivedData.Rows[counter - 1]["HighP"])) > (Convert.ToSingle(derivedData.Rows[counter - 1]["LowP"]) - Convert.ToSingle(derivedData.Rows[counter]["LowP"])))
                        {
                            derivedData.Rows[counter]["DMPlus"] = Convert.ToSingle(Math.Max((Convert.ToSingle(derivedData.Rows[counter]["HighP"]) - Convert.ToSingle(derivedData.Rows[counter - 1]["HighP"])), 0));
                        }
                        else
                        {
                            derivedData.Rows[counter]["DMPlus"] = 0;
                        }
    
                        //**************** Caluulte DM- ***************
                        if ((Convert.ToSingle(derivedData.Rows[counter - 1]["LowP"]) - Convert.ToSingle(derivedData.Rows[counter]["LowP"])) > (Convert.ToSingle(derivedData.Rows[counter]["HighP"]) - Convert.ToSingle(derivedData.Rows[counter - 1]["HighP"])))
                        {
                            derivedData.Rows[counter]["DMMinus"] = Convert.ToSingle(Math.Max((Convert.ToSingle(derivedData.Rows[counter - 1]["LowP"]) - Convert.ToSingle(derivedData.Rows[counter]["LowP"])), 0));
                        }
                        else
                        {
                            derivedData.Rows[counter]["DMMinus"] = 0;
                        }
                    }
    
                    // Row N starts the totals at zero before the summing loop.
                    derivedData.Rows[this.StartIndexInData]["Total_TR"] = 0;
                    derivedData.Rows[this.StartIndexInData]["Total_DMPlus"] = 0;
                    derivedData.Rows[this.StartIndexInData]["Total_DMMinus"] = 0;
    
                    // Sums rows 1 through N inclusive, exactly N bars, into row N.
                    for (int counter = 1; counter <= this.StartIndexInData; counter++)
                    {
                        derivedData.Rows[this.StartIndexInData]["Total_TR"] = Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_TR"]) + Convert.ToSingle(derivedData.Rows[counter]["TrueRange"]);
                        derivedData.Rows[this.StartIndexInData]["Total_DMPlus"] = Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_DMPlus"]) + Convert.ToSingle(derivedData.Rows[counter]["DMPlus"]);
                        derivedData.Rows[this.StartIndexInData]["Total_DMMinus"] = Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_DMMinus"]) + Convert.ToSingle(derivedData.Rows[counter]["DMMinus"]);
                    }
    
                    // Formatting with two decimals and parsing back rounds each first total, so
                    // 21.456 becomes 21.46; later totals are not rounded this way.
                    derivedData.Rows[this.StartIndexInData]["Total_TR"] = Convert.ToSingle(Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_TR"]).ToString("0.00"));
                    derivedData.Rows[this.StartIndexInData]["Total_DMPlus"] = Convert.ToSingle(Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_DMPlus"]).ToString("0.00"));
                    derivedData.Rows[this.StartIndexInData]["Total_DMMinus"] = Convert.ToSingle(Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_DMMinus"]).ToString("0.00"));
    
                    // A zero true-range total, as with flat prices, gives DI+ and DI- of 0 instead
                    // of dividing by zero.
                    if (Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_TR"]) > 0)
                    {
                        derivedData.Rows[this.StartIndexInData][feildResult1] = Convert.ToSingle((100 * (Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_DMPlus"]) / Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_TR"]))));
                        derivedData.Rows[this.StartIndexInData][feildResult2] = Convert.ToSingle((100 * (Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_DMMinus"]) / Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["Total_TR"]))));
                    }
                    else
                    {
                        derivedData.Rows[this.StartIndexInData][feildResult1] = 0;
                        derivedData.Rows[this.StartIndexInData][feildResult2] = 0;
                    }
    
                    // DX holds |DI+ - DI-| and DX_DIPLUSMINUS holds their sum. DX_DIPLUSMINUS_SUM
                    // is their ratio times 100, which is the series that gets averaged. Example:
                    // DI+ 30 and DI- 10 give 100*20/40 = 50.
                    derivedData.Rows[this.StartIndexInData]["DX"] = Convert.ToSingle(Math.Abs(Convert.ToSingle(derivedData.Rows[this.StartIndexInData][feildResult1]) - Convert.ToSingle(derivedData.Rows[this.StartIndexInData][feildResult2])));
                    derivedData.Rows[this.StartIndexInData]["DX_DIPLUSMINUS"] = Convert.ToSingle(Math.Abs(Convert.ToSingle(derivedData.Rows[this.StartIndexInData][feildResult1]) + Convert.ToSingle(derivedData.Rows[this.StartIndexInData][feildResult2])));
                    if (Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["DX_DIPLUSMINUS"]) > 0)
                    {
                        derivedData.Rows[this.StartIndexInData]["DX_DIPLUSMINUS_SUM"] = 100 * Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["DX"]) / Convert.ToSingle(derivedData.Rows[this.StartIndexInData]["DX_DIPLUSMINUS"]);
                    }
                    else
                    {
                        derivedData.Rows[this.StartIndexInData]["DX_DIPLUSMINUS_SUM"] = 0;
                    }
    
                    // Each later row applies Wilder smoothing to the previous total: prev - prev/N
                    // + current value. Example with N=14: a Total_TR of 14.00 and a TrueRange of
                    // 1.5 give 14 - 1 + 1.5 = 14.5.
                    for (int counter = this.StartIndexInData + 1; counter < derivedData.Rows.Count; counter++)
                    {
    
                        // **** Calculate the true range ***************
                        float singleData1 = Convert.ToSingle(derivedData.Rows[counter - 1]["Total_TR"]) * 1000;
                        // Each term is scaled by 1000 as a float. The terms are then combined,
                        // converted to double and divided by 1000 before being stored in the float
                        // column.
                        float singledata2 = Convert.ToSingle(derivedData.Rows[counter - 1]["Total_TR"]) / this.AvgPeriod * 1000;
                        float singleData3 = Convert.ToSingle(derivedData.Rows[counter]["TrueRange"]) * 1000;
                        derivedData.Rows[counter]["Total_TR"] = (Convert.ToDouble((singleData1 - singledata2 + singleData3)) / 1000);
    
    
                        // **** Calculate the DM+ ***************
                        singleData1 = Convert.ToSingle(derivedData.Rows[counter - 1]["Total_DMPlus"]) * 1000;
                        singledata2 = Convert.ToSingle(derivedData.Rows[counter - 1]["Total_DMPlus"]) / this.AvgPeriod * 1000;
                        singleData3 = Convert.ToSingle(derivedData.Rows[counter]["DMPlus"]) * 1000;
                        derivedData.Rows[counter]["Total_DMPlus"] = (Convert.ToDouble((singleData1 - singledata2 + singleData3)) / 1000);
    
                        // **** Calculate the DM- ***************
                        singleData1 = Convert.ToSingle(derivedData.Rows[counter - 1]["Total_DMMinus"]) * 1000;
                        singledata2 = Convert.ToSingle(derivedData.Rows[counter - 1]["Total_DMMinus"]) / this.AvgPeriod * 1000;
                        singleData3 = Convert.ToSingle(derivedData.Rows[counter]["DMMinus"]) * 1000;
                        derivedData.Rows[counter]["Total_DMMinus"] = (Convert.ToDouble((singleData1 - singledata2 + singleData3)) / 1000);
    
                        // The same zero guards as on row N apply to every later row, so a zero
                        // total or zero DI sum yields 0 rather than a division error.
                        if (Convert.ToSingle(derivedData.Rows[counter]["Total_TR"]) > 0)
                        {
                            derivedData.Rows[counter][feildResult1] = 100 * (Convert.ToSingle(derivedData.Rows[counter]["Total_DMPlus"]) / Convert.ToSingle(derivedData.Rows[counter]["Total_TR"]));
                            derivedData.Rows[counter][feildResult2] = 100 * (Convert.ToSingle(derivedData.Rows[counter]["Total_DMMinus"]) / Convert.ToSingle(derivedData.Rows[counter]["Total_TR"]));
                        }
                        else
                        {
                            derivedData.Rows[counter][feildResult1] = 0;
                            derivedData.Rows[counter][feildResult2] = 0;
                        }
    
                        derivedData.Rows[counter]["DX"] = Math.Abs(Convert.ToSingle(derivedData.Rows[counter][feildResult1]) - Convert.ToSingle(derivedData.Rows[counter][feildResult2]));
                        derivedData.Rows[counter]["DX_DIPLUSMINUS"] = Convert.ToSingle(derivedData.Rows[counter][feildResult1]) + Convert.ToSingle(derivedData.Rows[counter][feildResult2]);
    
                        if (Convert.ToSingle(derivedData.Rows[counter]["DX_DIPLUSMINUS"]) > 0)
                        {
                            derivedData.Rows[counter]["DX_DIPLUSMINUS_SUM"] = 100 * (Convert.ToSingle(derivedData.Rows[counter]["DX"]) / Convert.ToSingle(derivedData.Rows[counter]["DX_DIPLUSMINUS"]));
                        }
                        else
                        {
                            derivedData.Rows[counter]["DX_DIPLUSMINUS_SUM"] = 0;
                        }
                    }
    
                    //********************* Initialize the data to a very low value for data rows before the lookback period ***********
                    if (derivedData.Rows.Count <= this.StartIndexSecInData)
                    {
                        for (int rowCounter = 0; rowCounter < derivedData.Rows.Count; rowCounter++)
                        {
                            derivedData.Rows[rowCounter][feildResult3] = -9999;
    
                        }
                        //** No further evaluation is needed
                        return;
                    }
                    // The DX series in DX_DIPLUSMINUS_SUM is averaged into feildResult3 by the
                    // CMAverage routine for AvgType, with AvgPeriod passed both as the period and
                    // as the last argument. EMA and wilderSmoothing share one routine.
                    switch (this.AvgType)
                    {
                        case "EMA":
                        case "wilderSmoothing":
                            CMAverage.GenerateExpAvgData(derivedData, this.AvgPeriod, "DX_DIPLUSMINUS_SUM", feildResult3, this.AvgPeriod);
                            break;
                        case "WEMA":
                            CMAverage.GenerateWeightedAvgData(derivedData, this.AvgPeriod, "DX_DIPLUSMINUS_SUM", feildResult3, this.AvgPeriod);
                            break;
                        case "TEMA":
                            CMAverage.GenerateTriangularAvgData(derivedData, this.AvgPeriod, "DX_DIPLUSMINUS_SUM", feildResult3, this.AvgPeriod);
                            break;
                        case "VEMA":
                            CMAverage.GenerateVariableAvgData(derivedData, this.AvgPeriod, "DX_DIPLUSMINUS_SUM", feildResult3, this.AvgPeriod);
                            break;
                    }
                }
                catch (OverflowException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                   
                    // The finally block runs on every path, including both early returns and
                    // caught exceptions, so the scratch columns never outlive the call. The
                    // Contains checks cover the first early return, where those columns were never
                    // added.
                    if (derivedData.Columns.Contains("TrueRange"))
                    {
                        derivedData.Columns.Remove("TrueRange");
                    }
    
                    if (derivedData.Columns.Contains("DMPlus"))
                    {
                        derivedData.Columns.Remove("DMPlus");
                    }
    
                    if (derivedData.Columns.Contains("DMMinus"))
                    {
                        derivedData.Columns.Remove("DMMinus");
                    }
    
                    if (derivedData.Columns.Contains("Total_TR"))
                    {
                        derivedData.Columns.Remove("Total_TR");
                    }
    
                    if (derivedData.Columns.Contains("Total_DMPlus"))
                    {
                        derivedData.Columns.Remove("Total_DMPlus");
                    }
    
                    if (derivedData.Columns.Contains("Total_DMMinus"))
                    {
                        derivedData.Columns.Remove("Total_DMMinus");
                    }
    
                    if (derivedData.Columns.Contains("DX"))
                    {
                        derivedData.Columns.Remove("DX");
                    }
    
                    if (derivedData.Columns.Contains("DX_DIPLUSMINUS"))
                    {
                        derivedData.Columns.Remove("DX_DIPLUSMINUS");
                    }
    
                    if (derivedData.Columns.Contains("DX_DIPLUSMINUS_SUM"))
                    {
                        derivedData.Columns.Remove("DX_DIPLUSMINUS_SUM");
                    }
    
                }
            }
    }
}
