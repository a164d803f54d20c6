/*
 * Exports admin report rows to a CSV file the user picks, and marshals report results from other
 * threads onto the control's UI thread. The export asks for a path, removes any existing file
 * there, writes a header and one line per row, and then offers to open the result. Rows are
 * limited to the current login's company and the requested trade type. BSE, NSE and BSECD share
 * one column layout; every other trade type uses a wider, rearranged layout. The three public
 * display methods each run their work synchronously through the Dispatcher, so callers block until
 * the UI thread has finished it.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdminReport
{
  public partial class AdminReportRep : UserControl
  {
    /// <summary>
    /// Errors from deleting the old file are reported separately from errors while writing. An
    /// IOException gets the "already open" message and any other exception shows its raw message.
    /// Either way nothing is written.
    /// </summary>
    private void ExportToCsv(System.Data.DataTable table, string fileName, string tradeType)
    {
      // An empty table stops here with an information box and no dialog, and the box's result is
      // not used.
      if (table != null && table.Rows.Count == 0)
      {
        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Constants.M_NoRecordsMessage, Constants.M_SKTraderPlus, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Asterisk, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
      }
      else
      {
        DateTime now = DateTime.Now;
        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Filter = Constants.m_AdminReportCsvFilter;
        // No overwrite prompt is shown; an existing file at the chosen path is deleted just below
        // without asking.
        saveFileDialog.OverwritePrompt = false;
        // Hour and minute are not zero-padded, so a run at 9:05 ends the name with "__9_5.csv"
        // rather than "__09_05.csv".
        string defaultFileName = "Admin_Report_" + now.Date.ToString("dd_MMM_yyyy") + "__" + now.Hour.ToString() + "_" + now.Minute.ToString() + ".csv";
        saveFileDialog.FileName = defaultFileName;
        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          fileName = saveFileDialog.FileName;
        else
          return;
        try
        {
          // File.Delete does not throw when the file is absent. An IOException here usually means
          // another program holds the file open.
          File.Delete(saveFileDialog.FileName);
        }
        catch (IOException ex)
        {
          Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Constants.M_TradeFileAlreadyOpen, Constants.M_SKTraderPlus, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
          return;
        }
        catch (Exception ex)
        {
          System.Windows.MessageBox.Show(ex.Message);
          return;
        }
        try
        {
          // File.CreateText creates the file, or truncates it, as UTF-8. The using block disposes
          // the writer even when a row conversion throws, so lines written before the failure stay
          // in the file.
          using (StreamWriter streamWriter = File.CreateText(saveFileDialog.FileName))
          {
            // The trade type picks the layout. Only these three exact, case-sensitive strings get
            // the 24-value layout.
            if (tradeType == "BSE" || tradeType == "NSE" || tradeType == "BSECD")
            {
              streamWriter.WriteLine("Company, UserCode, ContractNoOE, TradeCode, ClientCode, OrderReceivedNSETime , LTPacq , AO OrderReceivedNSETime, Qty, AllottedQty, AlloTimeForOA, Price, AO AllotTimeForOA, OrderAckTime, Status, ActiveQty, LimitPrice, Filler1");
              if (tradeType == "BSE")
              {
                // The BSE branch filters on Company and TradeType, like the other segments.
                foreach (DataRow dataRow in table.Select("Company = '" + Constants.LoginID + "'" + " and " + "TradeType" + "='" + tradeType + "'"))
                  streamWriter.WriteLine(dataRow.ItemArray[0]?.ToString() + "," + dataRow.ItemArray[1]?.ToString() + "," + dataRow.ItemArray[2]?.ToString() + "," + dataRow.ItemArray[3]?.ToString() + "," + dataRow.ItemArray[4]?.ToString() + "," + dataRow.ItemArray[5]?.ToString() + "," + dataRow.ItemArray[6]?.ToString() + "," + Convert.ToDateTime(dataRow.ItemArray[7]?.ToString()).ToString("HH:mm:ss:fff") + "," + Convert.ToDateTime(dataRow.ItemArray[8]?.ToString()).ToString("HH:mm:ss:fff") + "," + dataRow.ItemArray[9]?.ToString() + "," + dataRow.ItemArray[10]?.ToString() + "," + dataRow.ItemArray[11]?.ToString() + "," + dataRow.ItemArray[12]?.ToString() + "," + dataRow.ItemArray[13]?.ToString() + "," + dataRow.ItemArray[14]?.ToString() + "," + dataRow.ItemArray[15]?.ToString() + "," + dataRow.ItemArray[16]?.ToString() + "," + dataRow.ItemArray[17]?.ToString() + "," + dataRow.ItemArray[18]?.ToString() + "," + dataRow.ItemArray[19]?.ToString() + "," + dataRow.ItemArray[20]?.ToString() + "," + dataRow.ItemArray[21]?.ToString() + "," + dataRow.ItemArray[22]?.ToString() + "," + dataRow.ItemArray[23]?.ToString());
              }
              else
              {
                // The filter is built by string concatenation. A single quote inside LoginID or
                // tradeType would break the Select expression and throw.
                foreach (DataRow dataRow in table.Select("Company = '" + Constants.LoginID + "'" + " and " + "TradeType" + "='" + tradeType + "'"))
                  streamWriter.WriteLine(dataRow.ItemArray[0]?.ToString() + "," + dataRow.ItemArray[1]?.ToString() + "," + dataRow.ItemArray[2]?.ToString() + "," + dataRow.ItemArray[3]?.ToString() + "," + dataRow.ItemArray[4]?.ToString() + "," + dataRow.ItemArray[5]?.ToString() + "," + dataRow.ItemArray[6]?.ToString() + "," + Convert.ToDateTime(dataRow.ItemArray[7]?.ToString()).ToString("HH:mm:ss:fff") + "," + Convert.ToDateTime(dataRow.ItemArray[8]?.ToString()).ToString("HH:mm:ss:fff") + "," + dataRow.ItemArray[9]?.ToString() + "," + dataRow.ItemArray[10]?.ToString() + "," + dataRow.ItemArray[11]?.ToString() + "," + dataRow.ItemArray[12]?.ToString() + "," + dataRow.ItemArray[13]?.ToString() + "," + dataRow.ItemArray[14]?.ToString() + "," + dataRow.ItemArray[15]?.ToString() + "," + dataRow.ItemArray[16]?.ToString() + "," + dataRow.ItemArray[17]?.ToString() + "," + dataRow.ItemArray[18]?.ToString() + "," + dataRow.ItemArray[19]?.ToString() + "," + dataRow.ItemArray[20]?.ToString() + "," + dataRow.ItemArray[21]?.ToString() + "," + dataRow.ItemArray[22]?.ToString() + "," + dataRow.ItemArray[23]?.ToString());
              }
            }
            else
            {
              streamWriter.WriteLine("Company,UserCode,ContractNoOE,TradeCode,ClientCode,OrderReceivedNSETime ,LTPacq , AO OrderReceivedNSETime,Qty,AllottedQty,AlloTimeForOA,Price, AO AllotTimeForOA,OrderAckTime,Status,ActiveQty,LimitPrice,Filler1,Symbol,Series,Exercice,ContractDesc,OrderType,OpenClose,CPType,StrikePrice,OptType,ContractExp");
              foreach (DataRow dataRow in table.Select("Company = '" + Constants.LoginID + "'" + " and " + "TradeType" + "='" + tradeType + "'"))
              {
                // Item 28 may hold a dash placeholder instead of a time. Any value containing a
                // hyphen anywhere is written as a lone "-", and other values are parsed and
                // formatted like the other times. For example, "10:15:30.250" becomes
                // "10:15:30:250".
                string x = dataRow.ItemArray[28]?.ToString();
                if (x.IndexOf("-") == -1)
                  x = Convert.ToDateTime(dataRow.ItemArray[28]?.ToString()).ToString("HH:mm:ss:fff");
                else
                  x = "-";
                // Fields are taken by position, not by column name, so reordering the DataTable's
                // columns silently changes this output. This layout reads indexes up to 44, so a
                // table with fewer columns throws here.
                streamWriter.WriteLine(dataRow.ItemArray[0]?.ToString() + "," + dataRow.ItemArray[24]?.ToString() + "," + dataRow.ItemArray[25]?.ToString() + "," + dataRow.ItemArray[3]?.ToString() + "," + dataRow.ItemArray[4]?.ToString() + "," + dataRow.ItemArray[26]?.ToString() + "," + dataRow.ItemArray[6]?.ToString() + "," + Convert.ToDateTime(dataRow.ItemArray[27]?.ToString()).ToString("HH:mm:ss:fff") + "," + Convert.ToDateTime(dataRow.ItemArray[8]?.ToString()).ToString("HH:mm:ss:fff") + "," + x + "," + dataRow.ItemArray[29]?.ToString() + "," + dataRow.ItemArray[30]?.ToString() + "," + dataRow.ItemArray[21]?.ToString() + "," + dataRow.ItemArray[10]?.ToString() + "," + dataRow.ItemArray[11]?.ToString() + "," + dataRow.ItemArray[12]?.ToString() + "," + dataRow.ItemArray[24]?.ToString() + "," + dataRow.ItemArray[2]?.ToString() + "," + dataRow.ItemArray[13]?.ToString() + "," + dataRow.ItemArray[16]?.ToString() + "," + dataRow.ItemArray[31]?.ToString() + "," + dataRow.ItemArray[32]?.ToString() + "," + dataRow.ItemArray[33]?.ToString() + "," + dataRow.ItemArray[14]?.ToString() + "," + dataRow.ItemArray[34]?.ToString() + "," + dataRow.ItemArray[35]?.ToString() + "," + dataRow.ItemArray[19]?.ToString() + "," + dataRow.ItemArray[36]?.ToString() + "," + dataRow.ItemArray[37]?.ToString() + "," + dataRow.ItemArray[38]?.ToString() + "," + dataRow.ItemArray[39]?.ToString() + "," + dataRow.ItemArray[18]?.ToString() + "," + dataRow.ItemArray[22]?.ToString() + "," + dataRow.ItemArray[23]?.ToString() + "," + dataRow.ItemArray[40]?.ToString() + "," + dataRow.ItemArray[41]?.ToString() + "," + dataRow.ItemArray[42]?.ToString() + "," + dataRow.ItemArray[43]?.ToString() + "," + dataRow.ItemArray[44]?.ToString());
              }
            }
            streamWriter.Close();
          }
          // The file is only opened when the user answers Yes; any other answer just ends the
          // export.
          if (System.Windows.Forms.MessageBox.Show(Constants.M_OPENFILE, Constants.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            return;
          // Hands the saved path to Process.Start to open it with the program associated with .csv
          // files.
          System.Diagnostics.Process.Start(saveFileDialog.FileName);
        }
        catch (Exception ex)
        {
          // Any failure while writing or opening is shown with both the exception message and its
          // stack trace.
          GeneralEvents.Reference.ErrorBox(this, Constants.M_ErrorWhileSaving + ex.Message + Constants.M_STACK_FOR_ERROR_WHILE_SAVING + ex.StackTrace);
        }
      }
    }

    /// <summary>
    /// Read-only; there is no setter.
    /// </summary>
    public GridControl AdminGrid
    {
      get
      {
        return this.dy;
      }
    }

    public void ShowTimeTaken(string reportName, System.TimeSpan timeTaken)
    {
      // Dispatcher.Invoke runs the update synchronously on the UI thread, so this may be called
      // from a worker thread but blocks it until the text is set.
      this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action) (() => this.fm.Text = timeTaken.ToString()));
    }

    public void HighLightGrid(string reportName, List<AdminReportResponse> responses, OrderReportHeader header)
    {
      // Same synchronous marshalling; responses and header are passed through unchanged.
      this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action) (() => this.A(reportName, responses, header)));
    }

    public void ShowOrderReport(string reportName, List<AdminReportResponse> responses, OrderReportHeader header)
    {
      // Same pattern as HighLightGrid, routing the same three arguments to C on the UI thread.
      this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action) (() => this.C(reportName, responses, header)));
    }
  }
}
