/*
 * Keeps per-module alpha-screen settings in a static dictionary, which the static constructor
 * fills with two default modules, and stores them as XML in TradeTigerUserInformation.xml under
 * the alpha-screen folder. XmlSerializer cannot serialize a Dictionary, so saving copies the
 * entries into a list of ModuleEntry key/value pairs, and loading reads that list back. Loading
 * replaces only keys that LoadDefaults already created, so the set of modules is fixed by the
 * defaults and stored entries for other keys are dropped. When the file is missing, loading resets
 * everything to the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{   /// <summary>
    /// Holds the alpha screen settings of all Modules
    /// 1) New Screener  2) Market Depth
    /// and saves them to / loads them from the user information file.
    /// </summary>
    public class AlphaScreenData
    {
        /// <summary>
        /// One saved entry of the Modules collection
        /// </summary>
        public class ModuleEntry
        {
            /// <summary>
            /// Public get/set properties so that XmlSerializer can write and read each pair.
            /// </summary>
            public string Key { get; set; }
            public Module Value { get; set; }
        }

        /// <summary>
        /// static key, value pair for the all Modules and value
        /// </summary>
        public static Dictionary<string, Module> DicModules;
        public static string UserId = string.Empty;
        /// <summary>
        /// Runs before the first use of the class, so DicModules is filled before anything reads
        /// it.
        /// </summary>
        static AlphaScreenData()
        {
            LoadDefaults();
        }


        private static void LoadDefaults()
        {
            // A new dictionary replaces the old one; code still holding the previous instance
            // keeps seeing the old values.
            DicModules = new Dictionary<string, Module>();
            // ImageCount sets how many slides AlphaScreenControl builds: 4 here and 8 for
            // Compare_MarketDepth.
            DicModules.Add("New_Stock_Screener", new Module
            {
                ModuleHeader = "New_Stock_Screener",
                ImageCount = 4,
                IsRemindLater = true,
                IsDisplayForCurrSession = false,
                IsDisplayAfterLogin = true

            });


            DicModules.Add("Compare_MarketDepth", new Module
            {
                ModuleHeader = "Compare_MarketDepth",
                ImageCount = 8,
                IsRemindLater = true,
                IsDisplayForCurrSession = false,
                IsDisplayAfterLogin = false
            });
        }

        /// <summary>
        /// To save Alpha Screen Info
        /// </summary>
        /// <param name="LoginId"></param>
        public static void SaveAplhaScreenInfo(string LoginId)
        {
            string AlphaDataFilePath = string.Empty;

            try
            {
                AlphaDataFilePath = FoldersPath.Reference.AlphaScreenFolderPath;

                // The folder is created first when absent, so the file write below has a directory
                // to go into.
                if (!Directory.Exists(AlphaDataFilePath))
                {
                    DirectoryInfo dir = Directory.CreateDirectory(AlphaDataFilePath);
                    SaveAlphaScreenInformation(AlphaDataFilePath);
                }
                else
                {
                    SaveAlphaScreenInformation(AlphaDataFilePath);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While SaveAplhaScreenInfo:", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// To save alpha screen information
        /// </summary>
        /// <param name="AlphaDataFilePath"></param>
        private static void SaveAlphaScreenInformation(string AlphaDataFilePath)
        {
            try
            {
                // Hooking up the file path.  
                AlphaDataFilePath = AlphaDataFilePath + @"\TradeTigerUserInformation.xml";
                // FileMode.Create truncates an existing file, so each save rewrites the whole file
                // from the current dictionary.
                using (Stream stream = File.Open(AlphaDataFilePath, System.IO.FileMode.Create))
                {
                    List<ModuleEntry> entries = new List<ModuleEntry>();
                    foreach (var entry in AlphaScreenData.DicModules)
                        entries.Add(new ModuleEntry { Key = entry.Key, Value = entry.Value });
                    new XmlSerializer(typeof(List<ModuleEntry>)).Serialize(stream, entries);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While SaveAlphaScreenInformation:", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// To deserialize alpha screen information
        /// </summary>
        /// <param name="LoginId"></param>
        public static void DeserializeAplhaScreenInfo(string LoginId)
        {
            try
            {
                string AlphaDataFilePath = FoldersPath.Reference.AlphaScreenFolderPath + @"\TradeTigerUserInformation.xml";
                if (File.Exists(AlphaDataFilePath))
                {
                    Dictionary<string, Module> dicModule = new Dictionary<string, Module>();
                    using (Stream stream = File.Open(AlphaDataFilePath, System.IO.FileMode.Open))
                    {
                        // An empty file returns at once and leaves the in-memory settings
                        // unchanged.
                        if (stream.Length == 0) return;
                        List<ModuleEntry> entries = (List<ModuleEntry>)new XmlSerializer(typeof(List<ModuleEntry>)).Deserialize(XmlReader.Create(stream));
                        foreach (ModuleEntry entry in entries)
                            if (entry.Key != null)
                                dicModule[entry.Key] = entry.Value;
                        stream.Close();
                    }

                    // Merging starts only after the whole file has been parsed, so a parse error
                    // logged below leaves DicModules unchanged.
                    if (dicModule.Count > 0)
                    {
                        foreach (var entry in dicModule)
                        {
                            // Only keys already present are replaced; a stored key that
                            // LoadDefaults did not create is ignored.
                            if (DicModules.ContainsKey(entry.Key))
                                DicModules[entry.Key] = entry.Value;
                        }
                    }
                }
                else
                {
                    // With no file, the settings go back to the defaults, which discards any
                    // changes made in memory.
                    LoadDefaults();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While DeserializeAplhaScreenInfo:", ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
