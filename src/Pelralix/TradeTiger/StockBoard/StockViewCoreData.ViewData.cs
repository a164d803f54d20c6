/*
 * Applies batches of data-provider packets, mostly pipe-separated strings, to the collections held
 * by StockViewCoreData: index views, market views, technical and fundamental views, their graph
 * lists, and the financial DataTable ff. Index and market deletes set Status to 0 and keep the
 * entry, while technical, fundamental and financial deletes remove entries or rows. Technical,
 * market and fundamental view lists are changed inside actions queued on the WPF dispatcher, so
 * those calls return before the change is made; the other collections are changed under a lock on
 * the collection itself. Most methods then save the collection to a file under FilePath.Data
 * through Serializer, and some raise the du delegate through RefreshCompanyView when the selected
 * scrip or a peer stock was touched. Exceptions are reported through
 * GeneralEvents.Reference.OnInfomation, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Threading;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        #region public properties

        /// <summary>
        /// Deactivate Index Data and save it to file
        /// </summary>
        /// <param name="lstData">List of Index_NameID or NameID</param>
        public void DeleteIndexData(List<string> lstData)
        {
            try
            {
                // When SbUtility.IsDataCached returns true for this batch (code 20057), the method
                // returns at once, with nothing changed, refreshed or saved.
                if (SbUtility.IsDataCached(this, 20057, lstData)) return;

                foreach (string _data in lstData)
                {
                    //Index_NameID or NameID
                    long _nameID = 0;
                    // Stays 0 for plain NameID entries, so the IndexID > 0 check below leaves the
                    // stored IndexID unchanged for them.
                    long _indexID = 0;
                    if (_data.Contains(SbConstants.PEER_SEPARATOR))
                    {
                        // The pair is split on '^': element 0 is the index ID and element 1 the
                        // name ID, e.g. "12^345" gives IndexID 12 and NameID 345.
                        string[] _strArr = _data.Split('^');
                        _indexID = Utility.ToLong(_strArr[0]);
                        _nameID = Utility.ToLong(_strArr[1]);
                    }
                    else
                    {
                        _nameID = Utility.ToLong(_data);
                    }

                    // Lookups and writes on _indexViews are done under its own lock, because other methods
                    // read the list while packets arrive.
                    lock (_indexViews)
                    {
                        // Only the first entry with this NameID is changed; any later duplicates
                        // keep their Status.
                        var _indexView = _indexViews.FirstOrDefault(_item => (_item.NameID == _nameID));
                        // continue moves on to the next entry and releases the lock as it leaves
                        // the block.
                        if (_indexView == null) continue;//stock name already deleted

                        // Status 0 deactivates the entry without removing it; SearchAndUpdateIndex
                        // treats only entries with Status > 0 as active, and the entry is still
                        // saved to the file.
                        _indexView.Status = 0;

                        if (_indexID > 0)//Index_NameID pair
                        {
                            _indexView.IndexID = _indexID;
                        }
                    }
                }

                // The refresh event is raised once per batch, after every entry has been handled,
                // and then the whole list is written to INDEX_FILE.
                RefreshCompanyView();
                Serializer.Serialize(_indexViews, FilePath.Data + SbConstants.INDEX_FILE);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "DeleteIndexData -->", ex);
            }
        }

        /// <summary>
        /// Get Index value for specified Name.
        /// </summary>
        /// <param name="name">Index name</param>
        /// <returns>returns values to bind with list.
        /// res[0] - High Low values as string, 
        /// res[1] - last price as string
        /// </returns>
        private string[] GetIndexValue(string name)
        {
            try
            {
                // The first entry whose Name equals the given name exactly (case-sensitive) is
                // used; when none matches, null is returned.
                lock (_indexViews)
                {
                    var _tmp = _indexViews.FirstOrDefault(_item => _item.Name.Equals(name));
                    if (_tmp != null)
                    {
                        // res[0] is "High<splitter>Low" when both are positive, else whichever one
                        // is positive, else High: High 120 and Low 100 give "120" +
                        // FUTURE_SPLITTER + "100", High 0 and Low 100 give "100", and both 0 give
                        // "0".
                        return new[] { _tmp.High > 0 && _tmp.Low > 0 ? _tmp.High.ToString() + SbConstants.FUTURE_SPLITTER + _tmp.Low.ToString() : (_tmp.Low > 0 ? _tmp.Low.ToString() : _tmp.High.ToString()), _tmp.LastPrice.ToString() };
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "GetIndexValue -->", ex);
            }
            // Reached only after an exception was reported, so callers get null for both a missing
            // name and a failure.
            return null;
        }

        /// <summary>
        /// Peer data is searched from index stocks. When found, last, high and low values are assigned to the description and intension of the matching IndexView items. 
        /// </summary>
        /// <param name="view">Index view data packet</param>
        private void SearchAndUpdateIndex(IndexView view)
        {
            try
            {

                // With a packet, its prices are copied to every index entry with the same Name and
                // ExcId; with null, every active entry is refreshed from the first entry bearing
                // its name.
                if (view != null)//View not null means peerstocks
                {
                    lock (_indexViews)
                    {
                        var _lstIndexViews = _indexViews.Where(_itemTmp => _itemTmp.Name.Equals(view.Name) && _itemTmp.ExcId == view.ExcId);

                        foreach (var _idx in _lstIndexViews)
                        {
                            // A LastPrice of 0 or less leaves Description empty, not "0".
                            _idx.Description = view.LastPrice > 0 ? view.LastPrice.ToString() : string.Empty;
                            // Low 100 and High 120 give "120" + FUTURE_SPLITTER + "100"; Low 100
                            // and High 0 give "100"; when Low is not positive, High is written
                            // even if it is 0.
                            _idx.Intension = view.Low > 0 ? (view.High > 0 ? view.High.ToString() + SbConstants.FUTURE_SPLITTER + view.Low.ToString() : view.Low.ToString()) : view.High.ToString();
                        }
                    }
                }
                else
                {
                    //List of active index names
                    var _lstNames = _indexViews.Where(_itemTmp => _itemTmp.Status > 0).Select(_itemTmp => _itemTmp.Name).ToList();

                    // The active names are copied into a list first, so the loop does not
                    // enumerate _indexViews while entries are written; a name held by two active
                    // entries is processed twice.
                    foreach (var _name in _lstNames)
                    {
                        // The source is the first entry with this name whatever its Status, and
                        // its ExcId decides which entries are updated below.
                        view = _indexViews.FirstOrDefault(_itemTmp => _itemTmp.Name.Equals(_name));

                        lock (_indexViews)
                        {
                            var _lstIndexViews = _indexViews.Where(_itemTmp => _itemTmp.Name.Equals(view.Name) && _itemTmp.ExcId == view.ExcId);

                            foreach (var _idx in _lstIndexViews)
                            {
                                _idx.Description = view.LastPrice > 0 ? view.LastPrice.ToString() : string.Empty;
                                _idx.Intension = view.Low > 0 ? (view.High > 0 ? view.High.ToString() + SbConstants.FUTURE_SPLITTER + view.Low.ToString() : view.Low.ToString()) : view.High.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "SearchAndUpdateIndex -->", ex);
            }
        }


        /// <summary>
        /// Techinicals Data -- Delta and Full
        /// Add Techinical data from skm packets.
        /// When dataprovider event happens this method is called
        /// </summary>
        /// <param name="data">list of packets</param>
        public void AddTechViewData(bool isDeltaDownload, List<string> data)
        {
            try
            {
                // _technicalViews is changed on the UI thread through BeginInvoke, so the caller returns before
                // the packets are applied. Exceptions inside the action are not caught by this try
                // block.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // The data list is read only when the dispatcher runs the action, so the
                    // caller must not change it after this call.
                    foreach (var _objTemp in data)
                    {
                        string[] _arrTemp = null;
                        // Element 0 is the model ID; element 1 is either DELETE_OBJ_SIG or the
                        // start of an add packet whose whole array goes to the TechnicalView
                        // constructor.
                        _arrTemp = _objTemp.Split(SbConstants.PIPE_SEPERATOR);
                        if (!(_arrTemp[1].Equals(SbConstants.DELETE_OBJ_SIG)))
                        {//ADD
                            // Adds do not look for an existing ModelId, so the same packet sent
                            // twice gives two entries.
                            _technicalViews.Add(new TechnicalView(_arrTemp));

                        }
                        else//DELETE
                        {
                            // Removes only the first entry with this ModelId.
                            var intIndex = _technicalViews.FindIndex(_item => _item.ModelId == Utility.ToInteger(_arrTemp[0]));
                            if (intIndex >= 0)
                            {
                                _technicalViews.RemoveAt(intIndex);
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "AddTechViewData --> ", ex);
            }
        }

        /// <summary>
        /// When acess-> external/internal/fullaccess status event is raised we need to update the data ion the view.
        /// To do this here.
        /// </summary>
        /// <param name="techView"></param>
        public void UpdateTechViewData(TechnicalView techView)
        {
            try
            {
                // Only Status is changed; the other values in techView are not copied to the
                // stored entry.
                lock (_technicalViews)
                {
                    var _item = _technicalViews.FirstOrDefault(_techView => _techView.ModelId == techView.ModelId);
                    // A ModelId that is not in the list leaves everything unchanged.
                    if (_item == null) return;
                    _item.Status = 2;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "UpdateTechViewData --> ", ex);
            }
        }

        /// <summary>
        /// Techinicals - Add tech view graph data
        /// </summary>
        /// <param name="data"></param>
        public void AddTechViewGraphData(List<string> data)
        {
            try
            {
                // The whole batch and the save run under the _technicalViewsGraph lock, so readers such as
                // GetTechnicalViewData never see a half-applied batch.
                lock (_technicalViewsGraph)
                {
                    TechnicalViewGraph _gT = null;

                    // Each packet has ten pipe-separated fields: NameID, Name, buy price, sell
                    // price, intension, long, short, buy, sell and the publish date in elements 0
                    // to 9.
                    for (int _i = 0; _i < data.Count; _i++)
                    {
                        _gT = null;
                        var _temp = data[_i].Split(SbConstants.PIPE_SEPERATOR);
                        // Only packets that IsValidForGraph accepts for status 0 and element 1 are
                        // applied; the rest are skipped.
                        if (IsValidForGraph(0, _temp[1]))
                        {
                            long _nameID = Utility.ToLong(_temp[0]);
                            _gT = _technicalViewsGraph.FirstOrDefault(_item => _item.NameID == _nameID);
                            // A new NameID is added as a new object; a known one is changed in
                            // place, so code holding that object sees the new values.
                            if (_gT == null)
                            {
                                _gT = new TechnicalViewGraph(_temp);
                                _technicalViewsGraph.Add(_gT);
                            }
                            else
                            {
                                _gT.NameID = Utility.ToLong(_temp[0]);
                                _gT.Name = _temp[1];

                                _gT.BuyPrice = Utility.ToInteger(_temp[2]);
                                _gT.SellPrice = Utility.ToInteger(_temp[3]);
                                _gT.Intension = Utility.ToByte(_temp[4]);
                                _gT.Long = Utility.ToByte(_temp[5]);
                                _gT.Short = Utility.ToByte(_temp[6]);

                                _gT.Buy = Utility.ToByte(_temp[7]);
                                _gT.Sell = Utility.ToByte(_temp[8]);
                                _gT.DatePublished = Utility.ToLong(_temp[9]);

                                // Writes the same object back into its own slot; the entry itself
                                // was already changed above.
                                int _idx = _technicalViewsGraph.IndexOf(_gT);
                                _technicalViewsGraph[_idx] = _gT;
                            }
                        }
                    }

                    // The list is saved after every batch, even when no packet passed the check.
                    bool isok = Serializer.Serialize(_technicalViewsGraph, FilePath.Data + TechConstants.TECHNICALGRAPHDATA);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "ReadTechGraphFileData --> ", ex);
            }
        }

        /// <summary>
        /// Techinicals - Add tech view graph data
        /// </summary>
        /// <param name="lstTemp"></param>
        public void AddTechViewGraphData(List<TechnicalView> lstTemp)
        {
            try
            {
                // Set only when at least one item passes IsValidForGraph, so a batch with no valid
                // item writes no file.
                bool _isSerialize = false;

                lock (_technicalViewsGraph)
                {
                    foreach (var _temp in lstTemp)
                    {
                        if (IsValidForGraph(_temp.Status, ""))
                        {
                            var _gT = new TechnicalViewGraph(_temp);
                            _isSerialize = true;
                            // A known NameID is replaced by a new object rather than changed in
                            // place, so code still holding the old object keeps the old values.
                            var existingStock = _technicalViewsGraph.FirstOrDefault(_item => _item.NameID == _gT.NameID);
                            if (existingStock == null)
                            {
                                _technicalViewsGraph.Add(_gT);
                            }
                            else
                            {
                                _technicalViewsGraph[_technicalViewsGraph.IndexOf(existingStock)] = _gT;
                            }
                        }
                    }

                    if (_isSerialize)
                    {
                        bool isok = Serializer.Serialize(_technicalViewsGraph, FilePath.Data + TechConstants.TECHNICALGRAPHDATA);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "ReadTechGraphFileData --> ", ex);
            }
        }

        /// <summary>
        /// Delete Techinical data Obj
        /// </summary>
        /// <param name="lstData">List of NameID</param>
        public void DeleteTechViewData(List<string> lstData)
        {
            try
            {
                // Each entry is parsed as an integer ModelId and the first matching entry is
                // removed on the dispatcher thread; unlike the index and market deletes, nothing
                // is saved to a file.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    foreach (string _tmpStr in lstData)
                    {
                        //Remove techview Object
                        var _index = _technicalViews.FindIndex(_item => _item.ModelId == Utility.ToInteger(_tmpStr));
                        if (_index >= 0)
                        {
                            _technicalViews.RemoveAt(_index);
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "DeleteTechViewData --> ", ex);
            }
        }


        /// <summary>
        /// Market Data -- Delta and Full
        /// Add Market view data from skm packets.
        /// When dataprovider event happens this method is called
        /// </summary>
        /// <param name="data">packet list</param>
        public void AddMarketViewData(List<string> data)
        {
            try
            {
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    foreach (var _objTemp in data)
                    {
                        var _arrTemp = _objTemp.Split(SbConstants.PIPE_SEPERATOR);
                        // C# string != compares values, so this is the same test as Equals in the
                        // other add methods: anything other than DELETE_OBJ_SIG in element 1 adds
                        // a new MarketView.
                        if (_arrTemp[1] != SbConstants.DELETE_OBJ_SIG)
                        {//ADD

                            MarketView _marketViewObj = new MarketView(_arrTemp);
                            _marketViews.Add(_marketViewObj);
                        }
                        else
                        {//DELETE - NameID*DEL
                            // The first entry whose ModelID matches the value in element 0 is
                            // removed; a missing ID is ignored.
                            var intIndex = _marketViews.FindIndex(_item => _item.ModelID == Utility.ToInteger(_arrTemp[0]));
                            if (intIndex >= 0)
                            {
                                _marketViews.RemoveAt(intIndex);
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "AddMarketViewData --> ", ex);
            }
        }

        /// <summary>
        /// Activate Deactivate market Data
        /// </summary>
        /// <param name="lstData">List of string - NameID or IndexID^NameID</param>
        public void DeleteMarketViewData(List<string> lstData)
        {
            try
            {
                // Becomes true once a deactivated entry is the selected scrip, so the view is
                // refreshed at most once per batch and only when needed.
                bool _reloadGraph = false;
                foreach (string _tmpStr in lstData)
                {
                    //IndexID^NameID or NameID
                    long _indexID = 0;
                    // IndexID^NameID entries set both values; a plain NameID entry leaves _indexID
                    // at 0, which keeps the stored IndexID below.
                    long _nameID = 0; ;

                    if (_tmpStr.Contains(SbConstants.PEER_SEPARATOR))
                    {
                        var _tmpStrArr = _tmpStr.Split('^');
                        _indexID = Utility.ToLong(_tmpStrArr[0]);
                        _nameID = Utility.ToLong(_tmpStrArr[1]);
                    }
                    else
                    {
                        _nameID = Utility.ToLong(_tmpStr);
                    }

                    lock (_marketViews)
                    {
                        // The name ID is matched against ModelID; only the first match is changed.
                        var _item = _marketViews.FirstOrDefault(itemTemp => itemTemp.ModelID == _nameID);
                        if (_item != null)
                        {
                            // Only entries that IsValidForGraph accepts for this ModelID are
                            // deactivated and counted for the refresh.
                            if (IsValidForGraph(_item.ModelID, ""))
                            {
                                _item.Status = 0;

                                if (_indexID > 0)
                                {
                                    _item.IndexID = _indexID;//update Pair
                                }

                                if (_reloadGraph == false)
                                {
                                    // SelectedScripCode is the scrip shown now; deactivating it is
                                    // what triggers the refresh.
                                    if (_item.ModelID == SelectedScripCode)//current stock delete
                                        _reloadGraph = true;
                                }
                            }
                        }
                    }
                }
                // Unlike DeleteIndexData, the refresh is raised only when the selected scrip was
                // deactivated.
                if (_reloadGraph)
                {
                    RefreshCompanyView();
                }

                // The market list is saved after every batch, whether or not any entry changed.
                bool isok = Serializer.Serialize(_marketViews, FilePath.Data + SbConstants.MARKET_FILE);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "DeleteMarketViewData --> ", ex);
            }
        }

        /// <summary>
        /// Raises event to inform stock view of refreshing of data
        /// </summary>
        private void RefreshCompanyView()
        {
            // du is invoked on the calling thread; with no handler attached, nothing happens.
            if (du != null)
            {
                du();
            }
        }

        /// <summary>
        /// Method to raise the onloadfor search event
        /// </summary>
        public void RaiseOnLoadForSearch()
        {
            // eb is invoked on the calling thread; with no handler attached, nothing happens.
            if (eb != null)
            {
                eb();
            }
        }

        /// <summary>
        /// Check that the update mesg is for the current company of the current user.
        /// </summary>
        /// <param name="compID"></param>
        /// <returns></returns>
        private bool IsPeerStock(string compID)
        {
            try
            {
                // compID is compared with each peer's PAlias; an exception while reading
                // LstPeerStocks is reported and gives false.
                return LstPeerStocks.Any(c => c.PAlias == compID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "IsPeerStock --> ", ex);
            }

            return false;
        }

        /// <summary>
        /// Each packet holds NameID, company alias, period ID and quarter flag in elements 0 to 3;
        /// the whole array becomes the row values, with element 1 passed through HandleSplQChar
        /// first.
        /// </summary>
        public void AddFinancialViewData(bool isDeltaDownload, List<string> dataTemp)
        {
            try
            {
                // Returns with nothing changed when SbUtility.IsDataCached returns true for this
                // batch (code 20056, the same code DeleteFinancialViewData uses).
                if (SbUtility.IsDataCached(this, 20056, dataTemp)) return;

                var _refreshNeeded = false;

                for (int i = 0; i < dataTemp.Count; i++)
                {
                    // temporary array to hold each response item
                    string[] _arrT;

                    // The processed alias is written back into the array, so the stored row holds
                    // the value HandleSplQChar returns.
                    _arrT = dataTemp[i].Split(SbConstants.PIPE_SEPERATOR);

                    // code to check for any single quote in the data and handle it.
                    _arrT[1] = SbUtility.HandleSplQChar(_arrT[1]);

                    // converting string into appropriate data types.
                    var _nameId = Utility.ToInteger(_arrT[0]);
                    var _periodId = Utility.ToInteger(_arrT[2]);
                    // The flag string is turned into a bool, and its ToString form, "True" or
                    // "False", is what the row filter compares.
                    var _useQuarterFlag = _arrT[3].ToBoolean();

                    // verify whether data table already has columns.
                    // if not fill columns.
                    if (ff != null)
                    {
                        // The columns must exist before Select and Rows.Add below, because the
                        // filter names the NAMEID, PERIOD_ID and USE_QUARTER_FLAG columns.
                        if (ff.Columns.Count == 0)
                        {
                            CreateNewFinancialTable();
                        }
                    }

                    // The peer check runs only while the Peers tab is current and stops once a
                    // refresh is needed.
                    if (!(_refreshNeeded))
                    {
                        if (CurrentCompanyTab == eCompanyTab.Peers)
                        {
                            _refreshNeeded = IsPeerStock(_arrT[1]);
                        }
                    }

                    // A packet for the selected scrip also asks for a refresh.
                    if ((!_refreshNeeded) && (_nameId == SelectedScripCode))
                    {
                        _refreshNeeded = true;
                    }

                    // NameID 345, period 2 and flag true give "NAMEID = '345' and PERIOD_ID = '2'
                    // and USE_QUARTER_FLAG = 'True'".
                    var rowFilterExp = "NAMEID" + " = " + "'" + _nameId + "'" + " and PERIOD_ID" + " = " + "'" + _periodId + "'" + " and USE_QUARTER_FLAG" + " = " + "'" + _useQuarterFlag + "'";

                    lock (ff)
                    {
                        //search in the dataview with criteria and if found then update else add.
                        var _arrSelect = ff.Select(rowFilterExp);
                        // An existing row for the same name, period and quarter flag is
                        // overwritten, so each key keeps one row; only the first match is used.
                        if (_arrSelect.Length > 0)
                        {
                            var _updDataRow = _arrSelect[0];

                            // DataRow.ItemArray and Rows.Add throw when the array has more
                            // elements than the table has columns, which ends the whole batch in
                            // the catch below.
                            _updDataRow.ItemArray = _arrT;
                        }
                        else
                        {
                            var _newRow = ff.Rows.Add(_arrT);
                        }
                    }
                }

                // One refresh per batch, raised before the table is saved.
                if (_refreshNeeded)
                {
                    RefreshCompanyView();
                }

                // The whole financial table is saved after every batch.
                bool isok = Serializer.Serialize(ff, FilePath.Data + SbConstants.FINANCIAL_FILE);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "IsPeerStock --> ", ex);
            }
        }

        /// <summary>
        /// Each entry is "alias|period|quarterFlag", optionally with a prefix before '^' that is
        /// dropped; the matching financial row is deleted.
        /// </summary>
        public void DeleteFinancialViewData(List<string> lstData)
        {
            try
            {
                // Uses code 20056, the same as AddFinancialViewData, and returns with nothing
                // changed when IsDataCached returns true.
                if (SbUtility.IsDataCached(this, 20056, lstData)) return;

                bool _refreshNeeded = false;

                int _nameId = 0;
                foreach (var _tmpStr in lstData)
                {
                    string[] arrTemp = null;
                    if (_tmpStr.Contains(SbConstants.PEER_SEPARATOR))
                    {
                        // For "x^alias|period|flag" only the part after the first '^' is split on
                        // the pipe.
                        arrTemp = _tmpStr.Split('^')[1].Split(SbConstants.PIPE_SEPERATOR);
                    }
                    else
                    {
                        arrTemp = _tmpStr.Split(SbConstants.PIPE_SEPERATOR);
                    }

                    // code to check for any single quote in the data and handle it.
                    var _existingPeer = SbUtility.HandleSplQChar(arrTemp[0]);

                    // The alias is mapped to a name ID; when the result is not positive, the row
                    // is looked up by its company ID column instead.
                    _nameId = SbUtility.GetNameId(this, _existingPeer);

                    var _period = Utility.ToInteger(arrTemp[1]);
                    var _useQtr = arrTemp[2].ToBoolean();

                    string _rowFilterExp = null;
                    if (_nameId > 0)
                    {
                        // NameID 345, period 2 and flag true give NAME_ID + "='345' and
                        // PERIOD_ID='2' and USE_QUARTER_FLAG='True'".
                        _rowFilterExp = SbConstants.NAME_ID + "='" + _nameId + "' and PERIOD_ID" + "='" + _period + "' and USE_QUARTER_FLAG" + "='" + _useQtr + "'";
                    }
                    else
                    {
                        // The alias itself is matched against the COMP_ID column here.
                        _rowFilterExp = SbConstants.COMP_ID + "='" + _existingPeer + "' and PERIOD_ID" + "='" + _period + "' and USE_QUARTER_FLAG" + "='" + _useQtr + "'";
                    }
                    //searching in the dataview and deleting the row.
                    lock (ff)
                    {
                        var _arrSelect = ff.Select(_rowFilterExp);
                        if (_arrSelect.Length > 0)
                        {
                            // DataRow.Delete removes a row that has only been added and marks any
                            // other row Deleted; Select leaves Deleted rows out by default, so a
                            // repeat delete for the same key finds nothing.
                            _arrSelect[0].Delete();

                            if (_refreshNeeded == false)
                            {
                                // Unlike the add path, the peer check here does not depend on the
                                // current company tab.
                                if ((_nameId > 0) && (_nameId == SelectedScripCode))
                                    _refreshNeeded = true;
                                else if (IsPeerStock(_existingPeer))
                                    _refreshNeeded = true;
                            }
                        }
                    }
                }

                if (_refreshNeeded)
                {
                    RefreshCompanyView();
                }

                // The table is saved after every batch, even when no row was found.
                bool isok = Serializer.Serialize(ff, FilePath.Data + SbConstants.FINANCIAL_FILE);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "DeleteFinancialViewData --> ", ex);
            }
        }

        #endregion

        #region Fundamentals - Data - full and delta & events

        /// <summary>
        /// Add data to fundamental graph structure
        /// </summary>
        /// <param name="data"></param>
        public void AddFundViewGraphData(List<string> data)
        {
            try
            {
                lock (_fundamentalViewsGraph)
                {
                    FundamentalViewGraph _gT = null;
                    // Each packet has NameID, Name, target price, source ID, date, rating, valid,
                    // source intension, duration and a second date in elements 0 to 9.
                    for (int _i = 0; _i < data.Count; _i++)
                    {
                        _gT = null;
                        var _temp = data[_i].Split(SbConstants.PIPE_SEPERATOR);
                        var _strStatus = _temp[1];
                        // Only packets that IsValidForGraph accepts for status 0 and the name in
                        // element 1 are applied.
                        if (IsValidForGraph(0, _strStatus))
                        {
                            Int64 _nameID = Utility.ToLong(_temp[0]);
                            _gT = _fundamentalViewsGraph.FirstOrDefault(_item => _item.NameID == _nameID);
                            // A new NameID is added as a new object; a known one is changed in
                            // place below.
                            if (_gT == null)
                            {
                                _gT = new FundamentalViewGraph(_temp);
                                _fundamentalViewsGraph.Add(_gT);
                            }
                            else
                            {
                                _gT.NameID = Utility.ToLong(_temp[0]);//NameID
                                _gT.Name = _strStatus;

                                _gT.TargetPrice = Utility.ToFloat(_temp[2]);

                                // A source ID whose decimal value is zero is stored as
                                // SbConstants.GRAY_COLOR; any other value keeps the raw string.
                                _gT.SourceID = Utility.ToDecimal(_temp[3]) == decimal.Zero ? SbConstants.GRAY_COLOR : _temp[3];

                                // DatePublished is assigned again from element 9 below, and that
                                // later long value is the one kept.
                                _gT.DatePublished = Utility.ToInteger(_temp[4]);

                                _gT.SourceIntension = _temp[7];

                                _gT.Rating = _temp[5];

                                _gT.Valid = _temp[6];

                                _gT.Duration = Utility.ToInteger(_temp[8]);
                                _gT.DatePublished = Utility.ToLong(_temp[9]);

                                // Writes the same object back into its own slot; its fields were
                                // already updated above.
                                int _idx = _fundamentalViewsGraph.IndexOf(_gT);
                                _fundamentalViewsGraph[_idx] = _gT;
                            }
                        }
                    }

                    // Saved after every batch, inside the _fundamentalViewsGraph lock.
                    bool isok = Serializer.Serialize(_fundamentalViewsGraph, FilePath.Data + TechConstants.FUNDAMENTALGRAPHDATA);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "ReadTechGraphFileData --> ", ex);
            }
        }

        /// <summary>
        /// Fundamentals - Add fund view graph data
        /// </summary>
        /// <param name="lstTemp"></param>
        public void AddFundViewGraphData(List<FundamentalView> lstTemp)
        {
            try
            {
                // Set only when an item passes IsValidForGraph, so a batch with no valid item
                // writes no file.
                bool _isSerialize = false;

                lock (_fundamentalViewsGraph)
                {
                    foreach (var _temp in lstTemp)
                    {
                        if (IsValidForGraph(_temp.Status, ""))
                        {
                            var _gT = new FundamentalViewGraph(_temp);
                            _isSerialize = true;
                            // A known NameID is replaced by a new object, not changed in place, so
                            // code holding the old object keeps the old values.
                            var existingStock = _fundamentalViewsGraph.FirstOrDefault(_item => _item.NameID == _gT.NameID);
                            if (existingStock == null)
                            {
                                _fundamentalViewsGraph.Add(_gT);
                            }
                            else
                            {
                                _fundamentalViewsGraph[_fundamentalViewsGraph.IndexOf(existingStock)] = _gT;
                            }
                        }
                    }

                    if (_isSerialize)
                    {
                        bool isok = Serializer.Serialize(_fundamentalViewsGraph, FilePath.Data + TechConstants.FUNDAMENTALGRAPHDATA);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "ReadTechGraphFileData --> ", ex);
            }
        }

        /// <summary>
        /// Delete Fundamental data Obj
        /// </summary>
        /// <param name="lstData">List of NameID</param>
        public void DeleteFundViewData(List<string> lstData)
        {
            try
            {
                // Each entry is parsed as an integer ModelId and the first matching fundamental
                // view is removed on the dispatcher thread; nothing is saved to a file.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    foreach (var _tmpStr in lstData)
                    {
                        var _index = _fundamentalViews.FindIndex(_item => _item.ModelId == Utility.ToInteger(_tmpStr));
                        if (_index >= 0)
                        {
                            _fundamentalViews.RemoveAt(_index);
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "DeleteFundViewData --> ", ex);
            }
        }

        /// <summary>
        /// Fundamental Db -- Delta and Full
        /// Add Fundamental view data from skm packets.
        /// When dataprovider event happens this method is called
        /// </summary>
        /// <param name="data"></param>
        public void AddFundamentalViewData(List<string> data)
        {
            try
            {
                // Queued on the dispatcher like AddTechViewData, so the call returns before the
                // list changes and errors inside the action are not caught here.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    foreach (var _objTemp in data)
                    {
                        var _arrTemp = _objTemp.Split(SbConstants.PIPE_SEPERATOR);
                        // Anything other than DELETE_OBJ_SIG in element 1 adds a new
                        // FundamentalView from the whole array, without checking for an existing
                        // ModelId.
                        if (!(_arrTemp[1].Equals(SbConstants.DELETE_OBJ_SIG)))
                        {
                            //ADD  
                            _fundamentalViews.Add(new FundamentalView(_arrTemp));
                        }
                        else
                        {
                            // Removes the first entry whose ModelId matches element 0; a missing
                            // ID is ignored.
                            var _index = _fundamentalViews.FindIndex(_item => _item.ModelId == Utility.ToInteger(_arrTemp[0]));
                            if (_index >= 0)
                            {
                                _fundamentalViews.RemoveAt(_index);
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "AddFundamentalViewData --> ", ex);
            }
        }

        /// <summary>
        /// Sets Status to 2 on the first fundamental view with the same ModelId and copies nothing
        /// else; an unknown ModelId changes nothing.
        /// </summary>
        public void UpdateFundViewData(FundamentalView fundView)
        {
            try
            {
                lock (_fundamentalViews)
                {
                    var _item = _fundamentalViews.FirstOrDefault(_tVObj => _tVObj.ModelId == fundView.ModelId);
                    if (_item == null) return;

                    _item.Status = 2;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfomation(NotificationType.Error, "UpdateFundViewData --> ", ex);
            }
        }
        #endregion
    }

}
