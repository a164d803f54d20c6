/*
 * Keeps four observable IPO lists (new listings, open now, upcoming, to be listed), each with a
 * version string, and persists them as binary-serialized .dat cache files. Only one shared
 * instance exists, created by UpdateIPOController, which must run before Reference is used.
 * LoadData reads each cached file and uses the file name's text before its first underscore to
 * choose which list and version field it fills. SaveXml goes the other way: it picks a list from a
 * module-type number and writes it under a name built from that enum member plus "_Ipo.dat".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.Tools;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Threading;


namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class IPOController
    {
        public static IPOController Reference;
        /// <summary>
        /// Read once when the singleton is built, so later changes to FoldersPath do not affect
        /// where this instance loads or saves.
        /// </summary>
        private string _localPath = FoldersPath.Reference.AppDataCompletePath;
        /// <summary>
        /// Overwritten by each file LoadData deserializes, so afterwards it holds only the last
        /// file read.
        /// </summary>
        public NewsNEventsModel<IPOModle> getIPOData = new NewsNEventsModel<IPOModle>();
        public ObservableCollection<IPOModle> IPOList;
        public ObservableCollection<IPOModle> IPOListOpennow;
        public ObservableCollection<IPOModle> IPOListupcoming;
        public ObservableCollection<IPOModle> IPOListtobelisted;
        /// <summary>
        /// Set by SaveXml to the list it is about to write; it keeps that reference between calls.
        /// </summary>
        private ObservableCollection<IPOModle> _lsttoAdd;
        public string Maxversionupcoming;
        public string MaxversionOpennow;
        public string MaxversionNewlisting;
        public string MaxversionTobelisted;
        /// <summary>
        /// Private, so instances come only from UpdateIPOController; the lists start empty so
        /// readers see no nulls before LoadData runs.
        /// </summary>
        private IPOController()
        {
            IPOList = new ObservableCollection<IPOModle>();
            IPOListOpennow = new ObservableCollection<IPOModle>();
            IPOListupcoming = new ObservableCollection<IPOModle>();
            IPOListtobelisted = new ObservableCollection<IPOModle>();
        }


        public static void UpdateIPOController()
        {
            // Repeated calls keep the first instance, so the lists and versions it holds survive.
            if (Reference == null)
                Reference = new IPOController();
        }
        public void LoadData()
        {
            try
            {

                // Only file names are kept; full paths are rebuilt below from _localPath.
                var CacheFile = new DirectoryInfo(_localPath)
                    .GetFiles("*.dat")
                    .Where(c => c.Name != ".idx")
                    .Select(c => c.Name)
                    .ToList();

                foreach (var item in CacheFile)
                {
                    if (File.Exists(_localPath + item))
                    {
                        // FileMode.Open throws if the file is absent, and the outer catch then
                        // stops processing of all remaining files.
                        var fs = new FileStream(_localPath + "\\NewsNevent\\" + item, FileMode.Open);
                        try
                        {
                            var binaryFormatter = new BinaryFormatter();
                            getIPOData = (NewsNEventsModel<IPOModle>)binaryFormatter.Deserialize(fs);
                            // A name with no underscore makes IndexOf return -1 and Substring
                            // throw, which also ends the whole load; an unmatched prefix falls
                            // through the switch and the data is dropped. For
                            // "UpcomingIPO_Ipo.dat" the key is "UpcomingIPO".
                            var isAuthId = item.Substring(0, item.IndexOf("_"));
                            switch (isAuthId)
                            {
                                case "UpcomingIPO":
                                    // Assignment replaces the collection object instead of filling
                                    // the existing one, so code still holding the old reference
                                    // keeps the earlier contents.
                                    IPOListupcoming = getIPOData.NEModel;
                                    Maxversionupcoming = getIPOData.MaxVersion;
                                    break;
                                case "NewListing":
                                    IPOList = getIPOData.NEModel;
                                    MaxversionNewlisting = getIPOData.MaxVersion;
                                    break;
                                case "Openipo":
                                    IPOListOpennow = getIPOData.NEModel;
                                    MaxversionOpennow = getIPOData.MaxVersion;
                                    break;
                                case "Tobelisted":
                                    IPOListtobelisted = getIPOData.NEModel;
                                    MaxversionTobelisted = getIPOData.MaxVersion;
                                    break;
                            }

                        }
                        finally { if (fs != null) ((IDisposable)fs).Dispose(); }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is traced and nothing is rethrown, so callers cannot tell a
                // partial load from a full one.
                GeneralEvents.Reference.TraceException(this, ex.Message);
            }

        }
        /// <summary>
        /// Uses the same prefix rule as LoadData: returns null for an unknown prefix and throws
        /// when the name has no underscore.
        /// </summary>
        private ObservableCollection<IPOModle> GetParticularIpoData(string fileName)
        {
            ObservableCollection<IPOModle> dataList = null;
            var isAuthId = fileName.Substring(0, fileName.IndexOf("_"));
            switch (isAuthId)
            {
                case "UpcomingIPO":
                    dataList = IPOListupcoming;
                    break;
                case "NewListing":
                    dataList = IPOList;
                    break;
                case "Openipo":
                    dataList = IPOListOpennow;
                    break;
                case "Tobelisted":
                    dataList = IPOListtobelisted;
                    break;
            }
            return dataList;
        }


        internal bool SaveXml(int moduleName, string data)
        {
            string fileName = null;

            try
            {
                // The int is cast straight to the enum; a value matching no case leaves fileName
                // null and _lsttoAdd at whatever it held before.
                switch ((Constants.NewsNeventsModuleType)moduleName)
                {
                    case Constants.NewsNeventsModuleType.TobeListed:
                        _lsttoAdd = IPOListtobelisted;
                        fileName = Constants.NewsNeventsModuleType.TobeListed.ToString();
                        break;
                    case Constants.NewsNeventsModuleType.UpcomingIPO:
                        _lsttoAdd = IPOListupcoming;
                        fileName = Constants.NewsNeventsModuleType.UpcomingIPO.ToString();
                        break;
                    case Constants.NewsNeventsModuleType.OpenIPO:
                        _lsttoAdd = IPOListOpennow;
                        fileName = Constants.NewsNeventsModuleType.OpenIPO.ToString();
                        break;
                    case Constants.NewsNeventsModuleType.NewListings:
                        _lsttoAdd = IPOList;
                        fileName = Constants.NewsNeventsModuleType.NewListings.ToString();
                        break;
                }
                if (!Directory.Exists(_localPath))
                { Directory.CreateDirectory(_localPath); }


                // FileMode.Create replaces any existing cache file for this module. For OpenIPO
                // the file is "OpenIPO_Ipo.dat" in the NewsNevent folder.
                var fs = new FileStream(_localPath + "\\NewsNevent\\" + fileName + "_Ipo" + ".dat", FileMode.Create);
                try
                {
                    var binaryFormatter = new BinaryFormatter();
                    // The supplied data string is stored as MaxVersion next to the list, and LoadData
                    // restores it into the matching Maxversion field.
                    binaryFormatter.Serialize(fs, new NewsNEventsModel<IPOModle> { NEModel = _lsttoAdd, MaxVersion = data });
                }
                finally { if (fs != null) ((IDisposable)fs).Dispose(); }
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged with the stack trace and reported through the false return
                // instead of an exception.
                GeneralEvents.Reference.TraceException(this, "Exception is " + ex.Message + " Stack trice is " + ex.StackTrace);

                return false;
            }
        }

        public void setNews()
        {
            IEnumerable<IPOModle> compArr =
            (from data in IPOList.OfType<NewListings>()
             select data
            );

        }
        public void setOpenNow()
        {
            IEnumerable<IPOModle> compArr =
            (from data in IPOListOpennow.OfType<OpenNow>()
             select data
            );

        }
        public void setUpcomingIPO()
        {
            IEnumerable<IPOModle> compArr =
           (from data in IPOListupcoming.OfType<UPIPO>()
            select data
           );

        }
        public void setTobeListedIPO()
        {
            IEnumerable<IPOModle> compArr =
            (from data in IPOListtobelisted.OfType<TObeListed>()
             select data
            );

        }
    }
}
