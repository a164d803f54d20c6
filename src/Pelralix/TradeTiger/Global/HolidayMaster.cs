/*
 * Collects holiday and special-trading-day records that arrive across several download messages.
 * Once enough entries have been counted, it publishes them to the shared MarketData tables and
 * saves them to disk. AddUpdateHolidayMaster is called once per message: it parses that message's
 * records into tempHolidayMasterNew and adds its entry count to lmasterDownCount. When the running
 * count reaches the message's limit, the buffered tables replace MarketData.HolidayMaster and
 * MarketData.LstSpecialDaysData, the buffer is serialized under the given folder, and both counter
 * and buffer start afresh. Exchange, Version and HolidayData are separate plain values set only
 * through the constructor or the properties.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class HolidayMaster
    {
        /// <summary>
        /// Running total of entries reported by messages since the last publish; it carries over
        /// between calls and is set back to zero only when a publish begins.
        /// </summary>
        private int lmasterDownCount;
        /// <summary>
        /// Version read from the most recent message; copied into the buffer's Version at publish
        /// time.
        /// </summary>
        private string holidayVersion = Constants.HlInitlVer;
        /// <summary>
        /// Buffer filled across calls; replaced by a fresh instance after each publish, so the
        /// lists handed to MarketData are not touched by later messages.
        /// </summary>
        private HolidayMasterNew tempHolidayMasterNew = new HolidayMasterNew();

        public HolidayMaster(string exchange, List<int> holidayData, long versionNo)
        {
            this.exchange = exchange;
            this.version = versionNo;
            this.holidayData = holidayData;

        }

        public HolidayMaster() { }
        public string exchange;

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }
        public long version;

        public long Version
        {
            get { return version; }
            set { version = value; }
        }
        public List<int> holidayData;

        public List<int> HolidayData
        {
            get { return holidayData; }
            set { holidayData = value; }
        }

        /// <summary>
        /// Returns true only on the call that publishes. Returns false while still gathering, or
        /// when the header fields cannot be read (for example fewer than 12 fields or a non-numeric
        /// count); in that case nothing from the message is buffered or counted.
        /// </summary>
        public bool AddUpdateHolidayMaster(string[] data, string folderPath)
        {
            try
            {
                // Field 9 is this message's entry count and field 8 the total needed before
                // publishing; field 11 carries the version and records start at field 12.
                int lEntryCount = Convert.ToInt32(data[9].Trim());
                int lmasterDownLimit = Convert.ToInt32(data[8].Trim());
                int iIndex = 12;
                holidayVersion = data[11].Trim();

                // Re-joins fields 12 onward with '|' and splits on Constants.Separator7 into one
                // string per record, dropping empty pieces; trimming '|' removes joiners left at
                // either end.
                string[] holidayDataList = string.Join("|", data, iIndex, data.Length - iIndex).Trim('|').Split(new string[] { Constants.Separator7 }, StringSplitOptions.RemoveEmptyEntries);

                int day = 0;
                Constants.ExCode exCode = Constants.ExCode.NseCash;
                // Added before any record is parsed, so records that later fail still count toward
                // the limit. Example: with a limit of 30 and 10 entries per message, the third
                // call publishes.
                lmasterDownCount = lmasterDownCount + lEntryCount;
                for (int index = 0; index < holidayDataList.Length; index++)
                {
                    try
                    {
                        // Each record is pipe-separated as exchange code, day, message, trading
                        // flag. A record that is too short or has a non-numeric day throws; the
                        // error is reported and only that record is skipped.
                        string[] holidayDataSplit = holidayDataList[index].TrimStart('|').Split(new string[] { "|" }, StringSplitOptions.None);
                        exCode = ExCodeConvertor.GetExCode(holidayDataSplit[0]);
                        day = Convert.ToInt32(holidayDataSplit[1].Trim());

                        // Records whose day is zero or negative are ignored.
                        if (day > 0)
                        {
                            // A message that is neither empty nor Constants.HlInitlVer marks a
                            // special day, stored with its raw fields and kept out of the plain
                            // holiday list.
                            if (!string.IsNullOrEmpty(holidayDataSplit[2]) && holidayDataSplit[2] != Constants.HlInitlVer)
                            {
                                if (!tempHolidayMasterNew.specialHolidayMaster.ContainsKey(exCode))
                                    tempHolidayMasterNew.specialHolidayMaster.Add(exCode, new List<SpecialDaysData>());

                                List<SpecialDaysData> specialDaysDatalst = tempHolidayMasterNew.specialHolidayMaster[exCode];
                                SpecialDaysData specialDaysData = new SpecialDaysData();
                                specialDaysData.ExCode = holidayDataSplit[0];
                                specialDaysData.Time = holidayDataSplit[1];
                                specialDaysData.Message = holidayDataSplit[2];
                                specialDaysData.IsTradingIsOn = holidayDataSplit[3];
                                specialDaysDatalst.Add(specialDaysData);

                                continue;
                            }
                            // Plain holiday: the day number is appended under its exchange, and
                            // repeated days are kept.
                            if (!tempHolidayMasterNew.holidayMaster.ContainsKey(exCode))
                                tempHolidayMasterNew.holidayMaster.Add(exCode, new List<int>());
                            tempHolidayMasterNew.holidayMaster[exCode].Add(day);

                        }

                    }

                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseException(this, string.Concat(ex.Message, ex.StackTrace));
                    }
                }

                // Publish: reset the counter, stamp the version, then clear and refill both
                // MarketData tables from the buffer, so exchanges missing from this batch no
                // longer appear.
                if (lmasterDownCount >= lmasterDownLimit)
                {
                    try
                    {
                        lmasterDownCount = 0;
                        tempHolidayMasterNew.Version = holidayVersion;
                        MarketData.HolidayMaster.Clear();
                        foreach (Constants.ExCode item in tempHolidayMasterNew.holidayMaster.Keys)
                        {
                            MarketData.HolidayMaster.Add(item, tempHolidayMasterNew.holidayMaster[item]);
                        }
                        MarketData.LstSpecialDaysData.Clear();

                        foreach (Constants.ExCode item in tempHolidayMasterNew.specialHolidayMaster.Keys)
                        {
                            MarketData.LstSpecialDaysData.Add(item, tempHolidayMasterNew.specialHolidayMaster[item]);
                        }

                    }

                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseException(this, string.Concat(ex.Message, ex.StackTrace));
                    }
                    // The file path is folderPath followed directly by Utility.HolidayMasterFile.
                    bool isSaved = Serializer.Serialize<HolidayMasterNew>(tempHolidayMasterNew, folderPath + Utility.HolidayMasterFile);
                    tempHolidayMasterNew = new HolidayMasterNew();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, string.Concat(ex.Message, ex.StackTrace));
                return false;
            }
        }
    }

    /// <summary>
    /// Serializable buffer holding plain holiday day numbers and special-day records, each keyed by
    /// exchange code, together with the batch's version.
    /// </summary>
    [Serializable]
    public class HolidayMasterNew
    {
        public Dictionary<Constants.ExCode, List<int>> holidayMaster = new Dictionary<Constants.ExCode, List<int>>();
        public Dictionary<Constants.ExCode, List<SpecialDaysData>> specialHolidayMaster = new Dictionary<Constants.ExCode, List<SpecialDaysData>>();
        public string Version = Constants.HlInitlVer;
    }
}
