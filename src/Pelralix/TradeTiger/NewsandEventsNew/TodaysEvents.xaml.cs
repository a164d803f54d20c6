/*
 * Builds the request for today's events and turns the delimited reply into event entries for
 * display. getRequest fills a NewEvents message with fixed codes and serializes it through
 * TraderSocket.ToString. UpdateData takes the split reply, keeps the first parsed response time,
 * cuts the event payload from a computed offset, and splits it into records on '$' and fields on
 * '|'. The formatted records are stored both as one joined string and as a list. When data[11] is
 * 1, the method either refreshes the top five on reconnect or restarts flash news through the
 * dispatcher.
 */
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
    public partial class TodaysEvents : UserControl
    {
        /// <summary>
        /// Items is left null and the other fields get fixed codes, so every call returns the same
        /// serialized message.
        /// </summary>
        public static string getRequest()
        {
            NewEvents str = new NewEvents();
            str.Items = null;
            str.MsgID = "506";
            str.MsgSize = Convert.ToString(18);
            str.RequestType = "1340";
            str.ScripCode = "1340";
            str.Exchange = "1340";
            return TraderSocket.ToString(str);
        }

        public void UpdateData(string[] data)
        {
            try
            {
                if (data != null)
                {
                    // A reply with fewer than 13 fields throws here, and the catch below logs it.
                    int itemlen = Convert.ToInt32(data[11]);
                    // The time is set only while it still holds the default, so later replies keep
                    // the first parsed time.
                    if (EventsResponsedt == CConstants.DefaultDate)
                        EventsResponsedt = DateTime.ParseExact(data[6], CConstants.NEWS_NEVENT_DATETIME_FORMAT, CultureInfo.InvariantCulture);
                    string eventdata = TStrings.GetField(CConstants.LEFTDELIMITEDVALUE, data);
                    int strlength1 = eventdata.Length;
                    int strlength2 = 0;
                    // strlength2 is where the payload starts. It stays 0 unless data[12] is 18. In
                    // that case it is the position of data[13] plus 15 when data[13] is positive,
                    // or plus 2 otherwise. If data[13] is not found, IndexOf gives -1, so the
                    // start becomes 14 or 1.
                    if (Convert.ToInt32(data[12]) == 18)
                    {
                        if (Convert.ToInt64(data[13]) > 0)
                        {
                            strlength2 = eventdata.IndexOf(data[13]) + 15;
                        }
                        else
                        {
                            strlength2 = eventdata.IndexOf(data[13]) + 2;
                        }
                    }
                    // The list is replaced on each call, so it holds only the current reply's
                    // events.
                    EventsReceivedList = new List<string>();
                    if (Convert.ToInt32(data[8]) != 0)
                    {
                        // For example, a payload of "a|b$c|d" gives two records, which become
                        // ["a","b"] and ["c","d"].
                        string[] NewsEvents = eventdata.Substring(strlength2, strlength1 - strlength2).Split('$');
                        string strlatestEvents = null;
                        foreach (string NewsText in NewsEvents)
                        {
                            // strlatestEvents starts as null, and += treats null as empty. Each
                            // record is formatted twice: once for the joined string and once for
                            // the list.
                            strlatestEvents += GetFlashNewsTextBlock(NewsText.Split('|'), NewsText) + CConstants.EventsListUI;
                            EventsReceivedList.Add(GetFlashNewsTextBlock(NewsText.Split('|'), NewsText));
                        }
                        tempTopFiveMaxrows = strlatestEvents;
                    }
                    else
                    {
                        EventsReceivedList.Add(CConstants.NULLVALUE);
                    }
                    // On reconnect, Top5FlashNews runs on the calling thread. Otherwise,
                    // Dispatcher.Invoke runs RestartFlashNews on the UI thread and blocks until it
                    // finishes.
                    if (itemlen == 1)
                    {
                        if (IsEventsReconnect)
                        {
                            Top5FlashNews();
                            IsEventsReconnect = false;
                            if (isContinue == true)
                                isContinue = false;
                        }
                        else Dispatcher.Invoke(new Action(RestartFlashNews));
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.AppendLogMassages(this, Ex.GetFullException());
            }
        }
    }
}
