namespace Pelralix.TradeTiger.OrderReport
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.Threading;
  using System.Windows.Forms;
  using System.Windows.Threading;
  using Pelralix.TradeTiger.Global;
  using VoiceMessageBox = global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

  /// <summary>
  /// This class is used to create voice based logger file from Pending, AO and CompletedOrder.
  /// </summary>
  public class WriteVoiceLoggerData : PreRequest
  {
    /// <summary>
    /// The one handler of this report that the order report utility (RequestUtility) registers.
    /// </summary>
    public static readonly WriteVoiceLoggerData OBJWriteVoiceLoggerData = new WriteVoiceLoggerData();

    /// <summary>
    /// The crnt data
    /// </summary>
    private string[] _currentData;

    /// <summary>
    /// The x change
    /// </summary>
    private string _xChange;

    /// <summary>
    /// The file name
    /// </summary>
    private string _fileName;

    /// <summary>
    /// The t asak order
    /// </summary>
    private Thread _takOrder;

    /// <summary>
    /// The file voice
    /// </summary>
    private string _fileVoice = string.Empty;

    /// <summary>
    /// The name of the position the voice logger report is written for ("AO", "PendingOrder",
    /// "CompletedOrder" or one of the CL positions); empty until one is chosen, which the
    /// column and select switches take as a CL position.
    /// </summary>
    private string currentPositionName = string.Empty;

    /// <summary>
    /// The position the voice logger rows are selected for.
    /// </summary>
    private string GetCurrentPosition()
    {
      return currentPositionName;
    }

    /// <summary>
    /// Queue for Voice Logger
    /// </summary>
    public CQueue<string[]> QueueReport = new CQueue<string[]>("VoiceLogger");

    /// <summary>
    /// The voice logger records
    /// </summary>
    private DataTable dtmXLimitStatement = new DataTable();

    /// <summary>
    /// Initializes a new instance of the <see cref="WriteVoiceLoggerData"/> class.
    /// </summary>
    public WriteVoiceLoggerData()
    {
      // The dialog and message box are shown from this thread's own dispatcher. WinForms dialogs
      // require STA, so the apartment must be set before Start.
      _takOrder = new Thread(Delegate);
      _takOrder.Name = "VoiceLoggerDataRequestThread";
      _takOrder.CurrentCulture = Constants.AppCulterInfo;
      _takOrder.SetApartmentState(ApartmentState.STA);
      // As a background thread, the worker does not keep the process alive once the UI exits.
      _takOrder.IsBackground = true;
      _takOrder.Start();
    }

    /// <summary>
    /// Gets or sets the data.
    /// </summary>
    /// <value>
    /// The data.
    /// </value>
    public string[] Data
    {
      get { return _currentData; }
      set { _currentData = value; }
    }

    /// <summary>
    /// Gets or sets the x change.
    /// </summary>
    /// <value>
    /// The x change.
    /// </value>
    public string XChange
    {
      get { return _xChange; }
      set { _xChange = value; }
    }

    /// <summary>
    /// Gets or sets the name of the file.
    /// </summary>
    /// <value>
    /// The name of the file.
    /// </value>
    public string FileName
    {
      get { return _fileName; }
      set { _fileName = value; }
    }

    /// <summary>
    /// Empties the queued voice logger records and the records table (RequestUtility.ClearDynamicValue,
    /// when every report's data is cleared).
    /// </summary>
    public void ClearAllCollections()
    {
      QueueReport.Clear();
      dtmXLimitStatement.Rows.Clear();
    }

    /// <summary>
    /// Delegates this instance.
    /// </summary>
    private void Delegate()
    {
      // The worker runs until it dequeues a null or empty array. After that the thread ends and no
      // further chunks are processed for this instance.
      while (true)
      {
        try
        {
          string[] InDtata = QueueReport.Dequeue();
          if (InDtata != null && InDtata.Length > 0)
          {
            ProcessData(InDtata);
          }
          else
          {
            break;
          }
        }
        catch (Exception ex)
        {
          // Errors are logged and the loop continues, so one bad chunk does not stop the worker.
          GeneralEvents.Reference.RaiseError(this, ex);
        }
      }
    }

    /// <summary>
    /// Rep Enqueue
    /// </summary>
    /// <param name="InDtata">array</param>
    public void RepEnqueueVoice(string[] InDtata)
    {
      try
      {
        // Null is filtered out here because a dequeued null would end the worker loop.
        if (InDtata != null)
        {
          QueueReport.Enqueue(InDtata);
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.RaiseError(this, ex);
      }
    }

    /// <summary>
    /// Processes the data.
    /// </summary>
    /// <param name="inData">The in data.</param>
    private void ProcessData(string[] inData)
    {
      try
      {
        OrderReportHeader orderReportHeader = new OrderReportHeader(inData);

        object[] Data = null;
        object[] rowData = null;
        // Convert.ToInt32 turns a null count into 0 and throws on non-numeric text. Any throw is
        // caught below, and the whole chunk is dropped.
        int IntdtmXLength = Convert.ToInt32(orderReportHeader.TotalOrderCount);
        int TotalCount = Convert.ToInt32(orderReportHeader.OnlineOrderCount);
        List<string> listData = new List<string>();
        // The running count adds this chunk's TotalOrderCount to what earlier chunks contributed,
        // and a chunk is only parsed while the sum stays within OnlineOrderCount. For example,
        // with OnlineOrderCount 10 and chunks of 4, 4 and 2, the sum goes 4, 8, 10, and the report
        // is written on the third chunk.
        totalCrntRecdCountNCOrder = totalCrntRecdCountNCOrder + IntdtmXLength;
        if (totalCrntRecdCountNCOrder <= TotalCount)
        {
          string newData;

          // Changes on 16-Sep-2015 Data According to Position To Sepcail Record on Postion
          if (inData[9] == "TradedQty")
          {
            dataColumnNunmberStart = 9;
            recordcount = 0;

            for (int k = dataColumnNunmberStart; k < inData.Length; k++)
            {
              if (inData[k].IndexOf(Constants.Delimiter) < 0)
              {
                listData.Add(inData[k]);
                recordcount = recordcount + 1;
              }
              else
              {
                // Three characters are cut starting at the delimiter. If fewer than three remain,
                // Remove throws and the chunk is lost through the general catch.
                newData = inData[k].Remove(inData[k].IndexOf(Constants.Delimiter), 3);
                listData.Add(newData);
                recordcount = recordcount + 1;

                if (dtmXLimitStatement == null)
                {
                  dtmXLimitStatement = new DataTable();
                }

                // Add Fields to datatable
                if (currentPositionName == "AO" || currentPositionName == "PendingOrder" || currentPositionName == "CompletedOrder")
                {
                  // Order-type positions use the business column set and every other position uses
                  // the CL set. This split must match the one in AddVoiceLoggerColumns and in the
                  // writer, or rows will not line up with columns.
                  BusinessLogic.Instance.SetVoiceLoggerBusinessDataColumnNames(listData);
                }
                else
                {
                  BusinessLogic.Instance.SetVoiceLoggerCLDataColumnNames(listData);
                }

                AddVoiceLoggerColumns();
                // This moves the start past the header fields, so the row loop further down begins
                // at the first data field of the same record.
                dataColumnNunmberStart = dataColumnNunmberStart + listData.Count;
                break;
              }
            }
          }
          else if (inData[9] != "TradedQty")
          {
            int indx = 0;
            dataColumnNunmberStart = 9;

            // 23-Apr-2012 Resolve CTCL_4444
            if (currentPositionName == "AO" ||
                currentPositionName == "CompletedOrder" ||
                currentPositionName == "PendingOrder")
            {
              // The row buffer is sized to the configured column count. A record with more fields
              // than that throws IndexOutOfRangeException, which is caught below.
              recordcount = BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames().Length;
              Data = new object[BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames().Length];
            }
            else
            {
              recordcount = BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames().Length;
              Data = new object[BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames().Length];
            }

            for (int j = dataColumnNunmberStart; j < inData.Length; j++)
            {
              if (inData[j].IndexOf(Constants.Delimiter) < 0)
              {
                if (!string.IsNullOrEmpty(inData[j]))
                {
                  // character ' cannot be converted in null record.
                  if (inData[j].Equals(Constants.InvalidCharInString, StringComparison.Ordinal))
                  {
                    // A field that consists only of the invalid character is replaced before it is
                    // stored, so the row can be added without conversion failure.
                    inData[j] = Constants.Email;
                  }

                  Data[indx] = inData[j];
                }
                else
                {
                  // Empty fields get a placeholder instead of null, so typed columns and the CSV
                  // output always see a value.
                  Data[indx] = Constants.Blank;
                }

                indx++;
              }
              else
              {
                newData = inData[j].Remove(inData[j].IndexOf(Constants.Delimiter), 3);
                if (!string.IsNullOrEmpty(newData))
                {
                  Data[indx] = newData;
                }
                else
                {
                  Data[indx] = Constants.Blank;
                }

                indx++;
                indx = 0;

                // After each row, the start advances by one row width, which is the column count.
                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                // Rows.Contains needs a primary key on the table, otherwise it throws. Rows whose
                // key already exists are skipped rather than duplicated, so re-sent records do not
                // double up in the report.
                lock (dtmXLimitStatement)
                {
                  if (!dtmXLimitStatement.Rows.Contains(Data[1].ToString()))
                  {
                    DataRow addNew = dtmXLimitStatement.Rows.Add(Data);
                  }
                }
              }
            }
          }

          // re-create NEW ARRAY TO PASS ITEMS IN DATAROW ID NECESSARY
          if (currentPositionName == "AO" || currentPositionName == "CompletedOrder" || currentPositionName == "PendingOrder")
          {
            // The buffer is reallocated for each record pass. It is reused across rows within the
            // pass, and Rows.Add copies values out of the array.
            recordcount = BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames().Length;
            rowData = new object[BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames().Length];
          }
          else
          {
            recordcount = BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames().Length;
            rowData = new object[BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames().Length];
          }

          int dataindex = 0;
          // This pass starts at dataColumnNunmberStart, which the header branch has moved past the
          // column names. That way a record holding both names and data still gets its rows
          // parsed.
          for (int i = dataColumnNunmberStart; i < inData.Length; i++)
          {
            if (inData[i].IndexOf(Constants.Delimiter) < 0)
            {
              if (!string.IsNullOrEmpty(inData[i]))
              {
                if (inData[i].Equals(Constants.InvalidCharInString, StringComparison.Ordinal))
                {
                  inData[i] = Constants.Email;
                }

                rowData[dataindex] = inData[i];
              }
              else
              {
                rowData[dataindex] = Constants.Blank;
              }

              dataindex++;
            }
            else
            {
              string imtoken;
              imtoken = inData[i].Remove(inData[i].IndexOf(Constants.Delimiter), 3);
              if (!string.IsNullOrEmpty(imtoken))
              {
                rowData[dataindex] = imtoken;
              }
              else
              {
                rowData[dataindex] = Constants.Blank;
              }

              // A field containing the delimiter closes a row, so the index goes back to zero for
              // the next row.
              dataindex = 0;
              dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

              lock (dtmXLimitStatement)
              {
                if (!dtmXLimitStatement.Rows.Contains(rowData[1].ToString()))
                {
                  dtmXLimitStatement.Rows.Add(rowData);
                }
              }
            }
          }
        }

        // The report is written once the running sum reaches or passes OnlineOrderCount.
        // Resetting it to zero first lets the next set start counting from nothing. A chunk that
        // overshoots is not parsed, but the sum is still reset here.
        if (totalCrntRecdCountNCOrder >= TotalCount)
        {
          totalCrntRecdCountNCOrder = 0; // reset to zero for next set of last records
          recordcount = 0;
          AdminVoiceLogger();
        }
      }
      catch (ThreadAbortException exception)
      {
        GeneralEvents.Reference.RaiseError(this, exception);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.RaiseError(this, ex);
      }
    }

    /// <summary>
    /// Processes the admin voice logger data.
    /// </summary>
    private void AdminVoiceLogger()
    {
      try
      {
        SaveFileDialog SVdlg = new SaveFileDialog
        {
          Filter = global::Pelralix.TradeTiger.OrderReport.Properties.Resources.CSVSaveFileFilter
        };
        DialogResult dialogResult = DialogResult.Cancel;
        // Dispatcher.CurrentDispatcher belongs to this worker thread. Invoke runs synchronously,
        // so dialogResult is already set when it is checked below.
        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
        {
          dialogResult = SVdlg.ShowDialog();
        });
        if (dialogResult == DialogResult.OK)
        {
          _fileVoice = SVdlg.FileName;
        }
        else
        {
          // Cancelling the dialog leaves the gathered table in place. It is not cleared here.
          return;
        }

        // FileInfo.Delete does nothing when the file does not exist. A locked or read-only file
        // throws IOException, and then nothing is written.
        new FileInfo(_fileVoice).Delete();
      }
      catch (IOException ex)
      {
        GeneralEvents.Reference.RaiseError(this, ex);
        return;
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.RaiseError(this, ex);
        return;
      }

      try
      {
        // StreamWriter creates or overwrites the file, using UTF-8 without a byte order mark.
        using (StreamWriter writeVoiceData = new StreamWriter(_fileVoice))
        {
          if (currentPositionName == "CompletedOrder" ||
              currentPositionName == "AO" ||
              currentPositionName == "PendingOrder")
          {
            // The header text is fixed and does not follow the table's columns. The per-row
            // concatenation below has to keep the same field order by hand.
            writeVoiceData.WriteLine("BranchId,TraderId,ClientCode,InstrType,Token,Price,Trigger,UserTime,Exchange,TotalQty,PartFilledQty,TradedQty,LeftQty,Symbol,ContractDescriptor,OrderStatus,ModifiedBy,RequestTime,OrderFlow,ExchangeOrderNo,ExchangeOrderTime,ClientRemark,RMSStatusMessage,BracketOrderType");
            if (currentPositionName == "CompletedOrder")
            {
              // CompletedOrder filters on the current position only. The other order types also
              // filter on a status equal to the position name.
              foreach (DataRow dr in dtmXLimitStatement.Select(global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportExSelect + GetCurrentPosition() + global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportRecordCommClose))
              {
                // Convert.ToDateTime throws on empty or unparseable text. That aborts the write
                // part-way, leaves a partial file, and goes to the catch that resets the table.
                writeVoiceData.WriteLine(dr["BranchId"] + "," + dr["TraderId"] + "," + dr["UserId"] + "," + dr["InstrumentType"] + "," + dr["Token"] + "," + dr["Price"] + "," + dr["TriggerPrice"] + "," + Convert.ToDateTime(dr["UserOrderTime"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + Convert.ToDateTime(dr["Exchange"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + dr["TotalQty"] + "," + dr["PartFilledQty"] + "," + dr["TradedQty"] + "," + dr["LeftQty"] + "," + dr["TradingSymbol"] + "," + dr["StreamingSymbol"] + "," + dr["OrderStatus"] + "," + dr["ModifiedBy"] + "," + dr["ResponseTime"] + "," + dr["OrderFlowType"] + "," + dr["ExchangeOrderNo"] + "," + dr["ExchangeOrderTime"] + "," + dr["ClientRemark"] + "," + dr["RMSStatusMessage"] + "," + dr["OrderType"]);
              }
            }
            else
            {
              // Select builds its filter from resource fragments and the position name. A quote in
              // either would break the expression and throw EvaluateException.
              foreach (DataRow dr in dtmXLimitStatement.Select(string.Concat(global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportExSelect, GetCurrentPosition(), global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportInStatus, currentPositionName, global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportRecordCommClose)))
              {
                writeVoiceData.WriteLine(dr["BranchId"] + "," + dr["TraderId"] + "," + dr["UserId"] + "," + dr["InstrumentType"] + "," + dr["Token"] + "," + dr["Price"] + "," + dr["TriggerPrice"] + "," + Convert.ToDateTime(dr["UserOrderTime"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + Convert.ToDateTime(dr["Exchange"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + dr["TotalQty"] + "," + dr["PartFilledQty"] + "," + dr["TradedQty"] + "," + dr["LeftQty"] + "," + dr["TradingSymbol"] + "," + dr["StreamingSymbol"] + "," + dr["OrderStatus"] + "," + dr["ModifiedBy"] + "," + dr["ResponseTime"] + "," + dr["OrderFlowType"] + "," + dr["ExchangeOrderNo"] + "," + dr["ExchangeOrderTime"] + "," + dr["ClientRemark"] + "," + dr["RMSStatusMessage"] + "," + dr["OrderType"]);
              }
            }
          }
          else
          {
            writeVoiceData.WriteLine("BranchId,TraderId,ClientCode,BankNameAc,MarginPledgeAvail,MarginAmount,UtilMarginPledge,ClientSegment,MTMCollateralValue,MTMGrossExposure,MTMApplicableMargin,NetMTM,COAmtUtilized,MaxOrderValue,MinOrderValue,MaxExchangeQty,MaxInstrumentQty,DematHolding,TotCollateralValue,TotGrossExposure,TotApplicableMargin,CollateralValue,GrossExposureAmt,ApplicableMargin,NetTotalMargin,TCoverMarginAmt,TBLMarginAmt,TotalMarginAvail,AdHocMargin,NetAvailableMargin,MarginUtilised,MarginShortfall,ActM2MProfitLossAmount,M2MRealizedProfitLoss,RealizedMTM,UnrealizedMTM,NetMTM,NetCurrentMargin,ChngMTOM_Pr,OpenPositionMargin,BrokerageperCrore,MarginPercentage,OstdBlockOrderVal");
            // The extra condition comes from getOrderBracketType. For positions it does not list,
            // it adds nothing.
            foreach (DataRow dr in dtmXLimitStatement.Select(string.Concat(global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportCondSelect, GetCurrentPosition(), global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportRecordInstClose, getOrderBracketType(currentPositionName))))
            {
              writeVoiceData.WriteLine(dr["BranchId"] + "," + dr["TraderId"] + "," + dr["ClientCode"] + "," + dr["InstrumentType"] + "," + dr["Token"] + "," + dr["OrderPrice"] + "," + dr["TriggerPrice"] + "," + Convert.ToDateTime(dr["OrderDate"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + Convert.ToDateTime(dr["Exchange"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + Convert.ToDateTime(dr["TradeDate"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss") + "," + dr["BuySell"] + "," + dr["OrderNo"] + "," + dr["ClientRemark"] + "," + dr["PartFilledQty"] + "," + dr["TradedQty"] + "," + dr["LeftQty"] + "," + dr["Segment"] + "," + dr["UserId"] + "," + dr["TradingSymbol"] + "," + dr["ModifiedBy"] + "," + dr["TradeQty"] + "," + dr["TradeNo"] + "," + dr["TradeValue"] + "," + dr["StreamingSymbol"] + "," + dr["Brokerage"] + "," + dr["ProductType"] + "," + dr["ExchangeOrderNo"] + "," + dr["SettlementNo"] + "," + dr["ClientName"] + "," + dr["Series"] + "," + dr["StrikePrice"] + "," + dr["OrderFlowType"] + "," + dr["RMSStatusMessage"] + "," + dr["OrderType"] + "," + dr["ExpiryDate"] + "," + dr["OptionType"] + "," + dr["LotSize"] + "," + dr["Validity"] + "," + dr["DisclosedQty"]);
            }
          }

          writeVoiceData.Close();
          // The table is replaced with a fresh one that has no columns or key. The next header
          // record rebuilds the schema through AddVoiceLoggerColumns.
          dtmXLimitStatement = null; // 24-Dec-2012 Update for buyback/ipo temp column store
          dtmXLimitStatement = new DataTable();
        }

        // BeginInvoke queues the open prompt on the application UI thread and returns at once. The
        // prompt therefore runs after the file is closed.
        System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(OpenVoiceLoggerFile));
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.RaiseError(this, ex);
        // On failure, the table is also reset, so the next set does not inherit partial rows.
        dtmXLimitStatement = null; // 24-Dec-2012 Update for buyback/ipo temp column store
        dtmXLimitStatement = new DataTable();
      }
    }

    /// <summary>
    /// Gets the select condition for the position.
    /// </summary>
    /// <param name="positionName">Name of the position.</param>
    /// <returns>
    /// returns string value
    /// </returns>
    /// <color>italic red</color>
    /// <de>
    /// Used to get the condition appended to the select
    /// for voice based logger report
    /// </de>
    private static string getOrderBracketType(string positionName)
    {
      try
      {
        // Names that are not listed fall to default and produce an empty condition. The empty name
        // is listed explicitly and gets the same condition form as TradeBook.
        switch (positionName)
        {
        case "NetPosition":
          return global::Pelralix.TradeTiger.OrderReport.Properties.Resources.getOrderBracketType1;
        case "DayPosition":
          return global::Pelralix.TradeTiger.OrderReport.Properties.Resources.getOrderBracketType2;
        case "LimitStatement":
          return global::Pelralix.TradeTiger.OrderReport.Properties.Resources.getOrderBracketType3;
        case "":
        case "TradeBook":
        case "OrderBook":
        case "Holding":
        case "EquityPosition":
        case "CommodityPosition":
          // The position name is inserted into the filter text as it stands.
          return global::Pelralix.TradeTiger.OrderReport.Properties.Resources.getOrderBracketType4 + positionName + global::Pelralix.TradeTiger.OrderReport.Properties.Resources.OrderReportRecordCommClose;
        default:
          return "";
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.RaiseError("getOrderBracketType", ex);
        return "";
      }
    }

    /// <summary>
    /// Adds the columns of the current position to the voice logger table.
    /// </summary>
    private void AddVoiceLoggerColumns()
    {
      try
      {
        // An unlisted position adds no columns and sets no key. Later Rows.Contains calls then
        // throw and are logged.
        switch (currentPositionName)
        {
        case "AO":
        case "CompletedOrder":
        case "PendingOrder":
          for (int i = 0; i < BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames().Length; i++)
          {
            // Business columns are named by ColumnName, while CL columns below use FieldName.
            DataColumn column = new DataColumn(BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames()[i].ColumnName);
            SetColumnType(column, BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames()[i].ColumnType);

            lock (dtmXLimitStatement)
            {
              // Columns that already exist are skipped, so a repeated header record does not throw
              // DuplicateNameException.
              if (!dtmXLimitStatement.Columns.Contains(BusinessLogic.Instance.GetVoiceLoggerBusinessDataColumnNames()[i].ColumnName))
              {
                dtmXLimitStatement.Columns.Add(column);
              }
            }
          }

          // The key is set after all columns are added. Setting it fails if existing rows already
          // have duplicate values in that column.
          dtmXLimitStatement.PrimaryKey = new DataColumn[] { dtmXLimitStatement.Columns[1] };
          break;
        case "":
        case "TradeBook":
        case "OrderBook":
        case "Holding":
        case "EquityPosition":
        case "CommodityPosition":
        case "NetPosition":
        case "DayPosition":
        case "LimitStatement":
          for (int i = 0; i < BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames().Length; i++)
          {
            DataColumn column = new DataColumn(BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames()[i].FieldName);
            SetColumnType(column, BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames()[i].ColumnType);

            lock (dtmXLimitStatement)
            {
              if (!dtmXLimitStatement.Columns.Contains(BusinessLogic.Instance.GetVoiceLoggerCLDataColumnNames()[i].FieldName))
              {
                dtmXLimitStatement.Columns.Add(column);
              }
            }
          }

          dtmXLimitStatement.PrimaryKey = new DataColumn[] { dtmXLimitStatement.Columns[1] };
          break;
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.RaiseError(this, ex);
      }
    }

    /// <summary>
    /// Sets the data type of the column.
    /// </summary>
    /// <param name="column">The column.</param>
    /// <param name="columnType">Type of the column.</param>
    private static void SetColumnType(DataColumn column, string columnType)
    {
      // An unknown type name leaves the column at its default type, which is String.
      switch (columnType)
      {
      case "string":
        column.DataType = Type.GetType("System.String");
        break;
      case "decimal":
        column.DataType = Type.GetType("System.Decimal");
        break;
      case "int":
        column.DataType = Type.GetType("System.Int32");
        break;
      case "datetime":
        column.DataType = Type.GetType("System.DateTime");
        break;
      }
    }

    /// <summary>
    /// Gets the report.
    /// </summary>
    /// <param name="indx">The indx.</param>
    /// <returns>
    /// return DataTable
    /// </returns>
    /// <color>italic red</color>
    /// <de>
    /// Used to get DataTable for
    /// to be sent for IWriteOrderReport.GetRecord interface
    /// where indx is the index of the member of responses list exposed by this class.
    /// </de>
    public override DataTable GetReport(int indx)
    {
      return dtmXLimitStatement;
    }

    protected override void ProcessReport(string[] Data)
    {
    }

    protected override void ProcessConfirmation(string[] Data)
    {
    }

    protected override void ProcessUpdatePrice(Pelralix.TradeTiger.DataModel.Tick tick)
    {
    }

    private ThreadStart _processAdminVoice;

    public ThreadStart ProcessAdminVoice
    {
      get { return _processAdminVoice; }
      set { _processAdminVoice = value; }
    }

    /// <summary>
    /// Asks whether to open the saved voice logger file and opens it.
    /// </summary>
    private void OpenVoiceLoggerFile()
    {
      // The file is opened only when the user confirms with OK. Process.Start opens the saved path
      // with its associated program.
      if (VoiceMessageBox.Show(Properties.Resources.VoiceLogDownload, AppMessages.sVLoggerDLMessage, VoiceMessageBox.MessageBoxButton.OKCancel, VoiceMessageBox.MessageBoxIcon.Question, VoiceMessageBox.SetButtonFocus.First) == VoiceMessageBox.MessageBoxResult.OK)
      {
        global::System.Diagnostics.Process.Start(_fileVoice);
      }
    }
  }
}
