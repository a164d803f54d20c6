namespace Pelralix.TradeTiger.NewsandEventsNew
{
    #region NameSpaceReferences
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;
    using MenuContainer;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.OrderServices;

    #endregion
    public partial class CorporateActions
    {
        /// <summary>
        ///  Corporate Action request
        /// </summary>
        public void SendRequest()
        {
            NewEvents objRequest = new NewEvents();
            objRequest.jsonMessage = null;
            objRequest.messagecode = Constants.CorpactionRequestMessage;
            objRequest.moduletype = Convert.ToString((int)Constants.NewsNeventsModuleType.CA);
            objRequest.exchange = Constants.CorpactionExchangeCode;
            // The stored response token is sent as the symbol only when it is set and differs from
            // the exchange code; otherwise the exchange code itself is sent, which asks for a full
            // download.
            if (CorporateActionController.Reference.getCorpactionData.MaxVersion != Constants.CorpactionExchangeCode
                && !string.IsNullOrEmpty(CorporateActionController.Reference.getCorpactionData.MaxVersion))
                objRequest.symbol = CorporateActionController.Reference.getCorpactionData.MaxVersion;
            else
                objRequest.symbol = Constants.CorpactionExchangeCode;

            objRequest.parameters = Constants.CorpactionExchangeCode;
            if (OnRequest != null)
                OnRequest(Constants.RequestTranCode.NwsNEvents, objRequest.ToString());

        }

        public static string getRequest()
        {
            NewEvents objRequest = new NewEvents();
            objRequest.jsonMessage = null;
            objRequest.messagecode = Constants.CorpactionRequestMessage;
            objRequest.moduletype = Convert.ToString((int)Constants.NewsNeventsModuleType.CA);
            objRequest.exchange = Constants.CorpactionExchangeCode;
            // Unlike SendRequest, this builder sends the stored token even when it equals the
            // exchange code; both paths then send the same value.
            objRequest.symbol = !string.IsNullOrEmpty(CorporateActionController.Reference.getCorpactionData.MaxVersion) ? CorporateActionController.Reference.getCorpactionData.MaxVersion : Constants.CorpactionExchangeCode;
            objRequest.parameters = Constants.CorpactionExchangeCode;

            return objRequest.ToString();
        }

        public void updateData(string[] data)
        {
            try
            {

                // The response is a flat array of fields: index 1 is the snapshot flag, 6 the
                // response date, 8 the total record count, 9 the rows in this batch, 10 and 11 the
                // sort column and order, 12 the action type, 13 the response token or the error
                // marker, and row data starts at index 14.
                int issnapshot = Convert.ToInt32(data[1]);
                int totalRecords = Convert.ToInt32(data[8]);
                int noOfRowsReturned = Convert.ToInt32(data[9]);
                int sortcolumn = Convert.ToInt32(data[10]);
                int sortorder = Convert.ToInt32(data[11]);
                long actiontype = Convert.ToInt64(data[12]);
                if (ResponseDt == CConstants.DefaultDate)
                    ResponseDt = Convert.ToDateTime(data[6], Constants.InvariantCultureInfoForDateTime);

                string response;

                List<MarketWatchItem> selectedScrip = new List<MarketWatchItem>();
                if (data[13].Trim().ToUpper() != Constants.ERROR)
                {
                    response = data[13];
                    int length = data.Length;
                    int iterator = 14;
                    int oldIterator = 14;

                    // Each row takes thirteen consecutive fields from the array, read in a fixed
                    // order, so the iterator must advance exactly once per field or every later
                    // row shifts out of step.
                    for (int i = 0; i < noOfRowsReturned; i++)
                    {
                        try
                        {
                            switch (actiontype)
                            {
                                case (long)Constants.ms.symbolSendData:
                                    CorporateActionsModel caModel = new CorporateActionsModel();
                                    caModel.CACompanyName = data[iterator++];
                                    caModel.CAIsinNo = data[iterator++];
                                    caModel.CAActtype = data[iterator++];
                                    caModel.CACommonId = data[iterator++];
                                    // The scrip code is looked up on NSE first and falls back to
                                    // BSE only when NSE gives nothing, so a company listed on both
                                    // is always shown as NSE.
                                    caModel.ScripCode = Global.Utility.GetScripCode(Global.Exchange.NSE, caModel.CACompanyName.Trim().ToUpper());
                                    caModel.EntityName = "NSE";
                                    if (string.IsNullOrEmpty(caModel.ScripCode))
                                    {
                                        caModel.ScripCode = Global.Utility.GetScripCode(Global.Exchange.BSE, caModel.CACompanyName.Trim().ToUpper());
                                        caModel.EntityName = "BSE";
                                    }
                                    caModel.CASubject = data[iterator++];
                                    string tmpCaExDt = data[iterator++];
                                    // The ex date is parsed with the current culture for the
                                    // display string, while the next line parses the same text
                                    // again for the sortable date value.
                                    caModel.StrCaExDt = Convert.ToString(Convert.ToDateTime(tmpCaExDt, CultureInfo.CurrentCulture)).StringToDate(Constants.B);
                                    caModel.CAExDt = Convert.ToDateTime(tmpCaExDt);
                                    string tmpCaPurpose = data[iterator++];
                                    caModel.CAPurpose = GeneralExtensions.GetCorpActionCAType(tmpCaPurpose);
                                    string tmpCaRemarks = data[iterator++];
                                    caModel.CARemarks = tmpCaRemarks == Constants.NA_ ? tmpCaPurpose : tmpCaRemarks;
                                    float CaPrice = Convert.ToSingle(data[iterator++], Constants.InvariantCultureInfoForDecimal);
                                    caModel.CAPrice = CaPrice;
                                    string strAdDt = data[iterator++];
                                    string strDPSRNo = data[iterator++];
                                    caModel.DPSRSignDate = strAdDt == CConstants.Hyphen ? Constants.NA_ : strAdDt.StringToDate(Constants.B);
                                    caModel.DPSRNo = strDPSRNo == CConstants.Hyphen ? Constants.NA_ : strDPSRNo.StringToDate(Constants.B);
                                    string strAnioNo = data[iterator++];
                                    caModel.AnioDt = strAnioNo == CConstants.Hyphen ? Constants.NA_ : strAnioNo.StringToDate(Constants.B);
                                    // A hyphen in the announcement field means no date; such rows
                                    // get DateTime's default value, which is earlier than any
                                    // start of a date filter and drops them from dated filters.
                                    DateTime caAdddate = strAnioNo != CConstants.Hyphen ? Convert.ToDateTime(strAnioNo) : new DateTime();
                                    caModel.CAAdDtStr = caAdddate;
                                    // Only a non-snapshot response collects scrips for the
                                    // live-feed download below; snapshot responses add rows
                                    // without requesting feeds.
                                    if (issnapshot == 0)
                                    {
                                        if (!string.IsNullOrEmpty(caModel.ScripCode))
                                        {
                                            MarketWatchItem marketWatchitem = new MarketWatchItem();
                                            marketWatchitem.ScripCode = caModel.ScripCode;
                                            marketWatchitem.ExchangeCode = GeneralExtensions.GetExchangeName(caModel.EntityName);
                                            marketWatchitem.Exchange = caModel.EntityName;
                                            marketWatchitem.Symbol = caModel.CACompanyName;
                                            // Contains uses MarketWatchItem equality, so whether a
                                            // duplicate scrip is skipped depends on how that type
                                            // compares instances.
                                            if (!selectedScrip.Contains(marketWatchitem))
                                                selectedScrip.Add(marketWatchitem);
                                        }
                                    }
                                    CorporateActionController.Reference.AddCA(caModel);
                                    break;
                                default:
                                    break;
                            }
                            // Records where the last fully read row ended, so the catch below
                            // knows where the failed row began.
                            oldIterator = iterator;
                        }
                        catch (Exception _Ex)
                        {
                            // Moves past a row that failed to parse only when the array length is
                            // below the recorded position; otherwise the iterator stays wherever
                            // the exception left it.
                            if (length < oldIterator)
                                iterator = oldIterator + 4;
                            GeneralEvents.Reference.ExceptionLog(this, _Ex.ToString());
                        }
                    }
                    // Batches arrive in several messages; the running row count is compared with
                    // the total below, so the list is only finalised once every batch has been
                    // counted. For example, batches of 50, 50 and 20 against a total of 120 finish
                    // on the third message.
                    scriptBatchCARow = scriptBatchCARow + Convert.ToDouble(data[9]);
                }
                else 
                {
                    response = CorporateActionController.Reference.getCorpactionData.MaxVersion;
                    // An error reply still counts its rows toward the total, so a failed batch
                    // cannot stop the batch count from ever reaching the total.
                    scriptBatchCARow = scriptBatchCARow + Convert.ToDouble(data[9]);
                }

                // Equality with the total is the only trigger for finishing a download; the
                // counter is reset to zero here so the next download starts counting afresh.
                if (actiontype == (long)Constants.ms.symbolSendData && scriptBatchCARow == totalRecords)
                {
                    CANewsFilter filtercaNewsfilter;
                    scriptBatchCARow = 0;
                    filtercaNewsfilter = new CANewsFilter();

                    // The return value is not used; the call is made for its effect on the list.
                    bool removestat = CorporateActionController.Reference.CACurrentData(CorporateActionController.Reference.CAistBase, response);

                    /// update lastupdatedate
                    updateCAlastupdatedate(response);
                    // On a reconnect with a snapshot, a response from the same calendar day as the
                    // exchange time only refreshes the summary; a response from another day also
                    // rebuilds the filter lists on the UI thread.
                    if (IsCAReconnect == true && issnapshot != 0)
                    {
                        if (new DateTime(ResponseDt.Year, ResponseDt.Month, ResponseDt.Day, 0, 0, 0) == new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day, 0, 0, 0))
                        {
                            updateCAlastupdatedate();
                            IsCAReconnect = false;
                        }
                        else
                        {
                            // Moves the stored response date to the exchange time so the next
                            // reconnect compares against this session's day.
                            ResponseDt = Constants.ExchangeTime;
                            DispatcherOperation dsoDpCA = this.Dispatcher.BeginInvoke(new Action(this.PopulateCAData), new object[] { });
                            updateCAlastupdatedate();
                            IsCAReconnect = false;
                        }
                    }
                    else if (issnapshot != 0 && !IsCAReconnect)
                        CorporateActionController.Reference.SetCANews(filtercaNewsfilter, FilterCriteria.FilterByDateWithSymbol);
                    else
                        updateCAlastupdatedate();


                    // Runs after the list is finalised and before the feed download, so removed
                    // rows get no feed request.
                    CorporateActionController.RemoveholidayCompanyActions();

                    /// Corp Action Feed Request.
                    if (selectedScrip.Count > 0 && issnapshot == 0)
                    {
                        GeneralExtensions.FilterLiveData(Constants.NewsNeventsModuleType.CA, Constants.DownloadType.NDLdt, selectedScrip);
                    }
                    // Grid access has to run on the UI thread because updateData may be called
                    // from the feed thread; subscription, filter lists and the empty-grid message
                    // are refreshed together after the list is complete.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (this.gridControlCA.ItemsSource != null)
                        {
                            CorporateActions.refernce.SubscribeFeed((IList<CorporateActionsModel>)this.srcBehaviourNewsnCA.Items);
                        }
                        // The returned filter is not used further; CAFilter is called here for its
                        // side effect of refilling the scrip and type drop-downs.
                        filtercaNewsfilter = this.CAFilter();
                        this.UpdateNoInfoMessage();
                    }));
                    if (this.UpdateInSmartSearch != null)
                        this.UpdateInSmartSearch("Corporate Action");
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }


        }

        private void updateCAlastupdatedate()
        {
            try
            {
                this.Dispatcher.BeginInvoke(new System.Action(this.UpdateInSummary_DownloadRequest));

            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }

        }

        public void ClearCorpactionControls()
        {
            try
            {
                this.cbxCAScrips.SelectedIndex = 0;
                this.cbxCATypes.SelectedIndex = 0;

                cbxCAInterval.SelectedIndex = 0;
                scriptBatchCARow = 0;
                PagedCAController.Reference.SearchedCACount = 0;
                if (OnDPSRInCorpaction != null)
                {
                    DpCorpaction = OnDPSRInCorpaction();
                }


            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, exe.ToString());
            }
        }

        public IEnumerable<CorporateActionsModel> GetDataForSmartSearch(bool isNewsModule, object[] parameter)
        {
            try
            {
                CANewsFilter filter = new CANewsFilter();

                DateTime startDate = new DateTime();
                DateTime fDt, tDt;
                fDt = tDt = startDate;
                // Parameter 0 is the scrip name and parameter 1 the interval name; in the news
                // module parameter 2 holds the action type. An empty interval falls back to today.
                string caScrip = parameter[0].ToString();
                string type = parameter[1].ToString();

                if (!string.IsNullOrEmpty(caScrip))
                    filter.CASymbol = caScrip;
                else
                    filter.CASymbol = CConstants.ALL;
                if (!isNewsModule)
                {
                    if (!string.IsNullOrEmpty(type))
                    {
                        CAInterval dateDiff;
                        // Enum.Parse throws for a name that is not a CAInterval member; the catch
                        // then returns null to the caller.
                        dateDiff = (CAInterval)Enum.Parse(typeof(CAInterval), type);
                        startDate = GetDateCorpAction(dateDiff);
                        GetCAStartEndTimes(dateDiff, out fDt, out tDt);
                    }
                    else
                    {
                        startDate = GetDateCorpAction(CAInterval.today);
                        GetCAStartEndTimes(CAInterval.today, out fDt, out tDt);
                    }
                    filter.CAType = CConstants.ALL;
                }
                else
                {
                    string strSort = parameter[2].ToString();
                    if (!string.IsNullOrEmpty(type))
                    {
                        CAInterval dateDiff;
                        dateDiff = (CAInterval)Enum.Parse(typeof(CAInterval), type);
                        startDate = GetDateCorpAction(dateDiff);
                        GetCAStartEndTimes(dateDiff, out fDt, out tDt);
                    }
                    else
                    {
                        startDate = GetDateCorpAction(CAInterval.today);
                        GetCAStartEndTimes(CAInterval.today, out fDt, out tDt);
                    }
                    if (!string.IsNullOrEmpty(strSort))
                    {
                        filter.CAType = GeneralExtensions.GetCorpActionCAType(strSort);
                    }
                    else
                    {
                        filter.CAType = CConstants.ALL;
                    }
                }
                filter.CANewsDate = startDate;
                filter.CAStartDate = fDt;
                filter.CAEndDate = tDt;
                return CorporateActionController.Reference.ExecuteDynamicQuery(filter, 0, null);
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, "GetDataForSmartSearch" + exe.Message + Constants.Readmethodfailed + exe.StackTrace);
                return null;
            }

        }

        public void FiletrNewsFromSmartSearch(CAFilterType filterType, string parameter)
        {
            try
            {
                switch (filterType)
                {
                    case CAFilterType.FilterType:
                        // For the interval filter the parameter is an index into the interval box,
                        // not an enum name.
                        this.cbxCAInterval.SelectedIndex = Convert.ToInt32(parameter);
                        break;
                    case CAFilterType.ScripName:
                        this.cbxCAScrips.SelectedIndex = this.cbxCAScrips.GetIndexByKeyValue(parameter);
                        break;
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog("FiletrNewsFromSmartSearch", exe.Message + Constants.Readmethodfailed + exe.StackTrace);
            }
        }

        private void PopulateCAData()
        {
            System.DateTime sTime, eTime;
            sTime = eTime = CConstants.DefaultDate;
            try
            {
                // Ensures a valid interval before the cast below, which would fail on a null
                // selection.
                if (cbxCAInterval.SelectedIndex == -1)
                {
                    cbxCAInterval.SelectedIndex = 0;
                }

                GetCAStartEndTimes((CAInterval)cbxCAInterval.SelectedItem, out sTime, out eTime);
                FilterScripChanged(Convert.ToString(cbxCAScrips.EditValue), sTime, eTime);
                FilterCATypeChanged(Convert.ToString(cbxCATypes.SelectedItem), sTime, eTime);
                RefreshFilterItems();
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(CConstants.CC + CConstants.PC, exe.ToString());
            }
        }

        private void UpdateInSummary_DownloadRequest()
        {
            try
            {
                DateTime startTime, endTime;
                startTime = endTime = CConstants.DefaultDate;
                if (cbxCAInterval.SelectedIndex != -1)
                {
                    GetCAStartEndTimes((CAInterval)cbxCAInterval.SelectedItem, out startTime, out endTime);
                }
                CorporateActionsModel caModel = this.gridControlCA.GetRow(this.gridControlCA.View.FocusedRowHandle) as CorporateActionsModel;
                CANewsFilter CorpactionFilter = new CANewsFilter();
                // This reads the selected interval without the -1 check above; with no selection
                // the cast throws and the catch logs it.
                CorpactionFilter.CANewsDate = GetDateCorpAction((CAInterval)cbxCAInterval.SelectedItem);
                CorpactionFilter.CASymbol = string.IsNullOrEmpty(Convert.ToString(cbxCAScrips.EditValue)) ? CConstants.ALL : Convert.ToString(cbxCAScrips.EditValue);
                CorpactionFilter.CAType = string.IsNullOrEmpty(Convert.ToString(cbxCATypes.SelectedItem)) ? CConstants.ALL : Convert.ToString(cbxCATypes.SelectedItem);
                CorpactionFilter.CAStartDate = startTime;
                CorpactionFilter.CAEndDate = endTime;
                // The focused row is passed so the controller can work with the user's current row
                // during the background download.
                CorporateActionController.Reference.DynamicDataUpdates(CorpactionFilter, caModel, 0, null);
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.ExceptionLog(this, CConstants.CC + CConstants.changoToolkitChinta + exe.ToString());
            }
        }
    }
}
