/*
 * Window that holds bulk order requests until the user pushes or cancels them, in one of two modes
 * chosen by IsAlgoProcess. In normal mode, AddBulkOrder queues requests in BulkOrderQueue, and the
 * list binds to the head request's Orders; push stamps and sends the head, and cancel discards it,
 * and both then show the next head or hide. In algo mode, addBulkOrder fills a separately locked
 * buffer and adds items to the list directly; push splits every buffered request into one request
 * per order line. List updates from other threads are posted to the Dispatcher, and closing the
 * window only hides it and runs the cancel path.
 */
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using TextBox = System.Windows.Controls.TextBox;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Interaction logic for TTAPIBulkOrder.xaml
    /// </summary>
    public partial class TTAPIBulkOrder : Window
    {
        /// <summary>
        /// Normal-mode queue; its head is always the request being displayed, and only push and
        /// cancel remove entries.
        /// </summary>
        private Queue<Pelralix.TradeTiger.BulkOrder.BulkOrderRequestCommodity> BulkOrderQueue;
        
        /// <summary>
        /// Set from outside this class; push and cancel both reset it to false.
        /// </summary>
        public bool IsAlgoProcess = false;
        /// <summary>
        /// True after an algo-mode push, false after an algo-mode cancel.
        /// </summary>
        public bool IsOrdersPushed = false;
        /// <summary>
        /// Algo-mode buffer, locked on each enqueue and dequeue because addBulkOrder may run off
        /// the UI thread.
        /// </summary>
        private Queue<Pelralix.TradeTiger.Global.BulkOrderRequestCommodity> buffer;
        public TTAPIBulkOrder()
        {
            InitializeComponent();
            BulkOrderQueue = new Queue<Pelralix.TradeTiger.BulkOrder.BulkOrderRequestCommodity>();
            buffer = new Queue<Pelralix.TradeTiger.Global.BulkOrderRequestCommodity>();
        }

        /// <summary>
        /// Acts only while BulkOrderQueue is empty, and otherwise drops the request without notice.
        /// The Orders collection is added as a single list item through Items, which WPF rejects
        /// while ItemsSource is set; that exception is caught and logged.
        /// </summary>
        public void addBulkOrder(Pelralix.TradeTiger.Global.BulkOrderRequestCommodity qItm)
        {
            try
            {
                if (BulkOrderQueue.Count == 0)
                {
                    // The list update is posted asynchronously, but the buffer enqueue runs at
                    // once, so the buffer can hold the request before the list shows it.
                    if (Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                        {
                            LstBulkOrderRequestItems.Items.Add(qItm.Orders);
                        }));
                    }
                    else
                    {
                        LstBulkOrderRequestItems.Items.Add(qItm.Orders);
                    }
                    lock (buffer)
                    {
                        buffer.Enqueue(qItm);
                    }
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// The first request is shown at once; later ones wait in the queue until push or cancel
        /// moves them to the head.
        /// </summary>
        internal void AddBulkOrder(Pelralix.TradeTiger.BulkOrder.BulkOrderRequestCommodity value)
        {
            try
            {
                if (BulkOrderQueue.Count == 0)
                {
                    BulkOrderQueue.Enqueue(value);

                    if (Dispatcher.CheckAccess() == false)
                    {
                        var op = Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                        {
                            LstBulkOrderRequestItems.ItemsSource = value.Orders;
                        }));
                    }
                    else
                    {
                        LstBulkOrderRequestItems.ItemsSource = value.Orders;
                    }
                }
                else
                {
                    BulkOrderQueue.Enqueue(value);
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void BtnPushOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsAlgoProcess)
                {
                    // The whole buffer is drained; each request is replaced by one request per
                    // order line.
                    while (buffer.Count != 0)
                    {
                        Pelralix.TradeTiger.Global.BulkOrderRequestCommodity tmpCmty;
                        lock (buffer)
                        {
                            tmpCmty = buffer.Dequeue();
                        }

                        // Because i starts at 1, the nth order line takes the nth '#' segment:
                        // "A#x#y" with two lines yields "A#x" and "A#y". If there are fewer
                        // segments than lines, Split indexing throws, and the exception is caught
                        // and logged.
                        int i = 1;
                        foreach (BulkorderItemComm boitem in tmpCmty.Orders)
                        {
                            // Each clone receives this line added to its Orders, and the line's
                            // Series.
                            Pelralix.TradeTiger.Global.BulkOrderRequestCommodity cmdty = (Pelralix.TradeTiger.Global.BulkOrderRequestCommodity)tmpCmty.Clone();
                            cmdty.Header.OrderNo = tmpCmty.Header.OrderNo.Split('#')[0] + "#" + tmpCmty.Header.OrderNo.Split('#')[i++];
                            cmdty.Orders.Add(boitem);
                            cmdty.Series = boitem.Series;
                            // If the order number is already present, TryAdd keeps the existing
                            // entry.
                            Constants.pushedOrdersComm.TryAdd(cmdty.Header.OrderNo, cmdty.Orders);
                            // Each per-line request is sent as a string, addressed to the Algo
                            // server constant.
                            TTServer.Reference.OnServerDisconnected(this, Constants.Server.Algo, cmdty.ToString());
                        }

                        tmpCmty = null;
                    }
                    IsAlgoProcess = false;
                    IsOrdersPushed = true;
                    Hide();

                    // Items is cleared because the algo path fills the list through Items rather
                    // than ItemsSource.
                    LstBulkOrderRequestItems.Items.Clear();
                    LstBulkOrderRequestItems.ItemsSource = null;
                }
                else
                {
                    // With an empty queue, First() throws InvalidOperationException, which is
                    // caught and logged; this can happen when Enter is pressed with nothing
                    // queued. The head is recorded and then stamped with tag "Y", the user id and
                    // the exchange time as HH:mm:ss.
                    Constants.pushedOrdersComm.TryAdd(BulkOrderQueue.First().Header.OrderNo, BulkOrderQueue.First().Orders);
                    BulkOrderQueue.First().tag = "Y";
                    BulkOrderQueue.First().ChannelUser = Convert.ToString(Constants.UserId);
                    BulkOrderQueue.First().DateTime = Constants.ExchangeTime.ToString("HH:mm:ss");

                    // B2C users get the cash segment status, SemiB2C users the commodity status,
                    // and everyone else the derivatives status.
                    if (UserInfo.UserType == Constants.UserType.B2CUser)
                    {
                        BulkOrderQueue.First().Segment = Constants.SegmentStatus.CashSegmentStatus.ToString();
                    }
                    else if (UserInfo.UserType == Constants.UserType.SemiB2CUser)
                    {
                        BulkOrderQueue.First().Segment = Constants.SegmentStatus.CommSegmentStatus.ToString();
                    }
                    else
                    {
                        BulkOrderQueue.First().Segment = Constants.SegmentStatus.DerivSegmentStatus.ToString();
                    }

                    APILogger.Instance.Info("Pushing dequeued order to algo...");
                    // The head is sent before it is dequeued, so the string includes all the
                    // fields stamped above.
                    TTServer.Reference.OnServerDisconnected(this, Constants.Server.Algo, BulkOrderQueue.First().ToString());

                    Pelralix.TradeTiger.BulkOrder.BulkOrderRequestCommodity tmpValue = BulkOrderQueue.Dequeue();

                    // Clearing the binding first lets the next head, if any, rebind; otherwise the
                    // window hides.
                    LstBulkOrderRequestItems.ItemsSource = null;
                    if (BulkOrderQueue.Count > 0)
                    {
                        if (Dispatcher.CheckAccess() == false)
                        {
                            var op = Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                            {
                                LstBulkOrderRequestItems.ItemsSource = BulkOrderQueue.First().Orders;
                            }));
                        }
                        else
                        {
                            LstBulkOrderRequestItems.ItemsSource = BulkOrderQueue.First().Orders;
                        }
                    }
                    else
                    {
                        Hide();
                    }
                }
                
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Algo mode clears the list and both flags, but requests left in the buffer are
                // not removed.
                if (IsAlgoProcess)
                {
                    LstBulkOrderRequestItems.ItemsSource = null;
                    LstBulkOrderRequestItems.Items.Clear();
                    IsAlgoProcess = false;
                    IsOrdersPushed = false;
                    Hide();
                }
                else
                {
                    if (BulkOrderQueue.Count > 0)
                    {
                        // The main client is told which reference number was discarded; the
                        // message goes to the first connection in ConnList.
                        GeneralMessage gm = new GeneralMessage();
                        gm.MessageType = Constants.GeneralMessageType.Normal;
                        gm.MessageToType = Constants.MessageToType.MainClient;
                        gm.Message = "Orders are clear as you have pressed cancel." + " Reference No: " + BulkOrderQueue.First().Header.OrderNo + ".";
                        TTServer.Reference.ServerListener.SendDataToID(TTServer.Reference.ServerListener.ConnList.FirstOrDefault().Key, gm.StructToByte());

                        APILogger.Instance.Info("Information:" + gm.Message);

                        // The message is echoed to the tracker only when the tracker and settings
                        // both exist and IsOrder is set; IsSimple chooses the plain text or the
                        // full message string.
                        if (APITracker.Reference != null)
                        {
                            if (APISettings.Reference != null)
                            {
                                if (APISettings.Reference.IsOrder)
                                {
                                    if (APISettings.Reference.IsSimple)
                                    {
                                        APITracker.Reference.SentData(gm.Message);
                                    }
                                    else
                                    {
                                        APITracker.Reference.SentData(gm.ToString());
                                    }
                                }
                            }
                        }

                        // Only the head request is discarded; requests behind it stay queued.
                        BulkOrderQueue.Dequeue();
                    }

                    // As with push, the list then shows the next head or the window hides.
                    if (Dispatcher.CheckAccess() == false)
                    {
                        var op = Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                        {
                            LstBulkOrderRequestItems.ItemsSource = null;
                            if (BulkOrderQueue.Count > 0)
                            {
                                LstBulkOrderRequestItems.ItemsSource = BulkOrderQueue.First().Orders;
                            }
                            else
                            {
                                Hide();
                            }
                        }));
                    }
                    else
                    {
                        LstBulkOrderRequestItems.ItemsSource = null;
                        if (BulkOrderQueue.Count > 0)
                        {
                            LstBulkOrderRequestItems.ItemsSource = BulkOrderQueue.First().Orders;
                        }
                        else
                        {
                            Hide();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            IInputElement temp = FocusManager.GetFocusedElement(this);
        }

        /// <summary>
        /// Empties only the normal-mode queue and its binding; the buffer and both flags are left
        /// unchanged.
        /// </summary>
        internal void ResetBulk()
        {
            try
            {
                BulkOrderQueue.Clear();
                if (Dispatcher.CheckAccess() == false)
                {
                    var op = Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        (System.Threading.ThreadStart)(() =>
                        {
                            LstBulkOrderRequestItems.ItemsSource = null;
                        }));
                }
                else
                {
                    LstBulkOrderRequestItems.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Escape goes through Window_Closing, which hides the window and cancels the head; Return
        /// pushes it.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }

            if (e.Key == Key.Return)
            {
                BtnPushOrder_Click(this, null);
                
            }
        }

        /// <summary>
        /// Cancelling the close keeps the window alive for reuse. The cancel path then discards the
        /// current head, or resets algo mode; null arguments are harmless because the handler never
        /// reads them.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            BtnCancel_Click(null, null);
            e.Cancel = true;
        }
    }
}
