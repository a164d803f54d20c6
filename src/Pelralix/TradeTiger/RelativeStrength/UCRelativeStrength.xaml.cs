/*
 * Shows relative strength rows from the RSI analyzer as a bar chart, with one bar per scrip and a
 * hover tooltip. Rows arrive on whatever thread raises OnRsiDataIn and are only enqueued there. A
 * background thread dequeues each batch and posts it to the chart's dispatcher, so all chart and
 * dictionary work runs on the UI thread. An "ALLTIME" batch and any other batch are each stored in
 * RSIAnalyzer.RSDictionary and kept in their own field before being drawn. Refresh redraws the
 * list kept from the last non-all-time batch.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using DevExpress.Xpf.Charts;
using System.Threading;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength : UserControl
    {

        #region Constructor

        /// <summary>
        /// Sets up the chart handlers, the analyzer subscription and the initial controls, then
        /// starts the queue thread as the last step, once the handlers it feeds are in place.
        /// </summary>
        public UCRelativeStrength()
        {
            // Must run first because every named control used below is created here.
            InitializeComponent();
            FTConstant.IsRelativeStrengthClosed = false;
            this.Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            chartControl1.CustomDrawSeriesPoint += new CustomDrawSeriesPointEventHandler(chartControl1_CustomDrawSeriesPoint);
            chartControl1.MouseMove += new MouseEventHandler(chartControl1_MouseMove);
            chartControl1.MouseLeave += new MouseEventHandler(chartControl1_MouseLeave);
            storeObj = new CStore();
            objRSIAnalyzer.OnRsiDataIn += new EventHandler<RSIDataEventArg>(objRSIAnalyzer_OnRsiDataIn);
            // Stays disabled until DrawRSChart draws at least one row.
            btnAddToMarketWatch.IsEnabled = false;
            InitializeControls();
            FTConstant.ApplyTheme(this);
            workerThread = new Thread(new ThreadStart(QueueProcessor));
            workerThread.Name = "RelativeStrengthQueueProcessor";
            // A background thread does not keep the process alive when the window closes.
            workerThread.IsBackground = true;
            workerThread.Start();
            Console.WriteLine("RelativeStrength queue processor started");
        }

        #endregion Constructor

        #region Events


        #region Private/Internal Events

        /// <summary>
        /// Runs for the life of the thread, moving each dequeued batch onto the chart's UI thread.
        /// The loop ends only when an exception leaves it, and that exception is logged.
        /// </summary>
        private void QueueProcessor()
        {
            try
            {
                while (true)
                {
                    // The array is declared inside the loop, so each posted delegate captures its
                    // own batch rather than a variable shared across iterations.
                    RSIDataEventArg[] dataEventArg = { queue.Dequeue() };
                    // BeginInvoke queues the work and returns without waiting, so the next Dequeue
                    // can start while the chart is still drawing.
                    var udpateRSI = (DispatcherOperation)chartControl1.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {

                        // Only the exact string "ALLTIME" takes the all-time path; every other
                        // RSType, including null, goes to ProRsCode.
                        if (dataEventArg[0].RSType == "ALLTIME")
                        {
                            ProAllTimeCode(dataEventArg);
                        }
                        else
                        {
                            ProRsCode(dataEventArg);
                        }

                    });
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, null, "Thread Abort exception in Queue processor thread");
            }
            catch (Exception exception)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "Exception in Queue processor thread " + exception.Message + " StackTrace " + exception.StackTrace);
            }
        }


        /// <summary>
        /// Logs exceptions that reach this control's dispatcher; it does not set Handled.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "Dispatcher unhanded exception " + e.Exception.Message + " StackTrace " + e.Exception.StackTrace);
        }

        /// <summary>
        /// Kept short on purpose: it only hands the event to the queue, so the analyzer's thread
        /// never touches the UI.
        /// </summary>
        private void objRSIAnalyzer_OnRsiDataIn(object sender, RSIDataEventArg e)
        {
            try
            {
                queue.Enqueue(e);
            }
            catch (Exception exception)
            {
                FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "Exception in objRSIAnalyzer_OnRsiDataIn thread " + exception.Message + " StackTrace " + exception.StackTrace);
            }
        }



        /// <summary>
        /// Fills the index pickers, the expiry list and the time periods (LoadComboBoxTimePeriod selects the first,
        /// the live band Go asks the feed for). Its selection handler's request goes nowhere yet: the client hooks
        /// OnFeedRequest once the page is made.
        /// </summary>
        private void InitializeControls()
        {
            FillData();
            LoadComboBoxTimePeriod();
        }


        /// <summary>
        /// Refills the pickers and draws the last relative strength list again.
        /// </summary>
        public void Refresh()
        {
            FillData();
            DrawRSChart(_rsDisplayList);
        }

        /// <summary>
        /// Rows that name no index (the feed's answer names none) are the rows of the index of the page's last request,
        /// under which they are kept and Go finds them held.
        /// </summary>
        private void ProRsCode(RSIDataEventArg[] batch)
        {
            // Null batches are skipped, and the rows of all remaining batches are flattened into
            // one list.
            List<RSIDataSelective> rows = batch.Where(b => b != null).SelectMany(b => b.RSIData).ToList();
            rows.ForEach(row => row.IndexCode = row.IndexCode ?? Globals.RS_LAST_REQUEST_IDX);
            // The dictionary is filled before drawing, so a failed or empty draw still leaves the
            // rows stored.
            ProcessAddToRsDictionary(rows);
            // Kept so that Refresh can redraw it.
            _rsDisplayList = rows;
            DrawRSChart(rows);
        }

        /// <summary>
        /// Handles an all-time batch in the same way as ProRsCode, but it leaves each row's
        /// IndexCode as it arrived and keeps the list apart, in _allTimeRSList.
        /// </summary>
        private void ProAllTimeCode(RSIDataEventArg[] batch)
        {
            List<RSIDataSelective> rows = batch.Where(b => b != null).SelectMany(b => b.RSIData).ToList();
            ProcessAddAllTimePerToRsDictionary(rows);
            _allTimeRSList = rows;
            DrawRSChart(rows);
        }

        /// <summary>
        /// One bar a scrip at its relative strength; the tag carries the row for the tooltip.
        /// </summary>
        private void DrawRSChart(List<RSIDataSelective> rows)
        {
            // Clearing first means the chart shows only the list passed in. A null list therefore
            // leaves an empty chart and the button unchanged.
            barSeries.Points.Clear();
            if (rows == null)
            {
                return;
            }
            foreach (RSIDataSelective row in rows)
            {
                // Symbol repeats ScripName and Expiry repeats PeriodName. RSI and NewValue are
                // cast to double for the tooltip.
                SeriesTag tag = new SeriesTag { ScripName = row.ScripName, PeriodName = row.PeriodName, PerChange = row.PerChange, RSI = (double)row.RSI, Symbol = row.ScripName, Expiry = row.PeriodName, CMP = (double)row.NewValue };
                barSeries.Points.Add(new SeriesPoint { Argument = row.ScripName, Value = (double)row.RSI, Tag = tag });
            }
            // The button is enabled for one or more rows and disabled for an empty list.
            btnAddToMarketWatch.IsEnabled = rows.Count > 0;
        }


        /// <summary>
        /// Turns a row's period name into the expiry text shown in the tooltip; the conversion
        /// itself belongs to DataStore.
        /// </summary>
        private static string FormatExpiry(string expiry)
        {
            return DataStore.GetExpiryDateFromString(expiry);
        }

        #endregion Private/Internal Events

        #region Event Handlers

        #region Controls

            #region Levels

                #region LEVEL-1

                    #region General

                    /// <summary>
                    /// Closes the tooltip when the pointer leaves the chart, so a stale tooltip is
                    /// not left open.
                    /// </summary>
                    private void chartControl1_MouseLeave(object sender, MouseEventArgs e)
                    {
                        popup1.IsOpen = false;
                    }

                    private void chartControl1_MouseMove(object sender, MouseEventArgs e)
                    {
                        try
                        {
                            System.Windows.Point point = e.GetPosition(chartControl1);
                            // The hit test works in chart coordinates, while the popup below is
                            // placed using coordinates relative to this control.
                            DevExpress.Xpf.Charts.ChartHitInfo hitInfo = chartControl1.CalcHitInfo(point);
                            if (hitInfo != null && hitInfo.SeriesPoint != null)
                            {
                                SeriesTag tag = hitInfo.SeriesPoint.Tag as SeriesTag;
                                if (tag != null)
                                {
                                    // The first word is "Buy" when _chartSelected is set and
                                    // "Premium" otherwise. The rest is the symbol, the formatted
                                    // expiry, the scrip name and the CMP rounded to two places, so
                                    // 123.456 shows as 123.46.
                                    if (_chartSelected)
                                    {
                                        if (RSIAnalyzer.GraphInverted == false)
                                        {
                                            txtToolTip.Text = string.Format("Buy\nSym [{0}]-[{1}]\nScripName [{2}]\nCMP: [{3}]", tag.Symbol, FormatExpiry(tag.Expiry), tag.ScripName, Math.Round(tag.CMP, 2));
                                        }
                                        else
                                        {
                                            txtToolTip.Text = string.Format("Buy\nSym [{0}]-[{1}]\nScripName [{2}]\nCMP: [{3}]", tag.Symbol, FormatExpiry(tag.Expiry), tag.ScripName, Math.Round(tag.CMP, 2));
                                        }
                                    }
                                    else
                                    {
                                        if (RSIAnalyzer.GraphInverted == false)
                                        {
                                            txtToolTip.Text = string.Format("Premium\nSym [{0}]-[{1}]\nScripName [{2}]\nCMP: [{3}]", tag.Symbol, FormatExpiry(tag.Expiry), tag.ScripName, Math.Round(tag.CMP, 2));
                                        }
                                        else
                                        {
                                            txtToolTip.Text = string.Format("Premium\nSym [{0}]-[{1}]\nScripName [{2}]\nCMP: [{3}]", tag.Symbol, FormatExpiry(tag.Expiry), tag.ScripName, Math.Round(tag.CMP, 2));
                                        }
                                    }
                                }
                                point = e.GetPosition(this);
                                // The popup sits 20 pixels right of and below the pointer, so it
                                // does not cover the bar being hovered.
                                popup1.HorizontalOffset = point.X + 20;
                                popup1.VerticalOffset = point.Y + 20;
                                popup1.IsOpen = true;
                                this.Cursor = Cursors.Hand;
                            }
                            else
                            {
                                // With no bar under the pointer, the tooltip is hidden and the
                                // cursor goes back to the arrow.
                                popup1.IsOpen = false;
                                this.Cursor = Cursors.Arrow;
                            }
                        }
                        catch (Exception ex)
                        {
                            FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "chartControl1_MouseMove " + ex.Message + " StackTrace " + ex.StackTrace);
                        }
                    }
        
                    #endregion General

                    #region Process

                    /// <summary>
                    /// Stores the whole all-time list under the IndexCode of its first row, even
                    /// when later rows carry other codes. Failures are logged rather than thrown.
                    /// </summary>
                    public void ProcessAddAllTimePerToRsDictionary(List<RSIDataSelective> lstData)
                    {
                        try
                        {
                            string symbol = lstData.Select(item => item.IndexCode).FirstOrDefault();
                            RSIAnalyzer.RSDictionary.AddOrUpdate(symbol, lstData);
                        }
                        catch (Exception ex)
                        {
                            FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "ProcessAddAllTimePerToRsDictionary " + ex.Message + " StackTrace " + ex.StackTrace);
                        }
                    }

                    public void ProcessAddToRsDictionary(List<RSIDataSelective> lstData)
                    {
                        try
                        {
                            // Each distinct IndexCode becomes its own dictionary key. For example,
                            // rows coded A, B, A give key A with two rows and key B with one.
                            string[] symbols = lstData.Select(item => item.IndexCode).Distinct().ToArray();
                            for (int i = 0; i < symbols.Length; i++)
                            {
                                string symbol = symbols[i];
                                // Distinct drops rows that RSIDataSelective's equality counts as
                                // the same. If one key throws, the catch ends the loop, so later
                                // keys are not written for this batch.
                                RSIAnalyzer.RSDictionary.AddOrUpdate(symbol, lstData.Where(item => item.IndexCode == symbol).Distinct().ToList());
                            }
                        }
                        catch (Exception ex)
                        {
                            FTLogFile.WriteFTLog(GeneralEvents.Reference, this, "ProcessAddToRsDictionary " + ex.Message + " StackTrace " + ex.StackTrace);
                        }
                    }
        
                    #endregion Process

                #endregion LEVEL-1

            #endregion Levels

        #endregion Controls

        #endregion Event Handlers

        #endregion Events
    }
}
