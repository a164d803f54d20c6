/*
 * Keeps the shared DataStorage.FORankings record of three turnover rows and two rank rows, and
 * keeps a copy of it per exchange day as an encrypted file named after the exchange date. The
 * static constructor seeds zeroed rows. RequestTurnOverData then fixes the day's file path,
 * deletes other .txt files in the folder, and either replays the cached file through
 * LoadStoredData or asks TSRequest for fresh data. LoadData takes a JSON reply, stores an
 * encrypted copy and hands the deserialized FOData to SaveData, which copies values into the
 * shared rows, refreshes the wrapper's totals and raises OnDataCompleted. UpdateData applies
 * pipe-separated live values to one row, and ClearData zeroes the rows.
 */
using System;
using System.Linq;
using System.IO;
using System.Web.Script.Serialization;

using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.ReportServices
{
    public static class FOTurnOverDataStorage
    {
        /// <summary>
        /// The name is the exchange date as eight digits of year, month and day, plus ".txt". It is
        /// computed once, when the class is first initialized, and RemoveOtherFiles keeps only
        /// files whose names start with the same eight digits.
        /// </summary>
        static string storageFilePath = Constants.ExchangeTime.ToString("yyyyMMdd") + ".txt";

        public static FOData FOTurnOverData
        {
            get;private set;
        }

        /// <summary>
        /// SaveData invokes this after each copy, whether the data came from the cached file or
        /// from a fresh JSON reply; when it is null, nothing is notified.
        /// </summary>
        public static OnDataCompletedHandler OnDataCompleted;

        /// <summary>
        /// Stays null until RequestTurnOverData combines the folder with the file name. If LoadData
        /// runs before that, its write fails and is logged, but the data is still deserialized and
        /// applied.
        /// </summary>
        static string storageFullPath = null;

        /// <summary>
        /// Runs once, before the class is first used. It builds default rows only when FORankings
        /// is still null, so rows that already exist are left untouched.
        /// </summary>
        static FOTurnOverDataStorage()
        {
            try
            {
                if (DataStorage.FORankings == null)
                {
                    // The array sizes 1, 3 and 2 are relied on by every loop in this class and by
                    // the wrapper, which index TurnoverDetails 0 to 2, Rank 0 to 1 and NotifyRM at
                    // 0.
                    DataStorage.FORankings = new FOData()
                    {
                        NotifyRM = new NotifyRM[1],
                        TurnoverDetails = new FOTurnOver[3],
                        Rank = new Rank[2]
                    };

                    DataStorage.FORankings.NotifyRM[0] = new NotifyRM();
                    // After Initialization notify Request Manager that data needs to be called
                    NotifyRM.SetNotifyRM(DataStorage.FORankings.NotifyRM[0], false);

                    for (int count = 0; count < 3; count++)
                    {
                        DataStorage.FORankings.TurnoverDetails[count] = new FOTurnOver();

                        // Each row has its own try, so a failure is logged for that row only and
                        // the loop moves on, possibly leaving that row partly set.
                        try
                        {
                            // The position fixes the segment: index 0 is CSE, 1 is FSE and 2 is
                            // FSE-Opt. UpdateData picks a row by the numeric value of a
                            // FOTurnOverUpdation member, so those values select rows by this
                            // position.
                            switch (count)
                            {
                                case 0:
                                    FOTurnOver.SetSegment(DataStorage.FORankings.TurnoverDetails[count], "CSE");
                                    break;
                                case 1:
                                    FOTurnOver.SetSegment(DataStorage.FORankings.TurnoverDetails[count], "FSE");
                                    break;
                                case 2:
                                    FOTurnOver.SetSegment(DataStorage.FORankings.TurnoverDetails[count], "FSE-Opt");
                                    break;
                            }
                            FOTurnOver.SetPCR(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                            FOTurnOver.SetOIChange(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                            FOTurnOver.SetOI(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("CurrentTradersData(DataStorage.FOTurnOverDetails)", ex.Message, ex.StackTrace));
                        }
                    }

                    for (int count = 0; count < 2; count++)
                    {
                        try
                        {
                            // Instantiate
                            DataStorage.FORankings.Rank[count] = new Rank();

                            // Prepare Data
                            Rank.SetSegment(DataStorage.FORankings.Rank[count], count == 0 ? "CSE": "FSE");                           
                            Rank.SetBuyValue(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetSellValue(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetBuyVolume(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetSellVolume(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetTurnover(DataStorage.FORankings.Rank[count], 0.0M);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTrovoverDetails(DataStorage.FOTurnover)", ex.Message, ex.StackTrace));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Write log for exception
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("DataStorage", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Sets storageFullPath, prunes old files, then loads today's data either from disk or by a
        /// data request. Every failure is logged rather than thrown to the caller.
        /// </summary>
        public static void RequestTurnOverData(string foTurnOverPath)
        {           
            try
            {
                if (!Directory.Exists(foTurnOverPath))
                {
                    // If the folder cannot be created, the error is logged and the method goes on.
                    // RemoveOtherFiles then fails to list the folder and logs that, and the
                    // File.Exists check is false, so a data request is sent.
                    try
                    {
                        DirectoryInfo dirInfo = Directory.CreateDirectory(foTurnOverPath);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.RequestTurnOverData(Create - FilePath)", ex.Message, ex.StackTrace));
                    }
                }

                storageFullPath = Path.Combine(foTurnOverPath, storageFilePath);
               
                // This runs after the path is set and before the existence check. Files of earlier
                // days are deleted, and today's file survives to be replayed.
                RemoveOtherFiles(foTurnOverPath);              

                // If today's file exists, it is replayed and no request goes out; otherwise fresh
                // data is requested.
                if (File.Exists(storageFullPath))
                {
                    LoadStoredData();
                }
                else
                {
                    TSRequest.GetData.SendDataRequest();
                }                
            }
            catch (Exception ex)
            {
                // Write log for exception
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.RequestData()", ex.Message, ex.StackTrace));
            }
        }

        private static void RemoveOtherFiles(string foTurnOverPath)
        {
            try
            {
                foreach (string file in Directory.GetFiles(foTurnOverPath, "*.txt"))
                {
                    try
                    {
                        // Takes the eight characters after the last backslash and compares them
                        // with today's date string. A name shorter than eight characters makes
                        // Substring throw; that is caught and logged for that file, and the file
                        // is not deleted.
                        if (file.Substring(file.LastIndexOf('\\') + 1, 8) == Constants.ExchangeTime.ToString("yyyyMMdd"))
                            continue;

                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.RemoveOtherFiles (File.Delete)", ex.Message, ex.StackTrace));
                    }
                }
            }
            catch (Exception ex)
            {
                // Write log for exception
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.RemoveOtherFiles (NOT able to read directory)", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Entry point for a fresh JSON reply: it stores an encrypted copy for later replay, then
        /// applies the data.
        /// </summary>
        public static void LoadData(string jsonString)
        {
            try
            {
                // The encrypt-and-write step has its own try, so a failure to store the file is
                // logged and does not stop the data from being applied.
                try
                {
                    // Encrypt Data to store
                    string encData = new BlowfishEasy("ENCRYPTION_KEY_PLACEHOLDER").EncryptString(jsonString);

                    // Store Data
                    File.WriteAllText(storageFullPath, encData);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.LoadData (Encrypt/Store File)", ex.Message, ex.StackTrace));
                }

                // Process and Consume Data
                FOData data = new JavaScriptSerializer().Deserialize<FOData>(jsonString);
                SaveData(data);

            }
            catch (Exception ex)
            {
                // Write log for exception
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.LoadData", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Copies a deserialized FOData into the shared rows. When FORankings is null, it builds
        /// new rows straight from data; that branch always sets IsRM to false and does not touch
        /// the wrapper's totals. Otherwise it updates the existing rows section by section.
        /// </summary>
        private static void SaveData(FOData data)
        {
            try
            {
                if (DataStorage.FORankings == null)
                {
                    DataStorage.FORankings = new FOData()
                    {
                        NotifyRM = new NotifyRM[1],
                        TurnoverDetails = new FOTurnOver[3],
                        Rank = new Rank[2]
                    };

                    DataStorage.FORankings.NotifyRM[0] = new NotifyRM();
                    // After Initialization notify Request Manager that data needs to be called
                    NotifyRM.SetNotifyRM(DataStorage.FORankings.NotifyRM[0], false);

                    for (int count = 0; count < 3; count++)
                    {
                        try
                        {
                            DataStorage.FORankings.TurnoverDetails[count] = new FOTurnOver();
                            // This branch reads data.TurnoverDetails[0..2] and data.Rank[0..1]
                            // with no null checks. A missing or short array throws inside the
                            // row's try, so it is logged per row and that row keeps only what was
                            // set before the throw.
                            FOTurnOver.SetSegment(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].Segment);
                            FOTurnOver.SetPCR(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].PCR);
                            FOTurnOver.SetOIChange(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].OIChange);
                            FOTurnOver.SetOI(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].OI);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("CurrentTradersData(DataStorage.FOTurnOverDetails)", ex.Message, ex.StackTrace));
                        }
                    }

                    for (int count = 0; count < 2; count++)
                    {
                        try
                        {
                            // Instantiate
                            DataStorage.FORankings.Rank[count] = new Rank();

                            // Prepare Data
                            Rank.SetSegment(DataStorage.FORankings.Rank[count], data.Rank[count].Segment);
                            Rank.SetBuyValue(DataStorage.FORankings.Rank[count], data.Rank[count].BuyValue);
                            Rank.SetSellValue(DataStorage.FORankings.Rank[count], data.Rank[count].SellValue);
                            Rank.SetBuyVolume(DataStorage.FORankings.Rank[count], data.Rank[count].BuyVolume);
                            Rank.SetSellVolume(DataStorage.FORankings.Rank[count], data.Rank[count].SellVolume);
                            Rank.SetTurnover(DataStorage.FORankings.Rank[count], data.Rank[count].Turnover);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTrovoverDetails(DataStorage.FOTurnover)", ex.Message, ex.StackTrace));
                        }
                    }
                }
                else
                {
                    // Each section is copied only when present in data, so a payload carrying only
                    // some sections updates only those. An empty NotifyRM array throws outside the
                    // inner tries, which skips the rest, including OnDataCompleted.
                    if (data.NotifyRM != null)
                        NotifyRM.SetNotifyRM(DataStorage.FORankings.NotifyRM[0], data.NotifyRM[0].IsRM);

                    if (data.TurnoverDetails != null)
                    {
                        for (int count = 0; count < 3; count++)
                        {
                            try
                            {
                                FOTurnOver.SetSegment(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].Segment);
                                FOTurnOver.SetPCR(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].PCR);
                                FOTurnOver.SetOIChange(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].OIChange);
                                FOTurnOver.SetOI(DataStorage.FORankings.TurnoverDetails[count], data.TurnoverDetails[count].OI);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("CurrentTradersData(DataStorage.FOTurnOverDetails)", ex.Message, ex.StackTrace));
                            }
                        }
                    }

                    // Totals are recomputed from the three rows after copying. For example, PCR
                    // values 2, 3 and 5 give 10. The first access to FOTurnOverWrapper.Reference
                    // here creates the wrapper, which runs UpdateAllData.
                    FOTurnOver.SetPCR(FOTurnOverWrapper.Reference.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.PCR));
                    FOTurnOver.SetOIChange(FOTurnOverWrapper.Reference.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.OIChange));
                    FOTurnOver.SetOI(FOTurnOverWrapper.Reference.TotalData, DataStorage.FORankings.TurnoverDetails.Sum(x => x.OI));

                    if (data.Rank != null)
                    {
                        for (int count = 0; count < 2; count++)
                        {
                            try
                            {
                                Rank.SetSegment(DataStorage.FORankings.Rank[count], data.Rank[count].Segment);
                                Rank.SetBuyValue(DataStorage.FORankings.Rank[count], data.Rank[count].BuyValue);
                                Rank.SetSellValue(DataStorage.FORankings.Rank[count], data.Rank[count].SellValue);
                                Rank.SetBuyVolume(DataStorage.FORankings.Rank[count], data.Rank[count].BuyVolume);
                                Rank.SetSellVolume(DataStorage.FORankings.Rank[count], data.Rank[count].SellVolume);
                                Rank.SetTurnover(DataStorage.FORankings.Rank[count], data.Rank[count].Turnover);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTrovoverDetails(DataStorage.FOTurnover)", ex.Message, ex.StackTrace));
                            }
                        }
                    }
                }

                // Notify DataCompleted
                if(OnDataCompleted != null)
                    OnDataCompleted();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.SaveData", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Replays today's cached file. It decrypts with the same key LoadData encrypts with, then
        /// applies the data through SaveData.
        /// </summary>
        private static void LoadStoredData()
        {
            try
            {
                // Encrypted
                string encData = File.ReadAllText(storageFullPath);

                // Decrypt
                string jsonString = new BlowfishEasy("ENCRYPTION_KEY_PLACEHOLDER").DecryptString(encData);

                // Deserialize
                FOData data = new JavaScriptSerializer().Deserialize<FOData>(jsonString);

                SaveData(data);
            }
            catch (Exception ex)
            {
                // Write log for exception
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.LoadStoredData", ex.Message, ex.StackTrace));

                // Cached file unusable, so ask for fresh data instead
                TSRequest.GetData.SendDataRequest();
            }
        }

        /// <summary>
        /// Expects a message of at least three '|'-separated fields. Field 0 is ignored, field 1 is
        /// a FOTurnOverUpdation member name and field 2 is a decimal. An unknown name, a bad number
        /// or too few fields throws, and the error is logged.
        /// </summary>
        public static void UpdateData(string data)
        {
            try
            {
                string[] tokens = data.Split('|');
                string datakey = tokens[1];
                // Convert.ToDecimal(string) parses with the current culture.
                decimal pcr = Convert.ToDecimal(tokens[2]);
                Constants.FOTurnOverUpdation updateCode = (Constants.FOTurnOverUpdation)Enum.Parse(typeof(Constants.FOTurnOverUpdation), datakey);
                FOTurnOver dataObject = null;
                if (DataStorage.FORankings != null)
                {
                    // The enum member's numeric value is used as the row index in TurnoverDetails.
                    dataObject = DataStorage.FORankings.TurnoverDetails[(int)updateCode];
                }

                if (dataObject != null)
                {
                    // Locking the row keeps concurrent updates to the same row from interleaving
                    // the value and its derived percentages.
                    lock (dataObject)
                    {
                        // An unchanged value skips the recalculation, but UpdateTotalData still
                        // runs below.
                        if (pcr != dataObject.OpenInterest)
                        {
                            FOTurnOver.SetOpenInterest(dataObject, pcr);
                            // Percentage change against OI. For example, OI 100 and a new value
                            // 150 give (150 - 100) / 100 * 100 = 50. A base of zero or less gives
                            // 0 instead of dividing.
                            if (dataObject.OI > 0.0M)
                                FOTurnOver.SetPCRPercentage(dataObject, ((dataObject.OpenInterest - dataObject.OI) / dataObject.OI) * 100);
                            else
                                FOTurnOver.SetPCRPercentage(dataObject, 0.0M);

                            // For example, OpenInterest 150, PCR 50 and OIChange 100 give (150 +
                            // 50 - 100) / 100 * 100 = 100; an OIChange of zero or less gives 0.
                            if (dataObject.OIChange > 0.0M)
                                FOTurnOver.SetVolume(dataObject, (((dataObject.OpenInterest + dataObject.PCR) - dataObject.OIChange) / dataObject.OIChange) * 100);
                            else
                                FOTurnOver.SetVolume(dataObject, 0.0M);
                        }
                    }
                    // Runs outside the row lock, so the total row is recomputed from all rows
                    // after this row's update.
                    FOTurnOverWrapper.Reference.UpdateTotalData();
                }
                else
                    GeneralEvents.Reference.OnLogError(null, "FO turnover data is not available (FOTurnOverDataStorage.UpdateData)");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTrovoverDetails(UpdateData)", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Does nothing when FORankings is null. Turnover rows keep their Segment, so the wrapper's
        /// lookup by segment still finds them, while all six numeric fields go to zero.
        /// </summary>
        public static void ClearData()
        {
            try
            {
                if (DataStorage.FORankings != null)
                {
                    for (int count = 0; count < 3; count++)
                    {
                        try
                        {
                            if (DataStorage.FORankings.TurnoverDetails[count] != null)
                            {
                                FOTurnOver.SetPCR(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                                FOTurnOver.SetOIChange(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                                FOTurnOver.SetOI(DataStorage.FORankings.TurnoverDetails[count], 0.0M);

                                FOTurnOver.SetVolume(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                                FOTurnOver.SetPCRPercentage(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                                FOTurnOver.SetOpenInterest(DataStorage.FORankings.TurnoverDetails[count], 0.0M);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("CurrentTradersData(DataStorage.FOTurnOverDetails)", ex.Message, ex.StackTrace));
                        }
                    }

                    for (int count = 0; count < 2; count++)
                    {
                        try
                        {
                            // Instantiate
                            DataStorage.FORankings.Rank[count] = new Rank();

                            // Clear Data
                            Rank.SetBuyValue(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetSellValue(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetBuyVolume(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetSellVolume(DataStorage.FORankings.Rank[count], 0.0M);
                            Rank.SetTurnover(DataStorage.FORankings.Rank[count], 0.0M);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTrovoverDetails(DataStorage.FOTurnover)", ex.Message, ex.StackTrace));
                        }
                    }

                    // Needed because the wrapper still holds the old Rank objects; this rebinds
                    // its properties to the current rows and rebuilds TotalData.
                    FOTurnOverWrapper.Reference.UpdateAllData();
                }                    
            }
            catch (Exception ex)
            {
                // Write log for exception
                GeneralEvents.Reference.OnLogError(null, new ErrorMessageEventArgs("FOTurnOverDataStorage.ClearData", ex.Message, ex.StackTrace));
            }
        }
    }
}
