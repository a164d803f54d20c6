/*
 * Stores, loads and routes chart data for studies. RequestGraph and FillData turn outgoing
 * requests and arriving results into static events that handlers attached elsewhere answer.
 * SaveData serializes a dictionary or a list with DataContractSerializer into a .dat file under a
 * folder chosen by chart type and study type, then in most cases packs it into a
 * password-protected .zip and deletes the .dat. RetrieveData and RetrieveDPData reverse that by
 * extracting the archive, reading the .dat and deleting it again. GetChartDataDirPath builds and
 * creates those folders, RemoveGraphOldFile prunes earlier days' intraday folders, and most errors
 * are logged through GeneralEvents rather than thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Security;
using System.IO.Compression;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Xceed.Zip;
using StudyType = Pelralix.TradeTiger.Global.Constants.StudyType;
using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;

namespace Pelralix.TradeTiger.Data
{
    public class FundamentalData
    {
		#region Construction and Destruction
		private FundamentalData( ) { }
		#endregion

		#region Singleton
		/// <summary>
		/// Created eagerly when the type is first used. Ref has a public setter, so the shared
		/// instance can be replaced, while the events below are static and stay attached whichever
		/// instance is current.
		/// </summary>
		private static FundamentalData _Ref = new FundamentalData();
        public static FundamentalData Ref
        {
            get { return FundamentalData._Ref; }
            set { _Ref = value; }
        }
		#endregion

		#region Static Members
		#endregion

		#region Delegates
		public delegate void OnIVSubDataRequestHandler(string exchange, string scripCode);
		public static event OnIVSubDataRequestHandler OnIVSubDataRequest;

		public delegate void OnIVUnSubDataRequestHandler(string exchange, string scripCode);
		public static event OnIVUnSubDataRequestHandler OnIVUnSubDataRequest;

		/// <summary>
		/// Handlers get the sender plus every query part; RequestGraph passes empty strings for
		/// strike price, expiry date and scrip name on every study except OPTION_GREEKS.
		/// </summary>
		public delegate void OnDataRequestHandler(object sender, StudyType type, string exchange, string scripCode, string startdate, string enddate,string strikeprice,string expdate, string scripname);
		public static event OnDataRequestHandler OnDataRequest;
        
		/// <summary>
		/// Raised only through FillData, which passes its four arguments on unchanged.
		/// </summary>
		public delegate void OnDataCompleteHandler(GraphKey graphKey, StudyType type, Dictionary<string, string> dic, List<DeliveryPercentageGraphMaster> lstdp);
		public static event OnDataCompleteHandler OnDataComplete;
		#endregion

		#region Public Members
		/// <summary>
		/// Routes a request to one event by study type. The eight chart studies in the first group
		/// fall through to one OnDataRequest call with the option fields blanked, and OPTION_GREEKS
		/// alone forwards them. A study type not listed raises nothing, and each event is
		/// null-checked, so a request with no handler attached is silently dropped.
		/// </summary>
		public void RequestGraph(StudyType type, string exchange, string scripCode, string startdate, string enddate,string strikeprice,string expdate, string scripname)
		{
            switch (type)
            {
                case StudyType.SHARE_PRICE:
                case StudyType.MARKET_DEPTH:
                case StudyType.FUTURE_OI:
                case StudyType.INDEX_MOVERS:
                case StudyType.VOLUME_MASS_DEPLOYMENT:
                case StudyType.DELIVERY_NTD:
                case StudyType.HOLDING:
                case StudyType.MARKET_DEPTH_HORZ:

                if (OnDataRequest != null)
                        OnDataRequest(this, type, exchange, scripCode, startdate, enddate, "", "","");
                    break;
                case StudyType.OPTION_GREEKS:
                    if (OnDataRequest != null)
                        OnDataRequest(this, type, exchange, scripCode, startdate, enddate, strikeprice, expdate,scripname);
                    break;
                case StudyType.IV_MOVERS:
                    if (OnIVUnSubDataRequest != null)
                        OnIVUnSubDataRequest(exchange, scripCode);
                    break;
                case StudyType.TURNOVER_MASS_DEPLOYMENT:
                    if (OnIVSubDataRequest != null)
                        OnIVSubDataRequest(exchange, scripCode);
                    break;
            }
		}
		
		/// <summary>
		/// Static so a data source can report results without going through the singleton; with no
		/// handler attached the result is discarded.
		/// </summary>
		public static void FillData(GraphKey graphKey, StudyType type, Dictionary<string, string> dic,List<DeliveryPercentageGraphMaster> lstdp)
        {
			if (OnDataComplete != null)
                OnDataComplete(graphKey, type, dic, lstdp);
		}

		/// <summary>
		/// The raw dictionary is first reduced by GraphUtil.Get5MinSegregatedData, and only that
		/// result is written. If it comes back null or empty the method returns before opening the
		/// file, so an earlier saved file stays as it was.
		/// </summary>
		public void SaveData(string exchangeScrip, GraphDataType chartType, StudyType type, Dictionary<string, string> dicGraphDataRaw)
        {
			//Do Not Save If Raw Data Is Not Received
			Dictionary<string, string> dicGraphData = GraphUtil.Get5MinSegregatedData(dicGraphDataRaw);

			if (dicGraphData == null || dicGraphData.Count == 0)
				return;

			DataContractSerializer formatter = new DataContractSerializer(typeof(Dictionary<string, string>));

			try
			{
				// For example, WEEKLY with SHARE_PRICE and key K gives <user chart
				// folder>\Graphs\SHARE_PRICE\K.dat.
				string fileName = string.Concat(GetChartDataDirPath(chartType, type), "\\", exchangeScrip, ".dat");
				// Interned strings with equal text are one object, so every save of the same path
				// in this process takes the same lock; two saves cannot interleave their write,
				// zip and delete steps on one file.
				lock (string.Intern(fileName))
				{
					// FileMode.Create truncates an existing file, so each save replaces the
					// previous contents completely.
					using (Stream memoryBank = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.Write))
					{
						formatter.WriteObject(memoryBank, dicGraphData);
						memoryBank.Close();
					}
					// Zipping covers all non-intraday data plus market depth at any chart type;
					// other intraday data stays as a plain .dat in the dated folder. The archive
					// password is the key followed by the chart type's name, which the Retrieve
					// methods rebuild the same way to extract it.
					if (chartType != GraphDataType.IntraDay || type == StudyType.MARKET_DEPTH)
					{
						if (File.Exists(fileName))
						{
							try
							{
								new CXceed().ZipFileWithPassword(fileName.Replace(".dat", ".zip"), fileName, string.Empty, false, string.Concat(exchangeScrip, chartType.ToString()), EncryptionMethod.WinZipAes);
							}
							catch (Exception ex)
							{
								GeneralEvents.Reference.LogText(this, string.Concat("Graph Data Cannot Be Ziped => ", ex.ToString()));
							}
							File.Delete(fileName);
						}

					}
				}
			}
			catch (SerializationException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (SecurityException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (IOException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (ArgumentNullException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
		}

		/// <summary>
		/// Same flow as the dictionary overload but without the 5-minute reduction, and the archive
		/// is made only when the chart type is not IntraDay, with no market-depth exception.
		/// </summary>
		public void SaveData(string exchangeScrip, GraphDataType chartType, StudyType type, List<DeliveryPercentageGraphMaster> lstDP)
		{
			if (lstDP == null || lstDP.Count == 0)
				return;

			DataContractSerializer formatter = new DataContractSerializer(typeof(List<DeliveryPercentageGraphMaster>));
			string fileName = null;

			try
			{
				fileName = string.Concat(GetChartDataDirPath(chartType, type), "\\", exchangeScrip, ".dat");
				lock (string.Intern(fileName))
				{
					using (Stream memoryBank = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.Write))
					{
						formatter.WriteObject(memoryBank, lstDP);
						memoryBank.Close();
					}
					// Must match the check in RetrieveDPData, which extracts only non-intraday
					// archives.
					if (chartType != GraphDataType.IntraDay)
					{
						if (File.Exists(fileName))
						{
							try
							{
								new CXceed().ZipFileWithPassword(fileName.Replace(".dat", ".zip"), fileName, string.Empty, false, string.Concat(exchangeScrip, chartType.ToString()), EncryptionMethod.WinZipAes);
							}
							catch (Exception ex)
							{
								GeneralEvents.Reference.LogText(this, string.Concat("Graph Data Cannot Be Ziped => ", ex.ToString()));
							}

							File.Delete(fileName);
						}

					}
				}
			}
			catch (SerializationException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (SecurityException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (IOException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (ArgumentNullException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Saving Graph Data => ", ex.ToString()));
			}
		}

		/// <summary>
		/// Builds the base folder: WEEKLY appends \Graphs, MONTHLY \GraphsMonthly, and IntraDay
		/// \Graphs_ plus the exchange date as yyyyMMdd, so each trading day gets its own folder
		/// that RemoveGraphOldFile later prunes. Any other type clears the builder. A missing
		/// folder is created, and if creation fails the error is logged and the path is still
		/// returned.
		/// </summary>
		public static string GetChartDataDirPath(GraphDataType chartType)
		{
			StringBuilder directoryBank = new StringBuilder();
			directoryBank.Append(FoldersPath.Reference.ChartDataUserDefinedFolderPath);
			switch (chartType)
			{
				case GraphDataType.WEEKLY:
					directoryBank.Append("\\Graphs");
					break;

				case GraphDataType.MONTHLY:
					directoryBank.Append("\\GraphsMonthly");
					break;

				case GraphDataType.IntraDay:
					directoryBank.Append("\\Graphs_").Append(Constants.ExchangeTime.ToString("yyyyMMdd"));
					break;

				default:
					directoryBank.Remove(0, directoryBank.Length);
					break;
			}

			string strDirectoryBank = directoryBank.ToString();

			if (!Directory.Exists(strDirectoryBank))
			{
				try
				{
					Directory.CreateDirectory(strDirectoryBank);
				}
				catch (ArgumentNullException ex)
				{
					GeneralEvents.Reference.LogText(null, string.Concat("Creating Directory Exception => ", ex.ToString()));
				}
				catch (UnauthorizedAccessException ex)
				{
					GeneralEvents.Reference.LogText(null, string.Concat("Creating Directory Exception => ", ex.ToString()));
				}
				catch (Exception ex)
				{
					GeneralEvents.Reference.LogText(null, string.Concat("Creating Directory Exception => ", ex.ToString()));
				}
			}

			return directoryBank.ToString();
		}

		/// <summary>
		/// Appends the study type's enum name as a subfolder, e.g. MONTHLY with FUTURE_OI gives
		/// &lt;user chart folder&gt;\GraphsMonthly\FUTURE_OI, and creates it if missing; the call
		/// above has already created the parent.
		/// </summary>
		public static string GetChartDataDirPath(GraphDataType chartType, StudyType type)
		{
			string directoryBank = string.Concat(FundamentalData.GetChartDataDirPath(chartType), "\\", type.ToString());

			if (!Directory.Exists(directoryBank))
			{
				try
				{
					Directory.CreateDirectory(directoryBank);
				}
				catch (ArgumentNullException ex)
				{
					GeneralEvents.Reference.LogText(null, string.Concat("Creating Directory Exception => ", ex.ToString()));
				}
				catch (UnauthorizedAccessException ex)
				{
					GeneralEvents.Reference.LogText(null, string.Concat("Creating Directory Exception => ", ex.ToString()));
				}
				catch (Exception ex)
				{
					GeneralEvents.Reference.LogText(null, string.Concat("Creating Directory Exception => ", ex.ToString()));
				}
			}

			return directoryBank;
		}

		/// <summary>
		/// Returns null when no archive exists, when a refresh discards it, or when a caught error
		/// occurs, so callers must check for null before use.
		/// </summary>
		public List<DeliveryPercentageGraphMaster> RetrieveDPData(string exchangeScrip, GraphDataType chartType, StudyType type, bool isFromRefreshGraph = false)
		{
			List<DeliveryPercentageGraphMaster> lstDeliveryPercentageGraphMaster = null;
			DataContractSerializer formatter = new DataContractSerializer(typeof(List<DeliveryPercentageGraphMaster>));

			try
			{
				// Delivery data is read from the SHARE_PRICE folder, so a DELIVERY_NTD request
				// shares the share-price files for the same key.
				if (type == StudyType.DELIVERY_NTD)
				{
					type = StudyType.SHARE_PRICE;
				}

				string fileName = FundamentalData.GetChartDataDirPath(chartType, type);
				fileName = string.Concat(fileName, "\\", exchangeScrip, ".dat");

				// On a refresh the archive is deleted first, so the next check fails and nothing
				// cached is returned; the caller then has to request fresh data.
				if (File.Exists(fileName.Replace(".dat", ".zip")))
				{
					if (isFromRefreshGraph)
					{
						File.Delete(fileName.Replace(".dat", ".zip"));
					}
				}

				if (File.Exists(fileName.Replace(".dat", ".zip")))
				{
					// Extraction writes the .dat beside the archive using the same
					// key-plus-chart-type password that SaveData used.
					if (chartType != GraphDataType.IntraDay)
					{
						try
						{
							new CXceed().Extract(string.Concat(Path.GetFileNameWithoutExtension(fileName), ".zip"), Path.GetDirectoryName(fileName), string.Empty, string.Concat(exchangeScrip, chartType.ToString()));
						}
						catch (Exception ex)
						{
							GeneralEvents.Reference.LogText(this, string.Concat("Exception Occured While Unzipping Chart Files", ex.ToString()));
						}
					}

					// The extracted .dat is read and then deleted, so for zipped data the .zip
					// stays the only stored copy between reads.
					if (File.Exists(fileName))
					{
						using (Stream memoryBank = File.Open(fileName, FileMode.Open))
						{
							lstDeliveryPercentageGraphMaster = (List<DeliveryPercentageGraphMaster>)formatter.ReadObject(memoryBank);
							memoryBank.Close();
						}
						File.Delete(fileName);
					}
				}
			}
			catch (SerializationException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
			}
			catch (SecurityException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
			}
			catch (ArgumentNullException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
			}
			catch (IOException ex)
			{
				GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
			}

			return lstDeliveryPercentageGraphMaster;
		}

		/// <summary>
		/// Unlike RetrieveDPData this starts with an empty dictionary, so when nothing is loaded
		/// the caller gets an empty dictionary rather than null, and no study type is remapped.
		/// </summary>
		public Dictionary<string, string> RetrieveData(string exchangeScrip, GraphDataType chartType, StudyType type,bool isFromRefreshGraph=false)
        {
            Dictionary<string, string> dicGraphData = new Dictionary<string, string>();
            DataContractSerializer formatter = new DataContractSerializer(typeof(Dictionary<string, string>));

            try
            {
                string fileName = FundamentalData.GetChartDataDirPath(chartType, type);
                fileName = string.Concat(fileName, "\\", exchangeScrip, ".dat");

                if (File.Exists(fileName.Replace(".dat", ".zip")))
                {
					// As in RetrieveDPData, deleting the archive here makes the method return the
					// empty dictionary and forces a fresh request.
					if (isFromRefreshGraph)
					{
						File.Delete(fileName.Replace(".dat", ".zip"));
					}
                }

                if (File.Exists(fileName.Replace(".dat", ".zip")))
                {
                    // Same condition SaveData uses to decide which dictionaries get zipped.
                    if (chartType != GraphDataType.IntraDay || type == StudyType.MARKET_DEPTH)
                    {
                        try
                        {
                            new CXceed().Extract(string.Concat(Path.GetFileNameWithoutExtension(fileName), ".zip"), Path.GetDirectoryName(fileName), string.Empty, string.Concat(exchangeScrip, chartType.ToString()));
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.LogText(this, string.Concat("Exception Occured While Unzipping Chart Files", ex.ToString()));
                        }
                    }

                    if (File.Exists(fileName))
                    {
                        using (Stream memoryBank = File.Open(fileName, FileMode.Open))
                        {
                            dicGraphData = (Dictionary<string, string>)formatter.ReadObject(memoryBank);
                            memoryBank.Close();
                        }

                        File.Delete(fileName);
                    }
                }
            }
            catch (SerializationException ex)
            {
                GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
            }
            catch (SecurityException ex)
            {
                GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Retrieving Graph Data => ", ex.ToString()));
            }

            return dicGraphData;
        }

        /// <summary>
        /// Deletes the earlier days' folders that sit beside the current chart-type folder. Only
        /// folders whose name, without the Graphs_ prefix of the intraday folders, parses as an
        /// integer below today's yyyyMMdd value are removed.
        /// Named folders such as Graphs or GraphsMonthly never parse, so they survive.
        /// </summary>
        public void RemoveGraphOldFile(GraphDataType chartType)
        {
            try
            {
                // GetChartDataDirPath creates the current folder if missing, and its parent is the
                // user chart folder, so the scan sees Graphs, GraphsMonthly and every dated
                // Graphs_ folder side by side.
                DirectoryInfo[] directoryInfoList = new DirectoryInfo(FundamentalData.GetChartDataDirPath(chartType)).Parent.GetDirectories();

                // Comparing yyyyMMdd values as integers orders days correctly, because year, month
                // and day sit in fixed-width positions from most to least significant.
                int currDate = int.Parse(Constants.ExchangeTime.ToString("yyyyMMdd"));

                foreach (DirectoryInfo directory in directoryInfoList)
                {
                    int directoryDate;
                    if (int.TryParse(directory.Name.Replace("Graphs_", string.Empty), out directoryDate) && directoryDate < currDate)
                        directory.Delete(true);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a date that does not parse or a folder that cannot be
                // deleted, ends the whole sweep; folders not yet reached are kept until a later
                // call.
                GeneralEvents.Reference.LogText(this, string.Concat("Error Occured While Removing Graph Old File => ", ex.ToString()));
            }
        }
		#endregion
	}
}
