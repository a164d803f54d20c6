/*
 * Keeps chart news records from a feed in static lists, one combined list plus one list for each
 * exchange code, and stores each exchange's list as a .bin file under the application base
 * directory using DataContractSerializer. SerailizeChartNewsAndEvents takes one packet that is
 * already split into fields. It adds each record that is not yet held, matching on Version, and
 * writes that exchange's file once the running record count equals the total the packet announces.
 * GenerateRequestChartNewsAndEvents reloads the file through DeSerailizeChartNewsAndEvents when
 * the combined list has no entry for the exchange. It then builds a pipe-delimited request string
 * that carries the highest Version held. All state is static and shared by every caller, with no
 * locking in this class.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

#endregion
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The Serializable attribute does not cover the static lists or counters, because static
    /// fields are never part of an instance's serialized state. Persistence happens only by passing
    /// a list to DataContractSerializer.
    /// </summary>
    [Serializable]
    public class NewsAndEventsHolder
    {
        /// <summary>
        /// The combined list takes a record only if its HeadLine is non-empty.
        /// GenerateRequestChartNewsAndEvents reads its highest Version, and
        /// DeSerailizeChartNewsAndEvents returns it on every path.
        /// </summary>
        public static List<ChartNewsAndEvents> LstChartNewsAndEvents = new List<ChartNewsAndEvents>();
        /// <summary>
        /// Each per-exchange list is filled only for its own code in the switch statements below. A
        /// packet with any other exchange code reaches the combined list only.
        /// DeSerailizeChartNewsAndEvents replaces these references wholesale, so code that keeps an
        /// old reference keeps the old list.
        /// </summary>
        public static List<ChartNewsAndEvents> LstBCChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstBFChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstMFChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstMXChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstNCChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstNFChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstNXChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstRMChartNewsAndEvents = new List<ChartNewsAndEvents>();
        public static List<ChartNewsAndEvents> LstRNChartNewsAndEvents = new List<ChartNewsAndEvents>();

        /// <summary>
        /// Each counter holds the running sum of data[9] for one exchange across calls, and nothing
        /// in this class resets it. The file is written only when this sum exactly equals the
        /// packet's total in data[8].
        /// </summary>
        private static int NCNoOfRecordsCurrentPacket = 0;
        private static int BCNoOfRecordsCurrentPacket = 0;
        private static int BFNoOfRecordsCurrentPacket = 0;
        private static int MXNoOfRecordsCurrentPacket = 0;
        private static int NFNoOfRecordsCurrentPacket = 0;
        private static int NXNoOfRecordsCurrentPacket = 0;
        private static int RMNoOfRecordsCurrentPacket = 0;
        private static int RNNoOfRecordsCurrentPacket = 0;
        private static int MFNoOfRecordsCurrentPacket = 0;

        /// <summary>
        /// The fields are read by position: data[5] is the exchange code, data[8] the total record
        /// count, data[9] the records in this packet, data[10] the field count per record, data[11]
        /// the value that gates the file write, and data[12] the news type. Records start at index
        /// 14, and each record uses at least four fields.
        /// </summary>
        public static void SerailizeChartNewsAndEvents(string[] data)
        {
            try
            {
                // A packet whose element 17 is "ACK" is ignored completely, so no lists or
                // counters change. An array with fewer than 18 elements throws here, and the
                // general catch below logs the error.
                if ("ACK".Equals(data[17]))
                {
                    return;
                }

                string exCode = data[5];
                Constants.NewsTypes pNewsType = Constants.NewsTypes.Nw;
                // Nw is both the only case and the starting value, so every value of data[12] ends
                // up as Nw.
                switch (data[12])
                {
                    case "Nw":
                        pNewsType = Constants.NewsTypes.Nw;
                        break;
                }
                int totalRecords = Convert.ToInt32(data[8]);
                // This snapshot of the combined list is taken once, before the loop. The duplicate
                // check against the combined list therefore compares only with records that were
                // held when the call began.
                List<ChartNewsAndEvents> tempList = LstChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempBCList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempBFList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempMXList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempMFList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempNXList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempNFList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempNCList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempRNList = new List<ChartNewsAndEvents>();
                List<ChartNewsAndEvents> tempRMList = new List<ChartNewsAndEvents>();

                // The step is data[10], read again on each pass, and the element at data.Length -
                // 1 never starts a record. For example, with data[10] = 4 and 23 elements, records
                // start at offsets 14 and 18. The next offset, 22, is not below 22, so the loop
                // stops.
                for (int recordOffSet = 14; recordOffSet < (data.Length - 1); recordOffSet = recordOffSet + Convert.ToInt32(data[10]))
                {
                    long pId = Convert.ToInt64(data[recordOffSet]);
                    string pColorCode = data[recordOffSet + 1];
                    // The record's first field is parsed a second time here for the constructor.
                    // Its second, third and fourth fields go in unchanged, together with the
                    // exchange code and the news type.
                    ChartNewsAndEvents currentChartNewsAndEvents = new ChartNewsAndEvents(Convert.ToInt64(data[recordOffSet]), exCode, pNewsType, pColorCode, data[recordOffSet + 2], data[recordOffSet + 3]);
                    // The per-exchange snapshots are taken again for every record. A record added
                    // earlier in the same packet therefore counts as a duplicate for the exchange
                    // lists, but not for the combined list, whose snapshot is fixed.
                    tempNCList = LstNCChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempNFList = LstNFChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempBFList = LstBFChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempBCList = LstBCChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempNXList = LstNXChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempMXList = LstMXChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempMFList = LstMFChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempRNList = LstRNChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    tempRMList = LstRMChartNewsAndEvents.ToList<ChartNewsAndEvents>();
                    // A zero count means no held record has this Version, so a repeated Version
                    // from a later packet is skipped.
                    if (tempList.Where(e => e.Version == pId).Count() == 0)
                    {
                        // A record with an empty or null HeadLine stays out of the combined list,
                        // but the block below still adds it to its exchange's list.
                        if (!string.IsNullOrEmpty(currentChartNewsAndEvents.HeadLine))
                            LstChartNewsAndEvents.Add(currentChartNewsAndEvents);
                    }
                    {
                        // This braced block is not an else. It runs for every record, whatever the
                        // outcome of the combined-list check above. An exchange code missing from
                        // the cases leaves the per-exchange lists unchanged.
                        switch (exCode)
                        {
                            case "NC":
                                if (tempNCList.Where(e => e.Version == pId).Count() == 0)
                                    LstNCChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "NF":
                                if (tempNFList.Where(e => e.Version == pId).Count() == 0)
                                    LstNFChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "BF":
                                if (tempBFList.Where(e => e.Version == pId).Count() == 0)
                                    LstBFChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "BC":
                                if (tempBCList.Where(e => e.Version == pId).Count() == 0)
                                    LstBCChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "NX":
                                if (tempNXList.Where(e => e.Version == pId).Count() == 0)
                                    LstNXChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "MX":
                                if (tempMXList.Where(e => e.Version == pId).Count() == 0)
                                    LstMXChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "MF":
                                if (tempMFList.Where(e => e.Version == pId).Count() == 0)
                                    LstMFChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "RN":
                                if (tempRNList.Where(e => e.Version == pId).Count() == 0)
                                    LstRNChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                            case "RM":
                                if (tempRMList.Where(e => e.Version == pId).Count() == 0)
                                    LstRMChartNewsAndEvents.Add(currentChartNewsAndEvents);
                                break;
                        }
                    }
                }
                // Each packet is counted only after all of its records are stored. The file
                // written below therefore includes this packet's records.
                switch (exCode)
                {
                    case "NC":
                        // For example, with data[8] = 50 and packets carrying 20, 20 and 10
                        // records, the sums are 20, 40 and 50, so only the third packet writes the
                        // file. If the sum skips past 50, the equality never holds again for this
                        // counter.
                        NCNoOfRecordsCurrentPacket = NCNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        // The write gate checks data[11], while the news type above was taken from
                        // data[12].
                        if ((data[11] == "Nw") && totalRecords == NCNoOfRecordsCurrentPacket)
                        {
                            // The name has no extension, so ChangeExtension appends ".bin". This
                            // gives the same path that GenerateRequestChartNewsAndEvents checks.
                            // FileMode.Create truncates any earlier file, so each write holds the
                            // whole current list for the exchange.
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                // The exchange's own list is written here; the reload path reads
                                // the file back into that list.
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstNCChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "NF":
                        // NF and every case below follow the NC pattern, each with its own
                        // counter, its own list and its own file, named from data[5].
                        NFNoOfRecordsCurrentPacket = NFNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == NFNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstNFChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "BF":
                        BFNoOfRecordsCurrentPacket = BFNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == BFNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstBFChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "BC":
                        BCNoOfRecordsCurrentPacket = BCNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == BCNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstBCChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "NX":
                        NXNoOfRecordsCurrentPacket = NXNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == NXNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstNXChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "MX":
                        MXNoOfRecordsCurrentPacket = MXNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == MXNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstMXChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "MF":
                        MFNoOfRecordsCurrentPacket = MFNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == MFNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstMFChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "RN":
                        RNNoOfRecordsCurrentPacket = RNNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == RNNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstRNChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                    case "RM":
                        RMNoOfRecordsCurrentPacket = RMNoOfRecordsCurrentPacket + Convert.ToInt32(data[9]);
                        if ((data[11] == "Nw") && totalRecords == RMNoOfRecordsCurrentPacket)
                        {
                            using (Stream stream = File.Open(Path.ChangeExtension(AppDomain.CurrentDomain.BaseDirectory + data[5] + "ChartNewsAndEvents", ".bin"), FileMode.Create, FileAccess.Write))
                            {
                                new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).WriteObject(stream, LstRMChartNewsAndEvents);
                                stream.Close();
                            }
                        }
                        break;
                }
            }
            catch (FormatException ex1)
            {
                // Convert.ToInt32 and Convert.ToInt64 throw FormatException on text that is not
                // numeric. Records added before the failure stay in the lists, and the counter for
                // the packet may not have been updated. Nothing is rethrown.
                GeneralEvents.Reference.RaiseErrorLog(null, "SerializeChartNewsAndEvents()" + ex1.ToString());
            }
            catch (Exception ex)
            {
                // This also catches IndexOutOfRangeException from short or truncated arrays, and
                // IO errors from the file write, logging them the same way.
                GeneralEvents.Reference.RaiseErrorLog(null, "SerializeChartNewsAndEvents()" + ex.ToString());
            }
        }

        /// <summary>
        /// Reloads one exchange's list from its file and always returns the combined list
        /// LstChartNewsAndEvents, never the list it has just loaded. This holds for an unknown
        /// code, a missing file and a failure alike.
        /// </summary>
        public static List<ChartNewsAndEvents> DeSerailizeChartNewsAndEvents(string filename, string exCode)
        {
            try
            {
                // The existence check is made on filename as given, but the file opened is
                // filename with its extension changed to .bin. The two are the same path when
                // filename already ends in .bin, as it does when GenerateRequestChartNewsAndEvents
                // calls this method.
                if (File.Exists(filename))
                {
                    string path = Path.ChangeExtension(filename, ".bin");
                    // An exchange code that is not listed leaves every list unchanged and opens no
                    // file.
                    switch (exCode)
                    {
                        case "NC":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                // The deserialized list replaces the field's reference. Records
                                // that reached the in-memory list after the file was last written
                                // are dropped from it.
                                LstNCChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "NF":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstNFChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "BF":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstBFChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "BC":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstBCChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "NX":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstNXChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "MX":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstMXChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "MF":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstMFChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "RN":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstRNChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                        case "RM":
                            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                            {
                                LstRMChartNewsAndEvents = (List<ChartNewsAndEvents>)new DataContractSerializer(typeof(List<ChartNewsAndEvents>)).ReadObject(stream);
                            }
                            break;
                    }
                }
                return LstChartNewsAndEvents;
            }
            catch (ArgumentNullException ex1)
            {
                // Each catch logs the error under the method's name and returns the combined list,
                // so callers never see an exception from here. A list already replaced before the
                // failure stays replaced.
                GeneralEvents.Reference.RaiseErrorLog(null, "DeSerailizeChartNewsAndEvents()" + ex1.ToString());
                return LstChartNewsAndEvents;
            }
            catch (System.Runtime.Serialization.SerializationException ex2)
            {
                GeneralEvents.Reference.RaiseErrorLog(null, "DeSerailizeChartNewsAndEvents()" + ex2.ToString());
                return LstChartNewsAndEvents;
            }
            catch (System.Security.SecurityException ex3)
            {
                GeneralEvents.Reference.RaiseErrorLog(null, "DeSerailizeChartNewsAndEvents()" + ex3.ToString());
                return LstChartNewsAndEvents;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseErrorLog(null, "DeSerailizeChartNewsAndEvents()" + ex.ToString());
                return LstChartNewsAndEvents;
            }
        }

        /// <summary>
        /// Builds the request string for one exchange. Before that, it may reload that exchange's
        /// stored list so that the request carries the highest Version already held.
        /// </summary>
        public static string GenerateRequestChartNewsAndEvents(Constants.ShortExCode exCode)
        {

            // The enum member's name is used as the exchange code. Each name must match the code
            // strings in the switch statements above, or the file names and list selection will
            // not line up.
            string NewsType = exCode.ToString();
            StringBuilder strBuilder = new StringBuilder();
            // The request count of 1, the page of 0 and the history value of 0 are fixed and go
            // out in every request.
            int ReqCount = 1;
            int History = 0;
            long lastTimeStamp = 0;
            int page = 0;

            try
            {
                // This is the same path that SerailizeChartNewsAndEvents writes: the base
                // directory, then the code, then "ChartNewsAndEvents.bin".
                string fileName = AppDomain.CurrentDomain.BaseDirectory + NewsType + "ChartNewsAndEvents.bin";
                if (File.Exists(fileName))
                {
                    // The file is read only while the combined list has no entry whose Exchange
                    // equals this code. Once such an entry exists, later calls skip the reload.
                    if (LstChartNewsAndEvents.Where(e => e.Exchange == NewsType).Count() == 0)
                        LstChartNewsAndEvents.AddRange(DeSerailizeChartNewsAndEvents(fileName, NewsType));
                    if (LstChartNewsAndEvents.Count() > 0)
                    {
                        // The maximum is taken over the whole combined list, across every
                        // exchange, not only this one. The Count check avoids the
                        // InvalidOperationException that Max throws on an empty sequence.
                        lastTimeStamp = LstChartNewsAndEvents.Max(e => e.Version);
                    }
                }
                else { lastTimeStamp = 0; }

                // The same code string fills the third field and is also the prefix of the message
                // type in the fourth field.
                string requestCode = 3047101.ToString();
                string requestMessageType = requestCode + NewsType;

                // For the code NC with no file present, the result is "STKALL|" followed by the
                // session ID, then "|3047101|3047101NC|SecurityIDs|NC~1~0~0~0|#". The fields are
                // separated by pipes, and the inner data by tildes.
                strBuilder.Append("STKALL").Append("|");
                strBuilder.Append(Constants.SessionID).Append("|");
                strBuilder.Append(requestCode).Append("|");
                strBuilder.Append(requestMessageType).Append("|");
                strBuilder.Append("SecurityIDs").Append("|");
                // The order of the inner fields is code, request count, page, last Version and
                // history. Whatever parses the request depends on this order.
                StringBuilder requestData = new StringBuilder();
                requestData.Append(NewsType).Append("~");
                requestData.Append(ReqCount).Append("~");
                requestData.Append(page).Append("~");
                requestData.Append(lastTimeStamp.ToString()).Append("~");
                requestData.Append(History);
                strBuilder.Append(requestData.ToString()).Append("|");
                strBuilder.Append("#");
                // Only the tilde-separated inner data is logged, not the full string with the
                // session ID.
                GeneralEvents.Reference.RaiseInfoLog(null, "GenerateRequestChartNewsAndEvents: " + requestData.ToString());
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                // Nothing is logged here, unlike the other methods. The caller gets whatever was
                // built so far, which is an empty string if the failure came before the first
                // Append.
                return strBuilder.ToString();
            }
        }
    }
}
