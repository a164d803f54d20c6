/*
 * Keeps a per-exchange cache of scrip ban flags, fills it from server replies and stores it in a
 * file under Constants.AllUsersPath together with the record count. RequestGetScripAttributes must
 * run first: it loads the saved cache and count into static state and builds the request, which
 * carries that count. Reply packets go to AddUpdateScripAttributes, which buffers rows until the
 * server's total has arrived, then rebuilds and saves the cache. IsScripBan answers lookups from
 * the in-memory dictionary. All state is static and unsynchronized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public class ScripAttributes
    {
        public ScripAttributes()
        {
        }
        /// <summary>
        /// Number of records received in this session
        /// </summary>
        static int recordReceived = 0;

        // Key - ShortExchange,Value -> List of ScripBAN
        private static Dictionary<string, List<ScripBAN>> dicScripBAN = new Dictionary<string, List<ScripBAN>>();
        /// <summary>
        /// Rows gathered across reply packets until a complete set has arrived.
        /// </summary>
        private static readonly List<ScripBAN> _scripBANList = new List<ScripBAN>();
        /// <summary>
        /// Record count read from the file by the last request; compared with the server total when
        /// a reply has no rows.
        /// </summary>
        private static int savedRecordsCount = 0;
        private static string SCRIP_BAN_PATH => Constants.AllUsersPath + "\\scrip_ban_list";

        /// <summary>
        /// Returns the stored count only when the file holds a non-empty dictionary; a missing
        /// file, an empty stored dictionary or a read error returns 0 and leaves the in-memory
        /// dictionary unchanged.
        /// </summary>
        private static int LoadScripBAN()
        {
            try
            {
                var data = Serializer.Deserialize<Tuple<int, Dictionary<string, List<ScripBAN>>>>(SCRIP_BAN_PATH);
                if (data == null)
                    data = Tuple.Create(0, new Dictionary<string, List<ScripBAN>>());
                if (data != null && data.Item2.Count > 0)
                {
                    dicScripBAN = data.Item2;
                    return data.Item1;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler("LoadScripBAN", ex.ToString());
            }
            return 0;
        }

        private static void SaveScripBANs(int count)
        {
            try
            {
                Serializer.Serialize(Tuple.Create(count, dicScripBAN), SCRIP_BAN_PATH);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler("SaveFile", ex.ToString());
            }
        }

        /// <summary>
        /// Name matching is exact and case-sensitive, and only the first row with that name in the
        /// exchange's list counts. The flag was upper-cased when parsed, so "y" from the server
        /// also means banned.
        /// </summary>
        public static bool IsScripBan(string shortexchName, string scripName)
        {
            if (string.IsNullOrEmpty(shortexchName) || string.IsNullOrEmpty(scripName))
                return false;
            try
            {
                List<ScripBAN> lstScripBAN;
                if (dicScripBAN.TryGetValue(shortexchName, out lstScripBAN))
                {
                    var scripBAN = lstScripBAN.FirstOrDefault(e => e.ScripName == scripName);
                    return scripBAN == null ? false : scripBAN.IsSecurityBan == "Y";
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler("IsScripBan", ex.ToString());
            }
            return false;
        }

        public static string RequestGetScripAttributes()
        {
            System.Text.StringBuilder stbScripAttributes = new System.Text.StringBuilder();
            try
            {
                savedRecordsCount = LoadScripBAN();

                string tranCode = ((int)Constants.TradeRequestTranCode.ScripAttributesTranCode).ToString();
                // The checksum hashes only the transaction code text, not the full message.
                string checkSum = Utilities.Utilities.GetMD5Hash(tranCode);

                stbScripAttributes = stbScripAttributes.Append(Constants.SOURCE).Append(Constants.MsgTerminator);
                stbScripAttributes = stbScripAttributes.Append(Constants.SessionID).Append(Constants.MsgTerminator);
                stbScripAttributes = stbScripAttributes.Append(tranCode).Append(Constants.MsgTerminator);
                stbScripAttributes = stbScripAttributes.Append(checkSum).Append(Constants.MsgTerminator);
                stbScripAttributes = stbScripAttributes.Append(Constants.SOURCE).Append(Constants.MsgTerminator);
                // Zero when nothing usable was loaded.
                stbScripAttributes = stbScripAttributes.Append(savedRecordsCount).Append(Constants.MsgTerminator);
                stbScripAttributes = stbScripAttributes.Append("EOF");

                return stbScripAttributes.ToString();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler("GetScripAttributes", e.ToString());
            }
            // Null is returned only when building fails.
            return null;
        }

        public static void AddUpdateScripAttributes(string[] data)
        {
            try
            {
                // Read before the length check, so an array with fewer than 12 fields throws here
                // and the catch below empties the buffer.
                var totalScrip = data[11].ToInt();
                // A reply with no rows. If the saved count is below the server total, or the total
                // is 0, the cache is emptied and saved with the new total: saved 40 against total
                // 50 clears it, saved 50 against total 50 leaves it alone.
                if (data.Length <= 14 || data[12] == "S")
                {
                    if (savedRecordsCount < totalScrip || totalScrip == 0)
                    {
                        dicScripBAN.Clear();
                        SaveScripBANs(totalScrip);
                    }
                    return;
                }
                var from = (data[8].Trim().ToInt());
                var to = (data[9].Trim().ToInt());
                // Fields 8 and 9 give the range of records in this packet; from 1 to 100 adds 100
                // to recordReceived.
                if (from > 0 && to > 0)
                {
                    data = data.Skip(12).ToArray();
                    recordReceived += to - from + 1;
                    // Rows are name, ban flag, exchange triples; a trailing incomplete triple is
                    // skipped, so with 7 fields only the triples at 0 and 3 are read. The name
                    // keeps only the text before the first "|@@@|", and a name that is empty once
                    // split throws IndexOutOfRangeException.
                    for (int i = 0; i < data.Length; i += 3)
                    {
                        if (i <= (data.Length - 3))
                        {
                            var r = new ScripBAN()
                            {
                                ScripName = data[i].Split(new string[] { "|@@@|" }, StringSplitOptions.RemoveEmptyEntries)[0],
                                IsSecurityBan = data[i + 1].ToUpper(),
                                ShortExchange = data[i + 2]
                            };
                            _scripBANList.Add(r);
                        }
                    }
                }
                // Rows gather across packets until recordReceived reaches the server total. The dictionary is
                // then rebuilt from every gathered row, saved with the server total, and the
                // buffer is emptied.
                if (recordReceived >= totalScrip)
                {
                    // This check runs even for a packet whose range was not positive, so a total
                    // of 0 rebuilds from whatever is buffered.
                    recordReceived = 0;
                    dicScripBAN.Clear();

                    foreach (var grouped in _scripBANList.GroupBy(e => e.ShortExchange))
                    {
                        dicScripBAN[grouped.Key] = grouped.ToList();
                    }
                    SaveScripBANs(totalScrip);
                    _scripBANList.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler("AddUpdateScripAttributes", ex.ToString());
                // Only the buffer is dropped; the dictionary and recordReceived keep their values.
                _scripBANList.Clear();
            }
        }
    }

    /// <summary>
    /// One ban row as stored in the cache file; IsScripBan treats IsSecurityBan equal to "Y" as
    /// banned.
    /// </summary>
    [Serializable]
    public class ScripBAN
    {
        public ScripBAN()
        {
        }
        public string ScripName { get; set; }
        public string IsSecurityBan { get; set; }
        public string ShortExchange { get; set; }
    }
}
