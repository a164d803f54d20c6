/*
 * Exports the relative-strength list currently shown by the control to a CSV file picked in a save
 * dialog. The rows are first gathered into an in-memory DataTable with five string columns. The
 * table is then written to the file as a header line followed by one line per row. If writing
 * fails, the error is logged and reported to the user in a message box. The writer is disposed
 * whether or not writing succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// Interaction logic for UCRelativeStrength.xaml
    /// </summary>
    public partial class UCRelativeStrength : UserControl
    {
        private List<RSIDataSelective> rsiSectorList;

        /// <summary>
        /// Static, so every instance of the control shares this one script list, unlike the
        /// per-instance sector list.
        /// </summary>
        private static List<RSIDataSelective> rsiScriptList;

        private void SaveToCSV(SaveFileDialog saveFileDialog)
        {
            DataTable dataTable = new DataTable();
            DataColumn script = dataTable.Columns.Add("Script", typeof(string));
            DataColumn rsiType = dataTable.Columns.Add("Type", typeof(string));
            DataColumn price = dataTable.Columns.Add("Price($)", typeof(string));
            DataColumn volume = dataTable.Columns.Add("Volume", typeof(string));
            DataColumn dateTime = dataTable.Columns.Add("Date/Time", typeof(string));
            // A value of 1 exports the sector list, and any other value exports the script list.
            if (SelectedRelativeStrengthType == 1)
            {
                foreach (RSIDataSelective rsiSector in rsiSectorList)
                {
                    // DateTime.Now is read once per row, so rows written across a second boundary
                    // can carry different timestamps. The format uses a 12-hour clock with an
                    // AM/PM marker.
                    dataTable.Rows.Add(rsiSector.RSIName, rsiSector.Type, rsiSector.LastTradedPrice, rsiSector.Volume, DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt"));
                }
            }
            else
            {
                foreach (RSIDataSelective rsiScript in rsiScriptList)
                {
                    dataTable.Rows.Add(rsiScript.RSIName, rsiScript.Type, rsiScript.LastTradedPrice, rsiScript.Volume, DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt"));
                }
            }
            // With append set to false, an existing file is overwritten. The writer is opened
            // before the try, so a failure to open the file goes to the caller instead of the
            // message box.
            StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName, append: false);
            try
            {
                int num = dataTable.Columns.Count;
                for (int i = 0; i < num; i++)
                {
                    string text = dataTable.Columns[i].ToString();
                    // Commas in a header are swapped for semicolons so the header keeps one field
                    // per column. Row values that contain a comma or a quote are written inside
                    // quotes, with inner quotes doubled.
                    if (text.Contains(","))
                    {
                        text = text.Replace(',', ';');
                    }

                    streamWriter.Write(text.Trim());
                    if (i < num - 1)
                    {
                        streamWriter.Write(",");
                    }
                }

                streamWriter.Write(streamWriter.NewLine);
                foreach (DataRow row in dataTable.Rows)
                {
                    for (int j = 0; j < num; j++)
                    {
                        // A DBNull cell becomes an empty field, but its separator is still written
                        // so later columns stay aligned.
                        if (!Convert.IsDBNull(row[j]))
                        {
                            string value = row[j].ToString();
                            if (value.Contains(",") || value.Contains("\""))
                            {
                                value = "\"" + value.Replace("\"", "\"\"") + "\"";
                            }

                            streamWriter.Write(value);
                        }

                        if (j < num - 1)
                        {
                            streamWriter.Write(",");
                        }
                    }

                    streamWriter.Write(streamWriter.NewLine);
                }

                // Close flushes the output on success. Disposing an already closed writer in
                // finally does nothing, and it still releases the file when an exception is
                // thrown.
                streamWriter.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, string.Concat("SaveToCSV: ", ex.Source, " ", ex.StackTrace));
                MessageBox.Show("The file could not be saved completely: " + ex.Message, "Save to CSV", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Dispose();
                }
            }
        }
    }
}
