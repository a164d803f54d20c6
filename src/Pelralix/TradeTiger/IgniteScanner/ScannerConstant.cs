using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.IgniteScanner.Properties;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Xceed.FileSystem;
using Xceed.Zip;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global.Subcription;

namespace Pelralix.TradeTiger.IgniteScanner
{
    public static partial class ScannerConstant
    {
        internal static string ScannerPath { get { return FoldersPath.Reference.ScannerFolderPath + @"\"; } }
        internal const string PROPERTYPATH = @"/";
        #region User Connstant
        public static ObservableCollection<String> PredefinedScanners = new ObservableCollection<string>();
        /// <summary>The right-operand text that stands for a plain value rather than a study.</summary>
        public static string go = StudyType.Value.ToString();
        /// <summary>The name of the Inside operator, as the operator lists hold it (ComparisionOperator.Inside's name).</summary>
        public static string Inside = ComparisionOperator.Inside.ToString();
        static ScannerConstant()
        {
            logpath = @"Scanner\";
            fileName = "ScannerCollection.dat";
            if (!ApplicationDeployment.IsNetworkDeployed)
            {
                logpath = @"Dump\";
            }
        }
        #endregion
        public static Boolean IsScannertoSerialize = false;
        internal static String fileName;
        #region Regexes
        internal static Regex r2 = new Regex(@"\[([^\]\[]+)\]");
        internal static Regex rParameter = new Regex(@"\[(\w+)\.(\w+)\.((\w+)\((.+)\))?\]");
        #endregion
        internal static Dictionary<string, string> ScannerParameters = new Dictionary<string, string>();
        /// <summary>The server's codes of the operators and operand names a scan expression is written in (the scanner window looks
        /// each condition's operator and operands up here when it builds a scan's query); it holds no entries.</summary>
        internal static Dictionary<string, string> gq = new Dictionary<string, string>();
        private static string logpath;
        #region Commands

        public static bool CheckDirectoryExists()
        {
            try
            {
                if (Directory.Exists(ScannerPath))
                {
                    string[] directories = Directory.GetFiles(ScannerPath);
                    if (directories.Length <= 0)
                        return false;
                    else
                    {
                        string fileName = Path.GetFileName(directories[0]);
                        try
                        {
                            if ((SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Shareplus)) && (fileName == "ScannerCollection.xml"))
                            {
                                File.Delete(directories[0]);
                                return false;
                            }
                            else if ((!SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Shareplus)) && (fileName == "ScannerCollection.xml"))
                            {
                                File.Delete(directories[0]);
                                return false;
                            }
                        }
                        catch (Exception err)
                        {
                            GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + err.Message + " " + err.StackTrace);
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
            }
            return false;
        }
        public static void SerializeConditionCollection(IGNITEMain igm)
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();

                if (!ApplicationDeployment.IsNetworkDeployed)
                {
                    logpath = @"Dump\";
                }
                string filename = logpath + fileName;
                string path = ScannerPath + filename;
                if (!Directory.Exists(ScannerPath))
                    Directory.CreateDirectory(ScannerPath);
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    bf.Serialize(fs, igm);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
            }
        }
        public static void DeSerializeConditionCollection()
        {
            ScannerConditionDetWnd.igMain = null;
            try
            {
                string path = ScannerPath;
                FileInfo[] files = new DirectoryInfo(path).GetFiles("*" + fileName);
                if (files.Length <= 0)
                    return;
                for (int i = 0; i < files.Length; i++)
                {
                    ScannerConditionDetWnd.igMain = null;
                    using (FileStream fs = new FileStream(path + @"\" + files[i]?.Name, FileMode.Open, FileAccess.Read))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        fs.Seek(0, SeekOrigin.Begin);
                        ScannerConditionDetWnd.igMain = (IGNITEMain)bf.Deserialize(fs);
                    }
                    foreach (var cs in ScannerConditionDetWnd.igMain.AllConditions)
                    {
                        foreach (var Cc in cs.ConditionList)
                        {
                            if (string.IsNullOrEmpty(Cc.Exchange))
                                Cc.Exchange = cs.Exchange;
                            foreach (var co in Cc.Conditions)
                            {
                                if (string.IsNullOrEmpty(co.DisplayName))
                                    if (!string.IsNullOrEmpty(co.CdnExp.ToString()))
                                    {
                                        co.DisplayName = co.CdnExp.ToString();
                                        co.Value = co.CdnExp.ToString();
                                    }
                            }
                        }
                    }
                }
            }
            catch (SerializationException ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
            }
        }
        public static ConditionCollection CloneConditionCollection(ConditionCollection cc)
        {
            try
            {
                IFormatter formatter = new BinaryFormatter();
                Stream stream = new MemoryStream();
                using (stream)
                {
                    formatter.Serialize(stream, cc);
                    long newPos = stream.Seek(0, SeekOrigin.Begin);
                    object clone = formatter.Deserialize(stream);
                    return clone as ConditionCollection;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
            }
            return null;
        }
        public static void ClearTreeViewItemsControlSelection()
        {
            try
            {
                foreach (ConditionSet css in ScannerConditionDetWnd.igMain.AllConditions)
                {
                    foreach (ConditionCollection cc in css.ConditionList)
                    {
                        cc.Merge = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
            }
        }
        public static Boolean ExtractZip(String zipFilename)
        {
            try
            {
                DiskFile file = new Xceed.FileSystem.DiskFile(zipFilename);
                if (!file.Exists)
                {
                    return false;
                }
                ZipArchive zipArchive = new ZipArchive(file);
                DiskFolder diskFolder = new DiskFolder(ScannerPath);
                zipArchive.CopyFilesTo(diskFolder, true, true, null);
                string cypher = ScannerPath + "HollaBackGirl";
                diskFolder = new DiskFolder(cypher);
                zipArchive.CopyFilesTo(diskFolder, true, true, null);
            }
            catch (InvalidZipStructureException)
            {
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendLogMesg(null, "Error in scanner.cs file .. Error Message : " + ex.Message + " " + ex.StackTrace + " Version : ");
                return false;
            }
            return true;
        }
        #endregion
    }
}
