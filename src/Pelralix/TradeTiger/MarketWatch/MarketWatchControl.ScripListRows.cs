/*
 * Loads a named market watch from the web service into the grid, hooks grid-column change
 * handlers, adds extra grid columns, and deletes rows. Loading runs in sequence: a request is
 * built, encrypted and posted; the reply is decrypted and decoded; a saved grid layout is
 * restored; each scrip entry becomes a MarketWatchItem that must be found in its segment's scrip
 * master; the rows that pass go to LoadMarketwatch, are copied into tempListForCMW, and ReInitUI
 * runs. Deletion works from CheckedList: DeleteRowFromGrid passes to DeleteSelectedRowsFromGrid
 * when rows are checked and otherwise removes the focused row, and both then move the focus.
 * Errors are raised through GeneralEvents, not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Every step runs in order inside this call, from building the request to the UAT log
        /// entry, and it returns early, with the grid untouched, when there is no response or the
        /// reply has no ResData.
        /// </summary>
        public void AsyncLoadScripListForCMW(string mktWatchName, bool IsPreDefinedScrip)
        {
            try
            {
                // Collects one item per scrip entry, including blank placeholders, before the
                // segment filter and master lookup shrink it.
                var mkList = new List<MarketWatchItem>();

                var url = Global.Constants.RetrieveMarketWatchURL;

                var retMarketWatch = new RetMarketWatch();
                retMarketWatch.LoginId = Global.Constants.DAL.GetUserID();
                retMarketWatch.MktWatchName = mktWatchName;
                retMarketWatch.Channelcode = 1001;
                retMarketWatch.Req = 241;
                retMarketWatch.Digits = 8;
                Global.DFTRequest dftRequest = new Global.DFTRequest();

                string transcode = Constants.mwTranscode.ToString();

                string data = Global.DFT.JsonParser.ConvertToString(retMarketWatch);
                // The request ID joins AppID, a literal, the user ID, another literal and the
                // current tick count with no separators, so two calls by the same user differ only
                // in the tick part.
                string[] array = new[]
                    {Global.Constants.AppID.ToString(), "TTWS", Global.Constants.DAL.GetUserID(), "213", DateTime.Now.Ticks.ToString() };
                string Reqid = string.Concat(array);
                var appRequest = new Global.AppRequest();
                appRequest.transCode = transcode;
                appRequest.apiKey = "";
                appRequest.reqData = data;
                appRequest.reqID = Reqid;
                var appRequestString = Global.DFT.JsonParser.ConvertToString(appRequest);
                // The whole serialized AppRequest is encrypted into skReq, while the
                // DFTRequestParent wrapper posted below stays plain JSON.
                dftRequest.skReq = Pelralix.PridaNia.Global.DFT.WebServiceRequest.DftAES.Encrypt(appRequestString);

                var requeststring = Global.DFT.JsonParser.ConvertToString(
                    new Global.DFTRequestParent { DFTRequest = dftRequest });
                var response = Global.Constants.HttpAPIs.SendWebRequest(Global.Constants.DAL.GetHttpClient(), url, Global.DFT.HttpMethod.POST, Global.Constants.Const.MediaTypeJson,
                    requeststring);

                if (response == null)
                {
                    // With no response at all, the user gets a blocking error box and nothing in
                    // the control changes.
                    var msgBoxResult = CustomMessageBox.CustomMessageBox.Show(Global.Constants.LOADGLOBALMARKETWATCHDETAILERROR,
                        Global.Constants.TTECALERT, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return;
                }

                var jObj = Global.DFT.JsonParser.ConverToObject<Global.DFTResponse>(response);
                // The reply is unwrapped the way the request was wrapped: skRes is decrypted
                // first, then parsed as a DFTWebResponse.
                var wsObj = Global.DFT.JsonParser.ConverToObject<Global.DFTWebResponse>(
                    Pelralix.PridaNia.Global.DFT.WebServiceRequest.DftAES.Decrypt(
                        jObj.skRes));
                if (wsObj.ResData == null)
                {
                    // The message shows the whole serialized response, and that same serialized
                    // text is then compared with DFTURLERRORMESSAGE to decide whether to raise
                    // ReInitializeSKDFT.
                    var msgRes = CustomMessageBox.CustomMessageBox.Show(
                        Global.Constants.GLOBALMARKETWATCHDETAILRECEIVETERROR +
                        Global.DFT.JsonParser.ConvertToString(wsObj),
                        Global.Constants.TTECALERT, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                    if (string.Equals(Global.DFT.JsonParser.ConvertToString(wsObj),
                        Global.Constants.DFTURLERRORMESSAGE))
                    {
                        var urlPopUp = new URLPopUp();
                        Global.GeneralEvents.Reference.RaiseEvent(null,
                            Global.Constants.ReInitializeSKDFT);
                    }

                    return;
                }

                var BytesLength = 0;
                string[] scripArray = null;
                // ResData is decoded into an array of ResRetMarketWatch records.
                var reaponseJObj = Global.DFT.BSConverter.ConvertToStruct<ResRetMarketWatch[]>(
                    wsObj.ResData, ref BytesLength, null);
                // Each non-empty MktScripList overwrites scripArray, so only the last one found is
                // used; if none is found, scripArray stays null and LoadMarketwatch later gets an
                // empty list.
                for (var i = 0; i < reaponseJObj.Length; i++)
                    if (!string.IsNullOrEmpty(reaponseJObj[i].MktScripList))
                        scripArray = reaponseJObj[i].MktScripList.Split(',');

                // Layout restore has its own try, so a bad Data value only raises an event and the
                // scrips still load; only the first record's Data is read.
                try
                {
                    if (reaponseJObj.Length != 0)
                        if (!string.IsNullOrEmpty(reaponseJObj[0].Data))
                        {
                            // Data is expected as base64 text of compressed layout bytes: it is
                            // base64-decoded, then decompressed into the stream the grid reads.
                            var array1 = Convert.FromBase64String(reaponseJObj[0].Data);
                            var layoutStream = new MemoryStream(ZipLibrary.ZipHelper.Decompress(array1));
                            // Puts the read position at the first byte before
                            // RestoreLayoutFromStream reads the stream.
                            layoutStream.Seek(0, SeekOrigin.Begin);

                            gridControl.RestoreLayoutFromStream(layoutStream);
                        }
                }
                catch (Exception ex)
                {
                    Global.GeneralEvents.Reference.RaiseEvent(this, Convert.ToString(ex));
                }

                string resultValue = null;
                if (scripArray != null)
                    for (var i = 0; i < scripArray.Length; i++)
                        if (string.IsNullOrEmpty(scripArray[i]))
                        {
                            mkList.Add(GetEmptyMarketWatchItem());
                            Global.GeneralEvents.Reference.RaiseEvent(this,
                                Global.Constants.InvalidScrip);
                        }
                        else
                        {
                            // The first two characters are the segment code and the rest is the
                            // scrip text; for "XY1234" symbol is "XY" and sValue is "1234". An
                            // entry shorter than two characters throws
                            // ArgumentOutOfRangeException, which the final catch handles, so
                            // nothing is loaded.
                            var symbol = scripArray[i].Substring(0, 2);
                            String sValue = scripArray[i].Substring(2, scripArray[i].Length - 2);
                            // The cleanup applies only to the two-character code after the split;
                            // sValue keeps whatever followed those two characters.
                            symbol = RemoveExtraCharInEachScrip(symbol);

                            resultValue = getSegmentName(symbol);

                            var result = spotRateFields(symbol, sValue);
                            // ScripCode here holds the segment code and ScripName the scrip text;
                            // the master lookup below switches on ScripCode and replaces Token
                            // when a match is found.
                            mkList.Add(new MarketWatchItem
                            {
                                ScripCode = symbol,
                                Segment = resultValue,
                                ScripName = sValue,
                                Token = result
                            });
                        }

                // Both handled platforms drop items whose Segment equals Seg_OPTIDX; any other
                // AppID keeps every item.
                switch (Constants.AppID)
                {
                    case Constants.AppIDs.ANDROID:
                        var Androidl = mkList.RemoveAll(x => x.Segment == Constants.Seg_OPTIDX);
                        break;

                    case Constants.AppIDs.WINDOWS:
                        var OptidxList = mkList.RemoveAll(x => x.Segment == Global.Constants.Seg_OPTIDX);
                        break;
                }

                // Items whose scrip cannot be found in the master for their segment are collected
                // here and removed after the loop, because removing from mkList while it is being
                // enumerated would throw. Segment codes with no case below, Seg_CUR2L among them,
                // are kept without a lookup. Found items get their Token replaced by the master's
                // scripCode.
                var tempList = new List<MarketWatchItem>();
                foreach (var item in mkList)
                    switch (item.ScripCode)
                    {
                        case Global.Constants.Seg_OPTIDX:
                        case Global.Constants.Seg_OPTIDXL:
                            {
                                // A direct cast is used, so if FetchScrip returns an object of
                                // another type an InvalidCastException reaches the final catch and
                                // the load stops.
                                var item1 = (DerScripMaster)MarketData.FetchScrip(item.ScripCode, item.Token);
                                // Index options must also match on code: a master entry whose
                                // ScripCode differs from the item's ScripName counts as not found.
                                if (item1 == null || item1.ScripCode != item.ScripName)
                                    tempList.Add(item);
                                else
                                    item.Token = item1.ScripCode;
                            }

                            break;
                        case Global.Constants.Seg_FUTCOM:
                        case Global.Constants.Seg_FUTCOML:
                            {
                                var item1 = (CommScripMaster)MarketData.FetchScrip(item.ScripCode, item.Token);
                                if (item1 == null)
                                    tempList.Add(item);
                                else
                                    item.Token = item1.ScripCode;
                            }

                            break;
                        case Global.Constants.Seg_CUR:
                        case Global.Constants.Seg_CURL:
                            {
                                var item1 = (CurrencyScripMaster)MarketData.FetchScrip(item.ScripCode, item.Token);
                                if (item1 == null)
                                    tempList.Add(item);
                                else
                                    item.Token = item1.ScripCode;
                            }

                            break;
                        case Global.Constants.Seg_NSE:
                        case Global.Constants.Seg_NSEL:
                            {
                                var item1 = (CashScripMaster)MarketData.FetchScrip(item.ScripCode, item.Token);
                                if (item1 == null)
                                    tempList.Add(item);
                                else
                                    item.Token = item1.ScripCode;
                            }

                            break;
                        case Global.Constants.Seg_CORP:
                            {
                                var item1 = (MFMaster)MarketData.FetchScrip(item.ScripCode, item.Token);
                                if (item1 == null)
                                    tempList.Add(item);
                                else
                                    item.Token = item1.ScripCode;
                            }

                            break;
                    }

                // Remove drops the first element equal to each collected item, leaving the order
                // of the remaining rows as it was.
                if (tempList.Count > 0)
                    foreach (var item in tempList)
                        mkList.Remove(item);

                isUserDefine = true;
                LoadMarketwatch(this, mkList, mktWatchName);

                // The predefined-scrip menu is updated only after the rows have been loaded.
                if (IsPreDefinedScrip) SetScripDefinition(preDefinedScripMenu, false);

                // Rows with a scrip code enter tempListForCMW only when no entry with that code is
                // there yet; blank rows are always added, so several blanks can pile up.
                foreach (var item1 in marketWatchItems)
                    if (item1.ScripCode.Length > 0)
                    {
                        if (tempListForCMW.Count(x => x.ScripCode == item1.ScripCode) == 0)
                            tempListForCMW.Add(item1);
                    }
                    else
                    {
                        tempListForCMW.Add(item1);
                    }

                // Runs after the layout restore, and each column is added only if absent, so
                // columns already brought in by the layout are not doubled.
                ReInitUI();

                // Logs the market watch name as the caption of the UAT entry.
                var uatLoadGlobalMarketWatch = new Global.UAT.UATLoadGlobalMarketWatch();
                uatLoadGlobalMarketWatch.Caption = mktWatchName;
                Global.UAT.UATLogger.Log(uatLoadGlobalMarketWatch);
            }
            catch (System.ServiceModel.EndpointNotFoundException ex)
            {
                // Each transport failure is reported with a null sender and the load-error prefix.
                // EndpointNotFoundException and the two CommunicationObject exceptions derive from
                // CommunicationException, so C# requires them to come before it.
                Global.GeneralEvents.Reference.RaiseEvent(null,
                    Global.Constants.LOADGLOBALMARKETWATCHDETAILERROR + ex.ToString());
            }
            catch (System.ServiceModel.CommunicationObjectAbortedException ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(null,
                    Global.Constants.LOADGLOBALMARKETWATCHDETAILERROR + ex.ToString());
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(null,
                    Global.Constants.LOADGLOBALMARKETWATCHDETAILERROR + ex.ToString());
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(null,
                    Global.Constants.LOADGLOBALMARKETWATCHDETAILERROR + ex.ToString());
            }
            catch (TimeoutException ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(null,
                    Global.Constants.LOADGLOBALMARKETWATCHDETAILERROR + ex.ToString());
            }
            catch (Exception ex)
            {
                // Catches every other failure, such as short entries, bad casts or
                // layout-independent decode errors, and reports it with this control as sender and
                // no prefix.
                Global.GeneralEvents.Reference.RaiseEvent(this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Attaches width, sort-order, visibility and visible-index change handlers to the columns
        /// that exist at call time; a column added later, for example by ReInitUI, gets no handlers
        /// unless this runs again.
        /// </summary>
        public void SubScribColumnChangedEvent()
        {
            try
            {
                for (var i = 0; i < gridControl.Columns.Count; i++)
                {
                    var cd1 = DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty,
                        typeof(GridColumn));
                    cd1.AddValueChanged(gridControl.Columns[i], View_ActualWidthColumnsChanged);

                    var cd2 = DependencyPropertyDescriptor.FromProperty(ColumnBase.SortOrderProperty, typeof(GridColumn));
                    cd2.AddValueChanged(gridControl.Columns[i], View_SortOrderColumnsChanged);

                    var cd3 = DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn));
                    cd3.AddValueChanged(gridControl.Columns[i], View_VisibleColumnsChanged);

                    var cd4 = DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty,
                        typeof(GridColumn));
                    cd4.AddValueChanged(gridControl.Columns[i], View_VisibleIndexColumnsChanged);
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(null,
                    Global.Constants.UAT_GridColumnWidthError + ex.ToString());
            }
        }

        /// <summary>
        /// Maps a two-character segment code to its display value and returns null for a null or
        /// unmatched code.
        /// </summary>
        private static string getSegmentName(string argSymbol)
        {
            try
            {
                string segname = null;
                if (argSymbol != null)
                {
                    var switchExp = argSymbol;
                    switch (switchExp)
                    {
                        case Global.Constants.Seg_NSE:
                            segname = Global.Constants.Seg_NSEValue;
                            break;

                        case Constants.Seg_NSEL:
                            segname = Constants.Seg_NSELValue;
                            break;

                        case Constants.Seg_OPTIDX:
                            segname = Constants.Seg_OPTIDXValue;
                            break;

                        // Two codes share one display value, so Seg_CUR2L rows show the same
                        // segment as Seg_CUR rows.
                        case Constants.Seg_CUR2L:
                        case Constants.Seg_CUR:
                            segname = Constants.Seg_CURValue;
                            break;

                        case Global.Constants.Seg_OPTIDXL:
                            segname = Global.Constants.Seg_OPTIDXLValue;
                            break;

                        case Constants.Seg_FUTCOM:
                            segname = Constants.Seg_FUTCOMValue;
                            break;

                        case Constants.Seg_CURL:
                            segname = Constants.Seg_CURLValue;
                            break;

                        case Constants.Seg_FUTCOML:
                            segname = Constants.Seg_FUTCOMLValue;
                            break;
                    }
                }

                // Codes with no case, Seg_CORP among them, reach here with segname still null, so
                // those items get a null Segment.
                return segname;
            }
            catch (Exception ex)
            {
                // On any exception the error is raised with an empty-string sender and null is
                // returned, the same as for an unknown code.
                Global.GeneralEvents.Reference.RaiseEvent("", Convert.ToString(ex));
                return null;
            }
        }

        /// <summary>
        /// Safe to call repeatedly: each column is added only when the grid does not already hold
        /// it.
        /// </summary>
        private void ReInitUI()
        {
            if (IsSachetSecTypeEnabled())
            {
                // The Segment column is matched by Name, so a column of that name restored from a
                // saved layout counts as present.
                if (!gridControl.Columns.Any(x => x.Name == Constants.ReportColumns.Segment))
                {
                    var clmnSegment = new GridColumn();
                    clmnSegment.Name = Constants.ReportColumns.Segment;
                    clmnSegment.Header = Constants.ReportColumns.Segment;
                    clmnSegment.Width = 80;
                    clmnSegment.FieldName = Constants.ReportColumns.Segment;
                    gridControl.Columns.Add(clmnSegment);
                }
            }
            else
            {
                // When the feature is off, EC is hidden and also kept out of the column chooser,
                // so it cannot be shown again from there.
                EC.Visible = EC.ShowInColumnChooser = false;
            }

            if (!gridControl.Columns.Contains(hp)) gridControl.Columns.Add(hp);

            if (!gridControl.Columns.Contains(grdColNewsSymbol))
            {
                // The column starts hidden only when it is first added; if it is already in the
                // grid, its visibility is left as it is.
                grdColNewsSymbol.Visible = false;
                gridControl.Columns.Add(grdColNewsSymbol);
            }

            if (!gridControl.Columns.Contains(grdColSector)) gridControl.Columns.Add(grdColSector);
        }

        public void DeleteSelectedRowsFromGrid()
        {
            try
            {
                // Locks on gridControl, the same object DeleteRowFromGrid locks; that method calls
                // this one outside its own lock.
                lock (gridControl)
                {
                    if (CheckedList.Count == 0) return;

                    // With IsColumnChecked set, all scrips are deleted at once, and this branch
                    // refreshes the UI itself and returns before the focus update and IsAddMode
                    // below.
                    if (IsColumnChecked == true)
                    {
                        allScripsDelete();
                        CheckedList.Clear();
                        IsColumnChecked = false;
                        RefreshUI(Global.Constants.TT_AddScrip_DeleteSelectedRowsFromGrid);
                        return;
                    }

                    var argIndex = 0;
                    // For each checked tick, the first row with the same ScripCode and SegmentId
                    // is removed and the removal is raised for it.
                    for (; argIndex < CheckedList.Count;)
                    {
                        var selectedRow = CheckedList[argIndex];
                        if (selectedRow != null)
                        {
                            var matchedItem = marketWatchItems.Where(x =>
                                ((x.ScripCode == selectedRow.ScripCode) &&
                                 (x.SegmentId == selectedRow.SegmentId))).FirstOrDefault();
                            // If no row matches, matchedItem is null and this line throws; rows
                            // removed before that stay removed, and CheckedList is not cleared.
                            ScripCode = matchedItem.ScripCode;

                            marketWatchItems.RemoveAt(marketWatchItems.IndexOf(matchedItem));


                            RaiseOnSingleScripRemoved(selectedRow.ExchangeName, selectedRow.ScripCode);
                        }

                        argIndex++;
                    }

                    CheckedList.Clear();

                    if (!IsAddMode) IsAddMode = true;

                    // Keeps the focus in range after rows go: with four rows left and the focus on
                    // handle 4, it moves to 3; otherwise it stays on the same handle.
                    var selectedRowCount = grdView.FocusedRowHandle;
                    if (marketWatchItems.Count == selectedRowCount)
                        grdView.FocusedRowHandle = selectedRowCount - 1;
                    else
                        grdView.FocusedRowHandle = selectedRowCount;
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(this,
                    Global.Constants.MWC_DeleteSelectedRowsFromGridError + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the checked rows in grid order; with grid rows A, B, C and CheckedList holding C
        /// then A, the result is A then C.
        /// </summary>
        public BindingList<Tick> SetCheckedListOrderasOnMW()
        {
            var checkedListOrderasOnMW = new BindingList<Tick>();
            try
            {
                if (CheckedList.Count > 0)
                {
                    var scripsCount = marketWatchItems.Count;
                    for (var j = 0; j < scripsCount;)
                    {
                        // Adds the market-watch row object, not the checked tick, and adds it once
                        // for each matching entry, so a tick checked twice appears twice.
                        foreach (var tk in CheckedList)
                            if ((marketWatchItems[j].ScripCode == tk.ScripCode) &&
                                (marketWatchItems[j].SegmentId == tk.SegmentId))
                                checkedListOrderasOnMW.Add(marketWatchItems[j]);

                        j++;
                    }
                }

                // With nothing checked, this returns an empty list; null is returned only after an
                // exception.
                return checkedListOrderasOnMW;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(this, Convert.ToString(ex));
                return null;
            }
        }

        /// <summary>
        /// Unchecks one row by removing from CheckedList the first tick with the same ScripCode and
        /// SegmentId as argRowtick.
        /// </summary>
        private void allScripsDelete(Tick argRowtick)
        {
            try
            {
                if (CheckedList.Count > 0)
                {
                    var checkedTick = CheckedList.Where(x =>
                        ((x.ScripCode == argRowtick.ScripCode) && (x.SegmentId == argRowtick.SegmentId))).FirstOrDefault();
                    // When no tick matches, checkedTick is null and Remove returns false, leaving
                    // the list unchanged.
                    var removed = CheckedList.Remove(checkedTick);
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Checked rows take priority: when any are checked they are all deleted, and the focused
        /// row is handled only when none are.
        /// </summary>
        public void DeleteRowFromGrid()
        {
            try
            {
                if (CheckedList.Count > 0)
                {
                    DeleteSelectedRowsFromGrid();
                }
                else
                {
                    lock (gridControl)
                    {
                        // The row is read before the handle is checked; a negative handle returns
                        // from the whole method, skipping RefreshUI and the IsAddMode reset at the
                        // end.
                        var rowHandle = grdView.FocusedRowHandle;
                        var rowTick = gridControl.GetRow(rowHandle) as Tick;

                        if (rowHandle < 0)
                            return;

                        // A non-empty cell in hs marks a real scrip, which must also go through
                        // RaiseOnSingleScripRemoved. A blank row is only removed from the grid.
                        if (Convert.ToString(gridControl.GetCellValue(rowHandle, hs)).Length > 0)
                        {
                            // Both cell values are read before DeleteRow, because after the delete
                            // the same handle refers to a different row.
                            var segment = Convert.ToString(gridControl.GetCellValue(rowHandle, hs));
                            var scripName = Convert.ToString(gridControl.GetCellValue(rowHandle, hq));
                            ScripCode = segment;
                            grdView.DeleteRow(grdView.FocusedRowHandle);

                            RaiseOnSingleScripRemoved(scripName, segment);

                            allScripsDelete(rowTick);
                        }
                        else
                        {
                            grdView.DeleteRow(grdView.FocusedRowHandle);
                            allScripsDelete(rowTick);
                        }

                        // Count is compared after the delete: with three rows and the last one
                        // focused at handle 2, two remain, so focus moves to 1; deleting the only
                        // row gives -1.
                        if (marketWatchItems.Count == rowHandle)
                            grdView.FocusedRowHandle = rowHandle - 1;
                        else
                            grdView.FocusedRowHandle = rowHandle;

                        // Once the grid is empty, IsColumnChecked is cleared, so a later delete
                        // does not take the delete-everything branch.
                        if (marketWatchItems.Count == 0) IsColumnChecked = false;
                    }
                }

                // Both paths refresh the UI and switch back to add mode, unless the early return
                // for a negative handle was taken.
                RefreshUI(Global.Constants.TT_AddScrip_DeleteSelectedRowsFromGrid);

                if (!IsAddMode) IsAddMode = true;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.RaiseEvent(this,
                    Global.Constants.MWC_DeleteSelectedRowsFromGridError + ex.ToString());
            }
        }
    }
}
