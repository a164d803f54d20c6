/*
 * Moves ticks from excelQueue into the Excel sheet on two background threads. The tExcel thread
 * (ProcessFeed) reads excelQueue and either writes each tick itself or, when optimum updates are
 * enabled, stores it in fb keyed by U and pulses the tDicTicks thread (ProcessDicTicks), which
 * writes only the latest tick per key. Both threads take the sync lock around ExcelProcessData, so
 * their sheet writes never overlap. EndExcelThread clears the queues and maps and aborts the
 * threads, PushUpExcelThread wakes or restarts the workers, and SetExSnap colours one cell by the
 * first column of a row.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Threading;
using System.Linq;
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class SnapToExcelList : IDisposable
    {
        #region Methods

        public void StartExcelThread()
        {
            // A thread is created only when none exists or the previous one has stopped, so
            // calling this repeatedly never starts a second worker of either kind.
            if (tExcel == null || tExcel.ThreadState == System.Threading.ThreadState.Stopped)
            {
                tExcel = new Thread(ProcessFeed);
                tExcel.Name = dw + ":tExcel";
                tExcel.IsBackground = true;
                tExcel.Start();
            }

            if (tDicTicks == null || tDicTicks.ThreadState == System.Threading.ThreadState.Stopped)
            {
                tDicTicks = new Thread(ProcessDicTicks);
                tDicTicks.Name = dw + ":tExcel";
                tDicTicks.IsBackground = true;
                tDicTicks.Start();
            }  
        }
        public void EndExcelThread()
        {
            try
            {

                if (excelQueue != null)
                {
                    excelQueue.Clear();
                }
                // Clearing excelQueue before aborting tExcel stops the worker from picking up
                // further queued ticks in the meantime.
                if (tExcel != null)
                {
                    tExcel.Abort();
                }
                if (tDicTicks != null)
                {
                   tDicTicks.Abort();
                }
                dt = null;
                dtTemp = null;
                dicExcelSheruidvsOrderFormat.Clear();
                OrderRespQueue.Clear();
                dicExcelidVsTTSheruid.Clear();
                dicTTSheruIDvsSheruID2L.Clear();
                dicExchgIDvsTTSheruID.Clear();
                if(OrderQueue != null)
                {
                    OrderQueue.Clear();
                }

                if (thOrder != null)
                {
                    thOrder.Abort();
                }
                if (thOrderResponse != null)
                {
                    thOrderResponse.Abort();
                }
                if (thInsertOrder != null)
                {
                    thInsertOrder.Abort();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrors(this, "EndExcelThread :" + ex.ToString());
            }
            finally
            {
                // The finally block runs even when an earlier step throws, so StartExcelThread
                // always sees null references afterwards and creates fresh threads.
                tExcel = null;
                excelQueue = null;
                tDicTicks = null;
            }
        }
        public void PushUpExcelThread()
        {
            try
            {
                // The queue is pulsed only when both workers are suspended; in every other state,
                // StartExcelThread is called and recreates whichever thread is missing or stopped.
                if (tExcel.ThreadState == System.Threading.ThreadState.Suspended)
                {
                    if (tDicTicks.ThreadState == System.Threading.ThreadState.Suspended)
                    {
                        lock (excelQueue)
                        {
                            System.Threading.Monitor.Pulse(excelQueue);
                        }
                        return;
                    }
                }
                StartExcelThread();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrors(this, ex.ToString());
            }
        }

        private void ProcessFeed()
        {
            Tick eData = null;
            try
            {
                while (true)
                {
                    // While em is false, the loop spins without touching the queue.
                    if (em)
                    {
                        if (Constants.IsOptimumUpdateEnabled)
                        {
                            lock (fb)
                            {
                                // Assigning through the indexer replaces any earlier tick with the
                                // same U, so only the newest tick per key reaches Excel in this
                                // mode.
                                eData = excelQueue.Dequeue();
                                fb[eData.U] = eData;
                                System.Threading.Monitor.Pulse(fb);
                            }
                            continue;
                        }
                         
                        // The tick is peeked rather than dequeued, so it stays in the queue until
                        // ExcelProcessData has finished with it.
                        eData = excelQueue.Peek();
                        
                        lock (sync)
                        {
                            ExcelProcessData(eData);
                        }
                        eData = excelQueue.Dequeue();
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Every catch ends the loop, so the thread exits and is reported as Stopped;
                // StartExcelThread then builds a new one on its next call.
                GeneralEvents.Reference.GeneralErrors(this, "SnapToExcel ProcessUnprocessedTicks COMExceotion Thrown : " + ex.ToString());
            }
            catch (System.InvalidOperationException ex)
            {
                GeneralEvents.Reference.GeneralErrors(this, "SnapToExcel ProcessUnprocessedTicks InvalidOperationException Thrown : " + ex.ToString());
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                GeneralEvents.Reference.GeneralErrors(this, "SnapToExcel ProcessUnprocessedTicks ThreadAbortException Thrown : " + ex.ToString());

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrors(this, "SnapToExcel ProcessUnprocessedTicks:" + ex.ToString());
            }
            
        }


        public void ProcessDicTicks()
        {
            while (true)
            {
                Tick tick = null;
                List<Tick> list = null;
                lock (fb)
                {
                    // The values are copied and fb is cleared under the lock, so ProcessFeed can
                    // keep adding entries while this batch is written outside the fb lock.
                    list = fb.Values.ToList();
                    fb.Clear();
                }
                lock (sync)
                {                    
                    foreach (var item in list)
                    {
                        tick = item;
                        // When fc is set, the batch is still drained from fb but nothing in it is
                        // written.
                        if (!fc)
                        {
                            ExcelProcessData(tick);
                        }
                    }
                }
                lock (fb)
                {
                    // Waits until ProcessFeed pulses fb; entries added while this thread is busy
                    // writing stay in fb until a later pulse wakes it.
                    System.Threading.Monitor.Wait(fb);
                }
            }
        }

        private void SetExSnap(int rowNo, object[,] arr, int colCount)
        {
            try
            {
                if (Constants.IsSnapNumberFormatDisabled)
                    return;
                // Cells is 1-based, so rowNo 0 with colCount 5 addresses row 9, column 6, the cell
                // just past the row's data columns.
                range = (Range)worksheet.Cells[9 + rowNo, colCount + 1];
                if (arr[rowNo, 0] == "@\"BUY\"" || arr[rowNo, 0] == "@\"Buy\"")
                {

                    range.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.BurlyWood);
                }
                else
                {

                    range.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Azure);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralErrors(this, "Snaptoexcel SetExSnap:" + ex.ToString());
            }
        }

        
        #endregion
    }
}
