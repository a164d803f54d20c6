/*
 * Keeps a chart's drawing tools for each interval type and saves them between sessions. Each
 * interval maps to a Hashtable of tools keyed "Graph_<n>". The whole dictionary, plus currDate, is
 * written with BinaryFormatter to Data/<parent path><label>.txt. SerializeGraphToolobj stores the
 * live tool table under the container's current interval, writes the file, then copies the table
 * to other open windows of the same chart. DeserializeGraphToolobj reads the file back, selects
 * the entry for the container's interval and restarts the tool ID counter after the highest stored
 * ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Dictionary implements ISerializable, so BinaryFormatter rebuilds this subclass only through
    /// the (info, context) constructor. Extra fields are saved only because GetObjectData adds
    /// them.
    /// </summary>
    [Serializable()]
    public class ToolHolder : Dictionary<WinFormChartConstant.GraphIntervalType, Hashtable>
    {
        private long currDate = 0;

        public ToolHolder()
            : base()
        {
            
        }

        /// <summary>
        /// BinaryFormatter calls this on load. The base constructor restores the entries, then
        /// currDate is read under the key GetObjectData writes. A file without that key makes
        /// GetValue throw SerializationException, which DeserializeGraphToolobj treats as an
        /// unusable file and deletes.
        /// </summary>
        public ToolHolder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            currDate = (long)info.GetValue("currDate", typeof(long));
        }

        public long CurrDate
        {
            set { currDate = value; }
            get { return currDate; }
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base entries are written first and currDate is appended. The name "currDate" must
            // match the serialization constructor, or saved files stop loading.
            base.GetObjectData(info, context);

            if (info == null)
            {
                throw new System.ArgumentNullException("info");
            }

            info.AddValue("currDate", this.currDate);
        }

        /// <summary>
        /// Returns the highest n among keys of the form "Graph_n", and callers use n + 1 as the
        /// next tool ID. Example: keys Graph_2 and Graph_5 give 5, so the counter becomes 6. An
        /// empty table gives 0, so the counter becomes 1. Each key must be a string whose remainder
        /// parses as an int, or the cast or Convert.ToInt32 throws.
        /// </summary>
        private static int GetCurrentToolID(Hashtable passHt)
        {
            if (passHt.Count == 0)
                return 0;

            int maxValue = 0;

            foreach (string currKey in passHt.Keys)
            {
                maxValue = Math.Max((Convert.ToInt32(currKey.Replace("Graph_", String.Empty))), maxValue);
            }

            return maxValue;
        }

        /// <summary>
        /// Every exception inside is caught and discarded. Callers get no signal when the write or
        /// the window sync did not happen.
        /// </summary>
        public void SerializeGraphToolobj(GraphContainer oGraphContainer)
        {
            try
            {
                string currFilePath = System.IO.Path.Combine(Application.StartupPath, "Data");
                // The file name is built from the tree node's parent path plus its label. The same
                // string is the key into GlobalGraphHolder.GraphInstContainer, so the file and the
                // windows to sync share one identity.
                string parentDir = Global.getTreeData(oGraphContainer.treeNodeSettings).ParentNodeNameWithPath + Global.getTreeData(oGraphContainer.treeNodeSettings).label;
                string currFileName = System.IO.Path.Combine(currFilePath, parentDir + ".txt");

                // With no tools and no file there is nothing to record, so no file is created. If
                // a file already exists, an empty table is still written so removed tools stay
                // removed.
                if (oGraphContainer.hGraphObj.Count < 1)
                {
                    if (!File.Exists(currFileName))
                    {
                        return;
                    }
                }
               

                if (!System.IO.Directory.Exists(currFilePath))
                    System.IO.Directory.CreateDirectory(currFilePath);

                // The interval for saving comes from GetEngineInterval, while loading uses
                // AssignIntervalType. The entry written here is found on load only when both give
                // the same value.
                WinFormChartConstant.GraphIntervalType currEngineIntervalType = this.GetEngineInterval(oGraphContainer);

                    System.IO.MemoryStream oStream = new System.IO.MemoryStream();
                    try
                    {
                        // A clone is stored so later edits to hGraphObj leave the saved entry
                        // unchanged. Hashtable.Clone is shallow, so the tool objects themselves
                        // are still shared.
                        this[currEngineIntervalType] = (Hashtable)oGraphContainer.hGraphObj.Clone();

                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new BinaryFormatter();
                        bf.Serialize(oStream, (ToolHolder)this);
                        File.WriteAllBytes(currFileName, oStream.ToArray());

                        oStream.Close();
                        bf = null;
                    }
                    finally
                    {
                        if (oStream != null)
                            oStream.Dispose();
                    }

                    //Chart Log
                    if (GlobalGraphHolder.GraphInstContainer != null)
                    {
                        if (GlobalGraphHolder.GraphInstContainer.ContainsKey(parentDir))
                        {
                            List<string> graphInstID = GlobalGraphHolder.GraphInstContainer[parentDir];
                            for (int i = 0; i < graphInstID.Count; i++)
                            {
                                // Each ID is looked up among the dock site's tool windows, reached
                                // through the saving container's Tag. The window's Content is
                                // taken as that instance's GraphContainer.
                                ActiproSoftware.Windows.Controls.Docking.ToolWindow currttWindow = ((ActiproSoftware.Windows.Controls.Docking.ToolWindow)oGraphContainer.Tag).DockSite.ToolWindows[graphInstID[i]];

                                GraphContainer currGraphInst = (GraphContainer)currttWindow.Content;

                                if (!object.ReferenceEquals(currGraphInst, oGraphContainer))
                                {
                                    // Each other window gets its own copy of the table in its
                                    // holder. Only a window showing the same interval swaps its
                                    // live tools, resets its ID counter and redraws.
                                    currGraphInst.oToolHolder[currEngineIntervalType] = (Hashtable)oGraphContainer.hGraphObj.Clone();

                                    if (this.GetEngineInterval(currGraphInst) == currEngineIntervalType)
                                    {
                                        currGraphInst.hGraphObj = (Hashtable)currGraphInst.oToolHolder[currEngineIntervalType];
                                        currGraphInst.hGraphObjCreatedCounter = GetCurrentToolID(currGraphInst.hGraphObj) + 1;
                                        currGraphInst.RefreshToolObj();
                                    }
                                }
                            }
                        }
                    }
              }
            catch (ArgumentNullException)
            {

            }
            catch (SerializationException)
            {

            }
            catch (System.Security.SecurityException)
            {

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Interval used when saving. HISTORY and INTRADAY take the result of
        /// La.getOptionGraphInterval, XYGRAPHDATA maps to XYRANGEDATA, and any other data type
        /// keeps the INTRADAY default. The INTRADAY case also passes the container's holder to
        /// FieldSpace1.setEngineInterval.
        /// </summary>
        private WinFormChartConstant.GraphIntervalType GetEngineInterval(GraphContainer oGraphContainer)
        {
            WinFormChartConstant.GraphIntervalType currEngineIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
            switch (Global.getTreeData(oGraphContainer.treeNodeSettings).dataType)
            {
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.HISTORY:
                    currEngineIntervalType = La.getOptionGraphInterval(oGraphContainer);
                    break;

                case Pelralix.TradeTiger.Global.Constants.GraphDataType.INTRADAY:
                    currEngineIntervalType = La.getOptionGraphInterval(oGraphContainer);
                    FieldSpace1.setEngineInterval(oGraphContainer.oToolHolder, WinFormChartConstant.GetGraphIntervalArray());
                    break;
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.XYGRAPHDATA:
                    currEngineIntervalType = WinFormChartConstant.GraphIntervalType.XYRANGEDATA;
                    break;
            }
            return currEngineIntervalType;
        }


        /// <summary>
        /// Interval used when loading. HISTORY maps the node's PeriodName to DAILY through YEARLY,
        /// and keeps INTRADAY if the name matches none of the six constants. INTRADAY data gives
        /// INTRADAY, and XYGRAPHDATA gives XYRANGEDATA.
        /// </summary>
        private WinFormChartConstant.GraphIntervalType AssignIntervalType(GraphContainer graphContainer)
        {
            WinFormChartConstant.GraphIntervalType currEngineIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
            Pelralix.TradeTiger.Global.Constants.GraphDataType oDataType = Global.getTreeData(graphContainer.treeNodeSettings).dataType;
            switch (oDataType)
            {
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.HISTORY:
                    switch (Global.getTreeData(graphContainer.treeNodeSettings).PeriodName)
                    {
                        case CConstants.Daily:
                            currEngineIntervalType = WinFormChartConstant.GraphIntervalType.DAILY;
                            break;
                        case CConstants.weekly:
                            currEngineIntervalType = WinFormChartConstant.GraphIntervalType.WEEKLY;
                            break;
                        case CConstants.monthly:
                            currEngineIntervalType = WinFormChartConstant.GraphIntervalType.MONTHLY;
                            break;
                        case CConstants.quarterly:
                            currEngineIntervalType = WinFormChartConstant.GraphIntervalType.QUARTERLY;
                            break;
                        case CConstants.halfyearly:
                            currEngineIntervalType = WinFormChartConstant.GraphIntervalType.HALFYEARLY;
                            break;
                        case CConstants.yearly:
                            currEngineIntervalType = WinFormChartConstant.GraphIntervalType.YEARLY;
                            break;
                    }
                    break;

                case Pelralix.TradeTiger.Global.Constants.GraphDataType.INTRADAY:
                    currEngineIntervalType = WinFormChartConstant.GraphIntervalType.INTRADAY;
                    FieldSpace1.setEngineInterval(graphContainer.oToolHolder, WinFormChartConstant.GetGraphIntervalArray());
                    break;
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.XYGRAPHDATA:
                    currEngineIntervalType = WinFormChartConstant.GraphIntervalType.XYRANGEDATA;
                    break;
            }

            return currEngineIntervalType;
        }

        /// <summary>
        /// Loads the saved holder into the container and sets hGraphObj and hGraphObjCreatedCounter
        /// from it. If there is no entry for the current interval, the tools are cleared and the
        /// counter becomes 1. Any exception while reading marks the file as unusable: tools are
        /// cleared and the file is deleted.
        /// </summary>
        public void DeserializeGraphToolobj(GraphContainer oGraphContainer)
        {
            string parentSel = Global.getTreeData(oGraphContainer.treeNodeSettings).ParentNodeNameWithPath + Global.getTreeData(oGraphContainer.treeNodeSettings).label;
            string currFileName = System.IO.Path.Combine(System.IO.Path.Combine(Application.StartupPath, "Data"), (parentSel + ".txt"));

            if (File.Exists(currFileName))
            {
                System.IO.Stream openFileStream = File.OpenRead(currFileName);
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter deserializer = new BinaryFormatter();
                    try
                    {
                        // The container's holder is replaced outright, so any entries it held in
                        // memory for other intervals give way to the file's.
                        oGraphContainer.oToolHolder = (ToolHolder)deserializer.Deserialize(openFileStream);
                        WinFormChartConstant.GraphIntervalType currType = AssignIntervalType(oGraphContainer);

                        if (oGraphContainer.oToolHolder.ContainsKey(currType))
                            oGraphContainer.hGraphObj = (Hashtable)oGraphContainer.oToolHolder[currType].Clone();
                        else
                            oGraphContainer.hGraphObj.Clear();

                        //Tool's current id (Created counter)
                        oGraphContainer.hGraphObjCreatedCounter = GetCurrentToolID(oGraphContainer.hGraphObj) + 1;
                    }
                    catch (System.Reflection.TargetInvocationException)
                    {
                        oGraphContainer.hGraphObj.Clear();
                        // The stream is closed before deleting because the file cannot be deleted
                        // while this read handle is open. The second Close in the finally block
                        // has no further effect on a closed stream.
                        openFileStream.Close();
                        File.Delete(currFileName);
                    }
                    catch (System.ApplicationException)
                    {
                        oGraphContainer.hGraphObj.Clear();
                        openFileStream.Close();
                        File.Delete(currFileName);
                    }
                    catch (ArgumentNullException)
                    {
                        oGraphContainer.hGraphObj.Clear();
                        openFileStream.Close();
                        File.Delete(currFileName);
                    }
                    catch (SerializationException)
                    {
                        oGraphContainer.hGraphObj.Clear();
                        openFileStream.Close();
                        File.Delete(currFileName);
                    }
                    catch (System.Security.SecurityException)
                    {
                        oGraphContainer.hGraphObj.Clear();
                        openFileStream.Close();
                        File.Delete(currFileName);
                    }
                    catch (Exception)
                    {
                        oGraphContainer.hGraphObj.Clear();

                        openFileStream.Close();
                        File.Delete(currFileName);
                    }
                    finally
                    {
                        openFileStream.Close();
                        deserializer = null;
                    }

                }
                finally
                {
                    if (openFileStream != null)
                        openFileStream.Dispose();
                }
            }
            else
            {
                // With no saved file, the container keeps its current holder and counter but shows
                // no tools.
                oGraphContainer.hGraphObj.Clear();
            }
        }
    }
}
