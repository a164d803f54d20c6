/*
 * Keeps an in-memory set of corporate action records: SerailizeCorporateAction collects them from
 * download packets, drops duplicates and writes the set to tmp.dat under the AllScripCA folder
 * once the expected total has arrived. DeserializeCorporateAction reloads that file into the same
 * static list, and GetData reads from it for per-scrip lookups. GetAllAvailableCA copies the
 * records that match one probe entry per exchange into a private list, and ReturnFactor multiplies
 * the factors in that list. RequestCorporateAction builds the request string that starts a
 * download and also triggers the merge. All state lives in shared static lists and counters with
 * no locking, so these calls must not run at the same time.
 */
using FeedStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Xceed.Zip;
using Xceed.FileSystem;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public static partial class CorporateActionHolder
    {
        /// <summary>
        /// Holds every unique record that has been downloaded or loaded from tmp.dat;
        /// DeserializeCorporateAction replaces this reference rather than adding to it.
        /// </summary>
        public static List<CorporateActionDerived> lstCADerived = new List<CorporateActionDerived>();
        /// <summary>
        /// Filled only by GetAllAvailableCA and read only by ReturnFactor.
        /// </summary>
        private static List<CorporateActionDerived> lstServerCorporateActionRecords = new List<CorporateActionDerived>();
        /// <summary>
        /// Records newly added during the current download cycle; it is cleared when the cycle
        /// completes.
        /// </summary>
        public static List<CorporateActionDerived> lstCADerivedTmp = new List<CorporateActionDerived>();

        /// <summary>
        /// Running sum of the per-packet counts in data[9], compared with the total in data[8] to
        /// detect the last packet.
        /// </summary>
        public static int NoOfRecordDownloaded = 0;
        public static int NoOfRecordDownloadedWithDuplicate = 0;
        /// <summary>
        /// Counts packets whose parsing stopped early on a short record; it is only ever
        /// incremented here.
        /// </summary>
        static int Sync = 0;
        public static void displayCA()
        {
            GeneralEvents.Reference.Message(null, "key123");
            for (int i = 0; i < lstCADerived.Count; i++)
            {
                GeneralEvents.Reference.Message(null, "key123  " + lstCADerived[i].InstrumentType + " " + lstCADerived[i].CAAnnouncmentDate + " " + lstCADerived[i].Exchange);
            }
        }

        /// <summary>
        /// Multiplies the DerivedFactor of every merged record that matches the exchange and CoID,
        /// so factors 0.5 and 0.8 give 0.4. No match gives 1, while an empty merged list gives 0.
        /// </summary>
        public static decimal ReturnFactor(string exchange, string scripName)
        {
            decimal decFactor = 1;
            try
            {
                if (lstServerCorporateActionRecords.Count == 0)
                    return 0;

                foreach (float decCAFactor in lstServerCorporateActionRecords.Where(i => i.Exchange == exchange && i.CoID == scripName).Select(i => i.DerivedFactor))
                {
                    decFactor = Convert.ToDecimal(decCAFactor) * decFactor;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.Error("CORPORATEHOLDER ERROR", e.ToString());
            }

            return decFactor;
        }
        public static void SerailizeCorporateAction(string[] data)
        {
            // Fields from index 12 onward carry the payload; joining them back with the delimiter
            // restores record text that may itself contain delimiter characters.
            string str = string.Join(ApplicationConstants.strDelimiter, data, 12, data.Length - 12);
            // Removes the last two trailing characters before the text is split into '$'-separated
            // records of '|'-separated fields.
            str = str.Substring(0, str.Length - 2);
            string[] localData = str.Split('$');
            // Counted before parsing, so records that fail to parse still advance the total used
            // to detect completion.
            NoOfRecordDownloaded += int.Parse(data[9]);
            try
            {
                for (int i = 0; i < localData.Count(); i++)
                {
                    string[] localCaData = localData[i].Split('|');
                    // Each record needs at least eight fields; a shorter one throws
                    // IndexOutOfRangeException and ends the loop for the rest of this packet.
                    CorporateActionDerived cad = new CorporateActionDerived(localCaData[0], localCaData[1], localCaData[2], localCaData[3], localCaData[4], localCaData[5], localCaData[6], localCaData[7]);
                    // A record counts as a duplicate when InstrumentType, CAAnnouncmentDate,
                    // DerivedNewBCDtFmGditIfk and Exchange all match an existing entry.
                    if (lstCADerived.Where(t => (t.InstrumentType == cad.InstrumentType) && (t.CAAnnouncmentDate == cad.CAAnnouncmentDate) && (t.DerivedNewBCDtFmGditIfk == cad.DerivedNewBCDtFmGditIfk) && (t.Exchange == cad.Exchange)).Select(t => t.CoID).ToList().Count == 0)
                    {
                        lstCADerived.Add(cad);
                        lstCADerivedTmp.Add(cad);
                    }
                    else
                        NoOfRecordDownloadedWithDuplicate++;
                }
            }
            catch (IndexOutOfRangeException)
            {
                Sync += 1;
            }
            try
            {
                // For example, with a total of 100 sent as packets of 60 and 40, only the second
                // call reaches 100 and saves the data. Overshooting the total never triggers the
                // save.
                if (NoOfRecordDownloaded == int.Parse(data[8]))
                {
                    try
                    {
                        GetAllAvailableCA();


                        // Every downloaded record should be either new or a duplicate. With 100
                        // received, 95 new and 5 duplicates the sum matches and nothing is logged,
                        // and any gap lists the new entries.
                        if (NoOfRecordDownloaded != lstCADerivedTmp.Count + NoOfRecordDownloadedWithDuplicate)
                        {
                            PrintCaLocationCaseList();
                        }
                    }
                    catch (Exception e2)
                    {
                        GeneralEvents.Reference.Error("GetAllAvailableCA", e2.ToString());
                    }
                    GeneralEvents.Reference.Message(null, "Serialize ca data" + lstCADerived.Count);
                    // FileMode.Create overwrites the previous cache with the whole accumulated
                    // list, not just this cycle's records.
                    using (Stream fs = new FileStream(Constants.AllUsersPath + @"/AllScripCA" + @"/tmp.dat", FileMode.Create, FileAccess.Write))
                    {
                        new DataContractSerializer(typeof(List<CorporateActionDerived>)).WriteObject(fs, lstCADerived);
                        fs.Close();
                    }
                    // The counters are reset so the next download cycle starts its count at zero.
                    NoOfRecordDownloaded = 0;
                    NoOfRecordDownloadedWithDuplicate = 0;
                    lstCADerivedTmp.Clear();
                }
            }
            catch (Exception e1)
            {
                GeneralEvents.Reference.Error(null, e1.ToString());
            }
        }
        /// <summary>
        /// Writes the keys of this cycle's new records to the log, then clears the list.
        /// </summary>
        static void PrintCaLocationCaseList()
        {
            try
            {
                GeneralEvents.Reference.Message(null, "PrintCaLocationCaseList ");
                StringBuilder slist = new StringBuilder();

                foreach (CorporateActionDerived C in lstCADerivedTmp)
                {
                    slist.Append(C.InstrumentType + ":" + C.CAAnnouncmentDate + ":" + C.Exchange).Append(ApplicationConstants.strDelimiter);

                }
                GeneralEvents.Reference.Message(null, "PrintCaLocationCaseList " + slist.ToString());

                lstCADerivedTmp.Clear();

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.Error(null, e.ToString());
            }

        }
        /// <summary>
        /// Returns the current in-memory list when the file is missing or any exception occurs, so
        /// callers always get the old list instead of an error.
        /// </summary>
        private static List<CorporateActionDerived> DeserializeCorporateAction(string file)
        {
            try
            {
                // The cache file inside the given folder is read only when it exists.
                if (File.Exists(file + @"/tmp.dat"))
                {
                    using (Stream fs = new FileStream(file + @"/tmp.dat", FileMode.Open, FileAccess.Read))
                    {
                        lstCADerived = (List<CorporateActionDerived>)new DataContractSerializer(typeof(List<CorporateActionDerived>)).ReadObject(fs);

                    }
                }
                return lstCADerived;
            }
            catch (ArgumentNullException)
            {
                return lstCADerived;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                return lstCADerived;
            }
            catch (System.Security.SecurityException)
            {
                return lstCADerived;
            }
            catch (Exception)
            {
                return lstCADerived;
            }
        }

        /// <summary>
        /// Loads the cache only when the in-memory list is null or empty. Exchanges other than "C",
        /// "D" and "E" yield an empty list, while an exception yields null.
        /// </summary>
        public static List<CorporateAction> GetData(string Exchange, string CAScripCode)
        {
            try
            {
                string file = Constants.AllUsersPath + @"/AllScripCA/";

                if (lstCADerived == null || lstCADerived.Count == 0)
                    lstCADerived = DeserializeCorporateAction(file);
                List<CorporateAction> lstCA = new List<CorporateAction>();
                if (Exchange != null)
                    switch (Exchange)
                    {
                        case "C":
                        case "D":
                            // The 'as' cast gives null for a non-cash scrip, and that case returns
                            // an empty list.
                            CashScripMaster sp = MarketData.FetchScrip(Exchange, CAScripCode) as CashScripMaster;
                            if (sp != null)
                            {
                                // A record matches when its InstrumentType equals the requested
                                // code or its CoID equals the scrip's ScripCode.
                                lstCA = lstCADerived.Where(x => x.Exchange == Exchange && (x.InstrumentType == CAScripCode || x.CoID == sp.ScripCode)).Select(i => new CorporateAction(i.DerivedNewBCDtFmGditIfk.ToString(), i.CAAnnouncmentDate.ToString(), i.exdt.ToString(), i.BookClosureFrom.ToString(), i.Factor.ToString(), i.DerivedFactor.ToString())).Distinct().ToList();
                            }
                            break;
                        case "E":
                            // A direct cast, so a scrip of another type throws, and the outer
                            // catch then returns null.
                            DerScripMaster dp = (DerScripMaster)MarketData.FetchScrip(Exchange, CAScripCode);
                            if (dp != null)
                            {
                                // Only index derivatives get results: they are looked up under
                                // exchange "C" by CoID equal to the derivative's Name.
                                if (dp.InstrumentType == Constants.INDEX)
                                {
                                    Exchange = "C";
                                    lstCA = lstCADerived.Where(x => x.Exchange == Exchange && x.CoID == dp.Name).Select(i => new CorporateAction(i.DerivedNewBCDtFmGditIfk.ToString(), i.CAAnnouncmentDate.ToString(), i.exdt.ToString(), i.BookClosureFrom.ToString(), i.Factor.ToString(), i.DerivedFactor.ToString())).ToList();
                                }
                            }
                            break;
                    }

                return lstCA;
            }
            catch (Exception e1)
            {
                GeneralEvents.Reference.Error(null, e1.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string when no request is needed.
        /// </summary>
        public static string RequestCorporateAction()
        {
            long dtDownload = 0; long dtCACopy = 0;
            string filePath = Constants.AllUsersPath + @"/AllScripCA/";

            string strrequest = string.Empty;
            // The formatted exchange time is parsed as an int, so the format must produce digits
            // only and fit in an int; the cache creation time below uses the same format so the
            // two compare directly.
            dtDownload = int.Parse(((DateTime)Constants.ExchangeTime).ToString(ApplicationConstants.SerializedDateTimeFormat));
            if (File.Exists(filePath))
            {
                List<CorporateActionDerived> lstCAd = DeserializeCorporateAction(filePath);
                if (lstCAd.Count > 0)
                {
                    dtCACopy = int.Parse(File.GetCreationTime(filePath).ToString(ApplicationConstants.SerializedDateTimeFormat));
                    // A cache older than the exchange date asks only for records after the latest
                    // cached announcement date; otherwise no request is sent and the cached
                    // records are merged.
                    if (dtDownload > dtCACopy)
                        strrequest = requestString(lstCAd.Max(t => t.CAAnnouncmentDate));
                    else
                        GetAllAvailableCA();
                }
            }
            else
            {
                // Without a cache, memory and the counter are reset and date 0 asks for the full
                // set.
                if (lstCADerived != null)
                    lstCADerived.Clear();
                NoOfRecordDownloaded = 0;
                strrequest = requestString(0);
                GetAllAvailableCA();
            }
            return strrequest;
        }
        /// <summary>
        /// Builds a delimited request from FID, session id, the request code, that code with
        /// cCorpAct appended, a literal "0", the date and strValue, in that order.
        /// </summary>
        private static string requestString(long date)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                int csvrequest = 3041;
                string schar = Convert.ToString(csvrequest); string dc = schar + ApplicationConstants.cCorpAct;
                sb.Append(ApplicationConstants.strFID).Append(ApplicationConstants.strDelimiter);
                sb.Append(Constants.SessionID).Append(ApplicationConstants.strDelimiter);
                sb.Append(schar).Append(ApplicationConstants.strDelimiter);
                sb.Append(dc).Append(ApplicationConstants.strDelimiter);
                sb.Append("0").Append(ApplicationConstants.strDelimiter);
                sb.Append(date).Append(ApplicationConstants.strDelimiter);
                sb.Append(ApplicationConstants.strValue);
                if (date > 0)
                    GeneralEvents.Reference.Message(null, "Corporate Action Requested with Date" + date);
                return sb.ToString();
            }
            catch (Exception)
            {
                return sb.ToString();
            }
        }
        /// <summary>
        /// Keeps only the records in lstCADerived whose Exchange and CAAnnouncmentDate equal those
        /// of one of the probe entries. It adds each one to the merged list unless an entry with
        /// the same trimmed Exchange, CoID and DerivedNewBCDtFmGditIfk and the same date and
        /// InstrumentType is already there.
        /// </summary>
        private static void GetAllAvailableCA()
        {
            try
            {
                List<CorporateActionDerived> lstCA = getAllExchangeCARequest();

                if (lstCA.Count > 0)
                    foreach (CorporateActionDerived ca in lstCA.Join(lstCADerived, i => new { i.Exchange, i.CAAnnouncmentDate }, j => new { j.Exchange, j.CAAnnouncmentDate }, (i, j) => j).ToList())
                    {
                        // A failure on one record, for example a null field reaching Trim, is
                        // logged and skips only that record.
                        try
                        {
                            if (lstServerCorporateActionRecords.FirstOrDefault(i => i.Exchange.Trim() == ca.Exchange.Trim() && i.CoID.Trim() == ca.CoID.Trim() && i.CAAnnouncmentDate == ca.CAAnnouncmentDate && i.DerivedNewBCDtFmGditIfk.Trim() == ca.DerivedNewBCDtFmGditIfk.Trim() && i.InstrumentType == ca.InstrumentType) == null)
                                lstServerCorporateActionRecords.Add(ca);
                        }
                        catch (Exception e)
                        {
                            GeneralEvents.Reference.Error("AddCAtoListInner", e.ToString());
                        }
                    }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.Error("AddCAtoListInner", e.ToString());


            }
        }
        /// <summary>
        /// Builds one probe entry for each of the eight exchange codes, each from the code and the
        /// current exchange time as an int.
        /// </summary>
        static List<CorporateActionDerived> getAllExchangeCARequest()
        {
            List<CorporateActionDerived> lst = new List<CorporateActionDerived>();
            try
            {
                for (int i = 0; i < 8; i++)
                {
                    try
                    {
                        string ex = string.Empty;
                        switch (i)
                        {
                            case 0:
                                ex = "C";
                                break;
                            case 1:
                                ex = "D";
                                break;
                            case 2:
                                ex = "E";
                                break;
                            case 3:
                                ex = "B";
                                break;
                            case 4:
                                ex = "N";
                                break;
                            case 5:
                                ex = "M";
                                break;
                            case 6:
                                ex = "F";
                                break;
                            case 7:
                                ex = "O";
                                break;
                        }
                        // If building one entry fails, that code is logged and skipped, so the
                        // list can hold fewer than eight entries.
                        lst.Add(new CorporateActionDerived(ex, Convert.ToInt32(((DateTime)Constants.ExchangeTime).ToString(ApplicationConstants.SerializedDateTimeFormat))));

                    }
                    catch (ArgumentOutOfRangeException e1)
                    {
                        GeneralEvents.eHandler(GeneralEvents.Reference, "getAllExchangeCARequest -- exception handled", e1);
                    }
                    catch (Exception e)
                    {
                        GeneralEvents.eHandler(GeneralEvents.Reference, "getAllExchangeCARequest -- exception handled", e);
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.eHandler(GeneralEvents.Reference, "", e);
            }
            return lst;
        }
    }
}
