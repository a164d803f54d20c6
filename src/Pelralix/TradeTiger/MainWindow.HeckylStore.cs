/*
 * Loads, builds and saves the earnings and news dictionaries held in HeckylDataStore, and uses
 * them to flag market-watch ticks. NTStatus gates the NC exchange and BTStatus gates BC.
 * CheckEarningsDicNDeserlz first tries each enabled exchange's binary earnings cache. If both
 * earnings stores are still empty, it rebuilds them from a compressed comma-separated file and
 * writes both caches. News dictionaries are saved to, and loaded from, a folder named after the
 * exchange date. A loaded dictionary is stored on both the feed exchange and HeckylDataStore, and
 * a background task copies its entries into backup dictionaries.
 */
#region USE
using Newtonsoft.Json;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TraderLibrary;
using System.Collections.Concurrent;
using Timer = System.Windows.Forms.Timer;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web.UI.WebControls;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using static System.Net.Mime.MediaTypeNames;
using System.IO.Compression;

using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Microsoft.Win32;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Newtonsoft.Json.Linq;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.OptionChain;
using System.Security.Policy;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Resources;
using System.Web.ModelBinding;
using Pelralix.TradeTiger.TraderLibrary;
using Colors = System.Windows.Media.Colors;
using Control = System.Windows.Controls.Control;
using Point = System.Windows.Point;
using Pelralix.TradeTiger.MarketWatch;
using System.Collections.Specialized;

using Pelralix.TradeTiger.Ignite;
using DevExpress.XtraPrinting;
using static System.Collections.Specialized.BitVector32;
using System.Windows.Controls;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using DateTime = System.DateTime;
using Pelralix.TradeTiger.MFMarketWatch;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

#endregion

#pragma warning disable CS8632

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Fills the NC and BC earnings stores, first from the binary caches and, if both stores
        /// are still empty afterwards, by parsing the extracted earnings archive. Every exception
        /// is logged and swallowed, so a failure leaves whatever had been loaded up to that point.
        /// </summary>
        public void CheckEarningsDicNDeserlz()
        {
            try
            {
                // A cache is read only when its exchange is enabled and its store is empty, so
                // data already in memory is never replaced.
                if (Constants.NTStatus != 0)
                {
                    if (HeckylDataStore.NCEarningsData.Count == 0)
                    {
                        DeSerializeNCEarningsDataInDic();
                    }
                }
                if (Constants.BTStatus != 0)
                {
                    if (HeckylDataStore.BCEarningsData.Count == 0)
                    {
                        DeSerializeBCEarningsDataInDic();
                    }
                }
                // The archive is used only when neither cache produced any entries; if either
                // exchange already has earnings, both are left as they are.
                if (HeckylDataStore.NCEarningsData.Count == 0)
                {
                    if (HeckylDataStore.BCEarningsData.Count == 0)
                    {
                        // text is the path of the extracted plain file, and the archive sits at
                        // the same path plus EarningsArchiveExtension. With no archive the method
                        // returns and the stores stay empty.
                        string text = Constants.ApplicationDataStnfileUrL + "\\Earningsnstflord";
                        if (!File.Exists(text + Constants.EarningsArchiveExtension))
                            return;
                        // Extracts the archive into the application data folder, so that the plain
                        // file at text can be opened next.
                        bool extracted = FileCompression.Instance.ExtractFile(Path.GetFileName(text) + Constants.EarningsArchiveExtension, Constants.ApplicationDataStnfileUrL, string.Empty, string.Empty);
                        using (FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read))
                        {
                            using (TextReader textReader = (TextReader)new StreamReader((Stream)fileStream))
                            {
                                string str1;
                                while ((str1 = textReader.ReadLine()) != null)
                                {
                                    // Each line needs at least 18 comma-separated fields, indexes
                                    // 0 to 17. A shorter line throws, and the outer catch then
                                    // ends the whole load, skipping the cache writes and the file
                                    // delete.
                                    string[] strArray = str1.Split(',');
                                    // Lines whose first field equals this fixed marker string are
                                    // skipped rather than parsed as records.
                                    if (!(strArray[0] == "Heckylordrst5w3n7weh3"))
                                    {
                                        EarningData data = new EarningData();
                                        data.ExchOrderID = strArray[0];
                                        data.OrderStamp = strArray[1];
                                        data.Exchange = strArray[2];
                                        data.ScripCode = strArray[3];
                                        data.Symbol = strArray[4];
                                        // Numeric columns go through
                                        // TradeSymbolHelper.ConvertToDouble, and the condition
                                        // value goes through ConvertToInt. ExchOrderID,
                                        // OrderStamp, Exchange, ScripCode, Symbol and
                                        // LastTradePrice are kept as text.
                                        data.ResultDate = TradeSymbolHelper.ConvertToDouble(strArray[5]);
                                        data.Sale = TradeSymbolHelper.ConvertToDouble(strArray[6]);
                                        data.SaleChangePercentage = TradeSymbolHelper.ConvertToDouble(strArray[7]);
                                        data.NetProfitLoss = TradeSymbolHelper.ConvertToDouble(strArray[8]);
                                        data.NetProfitLossChangePercentage = TradeSymbolHelper.ConvertToDouble(strArray[9]);
                                        data.Eps = TradeSymbolHelper.ConvertToDouble(strArray[10]);
                                        data.EpsChangePercentage = TradeSymbolHelper.ConvertToDouble(strArray[11]);
                                        data.Pe = TradeSymbolHelper.ConvertToDouble(strArray[12]);
                                        data.Roe = TradeSymbolHelper.ConvertToDouble(strArray[13]);
                                        data.Roa = TradeSymbolHelper.ConvertToDouble(strArray[14]);
                                        data.DeRatio = TradeSymbolHelper.ConvertToDouble(strArray[15]);
                                        data.LastTradePrice = strArray[16];
                                        data.ConditionCodeValue = TradeSymbolHelper.ConvertToInt(strArray[17]);
                                        // Every record built here is tagged with the Earnings
                                        // condition code, whatever its condition value is.
                                        data.ConditionCode = Constants.HeckylConditionCode.Earnings;
                                        string resultPeriod = data.ResultPeriod?.Trim();
                                        // When the trimmed ResultPeriod matches one of the four
                                        // period constants, Remark is the matching remark prefix
                                        // followed by ResultQuarter with its last two characters
                                        // removed. For example, a ResultQuarter of "ABCDEF"
                                        // contributes "ABCD". Any other period is copied into
                                        // Remark unchanged.
                                        if (resultPeriod == Constants.HeckylResultPeriod1)
                                            data.Remark = Constants.HeckylResultRemark1 + data.ResultQuarter.Substring(0, data.ResultQuarter.Length - 2);
                                        else if (resultPeriod == Constants.HeckylResultPeriod2)
                                            data.Remark = Constants.HeckylResultRemark2 + data.ResultQuarter.Substring(0, data.ResultQuarter.Length - 2);
                                        else if (resultPeriod == Constants.HeckylResultPeriod3)
                                            data.Remark = Constants.HeckylResultRemark3 + data.ResultQuarter.Substring(0, data.ResultQuarter.Length - 2);
                                        else if (resultPeriod == Constants.HeckylResultPeriod4)
                                            data.Remark = Constants.HeckylResultRemark4 + data.ResultQuarter.Substring(0, data.ResultQuarter.Length - 2);
                                        else
                                            data.Remark = data.ResultPeriod;
                                        // Marks the record as coming from this earnings source.
                                        data.IsHeckylData = true;
                                        // Records are grouped by Symbol under their exchange, and
                                        // each new row for a known symbol is appended to that
                                        // symbol's list. Rows with an exchange other than NC or BC
                                        // are dropped.
                                        if (data.Exchange == "NC")
                                        {
                                            if (!HeckylDataStore.NCEarningsData.ContainsKey(data.Symbol))
                                            {
                                                ObservableCollection<EarningData> observableCollection1 = new ObservableCollection<EarningData>();
                                                observableCollection1.Add(data);
                                                HeckylDataStore.NCEarningsData[data.Symbol] = observableCollection1;
                                            }
                                            else
                                            {
                                                HeckylDataStore.NCEarningsData[data.Symbol].Add(data);
                                            }
                                        }
                                        else if (data.Exchange == "BC")
                                        {
                                            if (!HeckylDataStore.BCEarningsData.ContainsKey(data.Symbol))
                                            {
                                                ObservableCollection<EarningData> observableCollection2 = new ObservableCollection<EarningData>();
                                                observableCollection2.Add(data);
                                                HeckylDataStore.BCEarningsData[data.Symbol] = observableCollection2;
                                            }
                                            else
                                            {
                                                HeckylDataStore.BCEarningsData[data.Symbol].Add(data);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The directory must exist before the cache files are created in it.
                        if (!Directory.Exists(Constants.ApplicationDataStnfileUrL))
                            Directory.CreateDirectory(Constants.ApplicationDataStnfileUrL);
                        // Writes the NC cache to the path that DeSerializeNCEarningsDataInDic
                        // reads. FileMode.Create truncates any older file. Both caches are written
                        // here whatever the exchange status flags are.
                        using (FileStream fileStream = new FileStream(Constants.ApplicationDataStnfileUrL + "\\NC_Earnings_Cash_Heckyl.bin", FileMode.Create, FileAccess.Write))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            binaryFormatter.Serialize((Stream)fileStream, (object)HeckylDataStore.NCEarningsData);
                            fileStream.Flush();
                        }
                        // Writes the BC cache to the path that DeSerializeBCEarningsDataInDic
                        // reads.
                        using (FileStream fileStream = new FileStream(Constants.TradeTigerApplicationDataStnfilePlus_BC_Earning, FileMode.Create, FileAccess.Write))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            binaryFormatter.Serialize((Stream)fileStream, (object)HeckylDataStore.BCEarningsData);
                            fileStream.Flush();
                        }
                        // Removes the extracted plain file once both caches are written; the
                        // compressed archive itself is kept.
                        File.Delete(text);

                    }
                }
            }
            catch (Exception ex)
            {
                // Logged as fatal but not rethrown, so callers never see a failure.
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Restores the NC earnings dictionary from its binary cache when NC is enabled and the
        /// file exists, then processes it on a background task.
        /// </summary>
        private static void DeSerializeNCEarningsDataInDic()
        {
            try
            {
                if (Constants.NTStatus != 0)
                {
                    if (File.Exists(Constants.ApplicationDataStnfileUrL + "\\NC_Earnings_Cash_Heckyl.bin"))
                    {
                        using (FileStream fileStream = new FileStream(Constants.ApplicationDataStnfileUrL + "\\NC_Earnings_Cash_Heckyl.bin", FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            // The as cast yields null if the stored object is not a dictionary of
                            // this type, and that null is stored on the feed exchange.
                            MainAppContext.ApplicationWindows.GetFeedExchange("NC").EarningsData = binaryFormatter.Deserialize((Stream)fileStream) as Dictionary<string, ObservableCollection<EarningData>>;
                            fileStream.Flush();
                        }
                        // HeckylDataStore and the NC feed exchange now refer to the same
                        // dictionary instance, so a change made through either one is seen by
                        // both.
                        HeckylDataStore.NCEarningsData = MainAppContext.ApplicationWindows.GetFeedExchange("NC").EarningsData;
                        // The background task is started only when the cast succeeded; the loaded
                        // dictionary is passed to OpenHeckylInAllScripMaster.
                        if (HeckylDataStore.NCEarningsData != null)
                            Task.Factory.StartNew(() => OpenHeckylInAllScripMaster(HeckylDataStore.NCEarningsData));
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Restores the BC earnings dictionary from its binary cache and passes it to
        /// OpenHeckylInAllScripMasterBC, following the same steps as the NC version.
        /// </summary>
        private static void DeSerializeBCEarningsDataInDic()
        {
            try
            {
                if (Constants.BTStatus != 0)
                {
                    if (File.Exists(Constants.TradeTigerApplicationDataStnfilePlus_BC_Earning))
                    {
                        using (FileStream fileStream = new FileStream(Constants.TradeTigerApplicationDataStnfilePlus_BC_Earning, FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            MainAppContext.ApplicationWindows.GetFeedExchange("BC").EarningsData = binaryFormatter.Deserialize((Stream)fileStream) as Dictionary<string, ObservableCollection<EarningData>>;
                            fileStream.Flush();
                        }
                        // The BC feed exchange and HeckylDataStore share this dictionary instance.
                        HeckylDataStore.BCEarningsData = MainAppContext.ApplicationWindows.GetFeedExchange("BC").EarningsData;
                        if (HeckylDataStore.BCEarningsData != null)
                            Task.Factory.StartNew(() => OpenHeckylInAllScripMasterBC(HeckylDataStore.BCEarningsData));
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the NC and BC news dictionaries, one per enabled exchange, into a folder named
        /// after Constants.ExchangeTime. The folder name uses a two-digit day, a two-digit month
        /// and a four-digit year, separated by hyphens. Saving again on the same exchange date
        /// overwrites that day's files.
        /// </summary>
        public void SerializeHeckylData()
        {
            try
            {
                // Creates the dated folder first, because FileStream cannot create missing
                // directories.
                if (!Directory.Exists(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy")))
                    Directory.CreateDirectory(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy"));
                if (Constants.NTStatus != 0)
                {
                    using (FileStream fileStream = new FileStream(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy") + "\\NCHeckyldic.bin", FileMode.Create, FileAccess.Write))
                    {
                        BinaryFormatter binaryFormatter = new BinaryFormatter();
                        fileStream.Seek(0L, SeekOrigin.Begin);
                        binaryFormatter.Serialize((Stream)fileStream, (object)HeckylDataStore.NCDicNewsData);
                        fileStream.Flush();
                    }
                }
                if (Constants.BTStatus != 0)
                {
                    using (FileStream fileStream = new FileStream(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy") + "\\BCHeckyldic.bin", FileMode.Create, FileAccess.Write))
                    {
                        BinaryFormatter binaryFormatter = new BinaryFormatter();
                        fileStream.Seek(0L, SeekOrigin.Begin);
                        binaryFormatter.Serialize((Stream)fileStream, (object)HeckylDataStore.BCDicNewsData);
                        fileStream.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged through LogWrite with the exception object rather than as fatal.
                FileLogger.Instance.LogWrite("ex.ToString()", ex);
            }
        }

        /// <summary>
        /// Loads NC news and then BC news. Each loader catches its own exceptions, so a failure on
        /// NC does not prevent the BC load.
        /// </summary>
        public void DeSerializeHeckylData()
        {
            try
            {
                DeSerializeNCHeckylDataInDic();
                DesrlzBCHeckylDataInDic();
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the BC news dictionary saved for the current exchange date and shares it between
        /// the BC feed exchange and HeckylDataStore. It then flattens all of its lists into a
        /// single list for the backup builder.
        /// </summary>
        private static void DesrlzBCHeckylDataInDic()
        {
            try
            {
                if (Constants.BTStatus != 0)
                {
                    if (File.Exists(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy") + "\\BCHeckyldic.bin"))
                    {
                        using (FileStream fileStream = new FileStream(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy") + "\\BCHeckyldic.bin", FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            MainAppContext.ApplicationWindows.GetFeedExchange("BC").NewsData = binaryFormatter.Deserialize((Stream)fileStream) as Dictionary<string, ObservableCollection<NewsDataStore>>;
                            fileStream.Flush();
                        }
                        HeckylDataStore.BCDicNewsData = MainAppContext.ApplicationWindows.GetFeedExchange("BC").NewsData;
                        // Flattening and backup filling run on a background task, so this method
                        // returns before BackupNCDicNewsData is filled.
                        Task.Factory.StartNew(() => RemoveDublicateFromBackupDic(HeckylDataStore.BCDicNewsData.Values.SelectMany(newsList => newsList).ToList()));
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the NC news dictionary saved for the current exchange date, following the same
        /// steps as the BC loader, including the background backup fill.
        /// </summary>
        private static void DeSerializeNCHeckylDataInDic()
        {
            try
            {
                if (Constants.NTStatus != 0)
                {
                    if (File.Exists(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy") + "\\NCHeckyldic.bin"))
                    {
                        using (FileStream fileStream = new FileStream(Constants.ApplicationDataStnfileUrL + "\\HeckylData\\" + Constants.ExchangeTime.ToString("dd-MM-yyyy") + "\\NCHeckyldic.bin", FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            MainAppContext.ApplicationWindows.GetFeedExchange("NC").NewsData = binaryFormatter.Deserialize((Stream)fileStream) as Dictionary<string, ObservableCollection<NewsDataStore>>;
                            fileStream.Flush();
                        }
                        HeckylDataStore.NCDicNewsData = MainAppContext.ApplicationWindows.GetFeedExchange("NC").NewsData;
                        // Both the NC and BC loaders feed the same BackupNCDicNewsData.
                        Task.Factory.StartNew(() => RemoveDublicateFromBackupDic(HeckylDataStore.NCDicNewsData.Values.SelectMany(newsList => newsList).ToList()));
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Removes duplicate news items, using the equality defined by Comparer. It then groups the
        /// remaining items by ExchangeTime into BackupNCDicNewsData, with one collection per time.
        /// For example, distinct items at times T1, T1 and T2 give two keys, and T1 holds two
        /// items.
        /// </summary>
        private static void RemoveDublicateFromBackupDic(List<NewsDataStore> _NewsExchangeDic)
        {
            try
            {
                IEnumerable<NewsDataStore> source = _NewsExchangeDic.Distinct<NewsDataStore>((IEqualityComparer<NewsDataStore>)new Comparer());
                if (source == null)
                    return;
                // TryAdd leaves any key that is already present untouched. Several items with the
                // same time therefore add the key only once, and groups loaded earlier are never
                // replaced.
                ParallelLoopResult parallelLoopResult = Parallel.ForEach<NewsDataStore>(source, (Action<NewsDataStore>)(newsdatastore => HeckylDataStore.BackupNCDicNewsData.TryAdd(newsdatastore.ExchangeTime, new ObservableCollection<NewsDataStore>((IEnumerable<NewsDataStore>)source.Where(ExchangeTime => ExchangeTime.ExchangeTime == newsdatastore.ExchangeTime)))));
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Earnings overload: with no de-duplication, it groups the given list by Symbol into
        /// BackupNCEarningsData. As with the news version, TryAdd keeps whichever group was added
        /// first for each symbol.
        /// </summary>
        private static void RemoveDublicateFromBackupDic(List<EarningData> _NewsExchangeDic)
        {
            try
            {
                List<EarningData> source = _NewsExchangeDic;
                Action<EarningData> body = newsdatastore => HeckylDataStore.BackupNCEarningsData.TryAdd(newsdatastore.Symbol, new ObservableCollection<EarningData>(source.Where(Symbol => Symbol.Symbol == newsdatastore.Symbol)));
                ParallelLoopResult parallelLoopResult = Parallel.ForEach<EarningData>((IEnumerable<EarningData>)source, body);
            }
            catch (Exception ex)
            {
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }

        /// <summary>
        /// Sets the Heckyl flag on the BC touchline tick that matches the incoming tick. The flag
        /// records which kinds of news and earnings exist for the instrument in the NC stores.
        /// </summary>
        public void AddHeckylInBSEMW(Tick tick)
        {
            string exch_tkn;
            string sym_key;
            // Lookup key: when the tick has no Symbol, its ScripCode is resolved through the scrip
            // master stored under "BC_" plus the code, and that entry's Token is used. A tick with
            // neither value, or with no scrip master entry, is ignored. A symbol ABC gives sym_key
            // "ABC" and exch_tkn "NC_ABC".
            if (CommonMethods.IsNullOrEmpty(tick.Symbol))
            {
                if (CommonMethods.IsNullOrEmpty(tick.ScripCode))
                {
                    return;
                }
                ScripMaster scripMaster = TradeTiger.Tools.App.ScripCodeScripMaster.GetValueOrDefault(string.Format("{0}_{1}", "BC", tick.ScripCode)) as ScripMaster;
                if (scripMaster == null)
                {
                    return;
                }
                sym_key = string.Format("{0}", scripMaster.Token);
                exch_tkn = string.Format("{0}_{1}", "NC", scripMaster.Token);
            }
            else
            {
                sym_key = tick.Symbol;
                exch_tkn = string.Format("{0}_{1}", "NC", tick.Symbol);
            }
            // Only ticks from the BC exchange are flagged.
            if (tick.Exchange == "BC")
            {
                // Returns early when there is neither news nor earnings for the key, so no
                // touchline lookup is made.
                if (!HeckylDataStore.NCDicNewsData.ContainsKey(exch_tkn) && !HeckylDataStore.NCEarningsData.ContainsKey(sym_key))
                {
                    return;
                }
                try
                {
                    FeedExchange BSE = MainAppContext.ApplicationWindows.GetFeedExchange("BC");
                    // The flag is written to the tick already stored in the BC touchline under
                    // this scrip code, not to the incoming tick.
                    if (!CommonMethods.IsNullOrEmpty(exch_tkn) && BSE.Touchline.ContainsKey(tick.ScripCode))
                    {
                        Tick tick2 = BSE.Touchline.GetValueOrDefault(tick.ScripCode);
                        Constants.HeckylInMW heckyl = Constants.HeckylInMW.None;
                        if (HeckylDataStore.NCDicNewsData.ContainsKey(exch_tkn))
                        {
                            // Any highlighted news item sets BseNews. Any NewsHeckyl item then
                            // upgrades BseNews to BseNewsnNseNews, or sets NseNews when no news
                            // flag was set yet.
                            if (HeckylDataStore.NCDicNewsData[exch_tkn].Where((NewsDataStore NewsHighLight) => NewsHighLight.NewsHighLight).Count() > 0)
                            {
                                heckyl = Constants.HeckylInMW.BseNews;
                            }
                            if (HeckylDataStore.NCDicNewsData[exch_tkn].Where((NewsDataStore NewsHeckyl) => NewsHeckyl.NewsHeckyl).Count() > 0)
                            {
                                heckyl = ((heckyl != Constants.HeckylInMW.None) ? Constants.HeckylInMW.BseNewsnNseNews : Constants.HeckylInMW.NseNews);
                            }
                        }
                        // Earnings raise the news flag one step further: None becomes BseEarnings,
                        // BseNewsnNseNews becomes AllHeckylAvailable, BseNews becomes BseNContest
                        // and NseNews becomes NseNContest. For example, both kinds of news
                        // together with earnings give AllHeckylAvailable.
                        if (HeckylDataStore.NCEarningsData.ContainsKey(sym_key) && HeckylDataStore.NCEarningsData[sym_key].Count() > 0)
                        {
                            if (heckyl == Constants.HeckylInMW.None)
                                heckyl = Constants.HeckylInMW.BseEarnings;
                            else if (heckyl == Constants.HeckylInMW.BseNewsnNseNews)
                                heckyl = Constants.HeckylInMW.AllHeckylAvailable;
                            else if (heckyl == Constants.HeckylInMW.BseNews)
                                heckyl = Constants.HeckylInMW.BseNContest;
                            else if (heckyl == Constants.HeckylInMW.NseNews)
                                heckyl = Constants.HeckylInMW.NseNContest;
                        }
                        // When no data matches, the flag is still assigned and becomes None, which
                        // clears any earlier value.
                        tick2.Heckyl = heckyl;
                    }
                }
                catch (Exception ex)
                {
                    FileLogger.Instance.LogFatal(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Shows the given items in the market watch named senderName, reusing a matching tab or
        /// creating one, then renaming, activating and filling its tool window.
        /// </summary>
        public void AddHeckylNewsInMarketWatch(string senderName, List<MarketWatchItem> lst)
        {
            try
            {
                MarketWatchSubTab marketWatchSubTab = null;
                if (MainAppContext.ApplicationWindows.DicMarketWatchCollection.Count > 0)
                {
                    // Tabs are keyed by "MarketWatch_" followed by the sender name with its spaces
                    // removed, so "My Watch" maps to "MarketWatch_MyWatch".
                    if (MainAppContext.ApplicationWindows.DicMarketWatchCollection.ContainsKey("MarketWatch_" + senderName.Replace(" ", "")))
                    {
                        marketWatchSubTab = MainAppContext.ApplicationWindows.DicMarketWatchCollection.GetValueOrDefault("MarketWatch_" + senderName.Replace(" ", ""));
                    }
                }
                if (marketWatchSubTab == null)
                {
                    // When no tab with that key exists, a new market watch tab is created for the
                    // sender name.
                    marketWatchSubTab = this.CreateNewMarketWatchTab(senderName);
                }
                // The docking tool window is found by its DataContext being this tab, and it is
                // renamed only if one is found.
                ToolWindow toolWindow = dockSiteMain.ToolWindows.FirstOrDefault((ToolWindow _ex) => _ex.DataContext == marketWatchSubTab);
                if (toolWindow != null)
                {
                    toolWindow.RenameToolWindow(senderName);
                }
                bool activated = MainWindowExtensions.ActivateToolWindow(this, "MarketWatch_" + senderName.Replace(" ", ""), true);
                // The items are passed to Manage_MarketWatch with the flags true, false and false.
                MainAppContext.ApplicationWindows.Manage_MarketWatch(marketWatchSubTab, lst, true, false, false);
            }
            catch (Exception ex)
            {
                // Any failure in finding, creating or filling the tab is logged, and the market
                // watch may then be left partly updated.
                FileLogger.Instance.LogFatal(ex.ToString());
            }
        }
    }
}
