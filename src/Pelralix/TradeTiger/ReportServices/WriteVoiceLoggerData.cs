/*
 * Collects voice logger records into one DataTable on a background thread. Callers pass string
 * arrays to RepEnqueueVoice, and the worker thread started in the constructor dequeues them and
 * hands each to Process. Process reads field 9 to tell a "New_Call" header record, which sets up
 * the table's columns, from row records, whose fields are cut into rows at each "<%$" marker. Row
 * records that arrive before a header are held and replayed once it comes, and a running record
 * count ends each batch so that the next one needs a new header. GetReport returns that same
 * table.
 */
using System;
using Pelralix.TradeTiger.DataModel;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using Pelralix.TradeTiger.Global;
using System.Windows;
namespace Pelralix.TradeTiger.ReportServices
{
    public class WriteVoiceLoggerData : PreRequest
    {
        string[] mData;                                                                  //Will contain data will index
        string mXChange;
        string mFileName;
        /// <summary>
        /// Producer side is RepEnqueueVoice and consumer side is the worker loop; a dequeued null
        /// or empty array ends that loop and with it the worker thread.
        /// </summary>
        public CQueue<string[]> QueueReport = new CQueue<string[]>("QueueReport");
        /// <summary>
        /// Accumulates all batches: columns are added from header records and rows from row
        /// records, and both kinds of change are made under a lock on this object.
        /// </summary>
        DataTable dtLimitStatement = new DataTable();
        Thread mThreadQueueNQ;
        /// <summary>
        /// Set once a "New_Call" header has been processed in the current batch; while it is false,
        /// row records are held rather than written, and it is cleared again when the batch count
        /// is reached.
        /// </summary>
        bool otoFlage = false;
        /// <summary>
        /// Row records that came before their batch's header, kept in arrival order until
        /// ProcessPendingRecords replays them.
        /// </summary>
        List<string[]> listnobrack = new List<string[]>();
        
        /// <summary>
        /// The worker starts as soon as the object is built, so queued data is processed from then
        /// on; as a background thread it does not keep the process alive.
        /// </summary>
        public WriteVoiceLoggerData()
        {
            mThreadQueueNQ = new Thread(ReportProcessor);
            mThreadQueueNQ.Name = "WriteVoiceLoggerData_ReportProcessor";
            mThreadQueueNQ.CurrentCulture = Constants.AppCulterInfo;
            mThreadQueueNQ.SetApartmentState(ApartmentState.STA);
            mThreadQueueNQ.IsBackground = true;
            mThreadQueueNQ.Start();
        }



        public string[] Data
        {
            get { return mData; }
            set { mData = value; }
        }

        public string XChange
        {
            get { return mXChange; }
            set { mXChange = value; }
        }

        public string FileName
        {
            get { return mFileName; }
            set { mFileName = value; }
        }


        private void ReportProcessor()
        {
            while (true)
            {
                try
                {
                    // Records are handled one at a time, in queue order, on this thread; an
                    // exception from one record is reported and the loop goes on with the next.
                    string[] _Data = QueueReport.Dequeue();
                    if (_Data != null && _Data.Length != 0)
                        Process(_Data);
                    else
                        break;
                }
                catch (Exception gr)
                {
                    GeneralEvents.Reference.RaiseError(this, gr);
                }
            }
        }               //End of ProcessReport Thread


        /// <summary>
        /// Null arrays are dropped here; any other array, including an empty one, is queued for the
        /// worker.
        /// </summary>
        public void RepEnqueueVoice(string[] InDtata)
        {
            try
            {
                if (InDtata != null)
                {
                    QueueReport.Enqueue(InDtata);
                }
            }
            catch (System.Exception gf)
            {
                GeneralEvents.Reference.RaiseError(this, gf);
            }
        }


        private void Process(string[] rep)     //make table
        {
            try
            {
                Global.OrderReportHeader replist = OrderReportHeader.Create(rep);
                object[] rowDataArr;
                object[] tolDataArr;
                // Both counts are parsed with int.Parse, so a non-numeric value throws, is
                // reported by the catch below, and the record is skipped without changing the
                // running count.
                int crntRecdCountNC = int.Parse(OrderReportHelper.GetTotalNCBSNoRecords(replist));
                int totalRecdNC = int.Parse(OrderReportHelper.GetNCBSNoRecords(replist));
                List<String> dataRecord = new List<String>();
                // The running count spans calls. Example: a stated total of 10 and records
                // counting 4, 4 and 2 give 4, 8 and 10, so all three pass the check below and the
                // third ends the batch.
                totalCrntRecdCountNCOrder = totalCrntRecdCountNCOrder + crntRecdCountNC;
                if (totalCrntRecdCountNCOrder <= totalRecdNC)
                {
                    // An array shorter than ten elements throws here and is reported by the catch
                    // below.
                    if (rep[9] == "New_Call")
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;

                        for (int i = dataColumnNunmberStart; i < rep.GetLength(0); i++)
                        {
                            // A field containing "<%$" closes a record; Remove strips only the
                            // three marker characters, so "abc<%$" becomes "abc".
                            if (rep[i].IndexOf("<%$", 0) < 0)
                            {
                                dataRecord.Add(Convert.ToString(rep[i]));
                                recordcount = recordcount + 1;
                            }
                            else
                            {
                                string value = rep[i].Remove(rep[i].IndexOf("<%$"), 3);
                                dataRecord.Add(value);
                                recordcount = recordcount + 1;
                                if (dtLimitStatement == null)
                                {
                                    dtLimitStatement = GetColumnHeaderToDataTable();
                                }
                                // Products H, OT and OH use the DR column definitions, and any
                                // other product type uses the EQ ones; CreateColumns makes the
                                // same choice.
                                if (GetProductType() == ProductType.H || GetProductType() == ProductType.OT || GetProductType() == ProductType.OH)
                                    DataReceivedHelper.Instance.SetVoiceDRVsQInitialValue(dataRecord);
                                else
                                    DataReceivedHelper.Instance.SetVoiceEQVsQInitialValue(dataRecord);
                                CreateColumns();
                                // Moves the start past the header, so the trailing loop below
                                // parses only the rows that follow it in the same array. Example:
                                // a header in fields 9 to 12 gives 13.
                                dataColumnNunmberStart = dataColumnNunmberStart + dataRecord.Count;
                                break;
                            }
                        }
                        otoFlage = true;
                        // Now that the columns exist, held row records can be written.
                        if (listnobrack.Count > 0)
                        {
                            ProcessPendingRecords();
                        }
                    }
                    else if (rep[9] != "New_Call")
                    {
                        if (!otoFlage)
                        {
                            // Undoes the addition above, so the record is counted only once, when
                            // it is replayed.
                            totalCrntRecdCountNCOrder = totalCrntRecdCountNCOrder - crntRecdCountNC;
                            lock (listnobrack)
                            {
                                listnobrack.Add(rep);
                            }
                            RaiseOnLogger("This Order Discard Bt URL ----->:");
                            return;
                        }
                        else
                        {
                            int noData = 0;
                            dataColumnNunmberStart = 9;
                            if (GetProductType() == ProductType.H || GetProductType() == ProductType.OH || GetProductType() == ProductType.OT)
                            {
                                recordcount = DataReceivedHelper.Instance.VoiceDRVsB.Length;
                                // Each row has one slot per column definition: plain fields fill
                                // slots in order, and the marker field fills the next slot and
                                // completes the row.
                                rowDataArr = new object[DataReceivedHelper.Instance.VoiceDRVsB.Length];
                            }
                            else
                            {
                                recordcount = DataReceivedHelper.Instance.VoiceEQVsB.Length;
                                rowDataArr = new object[DataReceivedHelper.Instance.VoiceEQVsB.Length];
                            }
                            for (int i = dataColumnNunmberStart; i < rep.GetLength(0); i++)
                            {
                                if (rep[i].IndexOf("<%$", 0) < 0)
                                {
                                    if (!String.IsNullOrEmpty(rep[i]))
                                    {
                                        // This exact text is stored as "CBWR"; any other text is
                                        // kept as it is.
                                        if (Convert.ToString(rep[i]) == "CBWR - RAISED PRICE TO -1")
                                        {
                                            rep[i] = "CBWR";
                                        }

                                        rowDataArr[noData] = Convert.ToString(rep[i]);
                                    }
                                    else
                                    {
                                        rowDataArr[noData] = "";
                                    }
                                    noData = noData + 1;
                                }
                                else
                                {
                                    string value1 = rep[i].Remove(rep[i].IndexOf("<%$"), 3);

                                    if (!String.IsNullOrEmpty(value1))
                                    {
                                        rowDataArr[noData] = value1;
                                    }
                                    else
                                    {
                                        rowDataArr[noData] = "";
                                    }
                                    // Example with three columns: fields "a", "b" and "c<%$" give
                                    // the row a, b, c; noData returns to 0 for the next row.
                                    noData = 0;
                                    dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                    lock (dtLimitStatement)
                                    {
                                        // A row is skipped when its second value already appears
                                        // in the table, so a repeated or replayed row is not added
                                        // twice.
                                        if (!IsSameValue(dtLimitStatement.Rows, Convert.ToString(rowDataArr[1])))
                                        {
                                            dtLimitStatement.Rows.Add(rowDataArr);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs for both record kinds, from dataColumnNunmberStart as the branches
                    // above left it, with the same row parsing and duplicate check.
                    if (GetProductType() == ProductType.H || GetProductType() == ProductType.OH || GetProductType() == ProductType.OT)
                    {
                        recordcount = DataReceivedHelper.Instance.VoiceDRVsB.Length;
                        tolDataArr = new object[DataReceivedHelper.Instance.VoiceDRVsB.Length];
                        
                    }
                    else
                    {
                        recordcount = DataReceivedHelper.Instance.VoiceEQVsB.Length;
                        tolDataArr = new object[DataReceivedHelper.Instance.VoiceEQVsB.Length];
                    }
                    int noData1 = 0;
                    for (int i = dataColumnNunmberStart; i < rep.GetLength(0); i++)
                    {
                        if (rep[i].IndexOf("<%$", 0) < 0)
                        {
                            if (!String.IsNullOrEmpty(rep[i]))
                            {
                                if (Convert.ToString(rep[i]) == "CBWR - RAISED PRICE TO -1")
                                {
                                    rep[i] = "CBWR";
                                }
                                tolDataArr[noData1] = Convert.ToString(rep[i]);
                            }
                            else
                            {
                                tolDataArr[noData1] = "";
                            }
                            noData1 = noData1 + 1;
                        }
                        else
                        {
                            string value1 = rep[i].Remove(rep[i].IndexOf("<%$"), 3);

                            if (!String.IsNullOrEmpty(value1))
                            {
                                tolDataArr[noData1] = value1;
                            }
                            else
                            {
                                tolDataArr[noData1] = "";
                            }
                            noData1 = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                            lock (dtLimitStatement)
                            {
                                if (!IsSameValue(dtLimitStatement.Rows, Convert.ToString(tolDataArr[1])))
                                {
                                    dtLimitStatement.Rows.Add(tolDataArr);
                                }
                            }
                        }
                    }
                }
                // Once the full stated record count has arrived or been exceeded, the batch state
                // is reset, so the next batch has to begin with a new "New_Call" record before its
                // other records are added.
                if (totalCrntRecdCountNCOrder >= totalRecdNC)
                {
                    otoFlage = false;
                    totalCrntRecdCountNCOrder = 0;
                    recordcount = 0;
                }
            }
            catch (System.Threading.ThreadAbortException trex)
            {
                GeneralEvents.Reference.RaiseError(this, trex);
            }
            catch (System.Exception gr)
            {
                GeneralEvents.Reference.RaiseError(this, gr);
            }
        }

        /// <summary>
        /// Adds a column for each definition of the current product type, skipping names already
        /// present, so a header seen again adds no duplicates; a null product type adds none.
        /// </summary>
        private void CreateColumns()
        {
            try
            {
                string productType = GetProductType();
                if (productType == ProductType.H || productType == ProductType.OH || productType == ProductType.OT)
                {
                    for (int j = 0; j < DataReceivedHelper.Instance.VoiceDRVsB.Length; j++)
                    {
                        DataColumn column = new DataColumn(DataReceivedHelper.Instance.VoiceDRVsB[j].ColumnName);
                        lock (dtLimitStatement)
                        {
                            if (!dtLimitStatement.Columns.Contains(DataReceivedHelper.Instance.VoiceDRVsB[j].ColumnName))
                            {
                                dtLimitStatement.Columns.Add(column);
                            }
                        }
                    }
                }
                else if (productType != null)
                {
                    for (int j = 0; j < DataReceivedHelper.Instance.VoiceEQVsB.Length; j++)
                    {
                        DataColumn column = new DataColumn(DataReceivedHelper.Instance.VoiceEQVsB[j].HeaderCellName);
                        lock (dtLimitStatement)
                        {
                            if (!dtLimitStatement.Columns.Contains(DataReceivedHelper.Instance.VoiceEQVsB[j].HeaderCellName))
                            {
                                dtLimitStatement.Columns.Add(column);
                            }
                        }
                    }
                }
            }
            catch (Exception g)
            {
                GeneralEvents.Reference.RaiseError(this, g);
            }
        }
        /// <summary>
        /// Returns the live table whatever rptName is, so callers share the instance that the
        /// worker thread keeps changing.
        /// </summary>
        public override DataTable GetReport(ReportsName rptName)
        {
            return dtLimitStatement;
        }


        /// <summary>
        /// These overrides are empty; records reach the table through RepEnqueueVoice's queue.
        /// </summary>
        protected override void ProcessReport(string[] Data, ReportsName reportsName = ReportsName.None)
        {
        }

        protected override void ProcessConfirmation(string[] Data, ReportsName reportsName = ReportsName.None)
        {
        }

        protected override void ProcessUpdatePrice(Tick tick)
        {
        }

        private void ProcessPendingRecords()
        {
            lock (listnobrack)
            {
                // Replays from a snapshot, because a replayed record can be held again and added
                // to the list during the loop, for example when an earlier replay ends the batch.
                string[][] pending = listnobrack.ToArray();
                try
                {
                    foreach (string[] rep in pending)
                    {
                        Process(rep);
                    }
                }
                catch (System.Exception g35)
                {
                    RaiseOnLogger("Error:" + g35.Message + " At:" + g35.StackTrace);
                }
                finally
                {
                    // The replayed records are always removed after replay, even if one record
                    // throws, so the same held records are never replayed twice.
                    if (listnobrack != null)
                    {
                        // Removes by count from the front, so only the snapshot's records go and
                        // any held again during replay stay for the next header.
                        listnobrack.RemoveRange(0, pending.Length);
                    }
                }
            }
        }

        public ThreadStart ProcessAdminVoice { get; set; }
    }
}
