/*
 * Loads and saves a scrip's chart bars as encrypted text files, or reads an older
 * binary-serialized copy. A scrip key from GetPath(exchange, scripCode, type) is joined to a
 * chart-type directory from GetPath(type, exchange) to form file names. GetGraphData tries several
 * files in a fixed order and always returns a GraphData, empty if nothing loads. SaveGraphData
 * writes one file, or, for intraday data, one file per day and hour block;
 * GetHoursFromSavedHourFiles later finds those files by name. Reads and writes of the same path
 * lock the same interned string, so they take turns within the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using GraphDataType = Pelralix.TradeTiger.Global.Constants.GraphDataType;

namespace Pelralix.TradeTiger.Data
{
    internal sealed class GraphDataAgent
    {
        public delegate GraphData GraphDataReader(string exchange, string scripCode, GraphDataType chartType, string exchangeScrip, GraphData dtOut, BinaryFormatter bin);

        /// <summary>
        /// The three blocks that GetHourValue maps an hour into. The numeric value is written as
        /// the last digit of each intraday hour-file name, so changing a value changes which files
        /// are written and found.
        /// </summary>
        public enum HourBlock
        {
            First = 1,
            Second = 2,
            Third = 3,
        }

        public GraphDataAgent()
        {
        }

        /// <summary>
        /// Public load entry point that never returns null. An empty scrip key skips the file
        /// lookup, and any exception is passed to NotifyError; both cases yield a new empty
        /// GraphData.
        /// </summary>
        internal GraphData GetGraphData(string symbol, string series, GraphDataType chartType, string fileSuffix = "")
        {
            GraphData graphDataOut = null;

            try
            {
                var graphFile = string.Empty;
                // The result is the scrip key, such as exchange plus scrip code, not a full path.
                // GetPath returns an empty key for an unrecognised exchange or an unresolved
                // derivative or MX lookup, and the length check below then skips loading.
                graphFile = GetPath(symbol, series, chartType);
                // The binder limits which types the formatter may create while reading the binary
                // file. A type it rejects raises a SerializationException, which the inner
                // overload catches and logs.
                var bin = new BinaryFormatter { Binder = new GraphDataBinder() };

                if (Fn.Length(graphFile) > 0)
                {
                    graphDataOut = GetGraphData(symbol, series, chartType, graphFile, graphDataOut, bin, fileSuffix);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, ex.ToString());
            }

            if (graphDataOut == null)
            {
                graphDataOut = new GraphData();
            }

            return graphDataOut;
        }

        /// <summary>
        /// Tries four sources in order and uses the first that exists: the XBIN chart file, the BIN
        /// data file, the binary file marked by an IND file, and finally the saved hour-block files
        /// selected by fileSuffix. Later sources are not read once one matches. Each exception type
        /// is logged with its own message, and a null result becomes an empty GraphData.
        /// </summary>
        private GraphData GetGraphData(string symbol, string series, GraphDataType chartType, string graphFile, GraphData graphDataOut, BinaryFormatter bin, string fileSuffix = "")
        {
            try
            {
                // zipFile is the chart-type directory prefix. Both text file names are prefix +
                // "_" + scrip key + extension, the same form SaveGraphData writes.
                var zipFile = GetPath(chartType, symbol);
                var dataFile = string.Concat(zipFile, Def.UNDER_SCORE, graphFile, Def.FILE_BIN);
                var chartDataFile = string.Concat(zipFile, Def.UNDER_SCORE, graphFile, Def.FILE_XBIN);

                if (File.Exists(chartDataFile))
                {
                    var text = string.Empty;
                    var xceed = new CXceed();
                    // Equal path strings intern to one object, so this read and the writes in
                    // SaveGraphData lock the same monitor for the same file.
                    lock (string.Intern(chartDataFile))
                    {
                        text = File.ReadAllText(chartDataFile);
                    }
                    // The file text is turned back into UTF-8 bytes and decrypted by CXceed into
                    // pipe-separated records, which the parser then reads.
                    var strGraphData = xceed.Decrypt(Encoding.UTF8.GetBytes(text));
                    graphDataOut = GetGraphDataFromString(strGraphData);

                    // When the chart file is under the hours folder, it is renamed after loading
                    // by inserting FOLDER_HOLIDAY at index 2 of its file name. The next call
                    // therefore no longer finds it under this name and moves on to the later
                    // sources.
                    if (chartDataFile.Contains(Def.FOLDER_HOURS))
                    {
                        File.Move(chartDataFile, Path.Combine(Path.GetDirectoryName(chartDataFile), Path.GetFileName(chartDataFile).Insert(2, Def.FOLDER_HOLIDAY)));
                    }
                }
                else if (File.Exists(dataFile))
                {
                    var text2 = string.Empty;
                    var xceed = new CXceed();
                    lock (string.Intern(dataFile))
                    {
                        text2 = File.ReadAllText(dataFile);
                    }
                    var strGraphData2 = xceed.Decrypt(Encoding.UTF8.GetBytes(text2));
                    graphDataOut = GetGraphDataFromString(strGraphData2);
                }
                else if (File.Exists(zipFile.Replace(Def.FILE_BIN, Def.FILE_IND)))
                {
                    // Minimum charts skip the status export. For other types, a failed export is
                    // only logged, and loading of the binary file continues.
                    if (chartType != GraphDataType.Minimum)
                    {
                        try
                        {
                            var exportDownloadedItem = FM.Reference.ExportUpdatedItemStatus(Path.GetFileName(zipFile) + Def.FILE_IND, Path.GetDirectoryName(zipFile), string.Empty, graphFile + chartType);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.NotifyError(this, "Error updating Downloaded item at IsInHoliday" + ex.ToString());
                        }
                    }

                    if (File.Exists(zipFile))
                    {
                        try
                        {
                            // The whole deserialization runs under the file's path lock, with the
                            // stream rewound to the start, and passes through the restricted
                            // binder.
                            lock (string.Intern(zipFile))
                            {
                                using (var stream = File.Open(zipFile, FileMode.Open))
                                {
                                    stream.Position = 0L;
                                    graphDataOut = (GraphData)bin.Deserialize(stream);
                                    stream.Close();
                                }
                                // The log line reads item 0, so an empty deserialized series
                                // throws here. The catch below logs that, and graphDataOut still
                                // keeps what was read.
                                GeneralEvents.Reference.NotifyInfo(this, "From IND File, GraphData items::" + graphDataOut.GetItems()[0].ServerTime + "/" + symbol + series);
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.NotifyError(this, "Exception data in IND File DATA" + ex.ToString());
                        }

                        // For every type except Minimum, the binary file is deleted after one read
                        // attempt, whether or not the read succeeded.
                        if (chartType != GraphDataType.Minimum)
                        {
                            File.Delete(zipFile);
                        }
                    }
                }
                else
                {
                    var items = new List<GraphDataItem>();
                    // Hour files are only searched when a suffix is given. The suffix sets the
                    // lowest hour number to include.
                    var temparray = Fn.Length(fileSuffix) > 0 ? GetHoursFromSavedHourFiles(dataFile, fileSuffix).Item1 : new string[0];
                    if (temparray.Length != 0)
                    {
                        // Files come back in ascending hour order, so their items are appended
                        // oldest block first. A listed file that has since disappeared is skipped.
                        for (int i = 0; i < temparray.Length; i++)
                        {
                            if (File.Exists(temparray[i]))
                            {
                                var data = string.Empty;
                                var xceed = new CXceed();
                                lock (string.Intern(temparray[i]))
                                {
                                    data = File.ReadAllText(temparray[i]);
                                }
                                var strData = xceed.Decrypt(Encoding.UTF8.GetBytes(data));
                                items.AddRange(GetGraphDataItemsFromString(strData));
                            }
                        }
                        // graphDataOut is replaced only when at least one hour file was listed.
                        // Otherwise it stays null and becomes an empty GraphData at the end.
                        graphDataOut = new GraphData();
                        graphDataOut.AddItems(items);
                        GeneralEvents.Reference.NotifyInfo(this, "Items From Minute Files::");
                        for (int j = 0; j < temparray.Length; j++)
                        {
                            GeneralEvents.Reference.NotifyInfo(this, "Item:" + (j + 1) + "==" + temparray[j]);
                        }
                    }
                }
            }
            catch (SerializationException item)
            {
                // Includes the rejections raised by GraphDataBinder during binary reads.
                GeneralEvents.Reference.NotifyError(this, "Serialization Exception" + item.ToString());
            }
            catch (System.Security.SecurityException item2)
            {
                GeneralEvents.Reference.NotifyError(this, "System.Security.SecurityException" + item2.ToString());
            }
            catch (ArgumentNullException item3)
            {
                GeneralEvents.Reference.NotifyError(this, "Arguement Null" + item3.ToString());
            }
            catch (IOException ex4)
            {
                GeneralEvents.Reference.NotifyError(this, "IO" + ex4.ToString());
            }
            catch (Exception ex5)
            {
                GeneralEvents.Reference.NotifyError(this, "Error In Getting graph File" + ex5.ToString());
            }

            if (graphDataOut == null)
                graphDataOut = new GraphData();

            return graphDataOut;
        }

        /// <summary>
        /// Finds the intraday hour number to load for a scrip, among saved hours at or above
        /// `hour`. It returns hourdone when the exact file path for hourdone is in the list.
        /// Otherwise it returns the first listed hour that is greater than or equal to hourdone, or
        /// 0 when none is, or when `hour` is empty. Example: saved hours 12032 and 12033 with
        /// hourdone 12031 returns 12032.
        /// </summary>
        public static int GetPreviousHourFile(string exchange, string scripCode, string hour, int hourdone)
        {
            var path = GetPath(GraphDataType.IntraDay, exchange);
            var str = string.Concat(path, Def.UNDER_SCORE, exchange, scripCode, Def.FILE_BIN);
            var str2 = string.Concat(new[] { path, Def.UNDER_SCORE, exchange, scripCode, Def.FOLDER_HOLIDAY, hourdone.ToString(), Def.FILE_BIN });
            // An empty hour string skips the directory scan and yields empty results, which makes
            // the method return 0.
            var files = Fn.Length(hour) <= 0 ? Tuple.Create(new string[0], new List<int>()) : GetHoursFromSavedHourFiles(str, hour);
            var item = files.Item1;
            var collection = files.Item2;

            if (Enumerable.Contains(item, str2))
            {
                return hourdone;
            }

            for (var i = 0; i < collection.Count; i++)
            {
                if (hourdone <= collection[i])
                {
                    return collection[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Turns a time value into a day-plus-block hour number. The first four digits are kept and
        /// digits five and six are replaced by the block number. Example: 12031045 gives day 1203
        /// and hour 10; 10 - 4 = 6 is above 4, so the block is Third and the result is 12033.
        /// Non-positive input returns 0. Input shorter than six digits makes Substring throw, which
        /// is logged and returns 0.
        /// </summary>
        public static int GetPreviousHour(int dateTime)
        {
            try
            {
                if (dateTime <= 0)
                {
                    return 0;
                }

                var hourValue = (int)GetHourValue(int.Parse(dateTime.ToString().Substring(4, 2)));
                var theDate = int.Parse(dateTime.ToString().Substring(0, 4));
                return int.Parse(theDate.ToString() + hourValue.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(null, "Error getting previous hour::" + ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Lists saved hour files for a data file, filtered by a minimum hour and sorted ascending.
        /// An extension longer than one character is read as a full time value and reduced by
        /// GetPreviousHour: "12031045" gives minimum 12033, so saved hours 12032, 12033 and 12041
        /// keep 12033 and 12041. A single character such as "0" is parsed directly as the minimum.
        /// Any exception is logged and returns an empty hour list.
        /// </summary>
        private static Tuple<string[], List<int>> GetHoursFromSavedHourFiles(string charttypevalue, string extension)
        {
            var files = new List<string>();

            try
            {
                int minimumHour;

                if (Fn.Length(extension) > 1)
                {
                    minimumHour = GetPreviousHour(int.Parse(extension));
                }
                else
                {
                    minimumHour = int.Parse(extension);
                }

                // The prefix is the data file's name plus FOLDER_HOLIDAY, the same stem
                // PrepareFiles uses when naming hour files.
                var filePrefix = Path.GetFileName(charttypevalue) + Def.FOLDER_HOLIDAY;
                var foundFiles = Directory.GetFiles(Path.GetDirectoryName(charttypevalue), string.Concat(Def.ASTERISK, filePrefix, Def.ASTERISK));
                var hours = new List<int>();

                for (int i = 0; i < foundFiles.Length; i++)
                {
                    // The five characters after the last occurrence of the prefix are four day
                    // digits and one block digit, as PrepareFiles writes them. A matching name
                    // with fewer than five characters there, or with non-digits, throws and fails
                    // the whole call.
                    hours.Add(int.Parse(foundFiles[i].Substring(foundFiles[i].LastIndexOf(filePrefix) + filePrefix.Length, 5)));
                }

                if (hours.Count > 0)
                {
                    // The count is stored under the prefix without trailing underscores, only on
                    // the first call that finds files. Later calls do not update it.
                    if (!JPath.Reference.FileCounts.ContainsKey(filePrefix.TrimEnd('_')))
                    {
                        JPath.Reference.FileCounts.Add(filePrefix.TrimEnd('_'), hours.Count);
                        GeneralEvents.Reference.NotifyInfo(null, "AddedFile Count Details" + Environment.NewLine + filePrefix.TrimEnd('_') + "::" + hours.Count);
                    }
                }
                // Only the hours that pass the minimum are turned back into full paths, so the two
                // returned collections line up index by index.
                var orderedHours = hours.Where(h => h >= minimumHour).OrderBy(h => h).ToList();
                for (var i = 0; i < orderedHours.Count; i++)
                {
                    files.Add(Path.Combine(Path.GetDirectoryName(charttypevalue), string.Concat(filePrefix, orderedHours[i].ToString(), Def.FILE_BIN)));
                }
                return Tuple.Create(files.ToArray(), orderedHours);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(null, "Error checking hours file::" + ex.ToString());
            }
            return Tuple.Create(files.ToArray(), new List<int>());
        }

        private string[] GetMinuteFiles(string graphCharttype)
        {
            return new List<string>().ToArray();
        }

        /// <summary>
        /// Parses decrypted text into a GraphData. Text after the first '$' is ignored, records are
        /// split on '|', and fields on ','. Fields 0 to 7 are passed through as strings, and field
        /// 8 is parsed as a float, defaulting to 0. A record with fewer than nine fields throws,
        /// which stops parsing; items parsed before it are kept. Empty text is one record with one
        /// field, so the result is an empty GraphData.
        /// </summary>
        private GraphData GetGraphDataFromString(string finalStr)
        {
            var array = finalStr.Split(new[] { '$' })[0].Split(new[] { '|' });
            var list = new List<GraphDataItem>(array.Length);
            try
            {
                for (var i = 0; i < array.Length; i++)
                {
                    var array2 = array[i].Split(new[] { ',' });
                    float time = 0f;
                    // A record written by ConvertTimetoString ends with a comma, so it splits into
                    // ten parts with an empty last one. Index 8 is therefore the ninth written
                    // value.
                    var t = float.TryParse(array2[8], out time);
                    list.Add(new GraphDataItem(array2[0], array2[1], array2[2], array2[3], array2[4], array2[5], array2[6], array2[7], time));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "Error parsing graph data::" + ex.ToString());
            }
            GraphData graphData = new GraphData();
            graphData.AddItems(list);
            return graphData;
        }

        /// <summary>
        /// Same parsing as GetGraphDataFromString, but it returns the raw list so that several hour
        /// files can be concatenated before one GraphData is built.
        /// </summary>
        private List<GraphDataItem> GetGraphDataItemsFromString(string finalStr)
        {
            var array = finalStr.Split(new[] { '$' })[0].Split(new[] { '|' });
            var list = new List<GraphDataItem>(array.Length);
            try
            {
                for (var i = 0; i < array.Length; i++)
                {
                    var array2 = array[i].Split(new[] { ',' });
                    float time = 0f;
                    var t = float.TryParse(array2[8], out time);
                    list.Add(new GraphDataItem(array2[0], array2[1], array2[2], array2[3], array2[4], array2[5], array2[6], array2[7], time));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, ex.ToString());
            }
            return list;
        }

        /// <summary>
        /// Writes a series to disk. It does nothing for null or empty data, or when the scrip key
        /// is empty. The key uses the chartType argument, while the directory comes from
        /// graphKey.DataType. IntraDay data is split into one encrypted file per day and hour
        /// block, and other types go to a single encrypted file. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        internal void SaveGraphData(GraphKey graphKey, GraphData sessionData, GraphDataType chartType = GraphDataType.Daily)
        {
            if (sessionData == null || sessionData.GetItems().Count == 0)
            {
                return;
            }

            var graphFile = GetPath(graphKey.Exchange, graphKey.ScripCode, chartType);
            try
            {
                if (Fn.Length(graphFile) > 0)
                {
                    var fileToSave = string.Concat(GetPath(graphKey.DataType, graphKey.Exchange), Def.UNDER_SCORE, graphFile, Def.FILE_BIN);
                    var dataToSave = sessionData;
                    var isDone = false;
                    try
                    {
                        // Holds the GraphData's monitor while it is serialized, so writes run one
                        // at a time with any other code that locks the same instance. The ref flag
                        // makes the finally block release the lock only when it was actually
                        // taken.
                        Monitor.Enter(dataToSave, ref isDone);
                        if (chartType == GraphDataType.IntraDay)
                        {
                            // File names and contents come back as parallel arrays, and each
                            // content string is encrypted and written to the name at the same
                            // index.
                            var arraysFile = PrepareFiles(fileToSave, sessionData);
                            for (var i = 0; i < arraysFile.Item1.Length; i++)
                            {
                                var stringGraphDataToSave = new CXceed().Encrypt(arraysFile.Item2[i]);
                                lock (string.Intern(arraysFile.Item1[i]))
                                {
                                    File.WriteAllText(arraysFile.Item1[i], stringGraphDataToSave);
                                }
                            }
                        }
                        else
                        {
                            // Non-intraday data uses the GraphData's own string form instead of
                            // ConvertTimetoString.
                            var stringData = BuildStringData(sessionData);
                            var stringGraphDataToSave = new CXceed().Encrypt(stringData);
                            lock (string.Intern(fileToSave))
                            {
                                File.WriteAllText(fileToSave, stringGraphDataToSave);
                            }
                        }
                    }
                    finally
                    {
                        if (isDone)
                        {
                            Monitor.Exit(dataToSave);
                        }
                    }
                }
            }
            catch (SerializationException item)
            {
                GeneralEvents.Reference.NotifyError(this, "Serialization Error" + item.ToString());
            }
            catch (System.Security.SecurityException item2)
            {
                GeneralEvents.Reference.NotifyError(this, "Security Exception" + item2.ToString());
            }
            catch (IOException)
            {
                GeneralEvents.Reference.NotifyError(this, "IO EXception");
            }
            catch (ArgumentNullException item3)
            {
                GeneralEvents.Reference.NotifyError(this, "Arguement Null Exception" + item3.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyError(this, "Error Saving Graph Data" + ex.ToString());
            }
        }

        private string BuildStringData(GraphData dataToSave)
        {
            return dataToSave.ToDataString();
        }

        /// <summary>
        /// Splits items into runs of consecutive items that share the same first four digits of
        /// ServerTime (the day) and the same hour block. A run closes at the last item, or when the
        /// next item differs in day or block. Example: times 12030610, 12030745 and 12031010 have
        /// blocks Second, Second and Third, so they give two files ending 12032 (two items) and
        /// 12033 (one item). If the same day and block appear in two separate runs, both runs get
        /// the same name, and the later write in SaveGraphData replaces the earlier one.
        /// </summary>
        private Tuple<string[], string[]> PrepareFiles(string graphFile, GraphData dataToSave)
        {
            // The first item's time is used only in the log message below.
            var edge = (dataToSave.GetItems().Count > 0) ? dataToSave.GetItems()[0].ServerTime : 0;
            var items = dataToSave.GetItems();
            var left = Path.GetFileName(graphFile);
            var right = Path.GetDirectoryName(graphFile);
            var contents = new List<string>();
            var files = new List<string>();
            // Reads items[0] without a count check. SaveGraphData never calls this with an empty
            // series.
            var hour = int.Parse(items[0].ServerTime.ToString().Substring(4, 2));
            var day = int.Parse(items[0].ServerTime.ToString().Substring(0, 4));
            var block = GetHourValue(hour);
            var dataFound = false;
            var getItems = new List<GraphDataItem>();

            for (int i = 0; i < items.Count; i++)
            {
                if (block == GetHourValue(hour))
                {
                    if (day == int.Parse(items[i].ServerTime.ToString().Substring(0, 4)))
                    {
                        // Looks one item ahead to decide whether the current item is the last of
                        // its run.
                        if (items.Count > i + 1)
                        {
                            var nextHour = int.Parse(items[i + 1].ServerTime.ToString().Substring(4, 2));
                            if (day != int.Parse(items[i + 1].ServerTime.ToString().Substring(0, 4)) || block != GetHourValue(nextHour))
                            {
                                dataFound = true;
                            }
                        }
                        else
                        {
                            dataFound = true;
                        }
                    }
                }

                getItems.Add(items[i]);
                if (dataFound)
                {
                    dataFound = false;
                    contents.Add(ConvertTimetoString(getItems));
                    // The file name is data-file name + FOLDER_HOLIDAY + day + block digit +
                    // FILE_BIN. GetHoursFromSavedHourFiles expects exactly this layout when it
                    // reads the five characters after the prefix.
                    var strArray1 = new string[5];
                    strArray1[0] = left;
                    strArray1[1] = Def.FOLDER_HOLIDAY;
                    strArray1[2] = day.ToString();
                    var hrs = (int)block;
                    strArray1[3] = hrs.ToString();
                    strArray1[4] = Def.FILE_BIN;
                    files.Add(Path.Combine(right, string.Concat(strArray1)));
                    getItems.Clear();
                    // When another item follows, the day, hour and block are reset from it, so the
                    // next run starts at that item.
                    if (items.Count - 1 >= i + 1)
                    {
                        block = GetHourValue(int.Parse(items[i + 1].ServerTime.ToString().Substring(4, 2)));
                        hour = int.Parse(items[i + 1].ServerTime.ToString().Substring(4, 2));
                        day = int.Parse(items[i + 1].ServerTime.ToString().Substring(0, 4));
                    }
                }
            }
            if (files.Count > 0)
            {
                GeneralEvents.Reference.NotifyInfo(this, "Files generated" + edge);
            }

            for (int j = 0; j < files.Count; j++)
            {
                GeneralEvents.Reference.NotifyInfo(this, "file" + (j + 1) + "==" + files[j]);
            }

            return Tuple.Create(files.ToArray(), contents.ToArray());
        }

        /// <summary>
        /// Writes nine fields per item in the order the parsers read them: Time, the four prices,
        /// AvgPrice, Quantity, Interest and TrdValue. Each field is followed by a comma, and each
        /// record by PIPE_STRING. Trailing '|' characters are trimmed, so one item gives
        /// "t,o,h,l,c,a,q,i,v," and an empty list gives an empty string.
        /// </summary>
        public string ConvertTimetoString(List<GraphDataItem> itemsToSave)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < itemsToSave.Count; i++)
            {
                builder.Append(itemsToSave[i].Time);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].OPrice);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].HPrice);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].LPrice);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].CPrice);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].AvgPrice);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].Quantity);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].Interest);
                builder.Append(Def.COMMA_STRING);
                builder.Append(itemsToSave[i].TrdValue);
                builder.Append(Def.COMMA_STRING);
                builder.Append(Def.PIPE_STRING);
            }
            return builder.ToString().TrimEnd(new[] { '|' });
        }

        /// <summary>
        /// Maps an hour to a block. Hours up to 4, including zero and negatives, are First; 5 to 8
        /// are Second; anything above is Third. Example: 3 gives First, 7 gives Second, 10 gives
        /// Third.
        /// </summary>
        public static HourBlock GetHourValue(int time)
        {
            if (time - 4 <= 0)
            {
                return HourBlock.First;
            }
            if (time - 4 <= 4)
            {
                return HourBlock.Second;
            }
            return HourBlock.Third;
        }

        /// <summary>
        /// Builds the storage directory for a chart type, starting from the parent directory.
        /// FOLDER_BIN is added when the current directory is named FOLDER_BIN. Minimum charts get a
        /// per-exchange folder under GRAPH_DIR. Any other type clears the builder, so the result is
        /// empty. A missing directory is created, creation errors are only logged, and the path is
        /// returned either way. An empty path fails creation, is logged, and is still returned
        /// empty.
        /// </summary>
        public static string GetPath(GraphDataType chartType, string exchange)
        {
            var strV = new StringBuilder();
            strV.Append(FoldersPath.Reference.GetParentDirectory());
            if (Path.GetFileName(Directory.GetCurrentDirectory()) == Def.FOLDER_BIN)
            {
                strV.Append(Def.FOLDER_BIN + Def.SLASH);
            }

            switch (chartType)
            {
                case GraphDataType.Minimum:
                    strV.Append(Def.GRAPH_DIR + Def.SLASH).Append(FoldersPath.GraphDirPath(exchange));
                    break;
                case GraphDataType.IntraDay:
                    strV.Append(Def.FOLDER_HOURS);
                    break;
                case GraphDataType.Daily:
                    strV.Append(Def.FOLDER_DAILY);
                    break;
                default:
                    strV.Remove(0, strV.Length);
                    break;
            }

            if (!Directory.Exists(strV.ToString()))
            {
                try
                {
                    Directory.CreateDirectory(strV.ToString());
                }
                catch (ArgumentNullException ex)
                {
                    GeneralEvents.Reference.NotifyError(null, "Argument Null" + ex);
                }
                catch (UnauthorizedAccessException ex2)
                {
                    GeneralEvents.Reference.NotifyError(null, "Un Authorized" + ex2);
                }
                catch (Exception ex3)
                {
                    GeneralEvents.Reference.NotifyError(null, "Exception" + ex3);
                }
            }

            return strV.ToString();
        }

        /// <summary>
        /// Builds the scrip key used in file names. Cash segments always use exchange + scripCode.
        /// Derivative and commodity segments use that form for Minimum charts. For Daily and
        /// IntraDay charts they may build a contract-based key or return an empty string. A null or
        /// unlisted exchange returns an empty string, which makes loads and saves skip the file.
        /// </summary>
        public static string GetPath(string exchange, string scripCode, GraphDataType chartType = GraphDataType.Minimum)
        {
            if (exchange != null)
            {
                switch (exchange)
                {
                    case Def.SEGMENT_CASH_A:
                    case Def.SEGMENT_CASH_B:
                    case Def.SEGMENT_CASH_C:
                        return exchange + scripCode;

                    case Def.SEGMENT_DERIVATIVE_A:
                    case Def.SEGMENT_DERIVATIVE_B:
                    case Def.SEGMENT_DERIVATIVE_C:
                    case Def.SEGMENT_DERIVATIVE_D:
                        {
                            // For Daily or IntraDay, a derivative key uses exchange + scripCode in
                            // three cases: the scrip is unknown but has a setting, the mode is
                            // NGTP and the scrip is not a FUTURE_INDEX, or the mode is RF. An NGTP
                            // FUTURE_INDEX gets name and RF parts instead. An unknown scrip
                            // without a setting, or a known one in neither mode, leaves the
                            // builder empty.
                            if (chartType == GraphDataType.Daily || chartType == GraphDataType.IntraDay)
                            {
                                DerScripMaster theScrip = null;
                                theScrip = (DerScripMaster)MyTools.GetScrip(exchange, scripCode);
                                if (theScrip == null && MyTools.IsScripSetting(exchange, scripCode))
                                {
                                    return exchange + scripCode;
                                }

                                var theExchange = new StringBuilder();
                                if (theScrip != null)
                                {
                                    if (MyTools.IsNgtp())
                                    {
                                        if (MyTools.GetScripAdditionalDetails(theScrip) != null && MyTools.GetScripAdditionalDetails(theScrip).InstrumentType == Def.FUTURE_INDEX)
                                        {
                                            theExchange.Append(exchange).Append(Def.VALUE_PREFIX_2).Append(theScrip.Name).Append(Def.VALUE_PREFIX_2).Append(MyTools.GetRF(theScrip));
                                        }
                                        else
                                        {
                                            return exchange + scripCode;
                                        }
                                    }
                                    else if (MyTools.IsRF())
                                    {
                                        return exchange + scripCode;
                                    }
                                }
                                return theExchange.ToString();
                            }
                            return exchange + scripCode;
                        }

                    case Def.SEGMENT_COMMODITY_NX:
                        {
                            if (chartType == GraphDataType.Daily || chartType == GraphDataType.IntraDay)
                            {
                                CommScripMaster theScrip = null;
                                theScrip = (CommScripMaster)MyTools.GetScrip(exchange, scripCode);
                                var theExchange = new StringBuilder();
                                if (theScrip != null)
                                {
                                    // Ranks the scrip among same-symbol contracts whose expiry is
                                    // not before the exchange date, both formatted with
                                    // INT_DATE_FORMAT and compared as integers, ordered by expiry.
                                    // j is its 1-based position, so the second live contract gives
                                    // j = 2. If the scrip is not in the list, the loop runs to the
                                    // end and j equals the number of live contracts.
                                    var contracts = MarketData.NXScripmaster.Values
                                        .Where(s => s.Symbol == theScrip.Symbol && int.Parse(Convert.ToDateTime(s.Expiry).ToString(Def.INT_DATE_FORMAT)) - int.Parse(Constants.ExchangeTime.ToString(Def.INT_DATE_FORMAT)) >= 0)
                                        .OrderBy(s => int.Parse(s.Expiry.GetIntegerDate(Def.INT_DATE_FORMAT)));
                                    int j = 0;
                                    foreach (var scripmaster in contracts)
                                    {
                                        j++;
                                        if (scripmaster.ScripCode == theScrip.ScripCode)
                                        {
                                            break;
                                        }
                                    }

                                    // NGTP keys end with the contract's position after
                                    // NGTP_SEPARATOR; RF keys also append the expiry. In neither
                                    // mode, the code falls through to exchange + scripCode.
                                    if (MyTools.IsNgtp())
                                    {
                                        theExchange.Append(exchange).Append(theScrip.Symbol).Append(Def.NGTP_SEPARATOR).Append(j);
                                        return theExchange.ToString();
                                    }
                                    if (MyTools.IsRF())
                                    {
                                        theExchange.Append(exchange).Append(Def.VALUE_PREFIX_2).Append(theScrip.Symbol).Append(Def.VALUE_PREFIX_2).Append(j).Append(Def.VALUE_PREFIX_2).Append(theScrip.Expiry);
                                        return theExchange.ToString();
                                    }
                                }
                            }
                            return exchange + scripCode;
                        }

                    case Def.SEGMENT_COMMODITY_MX:
                        {
                            // Same ranking as the NX case, but over the MX scrip master, and any
                            // exception here is logged and returns an empty key.
                            try
                            {
                                if (chartType == GraphDataType.Daily || chartType == GraphDataType.IntraDay)
                                {
                                    CommScripMaster theScrip = null;
                                    theScrip = (CommScripMaster)MyTools.GetScrip(exchange, scripCode);
                                    var theExchange = new StringBuilder();
                                    if (theScrip != null)
                                    {
                                        var contracts = MarketData.MXScripmaster.Values
                                            .Where(s => s.Symbol == theScrip.Symbol && int.Parse(Convert.ToDateTime(s.Expiry).ToString(Def.INT_DATE_FORMAT)) - int.Parse(Constants.ExchangeTime.ToString(Def.INT_DATE_FORMAT)) >= 0)
                                            .OrderBy(s => int.Parse(s.Expiry.GetIntegerDate(Def.INT_DATE_FORMAT)));
                                        int j = 0;
                                        foreach (var scripmaster in contracts)
                                        {
                                            j++;
                                            if (scripmaster.ScripCode == theScrip.ScripCode)
                                            {
                                                break;
                                            }
                                        }

                                        if (MyTools.IsNgtp())
                                        {
                                            if (theScrip != null)
                                            {
                                                theExchange.Append(exchange).Append(theScrip.Symbol).Append(Def.NGTP_SEPARATOR).Append(j);
                                            }
                                            return theExchange.ToString();
                                        }
                                        if (MyTools.IsRF())
                                        {
                                            theExchange.Append(exchange).Append(Def.VALUE_PREFIX_2).Append(theScrip.Symbol).Append(Def.VALUE_PREFIX_2).Append(j).Append(Def.VALUE_PREFIX_2).Append(theScrip.Expiry);
                                            return theExchange.ToString();
                                        }
                                    }
                                }
                                return exchange + scripCode;
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.NotifyError(null, "Error getting graph path::" + ex);
                                return string.Empty;
                            }
                        }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Limits the types the formatter may create from the binary file. Each name in the stream
        /// is resolved with Type.GetType without throwing. A name that does not resolve, or a type
        /// IsAllowed rejects, throws SerializationException and aborts the whole read.
        /// </summary>
        private sealed class GraphDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed in graph data: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are checked by element type, so int[] passes. Generic types pass only from
            /// System.Collections.Generic with every type argument allowed, recursively:
            /// List&lt;string&gt; passes, and a generic type from any other namespace fails
            /// whatever its arguments. Other types must be primitive, string, decimal, DateTime, or
            /// come from the assembly of GraphData or GraphDataItem.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    return type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(IsAllowed);
                }
                return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type.Assembly == typeof(GraphData).Assembly || type.Assembly == typeof(GraphDataItem).Assembly;
            }
        }
    }
}
