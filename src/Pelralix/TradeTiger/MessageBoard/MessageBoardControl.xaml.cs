/*
 * Hosts the message panes of a WPF order and trade window: a confirmation board whose overflow
 * moves to a history box, messenger, user-rights, price-alert and per-exchange panes, a tool-alert
 * list and a DP alert tab. Insert and Clear methods may be called from any thread, and most of
 * them marshal their work onto the UI dispatcher. Three background threads run beside the UI:
 * dispatch turns queued records into alerts and starts a sound thread for each, UpdateExchMessages
 * drains msgQueue into the exchange panes until its sentinel arrives, and AutoScrollBottom wakes
 * on msgReset to flush acknowledgements buffered in lisrtExMsg under locker. Dispose aborts the
 * last two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.MessageBoard
{
    /// <summary>
    /// Logic for MessageBoardControl.xaml
    /// </summary>
    public partial class MessageBoardControl : UserControl, IDisposable
    {
        #region [ Events ]

        /// <summary>
        /// The handler receives this control as sender and the raw text, which is often a full
        /// exception dump from a catch block.
        /// </summary>
        public delegate void OnLoggerHanlder(object sender, string data);
        public event OnLoggerHanlder OnLogger;

        /// <summary>
        /// Raised by TextBlock_PreviewMouseLeftButtonDown and carries no arguments.
        /// </summary>
        public delegate void OnOpenUserSettingsArgs();
        public event OnOpenUserSettingsArgs OnOpenUserSettings;

        /// <summary>
        /// Raised by the hyperlink click and by the key handler, both with the default browser
        /// option and an empty customer id.
        /// </summary>
        public delegate void OnOpenLinkHandler(string url, Constants.BrowserOption e, string customerId);
        public event OnOpenLinkHandler OnOpenLink;

        #endregion

        /// <summary>
        /// Selects which piece of a messenger line the three-argument InsertInMessengerBoard
        /// writes: Start writes the exchange-time stamp and the text, End writes only a line break,
        /// and any other value, Middle included, writes the bare text.
        /// </summary>
        public enum TextPosition
        {
            Start = 0,
            Middle = 1,
            End = 2,
        }

        /// <summary>
        /// Forwards to OnLogger only when a handler is attached; otherwise the message is lost.
        /// Most catch blocks in the Insert and Clear methods log through here.
        /// </summary>
        private void Log(string e)
        {
            if (this.OnLogger != null)
                this.OnLogger(this, e);

        }

        /// <summary>
        /// Producer side of the alert dispatch thread. Each array is one alert record, and dispatch
        /// reads its fields by position.
        /// </summary>
        public void EnQAlertData(string[] data)
        {
            _queueAlertData.EnQueue(data);
        }

        #region [ Members ]
        /// <summary>
        /// Items behind the tool-alert list. dispatch adds to it only through Dispatcher.Invoke,
        /// and the clear paths empty it on the UI thread, so it is only touched on the UI thread.
        /// </summary>
        private ObservableCollectionEx<MessageAlertTrade> _alerts = new ObservableCollectionEx<MessageAlertTrade>();
        /// <summary>
        /// Raw alert records from EnQAlertData, drained by the dispatch thread; a null from DeQueue
        /// ends that thread.
        /// </summary>
        CQueue<string[]> _queueAlertData = new CQueue<string[]>("Queue .. AlertData");
        /// <summary>
        /// Default view over _alerts, sorted in the constructor and bound to lvToolAlert through
        /// AlertView.
        /// </summary>
        CollectionView _alertView;
        /// <summary>
        /// Shared DP alert holder: DPAlerts refills its lisData from getData, and SetDPValues binds
        /// that list to lvDPAlert.
        /// </summary>
        private DPAlertDetail DPResponse = DPAlertDetail.Refferance;

        /// <summary>
        /// Exchange messages for the UpdateExchMessages thread, filled through PushInMsgQueue. Its
        /// ThreadAbortString is an ExchMessage whose sCode is "Abort", the value that thread treats
        /// as the signal to stop.
        /// </summary>
        public CQueue<ExchMessage> msgQueue;
        Thread _threadUpdateExchMsg;
        Thread thrAutoPanning;
        /// <summary>
        /// Inline collection of the first paragraph of rtbOrderTradeConfirmation, captured once.
        /// Push, two InsertInMessengerBoard overloads and UpdatemsgBoard write here. The overflow,
        /// clear and reorder paths empty and refill this same collection rather than replacing the
        /// paragraph, so the reference stays valid.
        /// </summary>
        private InlineCollection paragraph_Inlines;
        /// <summary>
        /// Acknowledgements held back in optimised mode, each with its stamped text and colour. It
        /// is guarded by locker, filled by the three-argument InsertInOrderConfirmationBoardNew and
        /// emptied by UpdatemsgBoard on the UI thread.
        /// </summary>
        private List<ExchAckMsgString> lisrtExMsg = new List<ExchAckMsgString>();
        /// <summary>
        /// Auto-reset signal from the buffering path to the AutoScrollBottom thread; several Set
        /// calls before one wait count as a single wake-up.
        /// </summary>
        private AutoResetEvent msgReset = new AutoResetEvent(false);
        /// <summary>
        /// Guards lisrtExMsg between the buffering callers and UpdatemsgBoard.
        /// </summary>
        private object locker = new object();
        #endregion

        #region [ Constructors ]
        /// <summary>
        /// Builds the control and starts its three background threads. The alert view and
        /// DataContext are set up before the dispatch thread starts, and msgQueue with its sentinel
        /// exists before UpdateExchMessages starts reading it.
        /// </summary>
        public MessageBoardControl()
        {
            InitializeComponent();

            Thread _messageAlertThread = new Thread(dispatch);
            _messageAlertThread.IsBackground = true;
            _messageAlertThread.Name = "MessageAlertsThread";

            _alertView = CollectionViewSource.GetDefaultView(_alerts) as CollectionView;
            // The sort key is the alert's _index, so the alert with the highest _index is listed
            // first.
            _alertView.SortDescriptions.Add(new SortDescription("_index", ListSortDirection.Descending));

            lvToolAlert.ItemsSource = AlertView;
            this.DataContext = this;
            _messageAlertThread.Start();
            _messageAlertThread.CurrentCulture = Constants.AppCulterInfo;

            this.msgQueue = new CQueue<ExchMessage>("Queue .. Exchange Messages");
            ExchMessage abortString = new ExchMessage();
            abortString.sCode = "Abort";
            msgQueue.ThreadAbortString = abortString;

            // Only the first block of the confirmation document is used; this one paragraph holds
            // every line of the board.
            Paragraph paragraph = rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph;
            if (paragraph != null)
            {
                paragraph_Inlines = paragraph.Inlines;
            }
            // Seeds one empty Run so the paragraph always has a FirstInline for InsertBefore in
            // top-insertion mode. The overflow and clear paths reseed it the same way.
            paragraph_Inlines.Add(new Run());
            try
            {
                // The messenger tab is made visible only for the Scalper product type; for any
                // other type its visibility is left as it is.
                if (Constants.TTProductType == Constants.ProductType.Scalper)
                    tiMessenger.Visibility = System.Windows.Visibility.Visible;

                // A failure to start this thread is caught and logged, which leaves the control
                // constructed but with no thread draining msgQueue.
                _threadUpdateExchMsg = new Thread(UpdateExchMessages);
                _threadUpdateExchMsg.IsBackground = true;
                _threadUpdateExchMsg.Name = "UpdateExchMessages";
                _threadUpdateExchMsg.Start();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "[UpdateExchMessages].Unable to push exchange message into queue. " + ex.Message + "error" + ex.StackTrace);
            }
            try
            {
                // Drives the batched flush of optimised acknowledgements; see AutoScrollBottom.
                thrAutoPanning = new Thread(AutoScrollBottom);
                thrAutoPanning.IsBackground = true;
                thrAutoPanning.Name = "MsgBoardAutoPanning";
                thrAutoPanning.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "[MessageBoardControl].Unable create the Delegate for thrAutoPanning. " + ex.Message + "error" + ex.StackTrace);
            }
        }

        #endregion

        #region [ Properties ]
        /// <summary>
        /// Set by the dispatch thread to each new alert in turn, so it holds the most recently
        /// dispatched alert. MenuItem_Click stops that alert, not the list's selection.
        /// </summary>
        public MessageAlertTrade MessageAlert { get; set; }
        public CollectionView AlertView
        {
            get { return _alertView; }
        }

        #endregion

        #region [ Methods ]
        /// <summary>
        /// Runs on a thread of its own for each alert, started by dispatch with the alert as the
        /// thread argument; an argument that is not a MessageAlertTrade returns at once. It plays
        /// the file, repeats it, and counts passes in the alert's _index, which ContextMenu_Opened
        /// reads to decide the Stop item.
        /// </summary>
        private void PlayAlertSound(object alert)
        {
            try
            {
                MessageAlertTrade messsageAlert = null;
                messsageAlert = alert as MessageAlertTrade;
                if (messsageAlert == null)
                    return;

                // A null name falls back to the default alert wave file, and that choice is
                // written back onto the alert.
                if (messsageAlert.SoundFileName == null)
                    messsageAlert.SoundFileName = "MessageAlert.wav";

                // Resolved against the process's current working directory, under
                // Resources\Sounds, so the sound depends on where the process was started from.
                string soundFilePath = Path.Combine(Path.Combine(Directory.GetCurrentDirectory(), @"Resources\Sounds\"), messsageAlert.SoundFileName);
                // Repeats while _index <= RemindMe. Each pass sleeps Interval and bumps _index in
                // the finally block, even when the pass breaks or throws.
                while (messsageAlert._index <= messsageAlert.RemindMe)
                {
                    try
                    {
                        // A missing file plays nothing, but the pass still sleeps and counts, so
                        // the loop runs out its remaining passes in silence.
                        if (File.Exists(soundFilePath))
                        {
                            System.Media.SoundPlayer player = new System.Media.SoundPlayer(soundFilePath);
                            // PlayLooping returns at once and keeps playing, so a looping alert
                            // makes a new player on each pass until _index passes RemindMe.
                            // PlaySync blocks until the sound has ended.
                            if (messsageAlert.LoopSound)
                            {
                                player.PlayLooping();
                            }
                            else
                            {
                                // A non-looping alert plays once and leaves the loop. The finally
                                // block has already incremented _index by then, and the decrement
                                // after the loop takes it back, so an alert that starts at _index
                                // 0 ends at 0 again.
                                player.PlaySync();
                                break;
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // The runtime re-raises a thread abort when this handler ends. The finally
                        // block still runs, the outer handler logs a second time, and then the
                        // thread stops.
                        GeneralEvents.Reference.Log(null, "MessageBoardControl[dispatch]: Aborted the Player Thread in side");
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Log("Thrown exception @Playsound", ex.ToString());
                    }
                    finally
                    {
                        Thread.Sleep(messsageAlert.Interval);
                        messsageAlert._index++;
                    }
                }
                // This undoes the last increment. For example, with _index 0 and RemindMe 2 the loop
                // leaves at 3 and _index ends at 2, equal to RemindMe. ContextMenu_Opened uses that
                // equality to hide Stop for a finished non-looping alert.
                messsageAlert._index--;
            }
            catch (ThreadAbortException)
            {
                GeneralEvents.Reference.Log(null, "MessageBoardControl[dispatch]: Aborted the Player Thread outside");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Thrown exception Outside @Playsound", ex.ToString());
            }
        }

        /// <summary>
        /// The alert dispatch thread: takes each queued tool-alert record, its fields in the order
        /// MessageAlertTrade declares them (scrip, condition, tool condition, count, tool key,
        /// remind-me, interval, event, scrip code, exchange, sound file), shows it in the tool
        /// alerts and plays its sound on a thread of its own. It ends when the queue is disposed.
        /// </summary>
        private void dispatch()
        {
            while (true)
            {
                try
                {
                    // A null record ends the thread; anything else becomes one alert.
                    string[] data = _queueAlertData.DeQueue();
                    if (data == null) return;
                    // Missing trailing fields read as null rather than throwing, so a short record
                    // still makes an alert.
                    Func<int, string> field = i => i < data.Length ? data[i] : null;
                    int count, remindMe;
                    // Unparsable or missing numbers stay 0. For example, a two-field record yields
                    // Count 0 and RemindMe 0, and every string after ScripName and Condition is
                    // null.
                    int.TryParse(field(3), out count);
                    int.TryParse(field(5), out remindMe);
                    // AlertDate is the local time of receipt, not a value taken from the record.
                    MessageAlertTrade alert = new MessageAlertTrade
                    {
                        ScripName = field(0), Condition = field(1), ToolCondition = field(2), Count = count, Toolkey = field(4),
                        RemindMe = remindMe, DisplayInterval = field(6), AlertEvent = field(7), ScripCode = field(8),
                        ExchangeShortName = field(9), SoundFileName = field(10), AlertDate = DateTime.Now
                    };
                    // Invoke waits for the UI thread, so the alert is already in _alerts and the
                    // tool-alert tab is shown before MessageAlert changes and the sound starts.
                    // The tab is made visible here whatever the rights check in ToolAlerts
                    // decided.
                    Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        _alerts.Add(alert);
                        tbToolAlert.Visibility = Visibility.Visible;
                    });
                    MessageAlert = alert;
                    // Each alert plays on a fresh background thread, so alerts overlap instead of
                    // queueing behind one another's sound, and these threads do not keep the
                    // process alive.
                    Thread player = new Thread(PlayAlertSound);
                    player.IsBackground = true;
                    player.Start(alert);
                }
                catch (ThreadAbortException)
                {
                    // An abort ends the loop. Any other failure is logged below, and the loop then
                    // takes the next record.
                    return;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(null, "MessageBoardControl[dispatch]: " + ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Stops the most recently dispatched alert through MessageAlert. Before any alert has
        /// arrived that property is null, and the failed call is only logged.
        /// </summary>
        void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageAlert.StopPlaying(false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.ToString());
            }
        }

        #region for messageboard
        /// <summary>
        /// Appending data to the messageboard control
        /// </summary>
        /// <param name="text"></param>
        private void Push(string text, Brush foreColor)
        {
            try
            {
                // Once the board holds more than 500 inlines, everything on it moves to the
                // history box, replacing what the history box held, and the board starts again
                // from one empty Run. With the seed Run counted, 500 messages make 501 inlines,
                // and the next push moves them.
                if (paragraph_Inlines.Count > 500)
                {
                    if (Constants.UserSettings != null && Constants.UserSettings.IsPrintOnBottomMsgBoard == true)
                    {
                        // The list is copied and the board cleared before the inlines are added to
                        // the history paragraph, because an inline can belong to only one
                        // collection at a time.
                        var previousMessages1 = (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.ToList();
                        (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                        (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Add(new Run());
                        (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                        (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.AddRange(previousMessages1);
                    }
                    else
                    {
                        var previousMessages = (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.ToList();
                        (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                        (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Add(new Run());
                        (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                        (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.AddRange(previousMessages);
                    }
                }
                Brush ExchangeTimeBrush = foreColor;

                Run obj1 = (Run)paragraph_Inlines.ElementAt(0);
                // Stamped with the exchange clock, not the local one. With the text "Order sent"
                // at 10:15:02, the run reads 10:15:02 - Order sent followed by a line break.
                obj1 = new Run(Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text + Environment.NewLine);
                obj1.Foreground = ExchangeTimeBrush;
                // Bottom mode appends the line and may scroll. Top mode puts the newest line
                // before the first inline, so the board reads newest first and the seed Run drifts
                // to the end.
                if (Constants.UserSettings != null && Constants.UserSettings.IsPrintOnBottomMsgBoard)
                {
                    paragraph_Inlines.Add(obj1);
                    UpdateMsgBoardAutoPanning();
                }
                else
                {
                    paragraph_Inlines.InsertBefore(paragraph_Inlines.FirstInline, obj1);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Thrown @MessageBoard.InsertInOrderConfirmationBoard" + ex.Message + "error" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Appending data to the messageboard control
        /// </summary>
        /// <param name="text"></param>
        public void InsertInOrderConfirmationBoard(string text, Brush foreColor)
        {
            try
            {
                // Off the UI thread the write is marshaled at Background priority. A caller on the
                // thread named "Message board" posts it and continues; every other thread blocks
                // in Invoke until Push has run.
                if (rtbOrderTradeConfirmation.Dispatcher.CheckAccess() == false)
                {
                    if (Thread.CurrentThread.Name == "Message board")
                    {
                        var thr = rtbOrderTradeConfirmation.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)delegate { Push(text, foreColor); });
                    }
                    else
                    {
                        var thr = rtbOrderTradeConfirmation.Dispatcher.Invoke(DispatcherPriority.Background, (ThreadStart)delegate { Push(text, foreColor); });
                    }
                    return;
                }
                Push(text, foreColor);
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        public void InsertInOrderConfirmationBoardNew(string text, Brush foreColor)
        {
            try
            {
                // The lock serialises only the access check and the posting. The posted Push runs
                // later on the UI thread outside the lock, and this overload never waits for it.
                lock (this)
                {
                    // Checks rtbTradeConfirmation's dispatcher, although Push writes to the order
                    // confirmation board; both elements belong to this control's UI thread.
                    if (rtbTradeConfirmation.Dispatcher.CheckAccess() == false)
                    {
                        var thr = rtbTradeConfirmation.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)delegate { Push(text, foreColor); });
                    }
                    else
                    {
                        Push(text, foreColor);
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }
        /// <summary>
        /// Writes to the order confirmation paragraph, not to rtbMessenger, and makes no dispatcher
        /// check, so it must be called on the UI thread. A call from any other thread fails and is
        /// logged.
        /// </summary>
        public void InsertInMessengerBoard(string text, Brush foreColor)
        {


            try
            {

                Run obj1 = (Run)paragraph_Inlines.ElementAt(0);
                obj1 = new Run(Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text + Environment.NewLine);
                obj1.Foreground = foreColor;

                if (Constants.UserSettings != null && Constants.UserSettings.IsPrintOnBottomMsgBoard)
                {
                    paragraph_Inlines.Add(obj1);
                    UpdateMsgBoardAutoPanning();
                }
                else
                {
                    paragraph_Inlines.InsertBefore(paragraph_Inlines.FirstInline, obj1);
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }

        }

        /// <summary>
        /// Builds one rtbMessenger line from several calls. For example, Start("Buy"), then
        /// Middle(" 10"), then End gives the time stamp, " - Buy 10" and a line break. Each piece
        /// keeps its own colour because ApplyPropertyValue covers only the text just inserted at
        /// the end.
        /// </summary>
        public void InsertInMessengerBoard(string text, Brush foreColor, TextPosition textPos)
        {

            try
            {
                if (rtbMessenger.Dispatcher.CheckAccess() == false)
                {
                    // Posts from one thread at the same priority run in posting order, which keeps
                    // the pieces of a line in sequence.
                    var thr = rtbMessenger.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        TextRange range = new TextRange(rtbMessenger.Document.ContentEnd, rtbMessenger.Document.ContentEnd);
                        if (textPos == TextPosition.Start)
                        {
                            range.Text = Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text;
                        }
                        else if (textPos == TextPosition.End)
                        {
                            range.Text = range.Text + Environment.NewLine;
                        }
                        else
                        {
                            range.Text = text;
                        }
                        range.ApplyPropertyValue(TextElement.ForegroundProperty, foreColor);
                    });
                }
                else
                {
                    TextRange textRange = new TextRange(rtbMessenger.Document.ContentEnd, rtbMessenger.Document.ContentEnd);
                    if (textPos == TextPosition.Start)
                    {
                        textRange.Text = Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text;
                    }
                    else if (textPos == TextPosition.End)
                    {
                        textRange.Text = textRange.Text + Environment.NewLine;
                    }
                    else
                    {
                        textRange.Text = text;
                    }

                    textRange.ApplyPropertyValue(TextElement.ForegroundProperty, foreColor);
                }

            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }

        }

        public void InsertInOrderConfirmationBoard(string text)
        {

            try
            {
                // Posts at Normal priority and writes in black. Normal priority runs ahead of the
                // Background-priority posts of the two-argument overload, so lines from the two
                // overloads may appear out of call order.
                if (rtbOrderTradeConfirmation.Dispatcher.CheckAccess() == false)
                {
                    var thr = rtbOrderTradeConfirmation.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { Push(text, Brushes.Black); });
                }
                else
                {
                    Push(text, Brushes.Black);
                }

            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }

        }

        public void InsertInMessengerBoard(string text)
        {

            try
            {
                // Also writes to the order confirmation paragraph, whatever the name says. The run
                // keeps the default foreground, and an off-thread caller waits in Invoke until the
                // line is on the board.
                if (rtbOrderTradeConfirmation.Dispatcher.CheckAccess() == false)
                {
                    var thr = rtbOrderTradeConfirmation.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        Run run = (Run)paragraph_Inlines.ElementAt(0);
                        run = new Run(Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text + Environment.NewLine);
                        if (Constants.UserSettings != null && Constants.UserSettings.IsPrintOnBottomMsgBoard)
                        {
                            paragraph_Inlines.Add(run);
                            UpdateMsgBoardAutoPanning();
                        }
                        else
                        {
                            paragraph_Inlines.InsertBefore(paragraph_Inlines.FirstInline, run);
                        }
                    });
                }
                else
                {

                    Run obj1 = (Run)paragraph_Inlines.ElementAt(0);
                    obj1 = new Run(Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text + Environment.NewLine);

                    if (Constants.UserSettings != null && Constants.UserSettings.IsPrintOnBottomMsgBoard)
                    {
                        paragraph_Inlines.Add(obj1);
                        UpdateMsgBoardAutoPanning();
                    }
                    else
                    {
                        paragraph_Inlines.InsertBefore(paragraph_Inlines.FirstInline, obj1);
                    }

                }

            }
            catch (Exception ex)
            {

                Log(ex.ToString());
            }

        }

        #endregion

        #region For User Rights
        /// <summary>
        /// Appending data to the user rights window
        /// </summary>
        /// <param name="text"></param>
        public void InsertInUserRights(string text, Brush foreColor)
        {
            try
            {
                // Stamped with the local clock's long time format, unlike the board's exchange
                // time. The range at ContentEnd grows over the inserted text, so the colour
                // applies to this line only.
                if (txtUserRights.Dispatcher.CheckAccess() == false)
                {
                    var thr = txtUserRights.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        TextRange range = new TextRange(txtUserRights.Document.ContentEnd, txtUserRights.Document.ContentEnd);
                        range.Text = DateTime.Now.ToLongTimeString() + " - " + text + Environment.NewLine;
                        range.ApplyPropertyValue(TextElement.ForegroundProperty, foreColor);
                    });
                }
                else
                {

                    TextRange textRange = new TextRange(txtUserRights.Document.ContentEnd, txtUserRights.Document.ContentEnd);
                    textRange.Text = DateTime.Now.ToLongTimeString() + " - " + text + Environment.NewLine;
                    textRange.ApplyPropertyValue(TextElement.ForegroundProperty, foreColor);

                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Clearing user rights window
        /// </summary>
        /// <returns></returns>
        public bool ClearUserRighsWindow()
        {
            try
            {
                // Returns true once the clear is posted, which is before it has happened; it
                // returns false only when the posting or the direct clear throws.
                if (txtUserRights.Dispatcher.CheckAccess() == false)
                {
                    var thr = txtUserRights.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { rtbUserRights(); });
                }
                else
                {
                    txtUserRights.Document.Blocks.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Clear target for the posted path of ClearUserRighsWindow.
        /// </summary>
        private void rtbUserRights()
        {
            txtUserRights.Document.Blocks.Clear();
        }


        #endregion



        /// <summary>
        /// Clearing MessageBoard 
        /// </summary>
        /// <returns></returns>
        public bool ClearMessageBoardWindow()
        {
            try
            {
                // Off the UI thread the same work is posted as Clear. Both paths empty the board
                // and history paragraphs and reseed each with one empty Run, clear four more panes
                // and the tool-alert list, and leave the per-exchange panes as they are.
                if (this.Dispatcher.CheckAccess() == false)
                {
                    var thr = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { Clear(); });
                }
                else
                {
                    (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                    (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Add(new Run());

                    (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                    (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Add(new Run());

                    rtbTradeConfirmation.Document.Blocks.Clear();
                    rtbMessenger.Document.Blocks.Clear();
                    rtbNegativeSeriesAlert.Document.Blocks.Clear();
                    txtUserRights.Document.Blocks.Clear();
                    _alerts.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                return false;
            }
        }

        public bool ClearMessenger()
        {
            try
            {
                // Same pattern as the user-rights clear: off the UI thread it is posted through
                // ClearMessenger_exe, and true is returned before that posted clear runs.
                if (this.Dispatcher.CheckAccess() == false)
                {
                    var thr = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { ClearMessenger_exe(); });
                }
                else
                {
                    rtbMessenger.Document.Blocks.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                return false;
            }
        }

        private void ClearMessenger_exe()
        {
            rtbMessenger.Document.Blocks.Clear();
        }

        /// <summary>
        /// Posted body of ClearMessageBoardWindow; keep it in step with that method's direct
        /// branch.
        /// </summary>
        private void Clear()
        {
            (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
            (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Add(new Run());

            (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
            (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Add(new Run());

            rtbTradeConfirmation.Document.Blocks.Clear();
            rtbMessenger.Document.Blocks.Clear();
            rtbNegativeSeriesAlert.Document.Blocks.Clear();
            txtUserRights.Document.Blocks.Clear();
            _alerts.Clear();
        }

        /// <summary>
        /// Posted target that DPAlerts uses to collapse the DP alert tab from a worker thread.
        /// </summary>
        private void Hide()
        {
            tbdpAlert.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region for PriceAlert

        public void InsertInPriceAlert(string text, Brush foreColor)
        {
            try
            {
                // Writes a locally timed line to rtbNegativeSeriesAlert in the given colour, and
                // posts the write when called off the UI thread.
                if (rtbNegativeSeriesAlert.Dispatcher.CheckAccess() == false)
                {
                    var thr = rtbNegativeSeriesAlert.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        TextRange range = new TextRange(rtbNegativeSeriesAlert.Document.ContentEnd, rtbNegativeSeriesAlert.Document.ContentEnd);
                        range.Text = DateTime.Now.ToLongTimeString() + " - " + text + Environment.NewLine;
                        range.ApplyPropertyValue(TextElement.ForegroundProperty, foreColor);
                    });
                }
                else
                {
                    TextRange textRange = new TextRange(rtbNegativeSeriesAlert.Document.ContentEnd, rtbNegativeSeriesAlert.Document.ContentEnd);
                    textRange.Text = DateTime.Now.ToLongTimeString() + " - " + text + Environment.NewLine;
                    textRange.ApplyPropertyValue(TextElement.ForegroundProperty, foreColor);

                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }
        /// <summary>
        /// Clears without a dispatcher check; a call made off the UI thread fails, is logged and
        /// returns false.
        /// </summary>
        public bool ClearPriceAlertWindow()
        {
            try
            {
                rtbNegativeSeriesAlert.Document.Blocks.Clear();
                return true;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Appends a locally timed, uncoloured line to any RichTextBox for the exchange-message
        /// thread. Off the UI thread it posts a call to itself, which then takes the direct path,
        /// and it returns without waiting.
        /// </summary>
        private void Push(RichTextBox rtb, string txt)
        {
            TextRange txtRange = null;
            try
            {
                txtRange = null;
                // rtbNegativeSeriesAlert's dispatcher serves only as the UI-thread check; every
                // box in this control shares that dispatcher.
                if (rtbNegativeSeriesAlert.Dispatcher.CheckAccess() == false)
                {

                    var thr = rtbNegativeSeriesAlert.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { Push(rtb, txt); });
                    return;
                }

                txtRange = new TextRange(rtb.Document.ContentEnd, rtb.Document.ContentEnd);
                txtRange.Text = DateTime.Now.ToLongTimeString() + " - " + txt + Environment.NewLine;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Picks the pane from the exchange code. An unknown code leaves txtRange null, and nothing
        /// is written. The range is created before the thread check, and a posted write captures
        /// that same range.
        /// </summary>
        public void InsertInExchangeMsg(string text, Constants.ExCode exchCode)
        {
            try
            {
                TextRange txtRange = null;
                switch (exchCode)
                {
                    case Constants.ExCode.bse:
                        txtRange = new TextRange(rtbBSE.Document.ContentEnd, rtbBSE.Document.ContentEnd);
                        break;
                    case Constants.ExCode.nse:
                        txtRange = new TextRange(rtbNSE.Document.ContentEnd, rtbNSE.Document.ContentEnd);
                        break;
                    case Constants.ExCode.mcx:
                        txtRange = new TextRange(rtbMCX.Document.ContentEnd, rtbMCX.Document.ContentEnd);
                        break;
                }
                if (txtRange != null)
                {

                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        var thr = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { txtRange.Text = DateTime.Now.ToLongTimeString() + " - " + text + Environment.NewLine; });
                    }
                    else
                    {
                        txtRange.Text = DateTime.Now.ToLongTimeString() + " - " + text + Environment.NewLine;
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        #region [ Clicks ]

        /// <summary>
        /// Any mouse movement over the board resets the shared idle counter to 0.
        /// </summary>
        private void grdMessageBoard_MouseMove(object sender, MouseEventArgs e)
        {
            Constants.g_intIdleTime = 0;
        }

        #endregion

        #region [ ThemeManager ]
        /// <summary>
        /// Clearing first keeps only one theme merged at a time, so the new dictionary's resources
        /// replace the old ones.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(themeData);
        }
        #endregion

        #region [ Messages Queue ]

        /// <summary>
        /// Producer for the UpdateExchMessages thread.
        /// </summary>
        public void PushInMsgQueue(ExchMessage exchMessage)
        {
            this.msgQueue.EnQueue(exchMessage);

        }

        /// <summary>
        /// Body of the UpdateExchMessages thread. The try surrounds the whole loop, so the first
        /// exception, or an abort from Dispose, is logged and ends the thread for good.
        /// </summary>
        public void UpdateExchMessages()
        {
            try
            {

                ExchMessage dequeueMsg;
                while (true)
                {

                    dequeueMsg = this.msgQueue.DeQueue();

                    // This is the sentinel set as ThreadAbortString in the constructor; any
                    // message with this code ends the loop.
                    if (dequeueMsg.sCode == "Abort")
                    {
                        break;
                    }

                    // Two exchange names route to each of the first two panes and one to the
                    // third; a message with any other exchange value is dropped.
                    switch (dequeueMsg.sExchange)
                    {
                        case "BSE":
                        case "BSE-CM":
                            Push(rtbBSE, dequeueMsg.sMessage);
                            break;
                        case "NSE":
                        case "NSE-CM":
                            Push(rtbNSE, dequeueMsg.sMessage);
                            break;
                        case "MCX":
                            Push(rtbMCX, dequeueMsg.sMessage);
                            break;
                    }

                    // Paces the drain to at most about ten messages a second. For example, 50
                    // waiting messages take at least five seconds to post.
                    Thread.Sleep(100);
                }

            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }
        #endregion

        private void rtbOrderTradeConfirmation_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if(Keyboard.Modifiers == ModifierKeys.Control)
            {
                // Ctrl plus the wheel zooms in steps of 0.5. The bound is checked before the step,
                // so a size of 19.8 can grow to 20.3 and a size of 5.2 can shrink to 4.7.
                if (e.Delta > 0)
                {
                    if (rtbOrderTradeConfirmation.FontSize < 20)
                        rtbOrderTradeConfirmation.FontSize += .5;
                }
                if (e.Delta < 0)
                {
                    if (rtbOrderTradeConfirmation.FontSize > 5)
                        rtbOrderTradeConfirmation.FontSize -= .5;
                }
            }
        }

        /// <summary>
        /// Aborts the exchange-message and auto-panning threads. The alert dispatch thread and the
        /// sound threads are left running as background threads, and SuppressFinalize is reached
        /// only when the first abort call succeeds.
        /// </summary>
        public void Dispose()
        {
            if (_threadUpdateExchMsg != null)
            {
                try
                {
                    _threadUpdateExchMsg.Abort();
                    GC.SuppressFinalize(this);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(null, "[MessageBoardControl].Thread _threadUpdateExchMsg is not Aborted." + ex.Message + "error" + ex.StackTrace);
                }
            }
            if (thrAutoPanning != null)
            {
                try
                {
                    thrAutoPanning.Abort();
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.Log(null, "[MessageBoardControl].Thread thrAutoPanning is not Aborted." + ex.Message + "error" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Same Ctrl-wheel zoom rule as the confirmation board, applied to the messenger pane.
        /// </summary>
        private void rtbMessenger_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    if (rtbMessenger.FontSize < 20)
                        rtbMessenger.FontSize += .5;
                }
                if (e.Delta < 0)
                {
                    if (rtbMessenger.FontSize > 5)
                        rtbMessenger.FontSize -= .5;
                }
            }
        }

        /// <summary>
        /// Same Ctrl-wheel zoom rule, applied to the user-rights pane.
        /// </summary>
        private void txtUserRights_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    if (txtUserRights.FontSize < 20)
                        txtUserRights.FontSize += .5;
                }
                if (e.Delta < 0)
                {
                    if (txtUserRights.FontSize > 5)
                        txtUserRights.FontSize -= .5;
                }
            }
        }

        /// <summary>
        /// Shows the tool-alert tab only when the user's module map has a ToolAlert entry set to
        /// true; a missing entry or false collapses it. dispatch shows the tab again whenever an
        /// alert arrives.
        /// </summary>
        public void ToolAlerts()
        {
            if (Pelralix.TradeTiger.Global.UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ToolAlert))
            {
                if (Pelralix.TradeTiger.Global.UserInfo.DicModule[Constants.eAccessModule.ToolAlert])
                {
                    tbToolAlert.Visibility = System.Windows.Visibility.Visible;
                }
                else
                    tbToolAlert.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                tbToolAlert.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fills the DP alert tab. The product decides which identity fields are shown, and an
        /// unlisted product returns without touching the tab. getData is read as a flat run of
        /// eight-field records, and a record is kept when its customer and exchange match a report
        /// row whose TRADE_PERMISSION equals the chosen customer id.
        /// </summary>
        public void DPAlerts()
        {
            try
            {
                Visibility gtodTabVisibility = Visibility.Collapsed;
                string custId, custName, dpClientId, s2KID;


                switch (Constants.TTProduct)
                {
                    case Constants.User.FX:

                        gtodTabVisibility = Visibility.Visible;
                        custId = UserInfo.CustomerID;
                        custName = UserInfo.FirstName + UserInfo.MiddleName + UserInfo.LastName;
                        dpClientId = UserInfo.DPClientID;
                        s2KID = UserInfo.S2KID;
                        break;

                    case Constants.User.MCXSXKarvy:

                        // When IsPMSCustomer and IsAdvanceOrderEnabled are both true, the tab is
                        // collapsed and no data is loaded at all.
                        if (UserInfo.IsPMSCustomer && Constants.UserSettings.IsAdvanceOrderEnabled)
                        {
                            if (this.Dispatcher.CheckAccess() == false)
                            {
                                var thr = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { Hide(); });
                            }
                            else
                            {
                                tbdpAlert.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            return;
                        }
                        gtodTabVisibility = Visibility.Visible;
                        custId = UserInfo.GtodCustomerID;
                        custName = UserInfo.GtodCustomerName;
                        dpClientId = UserInfo.GtodDPClientID;
                        s2KID = UserInfo.GtodS2KID;
                        break;

                    case Constants.User.SFSBullion:
                        gtodTabVisibility = Visibility.Visible;
                        custId = UserInfo.GtodCustomerID;
                        custName = UserInfo.GtodCustomerName;
                        dpClientId = UserInfo.GtodDPClientID;
                        s2KID = UserInfo.GtodS2KID;
                        break;

                    default:
                        return;

                }

                // lisData is emptied before the rebuild, so a null getData leaves the tab with no
                // rows.
                DPResponse.lisData.Clear();
                if (DPResponse.getData != null)
                {
                    DataTable dtDPSRData = null;
                    if (Constants.IsNewReport)
                        dtDPSRData = RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport;
                    foreach (DataRow dr in dtDPSRData.Rows)
                    {
                        // Each pass starts at a record boundary and ends eight entries later: a
                        // match reads seven more entries and continue adds one, while a miss adds
                        // 7 plus one. For example, with 16 entries the records start at 0 and 8,
                        // and the bound of Length - 2, here 14, stops the loop at 16.
                        for (int _cnt = 0; _cnt < DPResponse.getData.Length - 2; _cnt++)
                        {
                            try
                            {
                                // The customer field is compared with the trimmed CUST_ID, but the
                                // exchange field is compared with EXCHANGE_CD untrimmed.
                                if (DPResponse.getData[_cnt].ToString() == dr["CUST_ID"].ToString().Trim())
                                {
                                    if (DPResponse.getData[_cnt + 1].ToString() == dr["EXCHANGE_CD"].ToString())
                                    {
                                        if (custId == dr["TRADE_PERMISSION"].ToString())
                                        {
                                            // The fields of a record come in this order: customer,
                                            // exchange, option type code, date, strike, trigger
                                            // price, premium and quantity.
                                            string cust = DPResponse.getData[_cnt];
                                            string exch = DPResponse.getData[_cnt += 1];
                                            // The one-letter type code becomes the word that
                                            // GetDescription switches on.
                                            string type = nullCheckOption(DPResponse.getData[_cnt += 1]);
                                            string date = DPResponse.getData[_cnt += 1];
                                            string strike = DPResponse.getData[_cnt += 1];
                                            string trgprice = DPResponse.getData[_cnt += 1];
                                            string premi = DPResponse.getData[_cnt += 1];
                                            string quantity = DPResponse.getData[_cnt += 1];

                                            DPResponse.lisData.Add(new CAData
                                                {
                                                    scriptname = cust,
                                                    exchange = exch,
                                                    Type = type,
                                                    date = date,
                                                    strike = strike,
                                                    trgprice = trgprice,
                                                    premiumtype = premi,
                                                    quantity = quantity,
                                                    Value = GetDescription(type, strike, trgprice, premi, date)

                                                });
                                            continue;
                                        }
                                    }
                                }
                                _cnt = _cnt + 7;
                            }
                            catch (Exception ex)
                            {

                                GeneralEvents.Reference.Log(this, ex.Message + "-" + ex.StackTrace);
                            }
                        }
                    }
                }
                // Runs even when no record matched, so the identity fields are refreshed on every
                // call that gets this far.
                SetDPValues(gtodTabVisibility, custId, custName, dpClientId, s2KID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Off the UI thread this posts DPValues_exe, which repeats the direct branch below step
        /// for step.
        /// </summary>
        public void SetDPValues(Visibility visibility, string custId, string custName, string DPClientId, string s2KID)
        {
            try
            {
                if (this.Dispatcher.CheckAccess() == false)
                {
                    var thr = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { DPValues_exe(visibility, custId, custName, DPClientId, s2KID); });
                }
                else
                {
                    // For this app id the tab stays collapsed even when the product asks for it to
                    // be visible.
                    if (Constants.AppID == Constants.AppIDs.SFSBullion && visibility == Visibility.Visible)
                        tbdpAlert.Visibility = Visibility.Collapsed;
                    else
                        tbdpAlert.Visibility = visibility;
                    txtCustomerID.Text = custId;
                    txtCustomerName.Text = custName;
                    txtDPClientId.Text = DPClientId;
                    txt2KID.Text = s2KID;
                    // An empty customer id discards the matched rows, and an empty list unbinds
                    // the view rather than binding a list with no items.
                    if (string.IsNullOrEmpty(custId))
                        DPResponse.lisData.Clear();
                    if (DPResponse.lisData.Count != 0)
                        lvDPAlert.ItemsSource = DPResponse.lisData;
                    else
                        lvDPAlert.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Posted form of SetDPValues; change both together.
        /// </summary>
        void DPValues_exe(Visibility visibility, string custId, string custName, string DPClientId, string s2KID)
        {
            if (Constants.AppID == Constants.AppIDs.SFSBullion && visibility == Visibility.Visible)
                tbdpAlert.Visibility = Visibility.Collapsed;
            else
                tbdpAlert.Visibility = visibility;
            txtCustomerID.Text = custId;
            txtCustomerName.Text = custName;
            txtDPClientId.Text = DPClientId;
            txt2KID.Text = s2KID;
            if (string.IsNullOrEmpty(custId))
                DPResponse.lisData.Clear();
            if (DPResponse.lisData.Count != 0)
                lvDPAlert.ItemsSource = DPResponse.lisData;
            else
                lvDPAlert.ItemsSource = null;
        }

        /// <summary>
        /// Maps the one-letter codes C, P and A to the names that GetDescription expects. Any other
        /// value, null included, passes through unchanged and later yields an empty description.
        /// </summary>
        static string nullCheckOption(string Type)
        {
            switch (Type)
            {
                case "C":
                    return "Call European";
                case "P":
                    return "Put European";
                case "A":
                    return "American";
            }
            return Type;
        }

        /// <summary>
        /// Builds the text of a DP alert row from the mapped type, so aler must already be one of
        /// the three names from nullCheckOption or the result is empty. For example, Call European
        /// with strike 100 and old 95 gives the call prefix followed by 100, If LTP 95, Then Submit
        /// on and the date.
        /// </summary>
        public string GetDescription(string aler, string strike, string old, string premi, string date)
        {
            try
            {
                // Only the part before the first space is parsed, under the current culture, and
                // it is reformatted as a two-digit day, a month abbreviation and a two-digit year.
                // An unparsable value is logged and gives an empty description.
                DateTime _dt = Convert.ToDateTime(date.Split(' ')[0]);
                date = string.Format("{0:dd-MMM-yy}", _dt);
                switch (aler)
                {
                    case "Call European":
                        return string.Concat(new string[] { "GTOD CE:", strike, " If LTP ", old, " Then Submit on ", date });
                    case "Put European":
                        return string.Concat(new string[] { "GTOD PE:", strike, " If LTP ", old, " Then Submit on ", date });
                    case "American":
                        return string.Concat(new string[] { "GTOD:", strike, " If LTP ", old, " If Premium ", premi, " Then Submit on ", date });
                    default:
                        return "";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, ex.Message + ex.StackTrace);
                return "";
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnOpenLink != null)
                this.OnOpenLink(WebLinks.LinkPatternFinder, Constants.BrowserOption.Default, string.Empty);
        }

        /// <summary>
        /// Any key press, not only Enter, raises the link request.
        /// </summary>
        private void tBHClick_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.OnOpenLink != null)
                this.OnOpenLink("GTOD", Constants.BrowserOption.Default, string.Empty);
        }

        /// <summary>
        /// Stop is hidden only for a finished non-looping alert, that is when _index equals RemindMe.
        /// Looping alerts always offer Stop.
        /// </summary>
        void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the Stop item keeps whatever visibility it had before.
            MessageAlertTrade alert = (MessageAlertTrade)lvToolAlert.SelectedItem;
            if ((alert != null))
            {
                if (alert._index == alert.RemindMe && !alert.LoopSound)
                    miStopAlert.Visibility = System.Windows.Visibility.Collapsed;
                else
                    miStopAlert.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void SettingChanged()
        {
            try
            {


                // The optimised-confirmation label turns green when buffering is on and red when
                // it is off, with its text taken from the resource strings.
                if (Constants.UserSettings.IsOptimisedConfirmation == true)
                {
                    tblkOptimisedTextVisibility.Text = Pelralix.Properties.Resource.tblkOptimisedText_Collapse;
                    tblkOptimisedTextVisibility.Foreground = new SolidColorBrush(Colors.Green);
                }
                else
                {
                    tblkOptimisedTextVisibility.Text = Pelralix.Properties.Resource.tblkOptimisedText_Visible;
                    tblkOptimisedTextVisibility.Foreground = new SolidColorBrush(Colors.Red);

                }

                // The board is reordered only when the print direction has actually changed: in
                // bottom mode the confirmation box must be the later child, and in top mode the
                // first.
                if (Constants.UserSettings.IsPrintOnBottomMsgBoard == true)
                {
                    // Index 0 means the layout is still in top mode. Both paragraphs are reversed
                    // so the oldest line comes first, then the history box is placed before the
                    // board, and the view scrolls to the newest line at the bottom.
                    if (grdMsgBoardCreated.Children.IndexOf(rtbOrderTradeConfirmation) == 0)
                    {
                        var previousMessages = (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.ToList();
                        (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                        // The reversal is done on the copied list; the paragraph is cleared before
                        // the re-add because an inline can sit in only one collection.
                        previousMessages.Reverse();
                        (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.AddRange(previousMessages);
                        previousMessages = (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.ToList();
                        (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                        previousMessages.Reverse();
                        (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.AddRange(previousMessages);

                        grdMsgBoardCreated.Children.Remove(rtbOrderTradeConfirmation);
                        grdMsgBoardCreated.Children.Remove(rtbOrderTradeConfirmationHistory);
                        var _index = grdMsgBoardCreated.Children.Add(rtbOrderTradeConfirmationHistory);
                        var _index1 = grdMsgBoardCreated.Children.Add(rtbOrderTradeConfirmation);
                        scrollviewerRtb.ScrollToBottom();
                    }
                }
                else if (grdMsgBoardCreated.Children.IndexOf(rtbOrderTradeConfirmation) == 1)
                {
                    // Back to top mode: both paragraphs are reversed so the newest line comes
                    // first, the board is placed before the history box, and the view scrolls to
                    // the top.
                    var previousMessages = (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.ToList();
                    (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                    previousMessages.Reverse();
                    (rtbOrderTradeConfirmation.Document.Blocks.ElementAt(0) as Paragraph).Inlines.AddRange(previousMessages);
                    previousMessages = (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.ToList();
                    (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.Clear();
                    previousMessages.Reverse();
                    (rtbOrderTradeConfirmationHistory.Document.Blocks.ElementAt(0) as Paragraph).Inlines.AddRange(previousMessages);


                    grdMsgBoardCreated.Children.Remove(rtbOrderTradeConfirmation);
                    grdMsgBoardCreated.Children.Remove(rtbOrderTradeConfirmationHistory);
                    var _index = grdMsgBoardCreated.Children.Add(rtbOrderTradeConfirmation);
                    var _index1 = grdMsgBoardCreated.Children.Add(rtbOrderTradeConfirmationHistory);
                    scrollviewerRtb.ScrollToTop();
                }
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
        }



        /// <summary>
        /// Follows new lines only when the view already sits at the bottom, so a user who has
        /// scrolled up keeps their place. Callers append their line first and call this straight
        /// after.
        /// </summary>
        private void UpdateMsgBoardAutoPanning()
        {
            try
            {
                if (Constants.UserSettings != null)
                {
                    // Equal offset and scrollable height mean the view was at its end when the
                    // check ran.
                    if (Constants.UserSettings.IsPrintOnBottomMsgBoard)
                        if (scrollviewerRtb.ScrollableHeight == scrollviewerRtb.VerticalOffset)
                            scrollviewerRtb.ScrollToBottom();
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Body of the auto-panning thread, which repeats four steps: flush, wait for a signal,
        /// sleep the configured interval, then flush again. Acks that arrive during the sleep are
        /// shown together at the next flush. For example, with a 2-second interval, acks at 0, 0.5
        /// and 1.5 seconds all appear at about 2 seconds.
        /// </summary>
        void AutoScrollBottom()
        {
            while (true)
            {
                try
                {
                    // This runs on the worker thread, so the flush is posted to the UI thread and
                    // the loop does not wait for it.
                    if (rtbOrderTradeConfirmation.Dispatcher.CheckAccess() == false)
                    {
                        var thr = rtbOrderTradeConfirmation.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { UpdatemsgBoard(); });
                    }
                    else
                        UpdatemsgBoard();

                    // Blocks until the buffering path calls Set. A Set made during the sleep
                    // leaves the event signalled, so the next wait returns at once, and that extra
                    // pass may find nothing to flush.
                    bool somethingtosee = msgReset.WaitOne();
                    // OptimisedConfirmationInSecs is read on every pass, so a changed setting
                    // applies from the next wait; a value of 0 flushes straight after each signal.
                    Thread.Sleep(1000 * Constants.UserSettings.OptimisedConfirmationInSecs);

                }
                catch (ThreadAbortException)
                {
                    // The abort is re-raised when this handler ends, which leaves the loop and
                    // ends the thread.
                    GeneralEvents.Reference.Log(null, "[MessageBoardControl][AutoScrollBottom]: Aborted the thrAutoPanning");
                }
                catch (Exception ex)
                {
                    Log(ex.ToString());
                }
            }

        }

        /// <summary>
        /// Runs on the UI thread and holds locker while writing, so no ack can be added between the
        /// sort and the Clear below, where it would be lost.
        /// </summary>
        private void UpdatemsgBoard()
        {
            try
            {
                if (rtbOrderTradeConfirmation.Document != null)
                {
                    lock (locker)
                    {
                        // Sort relies on ExchAckMsgString's own comparison.
                        lisrtExMsg.Sort();
                        if (lisrtExMsg.Count > 0)
                        {
                            // Lines are written in sorted order. In top mode each one goes before
                            // the current first inline, so sorted a, b, c read c, b, a from the
                            // top.
                            for (int i = 0; i < lisrtExMsg.Count; i++)
                            {
                                Run obj1 = new Run(lisrtExMsg[i].AckInfo);
                                obj1.Foreground = lisrtExMsg[i].ForColor;
                                if (obj1 != null)
                                {
                                    // The stamp was added when the ack was buffered; only the line
                                    // break is added here.
                                    obj1.Text = obj1.Text + Environment.NewLine;
                                    if (Constants.UserSettings != null && Constants.UserSettings.IsPrintOnBottomMsgBoard)
                                    {
                                        paragraph_Inlines.Add(obj1);
                                        UpdateMsgBoardAutoPanning();
                                    }
                                    else
                                    {
                                        paragraph_Inlines.InsertBefore(paragraph_Inlines.FirstInline, obj1);
                                    }
                                }
                            }
                            // Emptied only after every line has been written, still inside the
                            // lock.
                            lisrtExMsg.Clear();
                        }

                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.Log(null, "Exception" + e.ToString());

            }
        }

        /// <summary>
        /// Posts at Normal priority and does not wait; otherwise it makes the same write as the
        /// two-argument overload.
        /// </summary>
        public void InsertInOrderConfirmationBoard(string text, Brush foreColor, bool isExchangeConfirmation)
        {
            try
            {
                if (rtbOrderTradeConfirmation.Dispatcher.CheckAccess() == false)
                {
                    var thr = rtbOrderTradeConfirmation.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { Push(text, foreColor); });
                }
                else
                {
                    Push(text, foreColor);
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        public void InsertInOrderConfirmationBoardNew(string text, Brush foreColor, bool isExchangeConfirmation)
        {
            try
            {
                // Only exchange confirmations are buffered, and only while the optimised setting
                // is on; everything else goes straight to the board through the two-argument
                // overload.
                if (Constants.UserSettings.IsOptimisedConfirmation & isExchangeConfirmation)
                {
                    lock (locker)
                    {
                        ExchAckMsgString newAckMsg = new ExchAckMsgString();
                        // The exchange-time stamp is taken now, so batched lines keep their
                        // arrival times rather than the flush time.
                        newAckMsg.AckInfo = Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text;
                        newAckMsg.ForColor = foreColor;
                        ExchAckMsgString tmpMsg = newAckMsg;
                        lisrtExMsg.Add(tmpMsg);

                    }
                    // Set outside the lock. The waiting thread then sleeps its interval before
                    // flushing, so more acks can join the batch.
                    msgReset.Set();
                }
                else
                {
                    InsertInOrderConfirmationBoardNew(text, foreColor);

                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        private void PushTradeConfirmation(string text, Brush foreColor)
        {
            try
            {
                // Each line becomes its own zero-margin paragraph in fdTradeConfirmation, rather
                // than a run in a shared paragraph.
                Paragraph para = new Paragraph();
                para.Margin = new Thickness(0);
                Run obj1 = new Run(Constants.ExchangeTime.ToString("HH:mm:ss") + " - " + text + Environment.NewLine);
                obj1.Foreground = foreColor;
                para.Inlines.Add(obj1);
                // With IsMsgScrollToEnd off, the newest line goes first and the view scrolls to
                // the top. An empty document needs Add, because InsertBefore needs an existing
                // block.
                if (!Constants.UserSettings.IsMsgScrollToEnd)
                {
                    if (fdTradeConfirmation.Blocks.FirstBlock == null)
                        fdTradeConfirmation.Blocks.Add(para);
                    else
                        fdTradeConfirmation.Blocks.InsertBefore(fdTradeConfirmation.Blocks.FirstBlock, para);
                    svTradeConfirmation.ScrollToHome();
                }
                else
                {
                    fdTradeConfirmation.Blocks.Add(para);
                    svTradeConfirmation.ScrollToEnd();
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.OnOpenUserSettings != null)
                this.OnOpenUserSettings();
        }

        public void SetVisibilityForComoditySepration()
        {
            try
            {

                // Each of the three app ids sets all three commodity tabs; any other id leaves
                // them as they were.
                if (Constants.AppID == Constants.AppIDs.TTTrader)
                {
                    tiComm.Visibility = Visibility.Visible;
                    tiFX.Visibility = Visibility.Visible;
                    tiBullion.Visibility = Visibility.Visible;
                }
                else if (Constants.AppID == Constants.AppIDs.MCX)
                {
                    tiComm.Visibility = Visibility.Visible;
                    tiFX.Visibility = Visibility.Visible;
                    tiBullion.Visibility = Visibility.Collapsed;
                }
                else if (Constants.AppID == Constants.AppIDs.SFSBullion)
                {
                    tiComm.Visibility = Visibility.Collapsed;
                    tiFX.Visibility = Visibility.Collapsed;
                    tiBullion.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }

        private void rtbTradeConfirmation_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same Ctrl-wheel zoom as the other boxes, kept between about 5 and 20 in steps of
            // 0.5.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    if (rtbTradeConfirmation.FontSize < 20)
                        rtbTradeConfirmation.FontSize += .5;
                }
                if (e.Delta < 0)
                {
                    if (rtbTradeConfirmation.FontSize > 5)
                        rtbTradeConfirmation.FontSize -= .5;
                }
            }
        }
    }
}
