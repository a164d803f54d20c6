/*
 * Keeps a process-wide list of earnings quarters built from feed replies, plus the request that
 * asks for them. SendRequest serializes a news request of message type 19 to XML. UpdateQuarter
 * later takes the reply as a string array, parses up to twelve quarter entries into QtrData and,
 * when the reply's response flag is 1, raises the news-response event and rebuilds the distinct
 * key list. FindQtrStartMonth turns a coded period into month-range text using the table the
 * static constructor fills. Errors in both public methods are logged rather than thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public static class EarningsQuarter
    {
        /// <summary>
        /// Public and mutable; entries are only appended, one per distinct QtrKey, and never
        /// removed here.
        /// </summary>
        public static ObservableCollection<EarningQtr> QtrData = new ObservableCollection<EarningQtr>();
        /// <summary>
        /// Distinct quarter keys, replaced as a whole each time UpdateAvailableQuarters runs with a
        /// non-empty QtrData.
        /// </summary>
        private static ObservableCollection<string> _quartersData = new ObservableCollection<string>();
        /// <summary>
        /// Maps a period code to its month range; filled once by the static constructor and read by
        /// FindQtrStartMonth.
        /// </summary>
        private static Dictionary<string, string> QtrDict;
        #region Constructors
        static EarningsQuarter()
        {
            var qtrDict = new Dictionary<string, string>();
            qtrDict.AddIfNotExists("A", "Apr - Jun");
            qtrDict.AddIfNotExists("J", "Jul - Sep");
            qtrDict.AddIfNotExists("O", "Oct - Dec");
            qtrDict.AddIfNotExists("JM", "Jan - Mar");

            QtrDict = qtrDict;
        }
        #endregion

        #region Public Method
        public static void UpdateQuarter(string[] data)//new API method used to update the quarter
        {
            try
            {
                if (data != null)
                {
                    // Index 11 holds the flag tested below and index 12 the message type; an array
                    // with fewer than 13 elements throws on these reads, which the catch logs.
                    int NewsResponse = Convert.ToInt32(data[11]);  
                    int qtrSinceCount = 13;
                    //Quarter Updation
                    if (Convert.ToInt32(data[12]) == 19)
                    {
                    // Reads slots 13 through 24; slots past the array's end and blank slots are
                    // skipped, so shorter replies still work.
                    for (int i = qtrSinceCount; i < qtrSinceCount + 12; i++)
                    {
                        if (i < data.Count())
                        {
                            if (!string.IsNullOrWhiteSpace(data[i]))
                            {
                                EarningQtr thisQtr = new EarningQtr();
                                // Each slot is comma-separated: key, coded period, then a third
                                // value copied as is.
                                string[] qtrBasket = data[i].Split(',');

                                thisQtr.QtrKey = qtrBasket[0];
                                // An entry with two parts sets QYear only and leaves QMYear unset.
                                if (qtrBasket.Count() > 1)
                                {
                                    thisQtr.QYear = FindQtrStartMonth(qtrBasket[1]);
                                    if (qtrBasket.Count() > 2)
                                        thisQtr.QMYear = qtrBasket[2].ToString();
                                }
                                    // First entry for a key wins; a later entry with the same key
                                    // is dropped even if its period differs, including across
                                    // calls, since QtrData persists.
                                    if (!QtrData.Any(c => c.QtrKey == thisQtr.QtrKey))
                                {
                                    QtrData.Add(thisQtr);
                                }
                            }
                        }
                    }

                    // The distinct key list is rebuilt only when the flag is 1; otherwise new
                    // entries stay in QtrData without reaching _quartersData.
                    if (NewsResponse == 1)
                    {
                        GeneralEvents.Reference.OnNewsResponseReceived("News Response", "Sucess");
                        UpdateAvailableQuarters();
                    }
                }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogPriceStats("Error in UpdateQuarter method of EarningsQrts : ", ex.ToString());
            }
        }

        private static void UpdateAvailableQuarters()//new method added to update the quarter
        {
            try
            {
                if (QtrData != null)
                {
                    if (QtrData.Count() > 0)
                    {
                        // An empty QtrData leaves the previous list in place.
                        _quartersData = new ObservableCollection<string>(QtrData.Select(q => q.QtrKey).Distinct());
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogPriceStats("Error in UpdateAvailableQuarters method of EarningsQrts : ", ex.ToString());
            }

        }

        /// <summary>
        /// Splits on '-' and looks up the first part; for example "J-X" gives "Jul - Sep-X". Null,
        /// blank or unknown codes give an empty string.
        /// </summary>
        private static string FindQtrStartMonth(string qtrVal)
        {
            string _retVal = string.Empty;
            if (string.IsNullOrWhiteSpace(qtrVal) == false)
            {
                if (QtrDict.ContainsKey(qtrVal.Split('-')[0]))
                {
                    _retVal = QtrDict[qtrVal.Split('-')[0]] + "-" + qtrVal.Split('-')[1];
                }
            }

            return _retVal;
        }
        #endregion

        #region RequestGeneration

        public static string SendRequest()
        {
            string request = string.Empty;
            try
            {
                NewEvents newEventRequest = new NewEvents();
                newEventRequest.NewEvent = new List<NewEvent>();
                newEventRequest.RequestType = "News";
                newEventRequest.MsgId = 506.ToString();
                newEventRequest.MsgType = 19.ToString();
                newEventRequest.Exchange = "E";
                newEventRequest.TranscationType = "I";
                // Only the fixed header fields are set; the NewEvent list is left empty.
                request = Serializer.XMLSerialize(newEventRequest);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.LogPriceStats("Error in Sendrequest of EarningsQrts : ", ex.ToString());
                // On failure the caller gets the empty string set above.
                return request;
            }
            return request;
        }

        #endregion
    }
}
