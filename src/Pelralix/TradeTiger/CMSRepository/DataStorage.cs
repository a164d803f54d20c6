/*
 * Holds CMS reference data and message activity in memory behind one lazily created shared
 * instance. AddCMSCoredata parses a single delimited string into five record sets, hands each set
 * to Serialize, and raises OnCMSCoreCompleted in a finally block, so the event fires whether
 * parsing succeeded, returned early or threw. DeSerialize reads such a file back into a caller's
 * variable and then deletes it. Activity records arrive as flat string arrays in 24-field blocks
 * and are indexed by exchange and action id. GetCenMsgActivity reads that index and asks
 * CheckShouldDisplay, which also updates a shared display history.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.CMSRepository.Objects;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CMSRepository.ExceptionSystem;

namespace Pelralix.TradeTiger.CMSRepository
{
    public partial class DataStorage
    {

        #region CMSDataStorage Creation

        /// <summary>
        /// Relative folder name; DeSerialize trims it and joins it under
        /// AppDomain.CurrentDomain.BaseDirectory.
        /// </summary>
        private String _strCenMsgFolderPath = @"Data\";             
        /// <summary>
        /// A HashSet drops an item equal to one already present, as judged by the element type's
        /// Equals and GetHashCode; the Add results below are not checked.
        /// </summary>
        private readonly HashSet<Section> _arrSection = new HashSet<Section>();
        private readonly HashSet<Feature> _arrFeature = new HashSet<Feature>();
        private readonly HashSet<LookUp> _arrLookUp = new HashSet<LookUp>();
        private readonly HashSet<ActionPoint> _arrActionPoint = new HashSet<ActionPoint>();
        private readonly HashSet<ActionPointDetail> _arrActionPointDetail = new HashSet<ActionPointDetail>();        
        /// <summary>
        /// Read by CheckShouldDisplay when an activity has its sold-out indicator set.
        /// </summary>
        private readonly HashSet<VolatileTiming> _arrVolatileTiming = new HashSet<VolatileTiming>();        
        /// <summary>
        /// Outer key is an exchange id and inner key an action id, each inner list holding
        /// activities; every access is made under a lock on this dictionary.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<CenMsgActivity>>> _dicActionActivity = new Dictionary<int, Dictionary<int, List<CenMsgActivity>>>();
        /// <summary>
        /// Display history that CheckShouldDisplay searches by VersionId and then adds to or
        /// updates.
        /// </summary>
        private List<DisplayedActivity> _lstDisplayedActivity = new List<DisplayedActivity>();

        /// <summary>
        /// Static, so subscribers hear completions from any instance; it is raised from
        /// AddCMSCoredata's finally block.
        /// </summary>
        public static event OnCMSCoreCompletedArgs OnCMSCoreCompleted;        
        public delegate void OnCMSCoreCompletedArgs();

        /// <summary>
        /// Public, so code can still create instances apart from CMSBusinessObjects; each such
        /// instance has its own collections.
        /// </summary>
        public DataStorage()
        {
            
        }
        #endregion

        #region Class Instantiation
        
        /// <summary>
        /// To create and maintain singleton CMS instance
        /// </summary>
        private static object _syncObj;
        /// <summary>
        /// Marked volatile so a thread that reads a non-null reference outside the lock sees a
        /// fully constructed object.
        /// </summary>
        private static volatile DataStorage _cmsbusinessobjects;
        public static DataStorage CMSBusinessObjects
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each creating an
                // instance.
                if (_cmsbusinessobjects == null)
                    lock (_syncObj)
                    {
                        if (_cmsbusinessobjects == null)
                            _cmsbusinessobjects = new DataStorage();
                    }
                return _cmsbusinessobjects;
            }
        }

        /// <summary>
        /// The static constructor creates the lock object before the property can first be read, so
        /// lock(_syncObj) never receives null.
        /// </summary>
        static DataStorage ()
        {
            _syncObj = new object();
        }

        #endregion

        #region AddCMSCoredata and AddProfileUpdatedData
        
        /// <summary>
        /// To set retrieved CMS Core Data to object
        /// </summary>
        /// <param name="data">
        /// Pass the data as parameter</param>
        public void AddCMSCoredata(string data)
        {
            try
            {
                // The return still runs the finally block, so OnCMSCoreCompleted is raised even
                // for empty input.
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }

                //Divided the data based on table
                var arrMainitem = data.Split(Constants.StarSeperator.ToCharArray());
                // Index 0 of the star-split input is the retrieved date and index 1 carries all
                // tables; input with no star separator makes arrMainitem[1] throw, which the catch
                // logs.
                var strRetrievedDate = arrMainitem[0];              

                //Added tablewise data
                var arrDetailItem = arrMainitem[1].Split(Constants.DollarSeperator[0].ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // All five sets are emptied before parsing; if a later row throws, the sets stay
                // partly filled and no Serialize call is reached, because writing happens only
                // after every table parsed.
                _arrSection.Clear();
                _arrFeature.Clear();
                _arrLookUp.Clear();
                _arrActionPoint.Clear();
                _arrActionPointDetail.Clear();

                //To set to section datatable data
                var arrSectionGroup = arrDetailItem[0].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Rows are split on the PipeSeperator characters and each row's fields on '|',
                // both with empty entries removed, so an empty field shifts the rest left:
                // "5||Name" yields ["5","Name"].
                foreach (var strSection in arrSectionGroup)
                {
                    var item = strSection.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    var objSection = new Section();
                    // Convert.ToInt32 throws on non-numeric text; the outer catch then logs it and
                    // ends the whole load, not just this row.
                    objSection.SectionId = Convert.ToInt32(item[0]);
                    objSection.SectionName = item[1];
                    var isAdded = _arrSection.Add(objSection);                    
                }

                //To set to feature datatable data                
                var arrFeatureGroup = arrDetailItem[1].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var strFeature in arrFeatureGroup)
                {
                    // Feature rows are id, name and owning section id, in that order.
                    var item = strFeature.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    var objFeature = new Feature();
                    objFeature.FeatureId = Convert.ToInt32(item[0]);
                    objFeature.FeatureName = item[1];
                    objFeature.SectionId = Convert.ToInt32(item[2]);
                    var isAdded = _arrFeature.Add(objFeature);
                }

                // Table index 2 holds lookup rows: id, value, display order and a sold-out
                // indicator kept as text.
                var arrLookUpGroup = arrDetailItem[2].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var strCenMsg in arrLookUpGroup)
                {
                    var item = strCenMsg.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    var objCenMsg = new LookUp();
                    objCenMsg.Id = Convert.ToInt32(item[0]);
                    objCenMsg.Value = item[1];
                    objCenMsg.DisplayOrder = Convert.ToInt32(item[2]);
                    objCenMsg.SoldOutIndicator = item[3];
                    var isAdded = _arrLookUp.Add(objCenMsg);
                }

                // Table index 3 holds action points as an id plus a modified date kept as a
                // string.
                var arrActionPointGroup = arrDetailItem[3].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var strActionPoint in arrActionPointGroup)
                {
                    var item = strActionPoint.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    var objActionPoint = new ActionPoint();
                    objActionPoint.ActionPointId = Convert.ToInt32(item[0]);                    
                    objActionPoint.ModifiedDate = item[1];
                    var isAdded = _arrActionPoint.Add(objActionPoint);
                }

                // Table index 4 holds action point details; ActionPointId and MasterActionId are
                // both read from the row's first field.
                var arrActionPointDetailGroup = arrDetailItem[4].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var strActionPointDetail in arrActionPointDetailGroup)
                {
                    var item = strActionPointDetail.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    var objActionPointDetail = new ActionPointDetail();
                    objActionPointDetail.ActionPointId = Convert.ToInt32(item[0]);
                    objActionPointDetail.ModifiedDate = item[1];
                    objActionPointDetail.MasterActionId = Convert.ToInt32(item[0]);
                    var isAdded = _arrActionPointDetail.Add(objActionPointDetail);
                }

                //It need to be stored only on successful retrieval for further further CMS Pooling
                lock (_arrSection)
                { Serialize(@"\CenMsgSection.bin", _arrSection, false); }

                // Each set is passed to Serialize under a lock on that set, with its own file name
                // and false as the last argument, the flag that in DeSerialize leaves the login id
                // out of the path.
                lock (_arrFeature)
                { Serialize(@"\CenMsgFeature.bin", _arrFeature, false); }

                lock (_arrLookUp)
                { Serialize(@"\CenMsgCenMsg.bin", _arrLookUp, false); }

                lock (_arrActionPoint)
                { Serialize(@"\CenMsgActionPoint.bin", _arrActionPoint, false); }

                lock (_arrActionPointDetail)
                { Serialize(@"\CenMsgActionPointDetail.bin", _arrActionPointDetail, false); }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers learn of failure only
                // through the trace.
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [AddCMSCoreData] error [{0}]", ex);
            }
            finally
            {
                // Subscribers are checked for null before raising; handlers run synchronously on
                // the calling thread.
                if (OnCMSCoreCompleted != null)
                    OnCMSCoreCompleted();
            }
        }

        #endregion

        #region DeSerialize Points
        
        /// <summary>
        /// Overriden Method to create Deserialize object based on filename passed,
        /// This is used generically to retrieve all filename and further convert it to object
        /// </summary>
        /// <typeparam name="T">TypeParameter added to create generic method
        /// Any one need to pass respective object</typeparam>
        /// <param name="fileName">
        /// The respective filename need to passed for which object needs created eg,. "\\CenMsgSection.bin"</param>
        /// <param name="lstCMS">
        /// Any object can be passed for which need deserialization
        /// Here object can be List or T type of any custom class</param>
        /// <param name="isUserwise">
        /// flag is check whether deserialization needs to store as per user</param>        
        public void DeSerialize<T>(string fileName, ref T lstCMS, bool isUserwise)
        {
            // lstCMS is passed by ref and assigned only after a successful deserialize, so a
            // missing file or any error leaves the caller's value unchanged.
            try
            {
                var strFilePath = string.Empty;
                // When isUserwise is true the login id from Global.Constants.LoginID is added as
                // one more path segment after the file name.
                if (isUserwise)
                {
                    strFilePath = AppDomain.CurrentDomain.BaseDirectory + @"\" + _strCenMsgFolderPath.Trim() + @"\" + fileName + @"\" + Global.Constants.LoginID.ToString().Trim() + @"\";
                }
                else
                {
                    // Parts are joined with literal backslashes, and the result always ends in a
                    // backslash.
                    strFilePath = AppDomain.CurrentDomain.BaseDirectory + @"\" + _strCenMsgFolderPath.Trim() + @"\" + fileName + @"\";
                }                                                
                
                //To check whether the path exists to read the serialized object
                if (!File.Exists(strFilePath.Replace(@"\", "")))
                    return;                

                var _bReturn = FileIOHandler.Reference.GetAllowedFolderToRead(Path.GetDirectoryName(strFilePath) + "", Path.GetFileName(strFilePath), string.Empty, @"Data\");

                //Condition to check file exist to deserialize the CMS objects
                if (File.Exists(strFilePath))
                {
                    // The file is opened read-only and deserialized with BinaryFormatter; the cast
                    // to T throws InvalidCastException when the stored object has another type,
                    // which the general catch logs.
                    using (var streamFileOpen = File.Open(strFilePath, FileMode.Open, FileAccess.Read))
                    {
                        var binaryFormatter = new BinaryFormatter();
                        lstCMS = (T)binaryFormatter.Deserialize(streamFileOpen);
                        binaryFormatter = null;
                        streamFileOpen.Close();
                        // Deleting right after reading means each file can be loaded at most once
                        // until it is written again.
                        File.Delete(strFilePath);
                    }
                }                
            }
            catch (ArgumentNullException ex)
            {
                // All three handlers log the same message with the file name, so no exception
                // leaves DeSerialize.
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [DeSerialize] File Name [" + fileName + @"], error", ex);
            }
            catch (System.Security.SecurityException ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [DeSerialize] File Name [" + fileName + @"], error", ex);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [DeSerialize] File Name [" + fileName + @"], error", ex);
            }
        }

        #endregion                

        #region CenMsg Activity storage and retrieval

        /// <summary>
        /// To store CenMsg Activity
        /// </summary>
        /// <param name="actualData"></param>
        public void AddUpdateCenMsgActivity(string[] actualData)
        {
            try
            {
                // Integer division drops any partial block: 50 strings give 2 blocks of 24 and the
                // last 2 strings are ignored.
                var count = actualData.Length / 24;
                for (var i = 0; i < count; i++)
                {
                    var tempActivityData = new string[24];
                    // Array.Copy takes the first 24 items of the current array; the Skip at the
                    // end of the loop removes them, so with 48 items the first pass copies items
                    // 0–23 and the second pass sees former items 24–47 at the front.
                    Array.Copy(actualData, tempActivityData, 24);

                    // Field 23 holds exchange entries separated by PipeSeperator, each written as
                    // exchange-action,action; "3-10,11" stores this activity under exchange 3 for
                    // actions 10 and 11. An entry with no '-' throws and ends processing of all
                    // remaining blocks.
                    var objActivity = new CenMsgActivity(tempActivityData);

                    //To store Action for each exchange
                    foreach (var actionByExchangeId in tempActivityData[23].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        //Exchange
                        var iExchange = Convert.ToInt32(actionByExchangeId.Split('-')[0]);

                        //Actions by exchange
                        var arrActionByExchange = actionByExchangeId.Split('-')[1].Split(',');
                        var iAction = arrActionByExchange.Select(action2 => Convert.ToInt32(action2)).ToArray();

                        lock (_dicActionActivity)
                        {
                            Dictionary<int, List<CenMsgActivity>> dicToBeAdded = null;
                            // For a known exchange each action list is merged: an activity with
                            // the same ActionPointId is replaced at its position, otherwise the
                            // new one is appended, and a missing action gets a new one-item list.
                            if (_dicActionActivity.TryGetValue(iExchange, out dicToBeAdded))
                            {
                                for (var j = 0; j < iAction.Length; j++)
                                {
                                    List<CenMsgActivity> lstActivity = null;
                                    if (dicToBeAdded.TryGetValue(iAction[j], out lstActivity))
                                    {
                                        var existingObj =
                                            lstActivity.FirstOrDefault(
                                                action => action.ActionPointId == objActivity.ActionPointId);
                                        if (existingObj == null)
                                            lstActivity.Add(objActivity);
                                        else
                                            lstActivity[lstActivity.IndexOf(existingObj)] = objActivity;
                                    }
                                    else
                                    {
                                        dicToBeAdded[iAction[j]] = new List<CenMsgActivity> { objActivity };
                                    }
                                }
                            }
                            else
                            {
                                // An exchange seen for the first time gets a fresh map in which
                                // each listed action points to a one-item list with this activity.
                                var dicActionId = new Dictionary<int, List<CenMsgActivity>>();
                                for (var j = 0; j < iAction.Length; j++)
                                {
                                    dicActionId[iAction[j]] = new List<CenMsgActivity> { objActivity };
                                }
                                _dicActionActivity[iExchange] = dicActionId;
                            }
                        }
                    }

                    actualData = actualData.Skip(24).ToArray();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in : [DataStorage] [AddUpdateCenMsgActivity] [{0}]", ex);
            }
        }

        /// <summary>
        /// To store CenMsg Activity
        /// </summary>
        /// <param name="actualData"></param>
        public void AddCenMsgActivity(string[] actualData)
        {
            try
            {
                var count = actualData.Length / 24;
                for (var i = 0; i < count; i++)
                {                    
                    var tempActivityData = new string[24];
                    Array.Copy(actualData, tempActivityData, 24);

                    var objActivity = new CenMsgActivity(tempActivityData);

                    //To store Action for each exchange
                    foreach (var actionByExchangeId in tempActivityData[23].Split(Constants.PipeSeperator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        //Exchange
                        var iExchange = Convert.ToInt32(actionByExchangeId.Split('-')[0]);

                        //Actions by exchange
                        var arrActionByExchange = actionByExchangeId.Split('-')[1].Split(',');
                        var iAction = arrActionByExchange.Select(action2 => Convert.ToInt32(action2)).ToArray();

                        lock (_dicActionActivity)
                        {
                            // Unlike AddUpdateCenMsgActivity, this replaces the exchange's whole
                            // map, so actions stored earlier for the same exchange but absent here
                            // are dropped.
                            var dicActionId = new Dictionary<int, List<CenMsgActivity>>();
                            for (var j = 0; j < iAction.Length; j++)
                            {
                                dicActionId[iAction[j]] = new List<CenMsgActivity> { objActivity };
                            }
                            _dicActionActivity[iExchange] = dicActionId;
                        }
                    }

                    // Drops the block just processed so the next pass copies the following 24
                    // items.
                    actualData = actualData.Skip(24).ToArray();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in : [DataStorage] [AddCenMsgActivity] [{0}]", ex);
            }
        }

        /// <summary>
        /// Request CMS version to check whether the retreived data is latest in the storage
        /// </summary>
        /// <param name="actionPointId"></param>
        /// <param name="actionPointDetailId"></param>
        /// <returns></returns>
        public CenMsgActivity GetCenMsgActivity(int actionPointId, int actionPointDetailId)
        {
            CenMsgActivity objCenMsgActivity = null;
            try
            {
                lock (_dicActionActivity)
                {
                    Dictionary<int, List<CenMsgActivity>> dicActivity = null;
                    // actionPointId is used as the outer key, which the store methods fill with
                    // exchange ids, and actionPointDetailId as the inner key, which they fill with
                    // action ids.
                    if (_dicActionActivity.TryGetValue(actionPointId, out dicActivity))
                    {
                        List<CenMsgActivity> lstCenMsgActivities = null;

                        if (dicActivity.TryGetValue(actionPointDetailId, out lstCenMsgActivities))
                        {
                            // Only the first activity in the list is examined: it is returned if
                            // CheckShouldDisplay approves it, otherwise the loop breaks and the
                            // result stays null.
                            foreach (var cenMsgActivity in lstCenMsgActivities)
                            {
                                // The activity's ActionPointId serves as the version id, widened
                                // from int to long.
                                var versionId = cenMsgActivity.ActionPointId;                                    
                                // CheckShouldDisplay is called while the activity lock is held
                                // and, when it returns true, also records the display, so the call
                                // counts as a showing.
                                if (!CheckShouldDisplay(cenMsgActivity, versionId))
                                    break;

                                objCenMsgActivity = cenMsgActivity;
                                break;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [GetCenMsgActivity] [{0}]", ex);
                // Errors are logged and reported as null, the same value as a miss.
                return null;
            }
            return objCenMsgActivity;
        }

        private bool CheckShouldDisplay(CenMsgActivity cenMsgActivity, long versionId)
        {
            var checkReturn = false;
            try
            {
                var displayInfo = _lstDisplayedActivity.FirstOrDefault(displayInfo2 => displayInfo2.VersionId == versionId);
                // A version with no history entry is shown, and the block at the end adds its
                // first entry.
                if (displayInfo == null)
                {
                    checkReturn = true;
                }
                else
                {
                    if (displayInfo.DisplayExhausted)
                        checkReturn = false;

                    if (cenMsgActivity.SoldOutIndicator)
                    {
                        foreach (var volatile1 in _arrVolatileTiming)
                        {
                            if (Constants.ExchangeTime.TimeOfDay >= volatile1.MCXMasterOpenTime)
                            {
                                if (Constants.ExchangeTime.TimeOfDay <= volatile1.MCXMasterCloseTime)
                                {
                                    checkReturn = false;
                                    break;
                                }
                            }
                        }
                    }

                    checkReturn = false;

                    //Checks whether the persent message is higher priority
                    if (cenMsgActivity.TotalOpportunity >= displayInfo.DisplayCount)
                    {
                        if (Constants.ExchangeTime.TimeOfDay >= cenMsgActivity.ExpiresAt)
                        {
                            if (Constants.ExchangeTime.TimeOfDay <= cenMsgActivity.ReachedAt)
                            {
                                if (Constants.ExchangeTime.Date >= cenMsgActivity.ExpiresOn.Date && Constants.ExchangeTime.Date <= cenMsgActivity.ReachedOn.Date)
                                {
                                    checkReturn = true;
                                    // When BoughtOpportunity is non-zero, an approved message is
                                    // refused again if the time since the last display is within
                                    // DisplayInterval.
                                    if (cenMsgActivity.BoughtOpportunity != 0)
                                    {
                                        var diffTime = Constants.ExchangeTime - (displayInfo.DisplayTime);
                                        if (diffTime.Seconds <= cenMsgActivity.DisplayInterval)
                                        {
                                            checkReturn = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // An approved display is recorded under a lock: an unseen version gets count 1 and
                // the current exchange time, and a seen one goes from, for example, count 1 to 2
                // with its time refreshed.
                if(checkReturn)
                {
                    lock (_lstDisplayedActivity)
                    {
                        if (displayInfo == null)
                        {
                            var objDisplayed = new DisplayedActivity();
                            objDisplayed.VersionId = versionId;
                            objDisplayed.DisplayCount = 1;
                            objDisplayed.DisplayTime = Constants.ExchangeTime;
                            _lstDisplayedActivity.Add(objDisplayed);
                        }
                        else
                        {
                            displayInfo.DisplayCount += 1;
                            displayInfo.DisplayTime = Constants.ExchangeTime;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteTrace(@"Error in: [DataStorage] [CheckShouldDisplay] [{0}]", ex);
                // Any error makes the message not shown.
                checkReturn = false;
            }

            return checkReturn;
        }

        public long GetRequestVersion()
        {
            // Returns 0 for every call.
            return 0;
        }

        /// <summary>
        /// Walks every activity list: minDateTime ends as the latest ModifiedDate and maxDateTime
        /// as the latest CreatedDate over all lists, both formatted as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public Tuple<string, string> GetCmsActivityMaxDateTime()
        {
            try
            {
                DateTime? minDateTime = null, maxDateTime = null;
                lock (_dicActionActivity)
                {
                    foreach (var exchange in _dicActionActivity)
                    {
                        foreach (var action in exchange.Value)
                        {
                            var maxModifiedTime = action.Value.Max(activity => activity.ModifiedDate);
                            var minModifiedTime = action.Value.Max(activity => activity.CreatedDate);
                            if (minDateTime == null || maxModifiedTime >= minDateTime.Value)
                                minDateTime = maxModifiedTime;

                            if (!maxDateTime.HasValue || minModifiedTime >= maxDateTime.Value)
                                maxDateTime = minModifiedTime;
                        }
                    }
                }

                // Both values are set in the same pass, so an empty store gives a pair of nulls
                // and otherwise both are present.
                return (minDateTime == null && maxDateTime == null) ? new Tuple<string, string>(null, null) :
                    new Tuple<string, string>(minDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"), maxDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                // The error goes to HandleExceptions instead of the trace log, and execution falls
                // through to the pair of nulls below.
                GeneralEvents.Reference.HandleExceptions(this, ExceptionHandler.GetException(ex));
            }
            return new Tuple<string, string>(null, null);
        }

        #endregion
    }
}
