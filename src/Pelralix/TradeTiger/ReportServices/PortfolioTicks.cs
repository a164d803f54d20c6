/*
 * Keeps one shared observable list of portfolio positions and fills it from two background
 * threads. Report packets, each a string array tagged with a report type, are queued through
 * EnQueue and parsed on the tradebook thread. Equity, derivatives and demat packets each go into
 * their own DataTable. After each packet, every row of that table is turned into a PortfolioTick
 * and added unless a matching item is already present. Equity and demat passes then send a scrip
 * list through OnScripReq. Market ticks queued through the other EnQueue overload are matched by
 * scrip code and applied to the list on the market-data thread. The parser's column index, row
 * stride and per-report running totals are fields kept across packets, and only the tradebook
 * thread changes them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    #region  "PortfolioTicks"
    public class PortfolioTicks : ObservableCollection<PortfolioTick>, IQueue, IDisposable
    {
        #region "Variables & Members"
        /// <summary>
        /// Guards only the first creation of the singleton in Reference; other code locks on the
        /// instance or on a table instead.
        /// </summary>
        private static object syncRoot = new object();
        /// <summary>
        /// Set the first time Reference is read and set to null by Dispose, so a later read of
        /// Reference builds a new instance that starts its own two threads.
        /// </summary>
        private static PortfolioTicks reference = null;
        /// <summary>
        /// Item1 picks which table and parser a packet goes to; Item2 is the packet already split
        /// into fields.
        /// </summary>
        private CQueue<Tuple<Constants.ReportType, string[]>> tradebookQueue = new CQueue<Tuple<Constants.ReportType, string[]>>("PortfolioTicks TradebookQueue");
        /// <summary>
        /// Read only by the market-data thread, which applies each tick to the first list item with
        /// the same scrip code.
        /// </summary>
        private CQueue<Tick> portfolioPermarketDataQueue = new CQueue<Tick>("PortfolioTicks portfolioPermarketDataQueue");
        private Thread portfolioThread;
        /// <summary>
        /// Called by RaiseScripRequest with a non-empty scrip list; every call in this class passes
        /// true as the second argument.
        /// </summary>
        public Action<List<MarketWatchItem>,bool> OnScripReq;
        /// <summary>
        /// Equity tradebook table. Its columns come from header packets, and rows are only ever
        /// appended, never removed, in this class.
        /// </summary>
        private DataTable dtTradebook = new DataTable();
        private DataTable dtMarketData = new DataTable();
        /// <summary>
        /// Derivatives table, filled the same way as dtTradebook and read back whole after every
        /// derivatives packet.
        /// </summary>
        private DataTable dtDerivativesData = new DataTable();
        /// <summary>
        /// Demat holdings table; its data rows are matched on fields 25 and 31 before they are
        /// added.
        /// </summary>
        private DataTable dtDematData = new DataTable();
        /// <summary>
        /// Position in the current packet where the next row's fields start. It is set to 0 for
        /// each packet, jumps to 9 where fields begin, and moves on by one row width after each
        /// row.
        /// </summary>
        private int TC_COLUMN_INDEX = 0;
        /// <summary>
        /// Row width used as the stride for TC_COLUMN_INDEX. It is the header field count in a
        /// header packet and the table's column count in a data packet.
        /// </summary>
        private int TCT_RECIEVED_ROWCOUNT_CURRENT = 0;
        /// <summary>
        /// Running sum of CurrentRecord over equity packets, compared with TotalRecords to decide
        /// whether a packet is parsed.
        /// </summary>
        private int TCT_RECIEVED_ROWCOUNT_TOTAL = 0;
        private int TCO_RECIEVED_ROWCOUNT_TOTAL = 0;
        private int TD_RECIEVED_ROWCOUNT_TOTAL = 0;
        #endregion

        #region "Constructor"
        /// <summary>
        /// The constructor is private, so Reference is the only way to get an instance, and both
        /// worker threads start as soon as the instance exists.
        /// </summary>
        private PortfolioTicks()
        {
            StartThreads();
        }

        #endregion

        #region "Properties"
        /// <summary>
        /// Reference to PortfolioTick class
        /// </summary>
        public static PortfolioTicks Reference
        {
            // Double-checked locking: the outer null test skips the lock once the instance exists,
            // and the inner test stops two threads that both saw null from each building an
            // instance.
            get
            {
                if (reference == null)
                {
                    lock (syncRoot)
                    {
                        if (reference == null)
                            reference = new PortfolioTicks();
                    }
                }
                return reference;
            }
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// To get Portfolio Data
        /// </summary>
        /// <returns>Portfolio collection</returns>
        public ObservableCollection<PortfolioTick> GetPortfolioData()
        {
            // Returns the live collection itself, so callers see every later add, remove and clear
            // made by the worker threads.
            return this;
        }
        public void ClearDematData()
        {
                // The matches are copied into a list first, so items are not removed from the
                // collection while the query is still enumerating it.
                List<PortfolioTick> lstDemat = (from pTick in this
                                                where pTick.TradeType == Constants.ReportType.DERIVATIVES
                                                select pTick).ToList();

                foreach (var item in lstDemat)
                {
                    // RemoveItem raises the collection's change notification once for each item
                    // removed.
                    RemoveItem(IndexOf(item));
                }
        }

        /// <summary>
        /// Enqueues Tradebook Row
        /// </summary>
        /// <param name="row">Tradebook Order Row</param>
        public void EnQueue(Tuple<Constants.ReportType, string[]> row)
        {
            // Only queues the packet; parsing happens later on the tradebook thread, in the order
            // packets were queued.
            tradebookQueue.Enqueue(row);
        }

        public void EnQueue(Tick tick)
        {
            // Only queues the tick; the market-data thread applies it later under the lock on this
            // collection.
            portfolioPermarketDataQueue.Enqueue(tick);
        }
        

        /// <summary>
        /// Add Portfolio Tick into Collection
        /// </summary>
        /// <param name="portfolioTick">Portfolio Tick Object</param>
        public void AddPortfolioTick(PortfolioTick portfolioTick)
        {
            // Adds on the caller's thread and raises the change notification there.
            Add(portfolioTick);
        }

        /// <summary>
        /// Clears all Ticks from Portfolio Ticks Data collection
        /// </summary>
        public void ClearPortfolio()
        {
            // ClearPortfolio, the tick thread and the parser thread's Add calls all take this
            // lock, so none of them runs while a tick update is running.
            lock (this)
            {
                Clear();
            }
        }

        /// <summary>
        /// Disposes all Portfolio Updates
        /// </summary>
        public void Dispose()
        {
            // Clear raises a single Reset notification for the whole collection.
            this.Clear();
            
            OnScripReq = null;
            // Each worker thread leaves its loop once its queue field is null.
            reference = null;
            tradebookQueue = null;
            portfolioPermarketDataQueue = null;
            portfolioThread = null;
        }

        #endregion

        #region"Private Methods"
        
        /// <summary>
        /// StartThreads
        /// </summary>
        private void StartThreads()
        {
            // Both threads are background threads, so they do not keep the process running when
            // the foreground threads end.
            portfolioThread = new Thread(PortfolioTradebookThreadMethod);
            portfolioThread.IsBackground = true;
            portfolioThread.Name = "PortfolioTradebookThread";
            portfolioThread.Start();

            // The field is reused, so once StartThreads returns it refers to the market-data
            // thread.
            portfolioThread = new Thread(PortfolioMarketDataThreadMethod);
            portfolioThread.IsBackground = true;
            portfolioThread.Name = "PortfolioMarketDataThread";
            portfolioThread.Start();
        }

        /// <summary>
        /// PortfolioTradebookThreadMethod
        /// </summary>
        private void PortfolioTradebookThreadMethod()
        {
            Tuple<Constants.ReportType, string[]> result = null;
            // Each pass takes one packet and sends it to the parser for its report type. Types
            // with no case fall through the switch and are dropped.
            while (tradebookQueue != null)
            {
                try
                {
                    result = tradebookQueue.DeQueue();
                    // An exception from any parser is logged by the second catch, and the loop
                    // goes on with the next packet.
                    switch (result.Item1)
                    {
                        case Constants.ReportType.EQUITY:
                            PopulateEquityDataTable(result.Item2);
                            break;

                        case Constants.ReportType.DERIVATIVES:
                            PopulateDerivativesDataTable(result.Item2);
                            break;

                        case Constants.ReportType.DEMAT:
                            PopulateDematDataTable(result.Item2);
                            break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // On .NET Framework the runtime raises ThreadAbortException again when this
                    // block ends unless the abort is reset, so the thread still stops after
                    // logging.
                    GeneralEvents.Reference.OnDebugMessageRaised(null, "PortfolioTradebookThreadMethod Thread Aborted. Exiting.....");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnDebugMessageRaised(null, "PortfolioTradebookThreadMethod " + ex.Message + " " + ex.StackTrace);
                }
            }
        }
        
        /// <summary>
        /// PortfolioMarketDataThreadMethod
        /// </summary>
        private void PortfolioMarketDataThreadMethod()
        {
            Tick tick = null;
            PortfolioTick portfoliotick = null;
            // Ticks are taken one at a time in queue order, and an exception for one tick is
            // logged without ending the loop.
            while (portfolioPermarketDataQueue != null)
            {
                try
                {
                    tick = portfolioPermarketDataQueue.DeQueue();

                    // The lookup and the update run under the same lock the parsers take when
                    // adding items, so an item is never updated while another is being inserted.
                    lock (this)
                    {
                       portfoliotick = (from pTick in this
                                         where pTick.ScripCode == tick.ExchangeCode
                                         select pTick).FirstOrDefault();
                 
                       // Ticks for scrips not in the list are dropped. When several items share a
                       // scrip code, such as an equity and a derivatives row, only the first one
                       // found is updated.
                       if (portfoliotick != null)
                       {
                           portfoliotick.Update(tick);
                       }
                    }
                }
                catch (ThreadAbortException)
                {
                    GeneralEvents.Reference.OnDebugMessageRaised(null, "PortfolioMarketDataThreadMethod Thread Aborted. Exiting.....");
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnDebugMessageRaised(null, "PortfolioMarketDataThreadMethod " + ex.Message + " " + ex.StackTrace);
                }
            }
        }
        
        /// <summary>
        /// PopulateEquityDataTable
        /// </summary>
        /// <param name="result"></param>
        private void PopulateEquityDataTable(string[] result)
        {
            // The whole of dtTradebook is walked after each packet, not only the new rows, so rows
            // seen before are built again and then dropped by the duplicate check.
            PopulateDataFromSplitStrings(result);

            PortfolioTick tick = null;
            string transType = string.Empty;

            foreach (DataRow dataRow in dtTradebook.Rows)
            {
                // Qty is read before the Rate check. A value that is not a number, such as the
                // "NA" filler, throws here, and the exception ends the rest of this pass at the
                // thread loop's catch.
                int quantity = Convert.ToInt32(dataRow["Qty"]);
                transType = string.Empty;
                if (Convert.ToInt32(dataRow["OfflineBuyQty"]) != 0 || Convert.ToInt32(dataRow["OfflineSellQty"]) != 0)
                {
                    // transType stays empty when a row has all four quantities at zero.
                    transType = "Offline";
                }
                else if (Convert.ToInt32(dataRow["OnlineBuyQty"]) != 0 || Convert.ToInt32(dataRow["OnlineSellQty"]) != 0)
                {
                    transType = "Online";
                }

                #region To do flow updates On Orders

                // The item is built before Rate is checked and is thrown away if the check fails.
                tick = new PortfolioTick(Constants.ReportType.EQUITY);
                double rate;
                // Rows whose Rate is not a number, such as the "NA" filler for an empty field, are
                // skipped without producing an item.
                if (!double.TryParse(Convert.ToString(dataRow["Rate"]), out rate))
                    continue;
                tick.Rate = rate;
                tick.ScripCode = dataRow["ScripCode"].ToString();
                tick.ScripName = dataRow["ScripName"].ToString();
                tick.Quantity = quantity;
                tick.OrderType = transType;
                tick.TransactionType = "";

                // The duplicate check and the Add run under one lock, so the market-data thread
                // cannot scan the list halfway through an insert.
                lock (this)
                {
                    // The match uses ClientCode and ScripName against items of every trade type,
                    // so an item of another type with the same keys blocks this one.
                    if (this.Where(pTick => pTick.ClientCode == tick.ClientCode && pTick.ScripName == tick.ScripName).Count() == 0)
                    {
                        this.Add(tick);
                    }
                }
                #endregion
            }

            // Scrip lists come from dtTradebook. With no rows the list is empty and
            // RaiseScripRequest does nothing.
            RaiseScripRequest(GetPortfolioScrips(),true);
            RaiseScripRequest(GetPortfolioScrips(),true);
        }
 
        /// <summary>
        /// Populate Tradebook Datatable
        /// </summary>
        /// <param name="result"></param>
        private void PopulateDataFromSplitStrings(string[] result)
        {
            try
            {
                // Fields from index 9 onward hold rows. A field containing "|" ends a row, and
                // Remove cuts the "|" and the two characters after it, so "C|ab" stores as "C".
                // Fewer than two characters after the "|" makes Remove throw, and the catch logs
                // it.
                TC_COLUMN_INDEX = 0;

                OrderReportHeader tradeBookOrderRowHeader = new OrderReportHeader(result);
                List<string> lstColumnToInsert = new List<string>();
                object[] column2 = null;
                object[] column = null;
                // Convert.ToInt32 throws on text that is not a number. The catch then logs the
                // error, skips the packet and starts the running total over.
                int currentRecord = Convert.ToInt32(tradeBookOrderRowHeader.CurrentRecord);
                int totalRecord = Convert.ToInt32(tradeBookOrderRowHeader.TotalRecords);

                // An ERROR packet returns before the running total changes, so it counts toward
                // nothing. The finally block still runs.
                if (tradeBookOrderRowHeader.Status.ToString() == "ERROR")
                {
                    return;
                }
                    TCT_RECIEVED_ROWCOUNT_TOTAL += currentRecord;
                    // When the sum passes TotalRecords the packet's fields are not parsed at all.
                    // For example, with 80 already counted, a packet of 30 against a total of 100
                    // is dropped.
                    if (TCT_RECIEVED_ROWCOUNT_TOTAL <= totalRecord)
                    {
                        // A packet whose field 9 is ",," carries column names. A packet that needs
                        // field 9 but has fewer than ten fields throws, and the catch logs it.
                        if (result[9] == ",,")
                        {
                            TC_COLUMN_INDEX = 9;
                            TCT_RECIEVED_ROWCOUNT_CURRENT = 0;
                            // The scan starts at field 9, so the ",," field itself becomes the
                            // first column name. Names are collected up to and including the first
                            // "|" field.
                            for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                            {
                                if (result[Loop].IndexOf("|",StringComparison.Ordinal) < 0)
                                {
                                    lstColumnToInsert.Add(result[Loop]);
                                    TCT_RECIEVED_ROWCOUNT_CURRENT = TCT_RECIEVED_ROWCOUNT_CURRENT + 1;
                                }
                                else
                                {
                                    // The marked field closes the header. Its cleaned name is the
                                    // last column, the columns are created, and TC_COLUMN_INDEX
                                    // moves past the header so the loop after this branch can read
                                    // rows sent in the same packet.
                                    lstColumnToInsert.Add(result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3));
                                    TCT_RECIEVED_ROWCOUNT_CURRENT = TCT_RECIEVED_ROWCOUNT_CURRENT + 1;
                                    RequestDataTables(lstColumnToInsert);
                                    TC_COLUMN_INDEX = TC_COLUMN_INDEX + lstColumnToInsert.Count;
                                    break;
                                }
                            }
                        }
                        else if (result[9] != ",,")
                        {
                          
                            int inIndex = 0;
                            TC_COLUMN_INDEX = 9;
                            // A data packet is cut into rows of exactly the table's column count.
                            // If a row has more fields than there are columns, writing column2
                            // throws and the catch logs the packet.
                            TCT_RECIEVED_ROWCOUNT_CURRENT = dtTradebook.Columns.Count;
                            column2 = new object[dtTradebook.Columns.Count];
                            
                            for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                            {
                                if (result[Loop].IndexOf("|", StringComparison.Ordinal) < 0)
                                {
                                    // Empty fields are stored as "NA", which is why the later Rate
                                    // and quantity parsing must allow for non-numeric text.
                                    if (!string.IsNullOrEmpty(result[Loop]))
                                        column2[inIndex] = result[Loop];
                                    else
                                        column2[inIndex] = "NA";
                                    inIndex++;
                                }
                                else
                                {
                                    string strTemp = result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3);
                                    if (!string.IsNullOrEmpty(strTemp))
                                        column2[inIndex] = strTemp;
                                    else
                                        column2[inIndex] = "NA";
                                    inIndex++;
                                    // The index goes back to 0 so the next row fills column2 from
                                    // its first slot. The same array is reused, because Rows.Add
                                    // copies its values into the new row.
                                    inIndex = 0;
                                    TC_COLUMN_INDEX = TC_COLUMN_INDEX + TCT_RECIEVED_ROWCOUNT_CURRENT;
                                    // Example with 3 columns: fields "A","B","C|ab","D","E","F|ab"
                                    // from index 9 add rows A,B,C and D,E,F, and TC_COLUMN_INDEX
                                    // moves 9, 12, 15.
                                    lock (dtTradebook)
                                    {
                                        dtTradebook.Rows.Add(column2);
                                    }
                                }
                            }
                        }
                        // This loop reads rows that follow the last point TC_COLUMN_INDEX reached.
                        // After a header it parses the rows sent with it; after a data packet the
                        // index is usually already at the end, so nothing runs.
                        TCT_RECIEVED_ROWCOUNT_CURRENT = dtTradebook.Columns.Count;
                        column = new object[dtTradebook.Columns.Count];
                        int intColumnIndex = 0;
                        for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                        {
                            if (result[Loop].IndexOf("|",StringComparison.Ordinal) < 0)
                            {
                                if (!string.IsNullOrEmpty(result[Loop]))
                                    column[intColumnIndex] = result[Loop];
                                else
                                    column[intColumnIndex] = "NA";
                                intColumnIndex++;
                            }
                            else
                            {
                                string strTemp = result[Loop].Remove(result[Loop].IndexOf("|",StringComparison.Ordinal), 3);
                                if (!string.IsNullOrEmpty(strTemp))
                                    column[intColumnIndex] = strTemp;
                                else
                                    column[intColumnIndex] = "NA";
                                intColumnIndex = 0;
                                TC_COLUMN_INDEX = TC_COLUMN_INDEX + TCT_RECIEVED_ROWCOUNT_CURRENT;
                                lock (dtTradebook)
                                {
                                    dtTradebook.Rows.Add(column);
                                }
                            }
                        }
                    }
                // The count starts over when the sum of CurrentRecord reaches or passes
                // TotalRecords. Example: packets of 50 and 50 against a total of 100 reset it, and
                // so does a sum that goes past the total.
                if (TCT_RECIEVED_ROWCOUNT_TOTAL >= totalRecord)
                {
                    TCT_RECIEVED_ROWCOUNT_TOTAL = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessageRaised(this, ex.ToString());
                TCT_RECIEVED_ROWCOUNT_TOTAL = 0;
            }
            finally
            {
                // Runs after every equity packet, including ERROR returns and packets that failed.
                GC.Collect();
            }
        }

        private void RequestDataTables(List<string> lstColumns)
        {
            DataColumn column;

            // Names already present are skipped, so a header sent again, or a name repeated within
            // one header, adds no column and does not throw.
            foreach (string columnName in lstColumns)
            {
                if (dtTradebook.Columns.Contains(columnName))
                    continue;
                column = new DataColumn(columnName);
                dtTradebook.Columns.Add(column);
            }
        }

        private void PopulateDerivativesDataTable(string[] result)
        {
            // Works like the equity path but reads NetQty and AvgRate, marks every item Offline
            // and sends no scrip request.
            PopulateDerivativesFromSplitStrings(result);

            PortfolioTick tick = null;

            // dtDerivativesData keeps every row, so entries already held are skipped by the
            // duplicate check below.
            foreach (DataRow dataRow in dtDerivativesData.Rows)
            {
                // NetQty is converted before the AvgRate check, so a non-numeric quantity throws
                // and ends this pass at the thread loop's catch.
                int quantity = Convert.ToInt32(dataRow["NetQty"]);

                tick = new PortfolioTick(Constants.ReportType.DERIVATIVES);
                double rate;
                if (!double.TryParse(Convert.ToString(dataRow["AvgRate"]), out rate))
                    continue;
                tick.Rate = rate;
                tick.ScripCode = dataRow["ScripCode"].ToString();
                tick.ScripName = dataRow["ScripName"].ToString();
                tick.Quantity = quantity;
                tick.OrderType = "Offline";
                tick.TransactionType = "";
                lock (this)
                {
                    // The match here is limited to derivatives items with the same ScripCode and
                    // ScripName, unlike the equity and demat checks, which look at every item.
                    if (this.Where(pTick => pTick.TradeType == Constants.ReportType.DERIVATIVES && pTick.ScripCode == tick.ScripCode && pTick.ScripName == tick.ScripName).Count() == 0)
                        this.Add(tick);
                }
            }
        }

        private void PopulateDerivativesFromSplitStrings(string[] result)
        {
            try
            {
                // The same packet layout as the equity parser, with its own running total
                // TCO_RECIEVED_ROWCOUNT_TOTAL. The column index and row stride are shared fields
                // but are set again before each use.
                TC_COLUMN_INDEX = 0;

                OrderReportHeader tradeBookOrderRowHeader = new OrderReportHeader(result);

                List<string> lstColumnToInsert = new List<string>();
                object[] column2 = null;
                object[] column = null;

                int currentRecord = Convert.ToInt32(tradeBookOrderRowHeader.CurrentRecord);
                int totalRecord = Convert.ToInt32(tradeBookOrderRowHeader.TotalRecords);

                if (tradeBookOrderRowHeader.Status.ToString() == "ERROR")
                {
                    return;
                }

                // To Check if Returned Records are less than expected.
                TCO_RECIEVED_ROWCOUNT_TOTAL += currentRecord;
                // A packet that would take the sum past TotalRecords is not parsed, and the check
                // below then resets the sum to 0.
                if (TCO_RECIEVED_ROWCOUNT_TOTAL <= totalRecord)
                {
                    // A header packet: its names, starting with ",," itself, become columns of
                    // dtDerivativesData, and any rows that follow are read by the loop after the
                    // branch.
                    if (result[9] == ",,")
                    {
                        TC_COLUMN_INDEX = 9;
                        TCT_RECIEVED_ROWCOUNT_CURRENT = 0;
                        for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                        {
                            if (result[Loop].IndexOf("|",StringComparison.Ordinal) < 0)
                            {
                                lstColumnToInsert.Add(result[Loop]);
                                TCT_RECIEVED_ROWCOUNT_CURRENT = TCT_RECIEVED_ROWCOUNT_CURRENT + 1;
                            }
                            else
                            {
                                lstColumnToInsert.Add(result[Loop].Remove(result[Loop].IndexOf("|",StringComparison.Ordinal), 3));
                                TCT_RECIEVED_ROWCOUNT_CURRENT = TCT_RECIEVED_ROWCOUNT_CURRENT + 1;
                                RequestDataTablesDerivatives(lstColumnToInsert);
                                TC_COLUMN_INDEX = TC_COLUMN_INDEX + lstColumnToInsert.Count;
                                break;
                            }
                        }
                    }
                    else if (result[9] != ",,")
                    {
                        int intIndex = 0;
                        TC_COLUMN_INDEX = 9;
                        // Each row uses the derivatives table's current column count as its width.
                        TCT_RECIEVED_ROWCOUNT_CURRENT = dtDerivativesData.Columns.Count;
                        column2 = new object[dtDerivativesData.Columns.Count];

                        for(int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                        {
                            if (result[Loop].IndexOf("|", StringComparison.Ordinal) < 0)
                            {
                                if (!string.IsNullOrEmpty(result[Loop]))
                                    column2[intIndex] = result[Loop];
                                else
                                    column2[intIndex] = "NA";
                                intIndex++;
                            }
                            else
                            {
                                string strTemp = result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3);
                                if (!string.IsNullOrEmpty(strTemp))
                                    column2[intIndex] = strTemp;
                                else
                                    column2[intIndex] = "NA";
                                intIndex++;
                                intIndex = 0;
                                TC_COLUMN_INDEX = TC_COLUMN_INDEX + TCT_RECIEVED_ROWCOUNT_CURRENT;
                                lock (dtDerivativesData)
                                {
                                    dtDerivativesData.Rows.Add(column2);
                                }
                            }
                        }
                    }

                    // This loop reads derivatives rows after the header; after a data packet the
                    // index has usually reached the end already.
                    TCT_RECIEVED_ROWCOUNT_CURRENT = dtDerivativesData.Columns.Count;
                    column = new object[dtDerivativesData.Columns.Count];
                    int intColumnIndex = 0;
                    for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                    {
                        if (result[Loop].IndexOf("|", StringComparison.Ordinal) < 0)
                        {
                            if (!string.IsNullOrEmpty(result[Loop]))
                                column[intColumnIndex] = result[Loop];
                            else
                                column[intColumnIndex] = "NA";
                            intColumnIndex++;
                        }
                        else
                        {
                            string strTemp = result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3);
                            if (!string.IsNullOrEmpty(strTemp))
                                column[intColumnIndex] = strTemp;
                            else
                                column[intColumnIndex] = "NA";
                            intColumnIndex++;
                            intColumnIndex = 0;
                            TC_COLUMN_INDEX = TC_COLUMN_INDEX + TCT_RECIEVED_ROWCOUNT_CURRENT;
                            lock (dtDerivativesData)
                            {
                                dtDerivativesData.Rows.Add(column);
                            }
                        }
                    }
                }

                // The sum starts over once it reaches or passes the total, and the catch below
                // does the same after a failure.
                if (TCO_RECIEVED_ROWCOUNT_TOTAL >= totalRecord)
                {
                    TCO_RECIEVED_ROWCOUNT_TOTAL = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessageRaised(this, ex.ToString());
                TCO_RECIEVED_ROWCOUNT_TOTAL = 0;
            }
        }

        private void RequestDataTablesDerivatives(List<string> lstColumns)
        {
            DataColumn column;

            foreach (string columnName in lstColumns)
            {
                if (dtDerivativesData.Columns.Contains(columnName))
                    continue;
                column = new DataColumn(columnName);
                dtDerivativesData.Columns.Add(column);
            }
        }

        private void PopulateDematDataTable(string[] result)
        {
            // Demat rows become items of type EQUITY, so their duplicate check runs against equity
            // items by ClientCode and ScripName.
            PopulateDematFromSplitStrings(result);

            PortfolioTick portfoliotick = null;
            string transType = string.Empty;

            foreach (DataRow dataRow in dtDematData.Rows)
            {
                // Only an exact "OFFLINE" gives Offline; any other value, including "NA", gives
                // Online.
                if (Convert.ToString(dataRow["TD_ORDERMODE"]) == "OFFLINE")
                {
                    transType = "Offline";
                }
                else
                {
                    transType = "Online";
                }

                // Names come from TD_SCRIPNAME, quantity from TD_QUANTITY and the transaction type
                // from TD_TRANSACTIONTYPE, while Rate and ScripCode use the same column names as
                // the equity table.
                portfoliotick = new PortfolioTick(Constants.ReportType.EQUITY);
                double rate;
                if (!double.TryParse(Convert.ToString(dataRow["Rate"]), out rate))
                    continue;
                portfoliotick.Rate = rate;
                portfoliotick.ScripCode = dataRow["ScripCode"].ToString();
                portfoliotick.ScripName = dataRow["TD_SCRIPNAME"].ToString();
                // TD_QUANTITY is converted after the Rate check, so a non-numeric quantity throws
                // and ends this pass at the thread loop's catch.
                portfoliotick.Quantity = Convert.ToInt32(dataRow["TD_QUANTITY"]);
                portfoliotick.OrderType = transType;
                portfoliotick.TransactionType = dataRow["TD_TRANSACTIONTYPE"].ToString();

                // Checked against items of every type, so a holding is not added when an item with
                // the same ClientCode and ScripName already exists.
                lock (this)
                {
                    if (this.Where(pTick => pTick.ClientCode == portfoliotick.ClientCode && pTick.ScripName == portfoliotick.ScripName).Count() == 0)
                    {
                        this.Add(portfoliotick);
                    }
                }
            }
            // The scrip list covers every row of dtDematData, so holdings sent before are
            // requested again.
            RaiseScripRequest(GetHoldingsScrip(), true);
        }

        private void PopulateDematFromSplitStrings(string[] result)
        {
            try
            {
                // The header is read before the column index is reset. The layout and stride rules
                // are the same as in the equity parser.
                OrderReportHeader tradeBookOrderRowHeader = new OrderReportHeader(result);
                TC_COLUMN_INDEX = 0;

                List<string> lstColumnToInsert = new List<string>();
                object[] column2 = null;
                object[] column = null;
                int currentRecord = Convert.ToInt32(tradeBookOrderRowHeader.CurrentRecord);
                int totalRecord = Convert.ToInt32(tradeBookOrderRowHeader.TotalRecords);

                if (tradeBookOrderRowHeader.Status.ToString() == "ERROR")
                {
                    return;
                }

                // The demat total runs apart from the equity and derivatives totals, so packets of
                // different reports can be interleaved without mixing their counts.
                TD_RECIEVED_ROWCOUNT_TOTAL += currentRecord;
                if (TD_RECIEVED_ROWCOUNT_TOTAL <= totalRecord)
                {
                    if (result[9] == ",,")
                    {
                        TC_COLUMN_INDEX = 9;
                        TCT_RECIEVED_ROWCOUNT_CURRENT = 0;
                        for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                        {
                            if (result[Loop].IndexOf("|", StringComparison.Ordinal) < 0)
                            {
                                lstColumnToInsert.Add(result[Loop]);
                                TCT_RECIEVED_ROWCOUNT_CURRENT = TCT_RECIEVED_ROWCOUNT_CURRENT + 1;
                            }
                            else
                            {
                                lstColumnToInsert.Add(result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3));
                                TCT_RECIEVED_ROWCOUNT_CURRENT = TCT_RECIEVED_ROWCOUNT_CURRENT + 1;
                                RequestDataTablesDemat(lstColumnToInsert);
                                TC_COLUMN_INDEX = TC_COLUMN_INDEX + lstColumnToInsert.Count;
                                break;
                            }
                        }
                    }
                    else if (result[9] != ",,")
                    {
                        int intIndex = 0;
                        TC_COLUMN_INDEX = 9;
                        TCT_RECIEVED_ROWCOUNT_CURRENT = dtDematData.Columns.Count;
                        // The row buffer must have at least 32 slots for the field 25 and 31 match
                        // below; a narrower table makes that match throw, and the catch logs it
                        // and resets the demat total.
                        column2 = new object[TCT_RECIEVED_ROWCOUNT_CURRENT];

                        for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                        {
                            if (result[Loop].IndexOf("|", StringComparison.Ordinal) < 0)
                            {
                                if (!string.IsNullOrEmpty(result[Loop]))
                                    column2[intIndex] = result[Loop];
                                else
                                    column2[intIndex] = "NA";
                                intIndex++;
                            }
                            else
                            {
                                string strTemp = result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3);
                                if (!string.IsNullOrEmpty(strTemp))
                                    column2[intIndex] = strTemp;
                                else
                                    column2[intIndex] = "NA";
                                intIndex++;
                                intIndex = 0;
                                TC_COLUMN_INDEX = TC_COLUMN_INDEX + TCT_RECIEVED_ROWCOUNT_CURRENT;
                                lock (dtDematData)
                                {
                                    // The key lookup uses fields 25 and 31 of the parsed row,
                                    // compared with the same fields of the stored rows.
                                    if (!dtDematData.Rows.Cast<DataRow>().Any(r => Equals(r[25], column2[25]) && Equals(r[31], column2[31])))
                                        dtDematData.Rows.Add(column2);
                                }
                            }
                        }
                    }

                    // Rows read by this loop are added without the field 25 and 31 match used in
                    // the data branch above.
                    TCT_RECIEVED_ROWCOUNT_CURRENT = dtDematData.Columns.Count;
                    column = new object[TCT_RECIEVED_ROWCOUNT_CURRENT];
                    int intColumnIndex = 0;
                    for (int Loop = TC_COLUMN_INDEX; Loop < result.GetLength(0); Loop++)
                    {
                        if (result[Loop].IndexOf("|", StringComparison.Ordinal) < 0)
                        {
                            if (!string.IsNullOrEmpty(result[Loop]))
                                column[intColumnIndex] = result[Loop];
                            else
                                column[intColumnIndex] = "NA";
                            intColumnIndex++;
                        }
                        else
                        {
                            string strTemp = result[Loop].Remove(result[Loop].IndexOf("|", StringComparison.Ordinal), 3);
                            if (!string.IsNullOrEmpty(strTemp))
                                column[intColumnIndex] = strTemp;
                            else
                                column[intColumnIndex] = "NA";
                            intColumnIndex = 0;
                            TC_COLUMN_INDEX = TC_COLUMN_INDEX + TCT_RECIEVED_ROWCOUNT_CURRENT;
                            lock (dtDematData)
                            {
                                dtDematData.Rows.Add(column);
                            }
                        }
                    }
                }

                // The same reset rule as the other parsers, applied to the demat total.
                if (TD_RECIEVED_ROWCOUNT_TOTAL >= totalRecord)
                {
                    TD_RECIEVED_ROWCOUNT_TOTAL = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugMessageRaised(this, ex.ToString());
                TD_RECIEVED_ROWCOUNT_TOTAL = 0;
            }
            finally
            {
                // As in the equity parser, a collection is forced after every demat packet.
                GC.Collect();
            }
        }

        private void RequestDataTablesDemat(List<string> lstColumns)
        {
            DataColumn column;

            foreach (string columnName in lstColumns)
            {
                if (dtDematData.Columns.Contains(columnName))
                    continue;
                column = new DataColumn(columnName);
                dtDematData.Columns.Add(column);
            }
        }

        private void RaiseScripRequest(List<MarketWatchItem> lstScripInfo, bool isRequest)
        {
            // An empty list raises nothing, so a table with no rows sends no request.
            if (lstScripInfo.Count > 0)
            {
                if (lstScripInfo != null)
                {
                    OnScripReq(lstScripInfo, isRequest);
                }
            }
        }

        private List<MarketWatchItem> GetPortfolioScrips()
        {
            MarketWatchItem objScripInfo = null;
            List<MarketWatchItem> lstScripInfo = new List<MarketWatchItem>();
            // One item is built per table row. ScripCode goes to Exchange and, trimmed, to Expiry;
            // ScripToken goes to Token; ScripName goes to Type.
            foreach (DataRow row in dtTradebook.Rows)
            {
                try
                {
                    objScripInfo = new MarketWatchItem();
                    objScripInfo.Exchange = row["ScripCode"].ToString();
                    objScripInfo.Expiry = row["ScripCode"].ToString().Trim();
                    objScripInfo.Token = row["ScripToken"].ToString();
                    objScripInfo.Type = row["ScripName"].ToString();
                    lstScripInfo.Add(objScripInfo);
                }
                catch (Exception ex)
                {
                    // A row missing one of these columns makes the DataRow indexer throw. Only
                    // that row is left out, and the rest are still returned.
                    GeneralEvents.Reference.OnDebugMessageRaised("PortfolioTicks", ex.Message + " " + ex.StackTrace);
                }
            }
            return lstScripInfo;
        }

        private List<MarketWatchItem> GetHoldingsScrip()
        {
            MarketWatchItem objScripInfo = null;
            List<MarketWatchItem> lstScripInfo = new List<MarketWatchItem>();
            // Same mapping as GetPortfolioScrips, read from dtDematData, so that table must also
            // have ScripCode, ScripToken and ScripName columns or each row is logged and left out.
            foreach (DataRow row in dtDematData.Rows)
            {
                try
                {
                    objScripInfo = new MarketWatchItem();
                    objScripInfo.Exchange = row["ScripCode"].ToString();
                    objScripInfo.Expiry = row["ScripCode"].ToString().Trim();
                    objScripInfo.Token = row["ScripToken"].ToString();
                    objScripInfo.Type = row["ScripName"].ToString();
                    lstScripInfo.Add(objScripInfo);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnDebugMessageRaised(this, ex.ToString());
                }
            }
            return lstScripInfo;
        }
        #endregion
    }
    #endregion
}
