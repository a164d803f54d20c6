/*
 * Scrolls the day's cue notes across a canvas as a single ticker line. LoadTodayCue filters the
 * cues, and LoadScroller joins them into one TextBlock placed on the canvas. DisplayTodaysAction
 * starts a background thread that every 300 ms queues MoveTicker on the dispatcher to shift the
 * text 20 pixels left, wrapping it back to the right edge. Moving the mouse over the canvas stops
 * that thread, and leaving the canvas starts a new one. Cue updates reload the list on the UI
 * thread and rebuild the text in place without resetting its position.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for UCTodayAction.xaml
    /// </summary>
    public partial class UCTodayAction : UserControl
    {
        #region *** Constants and Members ***
        /// <summary>
        /// Pixels moved per step; with the 300 ms sleep in tTodaysAction that is about 67 pixels
        /// per second.
        /// </summary>
        const double moveSpeed = 20;
        /// <summary>
        /// Polled by tTodaysAction on each pass; true ends its loop.
        /// </summary>
        bool stopTickerMovement;

        TextBlock tickerTextBlock = new TextBlock();

        /// <summary>
        /// The mouse handlers use this thread's IsAlive state to decide whether to stop it or start
        /// a new one.
        /// </summary>
        Thread backgroundThread;

        /// <summary>
        /// Static, so every instance shares one list and the last constructor or cue update to
        /// assign it wins.
        /// </summary>
        static List<string> todaysCueList;
        #endregion *** Constants and Members ***

        #region *** Constructor ***
        /// <summary>
        /// Initializes a new instance of the <see cref="UCTodayAction"/> class.
        /// </summary>
        public UCTodayAction()
        {
            InitializeComponent();
            // The empty list is replaced at once by LoadTodayCue's result, which is null if
            // loading fails.
            todaysCueList = new List<string>();
            todaysCueList = LoadTodayCue();
            StockViewCoreData.OnTodaysCueUpdate += new OnTodaysCueUpdateHandler(OnTodaysCueUpdate);
        }
        #endregion *** Constructor ***
        #region *** Controls Events ***
        /// <summary>
        /// Displays the todays action.
        /// </summary>
        public void DisplayTodaysAction()
        {
            try
            {
                // A null list means loading failed, and then nothing is shown or started.
                if (todaysCueList != null)
                {
                    DispatcherOperation temp = canvasTodaysAction.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Clearing the canvas makes LoadScroller re-add and restyle the text block
                        // and put it back at its starting position.
                        canvasTodaysAction.Children.Clear();

                        LoadScroller();

                        if (stopTickerMovement)
                        {
                            stopTickerMovement = false;
                        }

                        // A new thread is started on each call; IsBackground keeps it from holding
                        // the process open at exit.
                        backgroundThread = new Thread(tTodaysAction);
                        backgroundThread.IsBackground = true;
                        backgroundThread.Start();
                    }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Ts the todays action.
        /// </summary>
        public void tTodaysAction()
        {
            try
            {
                while (true)
                {
                    if (stopTickerMovement == true)
                    {
                        break;
                    }

                    // The thread never touches the TextBlock itself; each step is queued at
                    // Background priority, so input and rendering run ahead of it.
                    DispatcherOperation temp = canvasTodaysAction.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                             {
                                 MoveTicker();
                             }));
                    Thread.Sleep(300);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Moves the ticker text to the left and wraps it back to the right edge.
        /// </summary>
        private void MoveTicker()
        {
            try
            {
                // Wraps once the text's right end has passed the canvas's left edge. Example: on
                // the first step left is -PrimaryScreenWidth, so text narrower than the screen
                // jumps straight to the right edge, while wider text keeps moving left.
                if (Canvas.GetLeft(tickerTextBlock) < -tickerTextBlock.ActualWidth)
                {
                    Canvas.SetLeft(tickerTextBlock, canvasTodaysAction.Width);
                }
                else
                {
                    Canvas.SetLeft(tickerTextBlock, Canvas.GetLeft(tickerTextBlock) - moveSpeed);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Loads the scroller.
        /// </summary>
        private void LoadScroller()
        {
            try
            {
                tickerTextBlock.Text = string.Empty;
                string tempString = string.Empty;
                if (todaysCueList.Count > 0)
                {
                    foreach (string tempOtherList in todaysCueList)
                    {
                        string droppedString = string.Empty;
                        // Doubled quote characters in a cue are collapsed to one.
                        if (tempOtherList.Contains("\"\""))
                        {
                            droppedString = tempOtherList.Replace("\"\"", @"""");
                        }
                        else
                        {
                            droppedString = tempOtherList;
                        }
                        // Example: cues "A" and "B" build "A  -  B  -  ", and the cut below leaves
                        // "A  -  B".
                        tempString = string.Concat(tempString, droppedString + "  -  ");
                    }
                    // Cuts the text at the last '-', which drops the trailing separator.
                    tempString = tempString.Substring(0, tempString.LastIndexOf('-')).Trim();
                }
                else
                {
                    // An empty filtered list shows Constants.todayCuetext instead.
                    tempString = Constants.todayCuetext;
                }
                // Setting Text to empty above cleared the previous inlines, so the block holds
                // only this string.
                tickerTextBlock.Inlines.Add(tempString);
                // Styling and placement happen only when the block is not yet on the canvas, so a
                // cue update keeps the current scroll position.
                if (canvasTodaysAction.Children.Count == 0)
                {
                    tickerTextBlock.FontSize = 13;
                    tickerTextBlock.FontFamily = Utility.GetDefaultFont();
                    tickerTextBlock.Foreground = ((System.Windows.Media.SolidColorBrush)Application.Current.FindResource(Constants.BrushLabelForeground));
                    tickerTextBlock.TextAlignment = TextAlignment.Center;
                    int add = canvasTodaysAction.Children.Add(tickerTextBlock);
                    // The canvas is as wide as the primary screen, and that width is where
                    // MoveTicker puts wrapped text.
                    canvasTodaysAction.Width = SystemParameters.PrimaryScreenWidth;
                    Canvas.SetTop(tickerTextBlock, 3);
                    Canvas.SetLeft(tickerTextBlock, -SystemParameters.PrimaryScreenWidth);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Canvases the ticker_ mouse move.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void canvasTodaysAction_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (backgroundThread != null)
                {
                    // Only when the pointer is over the canvas is the flag set and the thread
                    // aborted; Join waits for the thread to end before the handler returns.
                    if (canvasTodaysAction.IsMouseOver)
                    {
                        if (backgroundThread.IsAlive)
                        {
                            stopTickerMovement = true;
                            backgroundThread.Abort();
                            backgroundThread.Join();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }


        /// <summary>
        /// Canvases the ticker_ mouse leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void canvasTodaysAction_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (backgroundThread != null)
                {
                    // Starts a new thread only when the last one has ended and DisplayTodaysAction
                    // created one before; a running thread is left alone.
                    if (!backgroundThread.IsAlive)
                    {
                        stopTickerMovement = false;
                        backgroundThread = new Thread(tTodaysAction);
                        backgroundThread.IsBackground = true;
                        backgroundThread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }
        }
        #endregion *** Controls Events ***
        #region *** Events ******
        /// <summary>
        /// Called when [todays cue update].
        /// </summary>
        private void OnTodaysCueUpdate()
        {
            // LoadScroller changes UI elements, so the reload runs on the dispatcher; a null
            // result keeps the old list.
            DispatcherOperation temp = Dispatcher.BeginInvoke(new Action(() =>
            {
                List<string> updatedCueList = LoadTodayCue();
                if (updatedCueList != null)
                {
                    todaysCueList = updatedCueList;
                    LoadScroller();
                }
            }));
        }

        /// <summary>
        /// Loads the today cue.
        /// </summary>
        private List<string> LoadTodayCue()
        {
            try
            {
                // Keeps active cues with CueTypeId 3 whose InitDateTime time of day is after the
                // time of day of Constants.ExchangeTime, and returns their CueNote texts.
                return StockViewCoreData.Reference.GetTodaysCue()
                    .Where(cue => cue.IsActive == true && cue.CueTypeId == 3 && cue.InitDateTime.TimeOfDay > Constants.ExchangeTime.TimeOfDay)
                    .Select(cue =>
                    {
                        return cue.CueNote;
                    })
                    .ToList<string>();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage(this, ex.ToString());
            }

            // Reached only after an exception; callers treat null as "keep what is there".
            return null;
        }

        #endregion *** Events *****
    }
                
}
