using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The Ignite Performance Reference Data
    /// </summary>
    public class IgnitePerfData
    {
        /// <summary>
        /// Private constructor, so the only instance is the one held in _ignitePerformance.
        /// </summary>
        private IgnitePerfData() { }
        /// <summary>
        /// Created eagerly when the type is first touched, so RefIgnitePerformance never returns
        /// null and every caller shares this one object.
        /// </summary>
        private static IgnitePerfData _ignitePerformance = new IgnitePerfData();

        /// <summary>
        /// A reference object with signleton pattern
        /// </summary>
        public static IgnitePerfData RefIgnitePerformance
        {
            // Always returns the same instance. The state lives in static fields, so the instance
            // only gives access to it.
            get
            {
                return _ignitePerformance;
            }
        }

        /// <summary>
        /// Static and shared by every caller. The list is also its own lock object, so every read
        /// or write must lock on this same list.
        /// </summary>
        private static readonly List<IgnitePerformance> _ignitePerformanceMasterData = new List<IgnitePerformance>();
        /// <summary>
        /// The list which is returning as reference object
        /// </summary>
        public List<IgnitePerformance> GetIgnitePerformanceData
        {
            get
            {
                // Returns the live list, not a copy. A caller that enumerates or changes it must
                // lock on it, or it can race with the add, remove and load methods here.
                return _ignitePerformanceMasterData;
            }
        }

        /// <summary>
        /// AddPerformanceData
        /// This method is called only when BulkPerformanceUpdate has
        /// any data to inform to this ref object. As soon as we initiate 
        /// and get data, first we will call clear method which will ensure
        /// there is no data exist in the ref object and then load all records.
        /// In case if any data to be informed seperately then call AddPerformanceData
        /// method.
        /// </summary>
        /// <param name="lstNewData">new set of data to be informed to this reference object</param>
        public void AddPerformanceData(List<IgnitePerformance> lstNewData)
        {
            try
            {
                // The whole merge runs under the list lock, so a query never sees a half-added
                // batch.
                lock (_ignitePerformanceMasterData)
                {
                    // Distinct dates and customer ids of the incoming batch. Customer ids are
                    // compared as strings, the same way the query methods compare them.
                    var tradeCustomerDated = new
                    {
                        Dates = lstNewData.Select(e => e.IdDate).Distinct().ToArray(),
                        CustomerID = lstNewData.Select(e => e.CustomerID.ToString()).Distinct().ToArray()
                    };

                    for (int i = 0; i < tradeCustomerDated.CustomerID.Length; i++)
                    {
                        for (int j = 0; j < tradeCustomerDated.Dates.Length; j++)
                        {
                            int rtnValue = _ignitePerformanceMasterData.FindIndex(
                                               e => e.CustomerID.ToString() == tradeCustomerDated.CustomerID[i] && e.IdDate == tradeCustomerDated.Dates[j]);
                        }
                    }
                    // Only appends. Records already cached for the same customer and date stay, so
                    // a batch sent twice appears twice in query results.
                    _ignitePerformanceMasterData.AddRange(lstNewData);
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, so the caller cannot tell whether the batch
                // was added.
                OutPutWrite.Write(GeneralEvents.Reference, "Error occured in AddPerformanceData ",ex);
            }
        }

        /// <summary>
        /// GetSpecificCustomerPerfData
        /// This method will return the multiple object of type IgnitePerformance on the 
        /// condition matching the passed parameter. 
        /// </summary>
        /// <param name="customerId">a user id specified to filter the customer specific data</param>
        /// <param name="tradeTypeID">a trade type ID to filter the records</param>
        /// <param name="assetType">an asset type to filter the records</param>
        /// <param name="fromDate">date range or period, value is in a format yyyymmdd</param>
        /// <param name="toDate">date range or period, value is in a format yyyymmdd</param>
        /// <returns>collection of object of type IgnitePerformance to load data into ignite report table</returns>
        public List<IgnitePerformance> GetSpecificCustomerPerfData(string customerId, string tradeTypeID
            , string assetType, int fromDate, int toDate)
        {
            // Starts empty, so a customer with no matches gets an empty list, never null.
            List<IgnitePerformance> lst = new List<IgnitePerformance>();

            lock (_ignitePerformanceMasterData)
            {
                // "ALL" is a wildcard for trade type and asset type. Both date bounds are
                // inclusive. For example, fromDate 20120401 and toDate 20120430 keep records dated
                // on the 1st and on the 30th. Results are sorted by IdDate ascending.
                lst = _ignitePerformanceMasterData.Where(e => (e.TradeTypeID == tradeTypeID || tradeTypeID == "ALL")
                    && (e.AssetType == assetType || assetType == "ALL")
                    && e.CustomerID.ToString() == customerId
                    && e.IdDate >= fromDate
                    && e.IdDate <= toDate).OrderBy(e => e.IdDate).ToList();
            }

            return lst;
        }

        /// <summary>
        /// GetMaxDate
        /// return the maximum date available in the collection
        /// </summary>
        /// <param name="customerID">customer ID of logged in Dealor</param>
        /// <returns>int value of the date in format yyymmdd</returns>
        public int GetMaxDate(string customerID)
        {
            try
            {
                lock (_ignitePerformanceMasterData)
                {
                    // Max throws on an empty sequence. The Any check turns "no records for this
                    // customer" into 0 instead.
                    if (_ignitePerformanceMasterData.Any(e => e.CustomerID.ToString() == customerID))
                    {
                        return _ignitePerformanceMasterData.Where(e => e.CustomerID.ToString() == customerID).Select(e => e.IdDate).Max();
                    }
                    else
                    {
                        // 0 means no data for this customer. It is also what an exception returns,
                        // so callers cannot tell the two apart.
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in GetMaxDate ", ex);
                return 0;
            }
        }

        /// <summary>
        /// GetMinDate
        /// return the minimum date available in the collection
        /// </summary>
        /// <param name="customerID">customer ID of logged in Dealor</param>
        /// <returns>int value of the date in format yyyymmdd</returns>
        public int GetMinDate(string customerID)
        {
            try
            {
                lock (_ignitePerformanceMasterData)
                {
                    // Same guard as GetMaxDate, because Min also throws on an empty sequence.
                    if (_ignitePerformanceMasterData.Any(e => e.CustomerID.ToString() == customerID))
                    {
                        return _ignitePerformanceMasterData.Where(e => e.CustomerID.ToString() == customerID).Select(e => e.IdDate).Min();
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in GetMinDate ", ex);
                return 0;
            }
        }

        /// <summary>
        /// RemovePerformanceData
        /// This method wich is called from BulkPerformance manager to remove the data
        /// from ref object. This is to ensure the ref object is in sync with the enterprise
        /// database without any load or intervention of requested ignite report method.
        /// </summary>
        /// <param name="lstPerformance">list of record feeds to be removed from existing collection</param>
        public static void RemovePerformanceData(List<IgnitePerformance> lstPerformance)
        {
            try
            {
                lock (_ignitePerformanceMasterData)
                {
                    foreach (IgnitePerformance e in lstPerformance)
                    {
                        // Remove uses the element's Equals and takes out only the first match. An
                        // item that is not found is ignored.
                        bool rtnValue = _ignitePerformanceMasterData.Remove(e);
                    }
                }
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in RemovePerformanceData ", ex);
            }
        }

        /// <summary>
        /// SerializeIgnitePerformance
        /// This method will serialize the data should be saved to a file
        /// which is stored compressed in the temp location.
        /// Note : Read the data from location using DeSerializeIgnitePerformance() method.
        /// Note :12Oct2012 after this method called, call ClearIgnitePerformanceData method to 
        /// release the memory. 
        /// </summary>
        public void SerializeIgnitePerformance()
        {
            try
            {
                // Working folder under the user's temp path. It is created on demand so that the
                // GetFiles call below does not fail.
                var dir = new System.IO.DirectoryInfo(System.IO.Path.GetTempPath() + "4774EC34EA4E4A19AAB246D45346D91F");
                if (!dir.Exists)
                {
                    dir.Create();
                }

                // One file per login id, so different users on the same machine do not overwrite
                // each other's cache.
                string sFileName = System.IO.Path.GetTempPath() + "DT" + Utilities.Decrypt(Constants.LoginID) + ".Bin";

                System.IO.FileInfo[] fi = dir.GetFiles();

                for (int i = 0; i < fi.Length; i++)
                {
                    if (fi[i].Extension.Equals(Path.GetExtension(sFileName)))
                    {
                        System.IO.File.Delete(fi[i].FullName);
                    }
                }

                // Note :this condition should be excuted only when we have some records available in our generic collection, in this case 
                // collection is _ignitePerformanceMasterData
                if (_ignitePerformanceMasterData.Count > 0)
                {
                    lock (_ignitePerformanceMasterData)
                    {
                        // ChangeExtension with "Bin" gives back the same path as sFileName.
                        // Writing happens under the lock, so the list cannot change
                        // mid-serialization.
                        using (System.IO.Stream stream = System.IO.File.Open(Path.ChangeExtension(sFileName, "Bin"), System.IO.FileMode.Create, System.IO.FileAccess.Write))
                        {
                            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<IgnitePerformance>));
                            // DataContractSerializer writes XML, so IgnitePerformance must be
                            // serializable by it for the save to succeed.
                            serializer.WriteObject(stream, _ignitePerformanceMasterData);
                            stream.Close();
                            serializer = null;
                        }
                    }

                    // 22OCt2012 IF condition added to check the source file exists or not
                    // and if exists then comprese else skip this statement.
                    if (System.IO.File.Exists(sFileName))
                    {
                        // The archive path is sFileName with every dot removed from the file name. For example,
                        // C:\Temp\DTuser.Bin becomes C:\Temp\DTuserBin. Load methods rebuild this
                        // same name to find the archive.
                        XZipClass.Compress(Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileName(sFileName).Replace(".", "")), sFileName, string.Empty, false, "", Xceed.Zip.EncryptionMethod.WinZipAes);
                        // Deleting the plain file right after compressing leaves only the archive
                        // on disk.
                        System.IO.File.Delete(sFileName);
                    }
                }
            }
            catch (ArgumentNullException axe)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method SerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(axe));
            }
            catch (System.Security.SecurityException se)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method SerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(se));
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method SerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(ex));
            }
        }

        /// <summary>
        /// DeSerializeIgnitePerformance
        /// This method will deserialize the serialized data object from a predefined location
        /// where we serailized our application data and SOLELY used by Ignite related purpose.
        /// </summary>
        public void DeSerializeIgnitePerformance()
        {
            try
            {
                // Clears first, so if no archive exists or loading fails, the cache ends up empty
                // rather than holding stale data.
                lock (_ignitePerformanceMasterData) { _ignitePerformanceMasterData.Clear(); }
                string sFileName = System.IO.Path.GetTempPath() + "DT" + Utilities.Decrypt(Constants.LoginID) + ".Bin";

                // Uses the same dot-stripped archive name that SerializeIgnitePerformance writes.
                if (!System.IO.File.Exists(Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileName(sFileName).Replace(".", ""))))
                {
                    return;
                }

                XZipClass objZip = new XZipClass();
                // Extraction is expected to recreate sFileName. The Exists check below covers the
                // case where it does not.
                objZip.Extract(Path.GetFileNameWithoutExtension(sFileName), Path.GetDirectoryName(sFileName), string.Empty, "");

                if (System.IO.File.Exists(sFileName))
                {
                    using (System.IO.Stream stream = System.IO.File.Open(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<IgnitePerformance>));
                        var ignitePerfData = (List<IgnitePerformance>)serializer.ReadObject(stream);
                        // Loaded records are appended under the lock, after the earlier Clear.
                        lock (_ignitePerformanceMasterData) { _ignitePerformanceMasterData.AddRange(ignitePerfData); }
                        serializer = null;
                        stream.Close();
                        // The extracted plain file is deleted once read, so only the archive stays
                        // on disk.
                        System.IO.File.Delete(sFileName);
                    }
                }
            }
            catch (ArgumentNullException axa)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method DeSerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(axa));
            }
            catch (System.Security.SecurityException se)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method DeSerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(se));
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method DeSerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(ex));
            }
        }

        /// <summary>
        /// ClearIgnitePerformanceData
        /// This method will clear the existing perf data is there
        /// This will be used when the existing collection has saved the file
        /// successfully and started to run the query in background thread.
        /// For that collection will be deleted by this collection and querying process will start
        /// which will consume considerable amount of time.
        /// </summary>
        public void ClearIgnitePerformanceData()
        {
            if (_ignitePerformanceMasterData != null)
            {
                lock (_ignitePerformanceMasterData)
                {
                    _ignitePerformanceMasterData.Clear();
                }
            }
        }

        #region Ignite Client Summary
        /// <summary>
        /// Static list for client summary rows. Like the performance list, it is its own lock
        /// object.
        /// </summary>
        private static readonly List<IgniteSummaryData> _ignitereportsummaryData = new List<IgniteSummaryData>();

        /// <summary>
        /// Get the maximum date available in the list
        /// </summary>
        /// <returns>maximum date available</returns>
        public int GetMaxDateClientSummary()
        {
            int returnValue;
            try
            {
                lock (_ignitereportsummaryData)
                {
                    // Returns 0 for an empty list, because Max would throw on an empty sequence.
                    returnValue = (_ignitereportsummaryData.Count > 0) ? _ignitereportsummaryData.Select(e => e.IdDate).Max() : 0;
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in Method GetMaxDateClientSummary() ", ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the distinct customer Id as array of string
        /// based on condition, which is, if there exists records in the collection.
        /// </summary>
        /// <returns></returns>
        public string[] GetClientSummaryCustomerId()
        {
            try
            {
                string[] customerIds;
                lock (_ignitereportsummaryData)
                {
                    if (_ignitereportsummaryData.Count > 0)
                    {
                        // Each customer appears once in the result, whatever the number of rows it
                        // has.
                        customerIds = _ignitereportsummaryData.Select(e => e.CustomerID).Distinct().ToArray();
                    }
                    else
                    {
                        // The empty case returns null, not an empty array, so callers must check
                        // for null.
                        customerIds = null;
                    }
                }

                return customerIds;
            }
            catch (System.Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in GetClientSummaryCustomerId() method ", ex);
                return null;
            }
        }

        /// <summary>
        /// Get the minimum date available in the list
        /// </summary>
        /// <returns></returns>
        public int GetMinDateClientSummary()
        {
            int returnValue;
            try
            {
                lock (_ignitereportsummaryData)
                {
                    returnValue = (_ignitereportsummaryData.Count > 0) ? _ignitereportsummaryData.Select(e => e.IdDate).Min() : 0;
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in GetMinDateClientSummary() method ", ex);
                return 0;
            }
        }

        /// <summary>
        /// Get the client summary data for displaying
        /// </summary>
        /// <param name="frmDate">starting date as int format ex:20120415</param>
        /// <param name="toDate">till date as int format ex:20120515</param>
        /// <returns>all the available records with in the given specified range</returns>
        public List<SummaryDisplayData> GetClientSummaryReport(int frmDate, int toDate)
        {
            try
            {
                List<SummaryDisplayData> rv;
                lock (_ignitereportsummaryData)
                {
                    // Bounds are inclusive on IdDate. Rows are grouped into one summary row per
                    // customer, and counts are summed across that customer's rows in the range.
                    rv = _ignitereportsummaryData.Where(e => e.IdDate >= frmDate && e.IdDate <= toDate)
                        .GroupBy(e => e.CustomerID)
                        .Select(e => new SummaryDisplayData() 
                        {
                           CustomerID = e.Key
                           ,StartTime=Utilities.GetTimeFromMilliseconds(e.Min(d=>d.IdDate)).ToString("HH:mm:ss")
                           ,EndTime=Utilities.GetTimeFromMilliseconds(e.Max(d=>d.IdDate)).ToString("HH:mm:ss")
                           ,AbnormalExit=e.Sum(d=>d.AbnormalExits)
                           ,NormalExit=e.Sum(d=>d.NormalExits)
                           ,configChanges=e.Sum(d=>d.PairwiseChanges)
                           ,lvrChanges=e.Sum(d=>d.LvrChanges)
                           ,hvrChanges=e.Sum(d=>d.HvrChanges)
                           ,takerTicketVolume=e.Sum(d=>d.TradeTicketVolume)
                           ,LatencyTime = Utilities.GetTimeFromMilliseconds(e.Max(d=>d.MinStreamingPrices)).ToString("HH:mm:ss")
                           ,NoOfLosingStreams = e.Sum(d=>d.LosingStreams)
                        }).ToList();
                }
                return rv;
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception occured in GetClientSummaryReport() method ", ex);
                // Returns null on failure, while an empty range gives an empty list.
                return null;
            }
        }

        /// <summary>
        /// SerializeIgniteClientSummary
        /// This method will serialize the client summary data should be saved to a file
        /// which is stored compressed in the temp location.
        /// Note : Read the data from location using DeSerializeIgniteClientSummary() method.
        /// </summary>
        public void SerializeIgniteClientSummary()
        {
            try
            {
                // Same working folder as the performance cache, created on demand.
                var dir = new System.IO.DirectoryInfo(System.IO.Path.GetTempPath() + "4774EC34EA4E4A19AAB246D45346D91F");
                if (!dir.Exists)
                {
                    dir.Create();
                }

                // The "ClientSummary" suffix keeps this file apart from the performance file of
                // the same login.
                string sFileName = System.IO.Path.GetTempPath() + "DT" + Utilities.Decrypt(Constants.LoginID) + "ClientSummary.Bin";

                System.IO.FileInfo[] fi = dir.GetFiles();

                for (int i = 0; i < fi.Length; i++)
                {
                    if (fi[i].Extension.Equals(Path.GetExtension(sFileName)))
                    {
                        System.IO.File.Delete(fi[i].FullName);
                    }
                }

                // Note :this condition should be excuted only when we have some records available in our generic collection, in this case 
                // collection is _ignitereportsummaryData
                if (_ignitereportsummaryData.Count > 0)
                {
                    lock (_ignitereportsummaryData)
                    {
                        using (System.IO.Stream stream = System.IO.File.Open(Path.ChangeExtension(sFileName, "Bin"), System.IO.FileMode.Create, System.IO.FileAccess.Write))
                        {
                            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<IgniteSummaryData>));
                            serializer.WriteObject(stream, _ignitereportsummaryData);
                            stream.Close();
                            serializer = null;
                        }
                    }

                    // 22OCt2012 IF condition added to check the source file exists or not
                    // and if exists then comprese else skip this statement.
                    if (System.IO.File.Exists(sFileName))
                    {
                        // The archive name follows the same dot-stripping rule. For example,
                        // DTuserClientSummary.Bin becomes DTuserClientSummaryBin.
                        XZipClass.Compress(Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileName(sFileName).Replace(".", "")), sFileName, string.Empty, false, "", Xceed.Zip.EncryptionMethod.WinZipAes);
                        System.IO.File.Delete(sFileName);
                    }
                }
            }
            catch (ArgumentNullException axe)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method SerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(axe));
            }
            catch (System.Security.SecurityException se)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method SerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(se));
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method SerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(ex));
            }
        }

        /// <summary>
        /// Loads the summary archive written by SerializeIgniteClientSummary. Unlike
        /// DeSerializeIgnitePerformance, it does not clear first, so loaded rows are added to
        /// whatever is already cached.
        /// </summary>
        public void DeSerializeIgniteClientSummary()
        {
            try
            {
                string sFileName = System.IO.Path.GetTempPath() + "DT" + Utilities.Decrypt(Constants.LoginID) + "ClientSummary.Bin";

                // Returns quietly when no archive exists for this login.
                if (!System.IO.File.Exists(Path.Combine(Path.GetDirectoryName(sFileName), Path.GetFileName(sFileName).Replace(".", ""))))
                {
                    return;
                }

                XZipClass objZip = new XZipClass();
                objZip.Extract(Path.GetFileNameWithoutExtension(sFileName), Path.GetDirectoryName(sFileName), string.Empty, "");

                if (System.IO.File.Exists(sFileName))
                {
                    using (System.IO.Stream stream = System.IO.File.Open(sFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<IgniteSummaryData>));
                        var ignitePerfData = (List<IgniteSummaryData>)serializer.ReadObject(stream);

                        lock (_ignitereportsummaryData)
                        {
                            _ignitereportsummaryData.AddRange(ignitePerfData);
                        }

                        serializer = null;
                        stream.Close();
                        // The extracted file is removed after reading, leaving only the archive.
                        System.IO.File.Delete(sFileName);
                    }
                }
            }
            catch (ArgumentNullException axa)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method DeSerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(axa));
            }
            catch (System.Security.SecurityException se)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method DeSerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(se));
            }
            catch (Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, this, "Error occured in method DeSerializeIgnitePerformance()" + Utilities.GetExceptionoMessage(ex));
            }
        }

        /// <summary>
        /// Appends a batch of summary rows under the lock. Rows for the same customer and date
        /// already cached are kept, so duplicates add into the sums of GetClientSummaryReport.
        /// </summary>
        public void AddClientSummaryData(List<IgniteSummaryData> lstNewData)
        {
            try
            {
                lock (_ignitereportsummaryData)
                {
                    var tradeCustomerDate = new 
                    {
                         Dates = lstNewData.Select(e=>e.IdDate).Distinct().ToArray()
                        ,CustomerID = lstNewData.Select(e=>e.CustomerID).Distinct().ToArray()
                    };

                    for (int i = 0; i <tradeCustomerDate.CustomerID.Length; i++)
                    {
                        for (int j = 0; j < tradeCustomerDate.Dates.Length; j++)
                        {
                            int rtnValue = _ignitereportsummaryData.FindIndex(e => e.CustomerID == tradeCustomerDate.CustomerID[i] && e.IdDate == tradeCustomerDate.Dates[j]);
                        }
                    }
                    _ignitereportsummaryData.AddRange(lstNewData);
                }
            }
            catch (System.Exception ex)
            {
                OutPutWrite.Write(GeneralEvents.Reference, "Exception method in AddClientSummaryData() ", ex);
            }
        }

        /// <summary>
        /// Empties the summary cache under its lock. Call it before DeSerializeIgniteClientSummary
        /// to avoid doubling rows.
        /// </summary>
        public void ClearIgniteClientSummary()
        {
            if (_ignitereportsummaryData != null)
            {
                lock (_ignitereportsummaryData)
                {
                    _ignitereportsummaryData.Clear();
                }
            }
        }
        #endregion Ignite Client Summary
    }
}
