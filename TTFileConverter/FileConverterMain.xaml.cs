/*
 * Converts TradeTiger data files between two binary-serialized formats: scrip list files (.scl)
 * under ScripList and MFScripList folders, and chart template files (.tml) under
 * GraphTemplate\IntraDayChart and GraphTemplate\DailyChart. The source root (txtFileName) and
 * destination root (txtDestFileName) are picked with folder browser dialogs. btnConvert_Click
 * reads each file as a TradeTiger-namespace type, maps it to a List of MarketWatchItem or to a
 * Pelralix.TradeTiger.Chart.GraphTemplate, and writes it with the same file name and relative
 * folder under the destination. btnConvertToOld_Click maps scrip lists the other way through the
 * SaveScripList overload that takes a MarketWatchItem list. The progress bar pbConvertor is shared
 * by every section, and files that fail to deserialize with a SerializationException are skipped
 * rather than stopping the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using TradeTiger;
using GraphTemplate = TradeTiger.GraphTemplate;
using GraphObject = TradeTiger.GraphObject;
using CMAverage = TradeTiger.CMAverage;
using CMACD = TradeTiger.CMACD;
using CAdx = TradeTiger.CAdx;
using CStochastic = TradeTiger.CStochastic;
using CBolligar = TradeTiger.CBolligar;
using CKST = TradeTiger.CKST;
using CDMAverage = TradeTiger.CDMAverage;
using CRSI = TradeTiger.CRSI;
using CROC = TradeTiger.CROC;
using CPrice = TradeTiger.cPrice;
using CVol = TradeTiger.CVol;
using ScripMaster = TradeTiger.ScripMaster;
using MFScripMaster = TradeTiger.MFScripMaster;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
namespace TTFileConverter
{
    /// <summary>
    /// Interaction logic for FileConverterMain.xaml
    /// </summary>
    public partial class FileConverterMain : Window
    {
        public FileConverterMain()
        {
            // Loads the XAML and creates the named controls (check boxes, text boxes, pbConvertor)
            // that every handler below reads, so it must run before any of them.
            InitializeComponent();
        }
        #region Scrip List
        /// <summary>
        /// Function will DeSerialze file and fetch scriplist 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public ScripList deSerializeScripList(String fileName)
        {
            // Turns every failure into a null return, whether the file is missing, is not in
            // BinaryFormatter format or holds another type; btnConvert_Click treats null as "skip
            // this file".
            try
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The cast throws InvalidCastException when the stream holds another type, for
                    // example a MarketWatchItem list already written by SaveScripList, and the
                    // general catch below turns that into null.
                    ScripList items = (ScripList)bformatter.Deserialize(stream);
                    bformatter = null;
                    stream.Close();
                    return items;
                }
            }            
            catch (SerializationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Function will DeSerialze file and fetch scriplist 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public ScripListMF deSerializeMFScripList(String fileName)
        {
            // Same contract as deSerializeScripList but for ScripListMF: any exception yields
            // null, which the caller uses to skip the file.
            try
            {
                using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // A file holding anything other than a ScripListMF fails this cast and ends up
                    // as a null return.
                    ScripListMF items = (ScripListMF)bformatter.Deserialize(stream);
                    bformatter = null;
                    stream.Close();                    
                    return items;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Function will Serialize file and save scriplist 
        /// </summary>
        /// <param name="scripList"></param>
        /// <param name="fileName"></param>
        public void SaveScripList(ScripList scripList, String fileName)
        {           
            // Any exception not caught per item (bad path, a null ScripListcontents array, a write
            // error) is shown in a message box and the method returns normally, so the caller's
            // loop goes on to the next file.
            try
            {               
                String directoryPath = Path.GetDirectoryName(fileName);
                // FileStream with FileMode.Create does not create missing folders, so the
                // destination folder has to exist before the write below; CreateDirectory also
                // creates intermediate folders.
                bool isExists = Directory.Exists(directoryPath);
                if (!isExists) Directory.CreateDirectory(directoryPath);

                List<MarketWatchItem> mktWatchItemCollection = new List<MarketWatchItem>();
                // EXCHANGENAME is copied into both Exchange and ExchangeShortName, so the two
                // fields of each output item are always equal.
                foreach (ScripMaster item in scripList.ScripListcontents)
                {
                    // A per-item try means one item that throws, such as a null array entry, is
                    // only logged to the console and is left out of the output while the rest are
                    // still converted.
                    try
                    {
                        MarketWatchItem mw = new MarketWatchItem()
                        {
                            Exchange = item.EXCHANGENAME,
                            ExchangeShortName = item.EXCHANGENAME,
                            ScripCode = item.SCRIPCODE,
                            ScripName = item.SCRIPNAME                            
                        };
                        mktWatchItemCollection.Add(mw);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
                // The bar reaches 100 before the file is written here, while SaveMFScripList sets
                // it only after writing.
                pbConvertor.Value = 100;
                // FileMode.Create replaces an existing file of the same name; the output is a List
                // of MarketWatchItem, not a ScripList, even though it keeps the .scl name.
                using (Stream ifs =
                                        new FileStream(fileName, System.IO.FileMode.Create))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                            bformatter =
                            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bformatter.Serialize(ifs, mktWatchItemCollection);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "TradeTiger - File Converter",
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Function will Serialize file and save scriplist 
        /// </summary>
        /// <param name="scripList"></param>
        /// <param name="fileName"></param>
        public void SaveMFScripList(ScripListMF scripList, String fileName)
        {
            try
            {
                // Unlike SaveScripList there is no per-item try here, so a single failing item
                // sends control to the outer catch and the whole file is not written.
                String directoryPath = Path.GetDirectoryName(fileName);
                bool isExists = Directory.Exists(directoryPath);
                if (!isExists) Directory.CreateDirectory(directoryPath);

                List<MarketWatchItem> mktWatchItemCollection = new List<MarketWatchItem>();
                foreach (MFScripMaster item in scripList.ScripListcontents)
                {
                    // MFNAME becomes Exchange and ExchangeShortName is always the literal "MF";
                    // MFCODE is not carried over into the MarketWatchItem.
                    MarketWatchItem mw = new MarketWatchItem()
                    {
                        Exchange = item.MFNAME,
                        ExchangeShortName = "MF",
                        ScripCode = item.SCHEMECODE,
                        ScripName = item.SCHEMENAME                        
                    };
                    mktWatchItemCollection.Add(mw);
                }
                using (Stream ifs =
                                        new FileStream(fileName, System.IO.FileMode.Create))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                            bformatter =
                            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bformatter.Serialize(ifs, mktWatchItemCollection);
                }
                // Reached only after a successful write; a failure goes to the message box without
                // moving the bar.
                pbConvertor.Value = 100;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "TradeTiger - File Converter",
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void btnBrowseFile_Click(object sender, RoutedEventArgs e)
        {            
        }       
            
        private void btnConvert_Click(object sender, RoutedEventArgs e)
        {            
            // IsChecked is a nullable bool, so an indeterminate (null) box does not count as false
            // here, and the later == true tests will not run its section either.
            if (chkScripList.IsChecked == false && chkMFScripList.IsChecked == false && chkChartLayout.IsChecked == false)
            {
                MessageBox.Show(this,
                                   "Kindly select some options before click Convert",
                                   "TradeTiger - File Converter",
                                   MessageBoxButton.OK,
                                   MessageBoxImage.Warning);
                return;
            }
            
            // Each section resets the bar to 0 and the Save methods push it to 100 per written
            // file, so the bar jumps rather than filling gradually.
            pbConvertor.Value = 0;
            // Convert Scriplist
            if (chkScripList.IsChecked == true)
            {
                // Scriplist folder path
                String scripListFolderPath = txtFileName.Text + "\\ScripList";
                // A missing source ScripList folder silently skips this section; only .scl files
                // directly in that folder are read, not subfolders.
                if (Directory.Exists(scripListFolderPath))
                {
                    DirectoryInfo fileDirectoryInfo = new DirectoryInfo(scripListFolderPath);
                    FileInfo[] fileNames = fileDirectoryInfo.GetFiles("*.scl");
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        // A null result means the file could not be read as a ScripList (for
                        // example it was already converted) and it is skipped without any message.
                        ScripList scirpListItem = deSerializeScripList(fileNames[i].FullName);
                        if (scirpListItem != null)
                            SaveScripList(scirpListItem, txtDestFileName.Text + "\\ScripList\\" + fileNames[i].Name);
                    }
                }
            }
            pbConvertor.Value = 0;
            // Convert Scriplist
            if (chkMFScripList.IsChecked == true)
            {
                // Scriplist folder path
                String scripListFolderPath = txtFileName.Text + "\\MFScripList";
                // Same flow as the ScripList section, reading from MFScripList and writing to the
                // MFScripList folder of the destination.
                if (Directory.Exists(scripListFolderPath))
                {
                    DirectoryInfo fileDirectoryInfo = new DirectoryInfo(scripListFolderPath);
                    FileInfo[] fileNames = fileDirectoryInfo.GetFiles("*.scl");
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        // Null means the file could not be read as a ScripListMF; such files are
                        // skipped without a message.
                        ScripListMF scirpListItem = deSerializeMFScripList(fileNames[i].FullName);
                        if (scirpListItem != null)
                            SaveMFScripList(scirpListItem, txtDestFileName.Text + "\\MFScripList\\" + fileNames[i].Name);
                    }
                }
            }
            // Chart templates are handled in two passes, and failures are caught per file rather
            // than inside a helper method.
            pbConvertor.Value = 0;
            // Convert ChartTemplate 
            if (chkChartLayout.IsChecked == true)
            {
                // Chart Template path
                string chartTemplateRootPath = txtFileName.Text + "\\GraphTemplate\\";
                string ChartTemplatePath;
                // The loop runs exactly twice: j = 1 handles IntraDayChart and j = 0 handles
                // DailyChart, and the same j later picks the output folder.
                for (int j = 1; j >= 0; j--)
                {
                    if (j == 1) //Intraday
                    {
                        ChartTemplatePath = chartTemplateRootPath + "IntraDayChart";
                    }
                    else  //Daily
                    {
                        ChartTemplatePath = chartTemplateRootPath + "DailyChart";
                    }
                    // Creating a missing source folder lets the GetFiles call below succeed and
                    // return an empty array instead of throwing DirectoryNotFoundException; note
                    // this writes a folder into the source tree.
                    if (!Directory.Exists(ChartTemplatePath))
                    {
                        Directory.CreateDirectory(ChartTemplatePath);
                    }

                    // Create destination folder if it is not present
                    if (j == 1 && !Directory.Exists(txtDestFileName.Text + "\\GraphTemplate\\IntraDayChart"))
                        Directory.CreateDirectory(txtDestFileName.Text + "\\GraphTemplate\\IntraDayChart");
                    if (j == 0 && !Directory.Exists(txtDestFileName.Text + "\\GraphTemplate\\DailyChart"))
                        Directory.CreateDirectory(txtDestFileName.Text + "\\GraphTemplate\\DailyChart");

                    // Getting all available chart file from folder 
                    DirectoryInfo ChartTemplateDirectoryInfo = new DirectoryInfo(ChartTemplatePath);
                    // Only .tml files directly inside the current chart folder are converted.
                    FileInfo[] ChartTemplatefileNames = ChartTemplateDirectoryInfo.GetFiles("*.tml");

                    // Reading each file
                    for (int i = 0; i < ChartTemplatefileNames.Length; i++)
                    {
                        // Only SerializationException and ArgumentException skip a file; any other
                        // exception, such as a failed cast or an I/O error, propagates out of
                        // btnConvert_Click, so the remaining files and the completion message are
                        // not reached.
                        try
                        {
                            Pelralix.TradeTiger.Chart.GraphTemplate graphTemplateNew = null;
                            GraphTemplate graphTemplateOld = null;
                            //Reads the binary  File, 
                            using (Stream stream = new FileStream(ChartTemplatefileNames[i].FullName,
                                FileMode.Open, FileAccess.Read))
                            {
                                BinaryFormatter bformatter =
                                    new BinaryFormatter();
                                graphTemplateOld = (GraphTemplate)bformatter.Deserialize(stream);
                                // A template may carry its objects in arr, arr_New or both;
                                // arr_New is created if missing so the loop below can append to
                                // it.
                                if (graphTemplateOld.arr_New == null)
                                {
                                    graphTemplateOld.arr_New = new List<TradeTiger.GraphObject>();
                                }
                                // Every entry of arr is appended after whatever arr_New already
                                // held, so arr_New ends up as the single list the conversion
                                // reads; e.g. 2 objects in arr_New and 3 in arr give 5 objects in
                                // that order.
                                foreach (GraphObject item in graphTemplateOld.arr)
                                {
                                    graphTemplateOld.arr_New.Add(item);
                                }
                                // Clearing arr only changes the in-memory object; the source file
                                // is never rewritten.
                                graphTemplateOld.arr = null;
                                bformatter = null;
                                stream.Close();
                            }
                            // Keeps its default-constructed value if GRAPHData_TYPE matches none
                            // of the three cases below.
                            Constants.GraphDataType graphDataType =
                                new Constants.GraphDataType();
                            // The data type is mapped case by case, pairing members by name,
                            // whereas the interval type and graph type are cast by numeric value.
                            switch (graphTemplateOld.GRAPHData_TYPE)
                            {
                                case MyConstant.GraphDataType.Intraday:
                                    graphDataType = Constants.GraphDataType.Intraday;
                                    break;
                                case MyConstant.GraphDataType.Daily:
                                    graphDataType = Constants.GraphDataType.Daily;
                                    break;
                                case MyConstant.GraphDataType.XYRange:
                                    graphDataType = Constants.GraphDataType.XYRange;
                                    break;
                            }
                            // The interval type is converted by numeric cast, GraphInterval is
                            // passed as its string form, and the last two arguments are always
                            // false and null for converted templates.
                            graphTemplateNew = new Pelralix.TradeTiger.Chart.GraphTemplate(
                                graphDataType,
                                (WinFormChartConstant.GraphIntervalType)graphTemplateOld.GRAPHInterval_TYPE,
                                graphTemplateOld.GraphInterval.ToString(),
                                graphTemplateOld.IsCorpActRequired,
                                graphTemplateOld.IsDataWindowVisible,
                                graphTemplateOld.IsHorzontalLineEnabled, graphTemplateOld.IsVerticalLineEnabled,
                                graphTemplateOld.NOofDaysinXYRange, false, null);
                            // The new template's object list starts empty and receives one
                            // converted GraphObject per entry of the merged arr_New, in the same
                            // order.
                            graphTemplateNew.arr_New = new List<Pelralix.TradeTiger.Chart.GraphObject>();

                            foreach (GraphObject item in graphTemplateOld.arr_New)
                            {
                                object currentParam = null;
                                // FetchParamObject returns null for any parameter type it does not
                                // recognise, and that null is passed on unchanged to the new
                                // GraphObject.
                                currentParam = FetchParamObject(item);
                                // GraphType is cast by numeric value; the trailing arguments (four
                                // 1s, null, two 0s) are fixed values applied to every converted
                                // object rather than values read from the source.
                                var graphObject =
                                    new Pelralix.TradeTiger.Chart.GraphObject(item.GraphName, item.Caption,
                                                                               item.IsSelfGraph,
                                                                               item.IsOwnScalling, (WinFormChartConstant.GraphType)item.GraphType,
                                                                               item.HostGraphName,
                                                                               currentParam,
                                                                               item.Position, item.Proportion,
                                                                               item.UpColor,
                                                                               item.DownColor,
                                                                               item.IsVisible, 1, 1, 1, 1, null, 0, 0);
                                graphTemplateNew.arr_New.Add(graphObject);
                            }
                            // The output folder follows the loop index, not the graph data type
                            // read from the file, so a template is written to the same chart
                            // folder it was read from.
                            String saveFilePath = txtDestFileName.Text + "\\GraphTemplate\\IntraDayChart";
                            if (j == 0)
                                saveFilePath = txtDestFileName.Text + "\\GraphTemplate\\DailyChart";
                            // FileMode.Create overwrites an existing template of the same name in
                            // the destination.
                            using (Stream ifs =
                                new FileStream(saveFilePath + "\\"
                                    + ChartTemplatefileNames[i].Name,
                                    FileMode.Create, FileAccess.Write))
                            {
                                BinaryFormatter bformatter = new BinaryFormatter();
                                bformatter.Serialize(ifs, graphTemplateNew);
                            }
                        }
                        catch (SerializationException)
                        {
                            // A file that is not a valid serialized template is skipped and the
                            // loop moves to the next one.
                            continue;
                        }
                        catch (ArgumentException)
                        {
                            // ArgumentException, which can come from the constructors or paths
                            // above, also only skips this file.
                            continue;
                        }
                    }
                }
            }
            // The success message appears whenever the handler gets here, even if files were
            // skipped or a Save method showed an error box; closing the window afterwards ends the
            // conversion run.
            pbConvertor.Value = 100;
            MessageBox.Show(this,
                                  "File convertion has been completed successfully. Restart TradeTiger for effect",
                                  "TradeTiger - File Converter",
                                  MessageBoxButton.OK,
                                  MessageBoxImage.Information);
            Close();
        }
        /// <summary>
        /// Fetch object from old template
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static object FetchParamObject(GraphObject item)
        {
            // Matches on the exact runtime type with GetType(), so a subclass of one of these
            // types matches none of the branches and the method returns null; a null Param throws
            // NullReferenceException, which the per-file catches in btnConvert_Click do not
            // handle.
            object currentParam = null;
            if (item.Param.GetType() == typeof(CMAverage))
            {
                // Each branch copies AvgInput, AvgType and AvgPeriod into the
                // Pelralix.TradeTiger.Chart counterpart and adds the fields specific to that type.
                var oldParam = (CMAverage)item.Param;
                var newParam = new Pelralix.TradeTiger.Chart.CMAverage(
                    oldParam.AvgInput, oldParam.AvgType, oldParam.AvgPeriod);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CMACD))
            {
                var oldParam = (CMACD)item.Param;
                // Besides the shared average fields, the short and long type and period pairs are
                // carried over.
                var newParam = new Pelralix.TradeTiger.Chart.CMACD(oldParam.AvgInput, oldParam.AvgType,
                                                                    oldParam.AvgPeriod, oldParam.ShortType, oldParam.ShortPeriod,
                                                                    oldParam.LongType, oldParam.LongPeriod);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CAdx))
            {
                var oldParam = (CAdx)item.Param;
                // ShowOver_Bought, ShowOver_Sold and isOverLimit are copied as they are, next to
                // the shared average fields.
                var newParam = new Pelralix.TradeTiger.Chart.CAdx(oldParam.AvgInput, oldParam.AvgType,
                                                                   oldParam.AvgPeriod, oldParam.ShowOver_Bought, oldParam.ShowOver_Sold,
                                                                   oldParam.isOverLimit);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CStochastic))
            {
                var oldParam = (CStochastic)item.Param;
                // KPeriod and KSPeriod plus the same bought, sold and limit values as CAdx are
                // carried over.
                var newParam = new Pelralix.TradeTiger.Chart.CStochastic(oldParam.AvgInput, oldParam.AvgType,
                                                                          oldParam.AvgPeriod, oldParam.KPeriod, oldParam.KSPeriod, oldParam.ShowOver_Bought
                                                                          , oldParam.ShowOver_Sold, oldParam.isOverLimit);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CBolligar))
            {
                var oldParam = (CBolligar)item.Param;
                // STD is the only field beyond the shared average fields.
                var newParam = new Pelralix.TradeTiger.Chart.CBolligar(oldParam.AvgInput, oldParam.AvgType,
                                                                        oldParam.AvgPeriod, oldParam.STD);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CKST))
            {
                var oldParam = (CKST)item.Param;
                // All four ROC periods are passed in order ROCPeriod1 to ROCPeriod4.
                var newParam = new Pelralix.TradeTiger.Chart.CKST(oldParam.AvgInput, oldParam.AvgType,
                                                                   oldParam.AvgPeriod, oldParam.ROCPeriod1, oldParam.ROCPeriod2, oldParam.ROCPeriod3
                                                                   , oldParam.ROCPeriod4);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CDMAverage))
            {
                var oldParam = (CDMAverage)item.Param;
                // Only the long type and period are added to the shared average fields.
                var newParam = new Pelralix.TradeTiger.Chart.CDMAverage(oldParam.AvgInput, oldParam.AvgType,
                                                                         oldParam.AvgPeriod, oldParam.LongType, oldParam.LongPeriod);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CRSI))
            {
                var oldParam = (CRSI)item.Param;
                // The source fields iRSIPeriod, fShowOver_Bought and fShowOver_Sold fill the
                // period and bought or sold arguments of the new CRSI.
                var newParam = new Pelralix.TradeTiger.Chart.CRSI(oldParam.AvgInput,
                                                                   oldParam.AvgType,
                                                                   oldParam.AvgPeriod,
                                                                   oldParam.iRSIPeriod,
                                                                   oldParam.fShowOver_Bought,
                                                                   oldParam.fShowOver_Sold,
                                                                   oldParam.isOverLimit);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CROC))
            {
                var oldParam = (CROC)item.Param;
                // ROCPeriod is the only field beyond the shared average fields.
                var newParam = new Pelralix.TradeTiger.Chart.CROC(oldParam.AvgInput, oldParam.AvgType,
                    oldParam.AvgPeriod, oldParam.ROCPeriod);
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CPrice))
            {
                // No field of the source parameter is read; every price parameter becomes a
                // default-constructed CPrice.
                var newParam = new Pelralix.TradeTiger.Chart.CPrice();
                currentParam = newParam;
            }
            else if (item.Param.GetType() == typeof(CVol))
            {
                var oldParam = (CVol)item.Param;
                // Set by object initializer instead of a constructor, and it also copies the three
                // start-index values, which no other branch carries over.
                var newParam = new Pelralix.TradeTiger.Chart.CVol
                {
                    AvgInput = oldParam.AvgInput,
                    AvgPeriod = oldParam.AvgPeriod,
                    AvgType = oldParam.AvgType,
                    StartIndexInData = oldParam.StartIndexInData,
                    StartIndexSecInData = oldParam.StartIndexSecInData,
                    StartIndexTriInData = oldParam.StartIndexTriInData
                };
                currentParam = newParam;
            }
            // Null when no branch matched.
            return currentParam;
        }
        #endregion

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window without converting anything.
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user drag the window by its body; DragMove needs the left button held down,
            // which this event guarantees.
            DragMove();
        }

        private void btnSourcePath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog dlgFolderBrowser = new FolderBrowserDialog();
            // Preselects a fixed folder only when it exists; cancelling the dialog leaves
            // txtFileName unchanged.
            if (Directory.Exists("C:\\Pelralix\\TradeTiger\\")) dlgFolderBrowser.SelectedPath = "C:\\Pelralix\\TradeTiger\\";
            DialogResult dlgResult = dlgFolderBrowser.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                txtFileName.Text = dlgFolderBrowser.SelectedPath;
            }
        }

        private void btnDestPath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog dlgFolderBrowser = new FolderBrowserDialog();
            // Same as the source picker but for the destination folder; cancelling leaves
            // txtDestFileName unchanged.
            if (Directory.Exists("C:\\Pelralix\\TradeTiger 2.0\\")) dlgFolderBrowser.SelectedPath = "C:\\Pelralix\\TradeTiger 2.0\\";
            DialogResult dlgResult = dlgFolderBrowser.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                txtDestFileName.Text = dlgFolderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Reverse conversion for scrip lists only: chart layouts are not handled, the progress bar
        /// is not reset, no completion message is shown and the window stays open.
        /// </summary>
        private void btnConvertToOld_Click(object sender, RoutedEventArgs e)
        {
            if (chkScripList.IsChecked == true)
            {               
                List<Pelralix.TradeTiger.Global.MarketWatchItem> mktWatchItemCollection
                       = new List<Pelralix.TradeTiger.Global.MarketWatchItem>();
                // Scriplist folder path
                String scripListFolderPath = txtFileName.Text + "\\ScripList";
                // A missing source folder skips this section silently.
                if (Directory.Exists(scripListFolderPath))
                {
                    DirectoryInfo fileDirectoryInfo = new DirectoryInfo(scripListFolderPath);
                    FileInfo[] fileNames = fileDirectoryInfo.GetFiles("*.scl");
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        using (Stream ifs =
                            new FileStream(fileNames[i].FullName,
                                System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                                    bformatter =
                                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            // A file that is not a MarketWatchItem list is skipped; for example,
                            // an unconverted ScripList file fails the cast with
                            // InvalidCastException. Continue leaves the using block, so the stream
                            // is still disposed.
                            try
                            {
                                mktWatchItemCollection =
                                    (List<Pelralix.TradeTiger.Global.MarketWatchItem>)
                                    bformatter.Deserialize(ifs);
                            }
                            catch (SerializationException)
                            {
                                continue;
                            }
                            catch (InvalidCastException)
                            {
                                continue;
                            }

                            // The destination path contains \ScripList\, which makes the list
                            // overload of SaveScripList rebuild a ScripList.
                            SaveScripList(mktWatchItemCollection,
                                             txtDestFileName.Text + "\\ScripList\\" + fileNames[i].Name);
                        }
                    }
                }
            }
            if (chkMFScripList.IsChecked == true)
            {                
                List<Pelralix.TradeTiger.Global.MarketWatchItem> mktWatchItemCollection
                       = new List<Pelralix.TradeTiger.Global.MarketWatchItem>();
                // Scriplist folder path
                String scripListFolderPath = txtFileName.Text + "\\MFScripList";
                // Same flow as the ScripList section, reading from MFScripList.
                if (Directory.Exists(scripListFolderPath))
                {
                    DirectoryInfo fileDirectoryInfo = new DirectoryInfo(scripListFolderPath);
                    FileInfo[] fileNames = fileDirectoryInfo.GetFiles("*.scl");
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        using (Stream ifs =
                            new FileStream(fileNames[i].FullName,
                                System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                                    bformatter =
                                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            try
                            {
                                mktWatchItemCollection =
                                    (List<Pelralix.TradeTiger.Global.MarketWatchItem>)
                                    bformatter.Deserialize(ifs);
                            }
                            catch (SerializationException)
                            {
                                continue;
                            }
                            catch (InvalidCastException)
                            {
                                continue;
                            }

                            // The MFScripList part of this path routes the overload to its
                            // ScripListMF branch, as long as the destination root itself does not
                            // contain \ScripList\, which is tested first.
                            SaveScripList(mktWatchItemCollection,
                                             txtDestFileName.Text + "\\MFScripList\\" + fileNames[i].Name);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Function will Serialize file and save scriplist 
        /// </summary>
        /// <param name="mktWatchItemCollection"></param>
        /// <param name="fileName"></param>
        public void SaveScripList(List<Pelralix.TradeTiger.Global.MarketWatchItem> mktWatchItemCollection
                                    , String fileName)
        {
            // Picks the output type by substring match on the target path: \ScripList\ gives a
            // ScripList and \MFScripList\ gives a ScripListMF. With neither present nothing is
            // written and no message appears, although the folder is still created.
            try
            {
                String directoryPath = Path.GetDirectoryName(fileName);
                bool isExists = Directory.Exists(directoryPath);
                if (!isExists) Directory.CreateDirectory(directoryPath);

                if (fileName.Contains("\\ScripList\\"))
                {
                    var scripList = new ScripList();
                    // The array is sized to the input count, but scripCounter advances only when
                    // an item converts, so failures leave null slots at the end; e.g. 5 items with
                    // one failing fill indexes 0 to 3 and leave index 4 null.
                    scripList.ScripListcontents = new ScripMaster[mktWatchItemCollection.Count];
                    int scripCounter = 0;
                    foreach (Pelralix.TradeTiger.Global.MarketWatchItem item in mktWatchItemCollection)
                    {
                        try
                        {
                            // Only Exchange, ScripCode and ScripName are used; ExchangeShortName
                            // is not read in this branch.
                            scripList.ScripListcontents[scripCounter] = new ScripMaster()
                                                                            {
                                                                                EXCHANGENAME = item.Exchange,
                                                                                SCRIPCODE = item.ScripCode,
                                                                                SCRIPNAME = item.ScripName
                                                                            };
                            scripCounter++;
                        }
                        catch (Exception ex)
                        {
                            // A failing item, such as a null list entry, is logged to the console
                            // and its slot stays null.
                            Console.WriteLine(ex);
                        }
                    }
                    pbConvertor.Value = 100;
                    using (Stream ifs =
                                            new FileStream(fileName, System.IO.FileMode.Create))
                    {
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                                bformatter =
                                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // FileMode.Create replaces any existing file; the written object is a
                        // ScripList, which deSerializeScripList can read.
                        bformatter.Serialize(ifs, scripList);
                    }
                }
                else if (fileName.Contains("\\MFScripList\\"))
                {
                    var scripList = new ScripListMF();
                    scripList.ScripListcontents = new MFScripMaster[mktWatchItemCollection.Count];
                    int scripCounter = 0;
                    foreach (Pelralix.TradeTiger.Global.MarketWatchItem item in mktWatchItemCollection)
                    {
                        try
                        {
                            // MFCODE is filled from ExchangeShortName; a file produced by
                            // SaveMFScripList therefore comes back with MFCODE set to "MF".
                            scripList.ScripListcontents[scripCounter] = new MFScripMaster()
                                                                            {
                                                                                MFNAME = item.Exchange,
                                                                                MFCODE = item.ExchangeShortName,
                                                                                SCHEMECODE = item.ScripCode,
                                                                                SCHEMENAME = item.ScripName                                                                                
                                                                            };
                            // Failures here are swallowed without logging, leaving a trailing null
                            // slot as in the ScripList branch.
                            scripCounter++;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // Set before the write, so the bar shows 100 even if the write then fails.
                    pbConvertor.Value = 100;
                    using (Stream ifs =
                                            new FileStream(fileName, System.IO.FileMode.Create))
                    {
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
                                bformatter =
                                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        bformatter.Serialize(ifs, scripList);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as an unwritable path are reported in a message box, and control
                // returns to the caller's loop.
                MessageBox.Show(this, ex.Message, "TradeTiger - File Converter",
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
