using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    // TodaysEvents' fields, constructor, ticker and handlers.
    public partial class TodaysEvents : UserControl
    {
        public delegate void OpenNEWindow(NewsNeventsModuleType subWindow);
        public event OpenNEWindow OnWindowOpen;
        public DateTime EventsResponsedt;
        public bool IsEventsReconnect = false;
        private static TodaysEvents _TodaysEvents;
        private static string tempTopFiveMaxrows = "";
        private static List<string> EventsReceivedList;
        private bool isContinue;
        private const double SCROLL_SPEED = 30;
        private Thread threadEvents;
        private TextBlock txte = new TextBlock();
        private TextBox txts = new TextBox();

        public TodaysEvents()
        {
            InitializeComponent();
            _TodaysEvents = this;
            EventsResponsedt = CConstants.DefaultDate; IsEventsReconnect = false;
        }

        public static TodaysEvents Reference
        {
            get { return _TodaysEvents; }
        }

        public void DisableFlashNews(bool value = false)
        {
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (value == true)
                    {
                        canvasAllNews.IsEnabled = false;
                    }
                    else
                    {
                        canvasAllNews.IsEnabled = true;
                        canvasAllNews_MouseLeave(null, null);
                    }
                    isContinue = value;
                }));
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        /// <summary>
        /// Returns null when the record is null, empty or has a non-numeric type code. Field 1 is
        /// the headline and field 2 a column count; every case currently builds the same prefix
        /// except 21 to 24.
        /// </summary>
        private string GetFlashNewsTextBlock(string[] lstSplitedData, string oldNEData)
        {
            string str = null; int data = 0;
            try
            {
                if (lstSplitedData != null)
                {
                    if (!string.IsNullOrEmpty(oldNEData))
                    {
                        if (int.TryParse(lstSplitedData[0], out data) == false)
                            return str;
                        // Field 2 must parse as an integer here; a non-numeric value throws and
                        // the catch returns null.
                        string headline = lstSplitedData[1]; int NoOfColumns = Convert.ToInt32(lstSplitedData[2]);
                        switch (data)
                        {
                            case 13:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                            case 2:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                            case 21:
                            case 22:
                            case 23:
                            case 24:
                                str = String.Concat("One Day voilation", headline, CConstants.INVESTOR_GROUP, lstSplitedData[2], CConstants.EventsListCorporateActions);
                                break;
                            case 9:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                            case 10:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                            case 19:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                            case 26:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                            default:
                                str = headline + CConstants.Hyphen + lstSplitedData[2] + CConstants.EventsListCorporateActions;
                                break;
                        }
                        if (NoOfColumns == 0)
                        {
                            str = str + CConstants.NULLVALUE;
                        }
                        else
                        {
                            // Finds the third '|' so the description is everything after the first
                            // three fields. For "9|Hdr|1|Desc|" the third '|' is at index 7, Count
                            // is 8, and the length 13 - 8 - 1 = 4 gives "Desc", dropping the
                            // trailing character.
                            var firstOrDefault = oldNEData
                                .Select((ch, index) => new { Character = ch, Index = index })
                                .Where(x => x.Character == '|')
                                .Skip(2)
                                .FirstOrDefault();
                            int Count = firstOrDefault != null ? firstOrDefault.Index + 1 : -1;
                            int idEndIndex = oldNEData.Length;
                            string strDesc = oldNEData.Substring(Count, idEndIndex - Count - 1);
                            str = str + strDesc;
                        }
                    }
                }
                return str;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
                return str;
            }
        }

        /// <summary>
        /// Runs on the UI thread via BeginInvoke: redraws every entry, then starts a new background
        /// scroll thread. isContinue is cleared before the start so the thread's loop does not exit
        /// at once.
        /// </summary>
        public void Top5FlashNews()
        {
            try
            {
                if (EventsReceivedList != null)
                {
                    DispatcherOperation dop = canvasAllNews.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        canvasAllNews.Children.Clear();
                        foreach (string NewsText in EventsReceivedList)
                        {
                            GenerateEvents(NewsText);
                        }
                        if (isContinue == true) isContinue = false;
                        threadEvents = new Thread(timer_Elapsed);
                        threadEvents.IsBackground = true;
                        threadEvents.Start();
                    }));
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        private void RestartFlashNews()
        {
            // Setting isContinue first makes the running scroll loop exit, so the Join below can
            // return.
            isContinue = true;
            if (txte != null)
            {
                txte.Text = "";
            }
            if (threadEvents != null)
            {
                // This runs on the UI thread, which blocks until the scroll thread notices
                // isContinue and finishes its current 300 ms sleep.
                threadEvents.Join();
            }
            Top5FlashNews();
            if (isContinue == true)
                isContinue = false;
        }

        /// <summary>
        /// All headlines are appended as hyperlinks to the single shared txte; only the first call
        /// adds it to the canvas and places it a full work-area width to the left.
        /// </summary>
        private void GenerateEvents(string res)
        {
            Run run = new Run(res + CConstants.EventsListUILabel2);
            Hyperlink hlink = new Hyperlink(run);
            hlink.Click += new RoutedEventHandler(link_Click);
            hlink.Tag = null;
            hlink.SetResourceReference(Hyperlink.ForegroundProperty, "LinkForeground");
            hlink.Inlines.Add(run);

            txte.Inlines.Add(hlink);
            if (canvasAllNews.Children.Count == 0)
            {
                txte.FontSize = 13;
                txte.FontWeight = FontWeights.Bold;
                txte.FontStyle = FontStyles.Normal;
                canvasAllNews.Children.Add(txte);
                canvasAllNews.Width = SystemParameters.WorkArea.Width - 300;
                Canvas.SetTop(txte, 5);
                Canvas.SetLeft(txte, -SystemParameters.WorkArea.Width);
            }
        }

        //Events: News Details Data Run
        private void link_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked hyperlink's first Run text is compared case-insensitively with the
                // known list labels; no match leaves subWindow at 0 and nothing opens.
                if (!string.IsNullOrEmpty(((Run)((Hyperlink)e.OriginalSource).Inlines.FirstInline).Text))
                {
                    string headLine = ((Run)((Hyperlink)e.OriginalSource).Inlines.FirstInline).Text;
                    NewsNeventsModuleType subWindow = (NewsNeventsModuleType)0;
                    if (headLine.ToLower().Equals(CConstants.EventsUiEvents.ToLower()))
                        subWindow = NewsNeventsModuleType.UIEvents;
                    else if (headLine.ToLower().Equals(CConstants.EventsListSME.ToLower()))
                        subWindow = NewsNeventsModuleType.SME;
                    else if (headLine.ToLower().Equals(CConstants.EventsListIPO.ToLower()) || headLine.ToLower().Equals(CConstants.EventsListIPOstring.ToString().ToLower()))
                        subWindow = NewsNeventsModuleType.IPO;
                    else if (headLine.ToLower().Equals(CConstants.EventsListDeals.ToString().ToLower()))
                        subWindow = NewsNeventsModuleType.Deals;
                    // Zero means no category matched, so the event is raised only for a recognised
                    // headline with a subscriber.
                    if (subWindow > 0 && OnWindowOpen != null)
                        OnWindowOpen(subWindow);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        /// <summary>
        /// Background loop: every 300 ms it queues one 30-pixel step on the UI thread at Background
        /// priority, until isContinue becomes true.
        /// </summary>
        public void timer_Elapsed()
        {
            while (isContinue == false)
            {
                DispatcherOperation dop = canvasAllNews.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(LeftToRight));
                Thread.Sleep(300);
            }
        }

        public void timer_Elapsed1()
        {
            while (isContinue == false)
            {
                DispatcherOperation dop = canvasAllNews.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(RightToLeft));
                Thread.Sleep(300);
            }
        }

        public void StopFlashNews()
        {
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    // Stop the loop before joining; otherwise Join would wait forever.
                    isContinue = true;
                    if (threadEvents != null)
                    {
                        threadEvents.Join();
                    }
                    canvasAllNews.Children.Clear();
                    // Throws if no message has been received yet, since the list is still null;
                    // the catch only logs it.
                    EventsReceivedList.Clear();
                    txte.Text = string.Empty;
                }));
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        private void wnd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Window temp = Window.GetWindow(this) as Window;
                if (temp == null)
                    return;
                temp.DragMove();
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        private void canvasAllNews_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Middle)
            {
                if (threadEvents.IsAlive)
                {
                    // Middle click toggles scrolling: it stops a running thread, or starts a new
                    // one when none is alive.
                    isContinue = true; threadEvents.Abort(); threadEvents.Join();
                }
                else if (!threadEvents.IsAlive)
                {
                    isContinue = false;
                    threadEvents = new Thread(timer_Elapsed);
                    threadEvents.IsBackground = true;
                    threadEvents.Start();
                }
            }
        }

        private void canvasAllNews_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (threadEvents != null)
                {
                    // Hovering stops the scroll thread; MouseLeave starts a new one, which
                    // together gives the pause on hover.
                    if (canvasAllNews.IsMouseOver)
                    {
                        if (threadEvents.IsAlive)
                        {
                            isContinue = true; threadEvents.Abort(); threadEvents.Join();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        private void canvasAllNews_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (threadEvents != null)
                {
                    // Only starts a thread when a previous one exists and is no longer alive, so
                    // the ticker is never restarted before Top5FlashNews has run once.
                    if (!threadEvents.IsAlive)
                    {
                        isContinue = false;
                        threadEvents = new Thread(timer_Elapsed);
                        threadEvents.IsBackground = true;
                        threadEvents.Start();
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        private void LeftToRight()
        {
            try
            {
                // Once the text has moved fully off the left edge it wraps to x = 1000. With steps
                // of 30 pixels every 300 ms this is about 100 pixels per second.
                if (Canvas.GetLeft(txte) < -txte.ActualWidth)
                {
                    Canvas.SetLeft(txte, 1000);
                }
                else
                {
                    Canvas.SetLeft(txte, Canvas.GetLeft(txte) - SCROLL_SPEED);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }

        private void RightToLeft()
        {
            try
            {
                if (Canvas.GetLeft(txts) < -txts.ActualWidth)
                {
                    Canvas.SetLeft(txts, 1000);
                }
                else
                {
                    Canvas.SetLeft(txts, Canvas.GetLeft(txts) - SCROLL_SPEED);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }
    }
}
