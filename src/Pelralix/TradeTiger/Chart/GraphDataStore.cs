/*
 * Persists GraphData objects as BinaryFormatter files under per-type folders beside the
 * application and creates the matching empty DataTable layouts. Save writes name.gds and, for
 * types other than OnDemand, compresses it into name.zds and removes the .gds. Load prefers an
 * existing .gds, otherwise extracts the .zds, and deletes OnDemand files once read. OnDemand data
 * lives in a subfolder named from WinFormChartConstant.A(). Clear removes the other subfolders
 * next to it, and DeleteCompressed drops a single .zds archive. Most failures are swallowed, so
 * callers get defaults instead of errors.
 */
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Pelralix.TradeTiger.Chart
{
    internal sealed class GraphDataStore
    {
        public GraphDataStore()
        {
        }

        /// <summary>
        /// Always returns a GraphData, falling back to a new empty one named name when no file
        /// exists or deserialization fails. IOException is not caught here and reaches the caller.
        /// </summary>
        internal static GraphData Load(string name, GraphDataType type)
        {
            GraphData graphData = null;
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            try
            {
                string path = GetFolder(type);
                path = string.Concat(path, "\\", name, ".gds");
                if (File.Exists(path))
                {
                    if (File.Exists(path))
                    {
                        using (Stream stream = File.Open(path, FileMode.Open))
                        {
                            graphData = (GraphData)binaryFormatter.Deserialize(stream);
                        }
                        // OnDemand files are read once and then deleted.
                        if (type == GraphDataType.OnDemand)
                        {
                            File.Delete(path);
                        }
                    }
                }
                else if (File.Exists(path.Replace(".gds", ".zds")))
                {
                    // OnDemand archives are not extracted, so an OnDemand .zds alone yields an
                    // empty GraphData.
                    if (type != GraphDataType.OnDemand)
                    {
                        try
                        {
                            XZipClass xZipClass = new XZipClass();
                            // The name-plus-type string passed here must match the one Save passes
                            // when compressing. The .zds archive is kept, and the extracted .gds
                            // is what later loads read first.
                            xZipClass.Decompress(Path.GetFileNameWithoutExtension(path) + ".zds", Path.GetDirectoryName(path), string.Empty, name + type.ToString());
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Reads only if extraction actually produced the .gds, and an extraction
                    // failure is ignored.
                    if (File.Exists(path))
                    {
                        using (Stream stream = File.Open(path, FileMode.Open))
                        {
                            graphData = (GraphData)binaryFormatter.Deserialize(stream);
                        }
                        if (type == GraphDataType.OnDemand)
                        {
                            File.Delete(path);
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            if (graphData == null)
            {
                graphData = new GraphData(name);
            }
            return graphData;
        }

        /// <summary>
        /// Does nothing for null data or data with no rows, so an empty store never overwrites a
        /// saved file.
        /// </summary>
        internal static void Save(string name, GraphDataType type, GraphData graphData)
        {
            if (graphData == null || graphData.GraphDataRower.Rows.Count == 0)
            {
                return;
            }
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            try
            {
                string folder = GetFolder(type);
                string path = string.Concat(folder, "\\", name, ".gds");
                using (Stream stream = File.Open(path, FileMode.Create, FileAccess.Write))
                {
                    binaryFormatter.Serialize(stream, graphData);
                }
                // The .gds is deleted only after compression succeeds, so a failed compression
                // leaves the uncompressed file in place.
                if (type != GraphDataType.OnDemand)
                {
                    if (File.Exists(path))
                    {
                        try
                        {
                            Xceed.Zip.QuickZip.Compress(path.Replace(".gds", ".zds"), path, string.Empty, false, name + type.ToString(), Xceed.Zip.EncryptionMethod.WinZipAes);
                            File.Delete(path);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (IOException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only OnDemand is handled. It deletes every sibling directory of the current OnDemand
        /// folder, together with its contents, keeping only the folder named from
        /// WinFormChartConstant.A().
        /// </summary>
        internal static void Clear(GraphDataType type)
        {
            int sessionId = WinFormChartConstant.A();
            string sessionText = sessionId.ToString();
            try
            {
                switch (type)
                {
                    case GraphDataType.OnDemand:
                        {
                            string folder = GetFolder(type);
                            // Removing the final segment turns the current OnDemand folder into
                            // its parent "Chart OnDemand" folder.
                            string parent = folder.Replace("\\" + sessionText, "");
                            foreach (string directory in Directory.GetDirectories(parent))
                            {
                                if (directory != folder)
                                {
                                    Directory.Delete(directory, true);
                                }
                            }
                            break;
                        }
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (PathTooLongException)
            {
            }
            catch (IOException)
            {
            }
            catch (ArgumentException)
            {
            }
        }

        /// <summary>
        /// Removes only the compressed archive and leaves any .gds file alone. Errors are ignored.
        /// </summary>
        internal static void DeleteCompressed(string name, GraphDataType type)
        {
            string path = string.Concat(GetFolder(type), "\\", name, ".zds");
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (PathTooLongException)
            {
            }
            catch (IOException)
            {
            }
            catch (ArgumentException)
            {
            }
        }

        /// <summary>
        /// Returns the storage folder for a type, creating it when missing. Example:
        /// "&lt;base&gt;Chart Live" or "&lt;base&gt;Chart OnDemand\" followed by the value of
        /// WinFormChartConstant.A().
        /// </summary>
        private static string GetFolder(GraphDataType type)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(AppDomain.CurrentDomain.BaseDirectory).Append("Chart ");
            switch (type)
            {
                case GraphDataType.OnDemand:
                    {
                        stringBuilder.Append("OnDemand\\").Append(WinFormChartConstant.A());
                        break;
                    }
                case GraphDataType.Live:
                    {
                        stringBuilder.Append("Live");
                        break;
                    }
                case GraphDataType.Historical:
                    {
                        stringBuilder.Append("Historical");
                        break;
                    }
                default:
                    {
                        // An unknown type yields an empty path. The create attempt then fails
                        // quietly, and callers build file paths that begin with a backslash.
                        stringBuilder.Remove(0, stringBuilder.Length);
                        break;
                    }
            }
            if (!Directory.Exists(stringBuilder.ToString()))
            {
                try
                {
                    Directory.CreateDirectory(stringBuilder.ToString());
                }
                catch (ArgumentNullException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (Exception)
                {
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Names the table from name plus the type name. An unknown type gets a table with no
        /// columns.
        /// </summary>
        public static DataTable CreateGraphTable(string name, GraphDataType type)
        {
            DataTable dataTable = new DataTable();
            dataTable.TableName = name + type.ToString();
            switch (type)
            {
                // The first eight columns follow the positional order in which
                // GenerateDerivedDataTable adds its rows.
                case GraphDataType.OnDemand:
                case GraphDataType.Live:
                    {
                        dataTable.Columns.Add("DATE", typeof(long));
                        dataTable.Columns.Add("TICKER", typeof(string));
                        dataTable.Columns.Add("TIME", typeof(long));
                        dataTable.Columns.Add("VOLUME", typeof(float));
                        dataTable.Columns.Add("OPEN", typeof(float));
                        dataTable.Columns.Add("LOW", typeof(float));
                        dataTable.Columns.Add("HIGH", typeof(float));
                        dataTable.Columns.Add("CLOSE", typeof(float));
                        dataTable.Columns.Add("DELIVERYQTY", typeof(string));
                        dataTable.Columns.Add("DATETIME", typeof(string));
                        dataTable.Columns.Add("OI", typeof(float));
                        break;
                    }
                // Historical rows carry DATESTR text, which GenerateDerivedDataTable_DailyCharts
                // parses for period grouping. CORPACT holds lists of GraphData_CorpAct.
                case GraphDataType.Historical:
                    {
                        dataTable.Columns.Add("DATESTR", typeof(string));
                        dataTable.Columns.Add("TIME2", typeof(long));
                        dataTable.Columns.Add("DATE", typeof(long));
                        dataTable.Columns.Add("VOLUME", typeof(float));
                        dataTable.Columns.Add("OPEN", typeof(float));
                        dataTable.Columns.Add("LOW", typeof(float));
                        dataTable.Columns.Add("HIGH", typeof(float));
                        dataTable.Columns.Add("CLOSE", typeof(float));
                        dataTable.Columns.Add("DELIVERYQTY", typeof(string));
                        dataTable.Columns.Add("CORPACT", typeof(List<GraphData_CorpAct>));
                        dataTable.Columns.Add("DATETIME", typeof(string));
                        break;
                    }
            }
            return dataTable;
        }
    }
}
