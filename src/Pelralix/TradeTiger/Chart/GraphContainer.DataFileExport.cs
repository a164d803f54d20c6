using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Threading;
using System.IO;
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        DataTable dataTableCreation()
        {
            DataTable tmptable = new DataTable();
            int columnCount = 0;
            try
            {
                DataColumn dtc_TimeField = tmptable.Columns.Add(Constants.tf_DateTime, typeof(string));
                DataColumn dtc_Exchange = tmptable.Columns.Add(Constants.tf_EXCHNG, typeof(string));
                DataColumn dtc_Open = tmptable.Columns.Add(Constants.tf_Open, typeof(string));
                DataColumn dtc_High = tmptable.Columns.Add(Constants.tf_High, typeof(string));
                DataColumn dtc_Low = tmptable.Columns.Add(Constants.tf_Low, typeof(string));
                DataColumn dtc_Close = tmptable.Columns.Add(Constants.tf_Close, typeof(string));
                DataColumn dtc_volume = tmptable.Columns.Add(Constants.tf_Volume, typeof(string));
                DataColumn dtc_OI = tmptable.Columns.Add(Constants.tf_OpenInterest, typeof(string));

                foreach (GraphDesigner graphinst in graphInstContainer.Values)
                {
                    if (graphinst.Param is IStudy)
                    {
                        columnCount++;
                        IStudy objind = (IStudy)graphinst.Param;

                        foreach (string resultgrp in (objind.ResultData.Keys))
                        {
                            string colName;

                            // The default result group is renamed to the study's module reference
                            // name; every column gets the splitter and a running study number, so
                            // two studies with the same group name still get distinct column
                            // names.
                            if (resultgrp == Constants.constZero)
                            {
                                colName = (resultgrp);
                                colName = colName.Replace(Constants.constZero, objind.DisplayName);
                                colName = colName + Constants.colSplitter + columnCount;
                                DataColumn dtc_IndName = tmptable.Columns.Add(colName, typeof(string));
                            }
                            else
                            {
                                colName = resultgrp + Constants.colSplitter + columnCount;
                                DataColumn dtc_IndName = tmptable.Columns.Add(colName, typeof(string));
                            }
                            // This study type gets one extra column per result group for its
                            // price-relative value, matching the two values added per row in the
                            // export loop.
                            if (graphinst.Name == Constants.IndName)
                            {
                                colName = graphinst.Name;
                                colName = colName + Constants.colSplitter + columnCount;
                                DataColumn dtc_IndName = tmptable.Columns.Add(colName, typeof(string));
                            }


                        }

                    }

                }

                // Column names are upper-cased here and again when written, so the file header is
                // always upper case.
                foreach (DataColumn dtc_Column in tmptable.Columns)
                {
                    dtc_Column.ColumnName = dtc_Column.ColumnName.ToUpper();
                }

                // Works on copies of the chart bars so later changes to the shared chart data do
                // not alter the rows while the table is being filled.
                List<GraphDataItem> lst_Data = this.ChartBaseData.Select(st_p => new GraphDataItem(st_p)).ToList();
                List<float> lst_PriceRel = new List<float>();
                // Rows are added from the newest bar back to the oldest, so the exported file
                // lists the latest bar first; rowIndex is also the bar index matched against
                // ResultData.Index.
                int rowIndex = lst_Data.Count - 1;
                while (rowIndex >= 0)
                {
                    GraphDataItem item = lst_Data[rowIndex];
                    string numberFormat = iscurrency ? Constants.CurrencyFormat : Constants.PriceFormat;
                    List<string> rowValues = new List<string>();
                    rowValues.Add(ChartUtility.ConvertToDateString(item, Constants.ExportDateTimeFormat));
                    rowValues.Add(this.GraphKey.Exchange == null ? Constants.NotAvailable : this.GraphKey.Exchange.ToString());
                    rowValues.Add(item.Open.ToString(numberFormat));
                    rowValues.Add(item.High.ToString(numberFormat));
                    rowValues.Add(item.Low.ToString(numberFormat));
                    rowValues.Add(item.Close.ToString(numberFormat));
                    rowValues.Add(item.Quantity.ToString());
                    rowValues.Add(item.Interest.ToString(numberFormat));

                    // A failing row is logged and skipped so one bad bar does not stop the rest of
                    // the export.
                    try
                    {
                        foreach (GraphDesigner graphinst in graphInstContainer.Values)
                        {
                            if (graphinst.Param is IStudy)
                            {
                                IStudy objStudy = (IStudy)graphinst.Param;
                                Dictionary<string, List<ResultData>> resultCopy;
                                // The study's output is copied under its own lock so the per-row
                                // lookups below read a fixed snapshot while indicators may be
                                // recalculating it.
                                lock (objStudy.ResultData)
                                {
                                    resultCopy = new Dictionary<string, List<ResultData>>(objStudy.ResultData);
                                }
                                lock (resultCopy)
                                {
                                    foreach (string resultgrp in resultCopy.Keys)
                                    {
                                        // Picks the value whose Index equals the current row; when
                                        // none matches, the filler text is written so later
                                        // indicator columns stay aligned with their headers.
                                        List<float> lst_Values = resultCopy[resultgrp].ToList().Where(st_r => st_r.Index == rowIndex).Select(st_r => st_r.Result).ToList();
                                        if (graphinst.Name == Constants.IndName)
                                        {
                                            // The price-relative closes are read once, on the
                                            // first row that needs them, and reused for every
                                            // later row.
                                            if (lst_PriceRel.Count == 0)
                                            {
                                                lst_PriceRel = PriceRelVal.Select(st_p => st_p.Close).ToList();
                                            }
                                        }

                                        if (lst_Values.Count > 0)
                                        {
                                            if (graphinst.Name == Constants.IndName)
                                            {
                                                rowValues.Add(lst_Values[0].ToString(Constants.CurrencyFormat));
                                                // A price-relative series shorter than the chart
                                                // data gets the filler text for rows beyond its end
                                                // rather than an index error.
                                                if (lst_PriceRel.Count - 1 >= rowIndex)
                                                {
                                                    // A price-relative value of -9999 is treated as a
                                                    // no-value marker and exported as the filler text
                                                    // instead of a number.
                                                    if (lst_PriceRel[rowIndex] == -9999f)
                                                    {
                                                        rowValues.Add(numberFormat);
                                                    }
                                                    else
                                                    {
                                                        rowValues.Add(lst_PriceRel[rowIndex].ToString(Constants.CurrencyFormat));
                                                    }
                                                }
                                                else
                                                {
                                                    rowValues.Add(numberFormat);
                                                }
                                            }
                                            else
                                            {
                                                rowValues.Add(lst_Values[0].ToString(numberFormat));
                                            }
                                        }
                                        else
                                        {
                                            rowValues.Add(numberFormat);
                                            // The price-relative study has two columns per group,
                                            // so it gets a filler for each.
                                            if (graphinst.Name == Constants.IndName)
                                            {
                                                rowValues.Add(numberFormat);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Pads the row to the table width with the filler text, because a study
                        // can return fewer result groups than the header loop added columns for,
                        // and Rows.Add needs a value per column position.
                        while (rowValues.Count < tmptable.Columns.Count)
                        {
                            rowValues.Add(numberFormat);
                        }

                        object[] rowItems = rowValues.ToArray();
                        tmptable.Rows.Add(rowItems);
                    }
                    catch (Exception row_ex)
                    {
                        ApplicationLogger.LogError(GeneralEvents.Reference, this, Constants.constGraphContainerDataTableCreationError + row_ex.ToString());
                    }

                    rowIndex--;
                }
            }
            catch (Exception df_ex)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, Constants.constGraphContainerDataTableCreationError + df_ex.ToString());
            }
            return tmptable;
        }

        public void SaveData2File(SaveFileDialog sfd)
        {
            DataTable saveData = dataTableCreation();
            // Opens the chosen file for overwrite, not append; an existing file is replaced.
            StreamWriter streamwri = new StreamWriter(sfd.FileName, false);
            try
            {
                int rowcount = saveData.Columns.Count;
                for (int loop_var = 0; loop_var < rowcount; loop_var++)
                {
                    string columnname = saveData.Columns[loop_var].ColumnName;
                    // The time-change column heading is written under the date-time name.
                    if (columnname == Constants.tf_TimeChange)
                    {
                        columnname = Constants.tf_DateTime;
                    }
                    // Commas inside a column name are turned into semicolons so the header keeps
                    // the same number of fields as the data rows.
                    if (columnname.Contains(Constants.Separator) == true)
                    {
                        columnname = columnname.Replace(',', ';');
                    }
                    streamwri.Write(columnname.ToUpper());
                    if (loop_var < rowcount - 1)
                    {
                        streamwri.Write(Constants.Separator);
                    }

                }
                streamwri.Write(streamwri.NewLine);

                foreach (DataRow datarow in saveData.Rows)
                {
                    for (int loop_var = 0; loop_var < rowcount; loop_var++)
                    {
                        // Null cells are written as empty fields, but the separator is still
                        // written so the columns stay aligned.
                        if (!Convert.IsDBNull(datarow[loop_var]))
                        {
                            streamwri.Write(datarow[loop_var].ToString());
                        }
                        if (loop_var < rowcount - 1)
                        {
                            streamwri.Write(Constants.Separator);
                        }
                    }
                    streamwri.Write(streamwri.NewLine);
                }
                streamwri.Flush();
            }

            catch (IOException IOe)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, Constants.constGraphContainerSaveData2FileError + IOe.ToString());
                return;
            }
            catch (Exception e_a)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, Constants.constGraphContainerSaveData2FileError + e_a.ToString());
                return;
            }
            finally
            {
                if (streamwri != null)
                {
                    streamwri.Close();
                }
            }
            CustomMessageBox.CustomMessageBox.MessageBoxResult mbr1 = CustomMessageBox.CustomMessageBox.Show(Constants.constFileSavedIn + Constants.constOPenFile_SaveMessage + sfd.FileName, Constants.constSaveFile);
        }
    }
}
