using DevExpress.Xpf.Charts;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// Interaction logic for UCRelativeStrength.xaml
    /// </summary>
    public partial class UCRelativeStrength
    {
        private string ConvertToCashCode(string indexCode)
        {
            // Sector codes with either prefix map to the same cash code; any other code falls
            // through and returns whatever cb already held from an earlier call, not the input.
            switch (indexCode)
            {
                case "CNXAUTO":
                case "CASHAUTO":
                    cb = "CASHAUTO";
                    break;
                case "CNXFINANCE":
                case "CASHFINANCE":
                    cb = "CASHFINANCE";
                    break;
                case "CNXFMCG":
                case "CASHFMCG":
                    cb = "CASHFMCG";
                    break;
                case "CNXIT":
                case "CASHIT":
                    cb = "CASHIT";
                    break;
                case "CNXMEDIA":
                case "CASHMEDIA":
                    cb = "CASHMEDIA";
                    break;
                case "CNXMETAL":
                case "CASHMETAL":
                    cb = "CASHMETAL";
                    break;
                case "CNXPHARMA":
                case "CASHPHARMA":
                    cb = "CASHPHARMA";
                    break;
                case "CNXPSUBANK":
                case "CASHPSUBANK":
                    cb = "CASHPSUBANK";
                    break;
                case "CNXREALTY":
                case "CASHREALTY":
                    cb = "CASHREALTY";
                    break;
            }
            return cb;
        }

        public void ConfigureCombo()
        {   
            try
            {
                //Show default indices in combo
                IndexCodeName objIndex = cw.FirstOrDefault(x => x.GetIndexCode == Indices.NIFTY);

                // Each combo keeps its current selection when NIFTY is not found in its list.
                if (objIndex != null)
                {
                    cmbAll.SelectedItem = objIndex;
                }

                //Show default indices in combo
                IndexCodeName objSelective = cx.FirstOrDefault(x => x.GetIndexCode == Indices.NIFTY);

                if (objSelective != null)
                {
                    cmbSelective.SelectedItem = objSelective;
                }

            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.ConfigureCombo", generalException);
            }
        }

        #region btnBack_Click
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both saved codes are searched in cw, even though the second combo elsewhere is
                // filled from cx.
                IndexCodeName objIndexAll = cw.FirstOrDefault(x => x.GetIndexCode == storeObj.Index1);
                IndexCodeName objSelctive = cw.FirstOrDefault(x => x.GetIndexCode == storeObj.Index2);

                if (objIndexAll != null)
                {
                    cmbAll.SelectedItem = objIndexAll;
                }

                if (objSelctive != null)
                {
                    cmbSelective.SelectedItem = objSelctive;
                }

                if (cmbTimePeriod.Text != storeObj.TimePeriod)
                {
                    cmbTimePeriod.Text = storeObj.TimePeriod;
                }

                // Cache type 1 resets the first combo to its first item after loading, and type 3
                // re-enables the index controls and raises a Back action; type 2 only reloads.
                switch (CurrentCacheType)
                {
                    case 1:
                        LoadDataFromCSV(1);
                        cmbAll.SelectedIndex = 0;
                        break;
                    case 2:
                        LoadDataFromCSV(2);
                        break;
                    case 3:
                        LoadDataFromCSV(3);
                        EnableIndexControls(true);
                        SelectedDataKey = cg;

                        cmbSelective.IsEnabled = true;
                        OnRSUserAction(Pelralix.TradeTiger.Global.Constants.eRSUserAction.Back);
                        break;
                }
                // The back button is disabled after every restore so a second Back does nothing
                // until a new view is saved.
                dl.IsEnabled = false;
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.btnBack_Click", generalException);
            }
        }
        #endregion

        #region InitializeMixedControls
        private void InitializeMixedControls(bool isEnabled)
        {
            de.IsEnabled = isEnabled;
            dp.IsEnabled = isEnabled;
            df.IsEnabled = isEnabled;
        }
        #endregion

        #region cmbAllIndex_SelectionChanged
        private void cmbAllIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A missing selection falls back to NIFTY for the first index and BSX for the
                // second, so both codes are never null after this handler.
                string indexOneCode = cmbAll.SelectedItem == null ? Indices.NIFTY : cmbAll.SelectedItem.ToString();

                IndexOneCode = indexOneCode;

                IndexTwoCode = cmbSelective.SelectedItem != null ? cmbSelective.SelectedItem.ToString() : Indices.BSX;
                // SelectedDataKey is looked up in cw while IndexTwoName is looked up in cx; each
                // code must exist in its own list or the name is null.
                SelectedDataKey = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(cw.Where(x => x.GetIndexCode == IndexOneCode), x => x.FullName));
                IndexTwoName = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(cx, x => x.GetIndexCode == IndexTwoCode), x => x.FullName));

                // Mixed controls stay disabled after a Back, an all-index state or no prior state;
                // any other previous state turns them on.
                if (bx == PreviousState.Back || bx == PreviousState.AllIndex || bx == PreviousState.Null)
                {
                    InitializeMixedControls(false);
                }
                else
                {
                    InitializeMixedControls(true);
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.cmbAllIndex_SelectionChanged", generalException);
            }
        }
        #endregion

        #region cmbSelective_SelectionChanged
        private void cmbSelective_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string indexSelectiveCode = cmbSelective.SelectedItem == null ? Indices.BSX : cmbSelective.SelectedItem.ToString();
                IndexTwoCode = indexSelectiveCode;
                IndexOneCode = cmbAll.SelectedItem != null ? cmbAll.SelectedItem.ToString() : Indices.NIFTY;
                SelectedDataKey = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(cw.Where(x => x.GetIndexCode == IndexOneCode), x => x.FullName));
                IndexTwoName = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(cx, x => x.GetIndexCode == IndexTwoCode), x => x.FullName));

                if (bx == PreviousState.Back || bx == PreviousState.AllIndex || bx == PreviousState.Null)
                {
                    InitializeMixedControls(false);
                }
                else
                {
                    InitializeMixedControls(true);
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.cmbSelective_SelectionChanged", generalException);
            }
        }
        #endregion

        #region btnHome_Click
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            Home();
        }
        public void Home()
        {
            try
            {
                dk.IsEnabled = false;
                // The time period is set to index 1 while the combo cmbTimePeriod is set to index 0; these
                // are separate settings.
                comTimePeriodSelectedIndex = 1;

                cmbAll.SelectedIndex = 0;
                cmbTimePeriod.SelectedIndex = 0;

                IndexCodeName objSelctive = cx.FirstOrDefault(x => x.GetIndexCode == Indices.NIFTY);
                // If NIFTY is missing from cx nothing below runs, leaving the controls as set
                // above and no data loaded.
                if (objSelctive != null)
                {
                    cmbSelective.SelectedItem = objSelctive;
                    EnableIndexControls(true);
                    dl.IsEnabled = false;
                    cmbSelective.IsEnabled = true;
                    cmbAll.IsEnabled = true;
                    cmbTimePeriod.IsEnabled = true;

                    LoadDataFromCSV(1);

                    // The saved back position is taken after the CSV load so it records the
                    // defaults set just above; the home view becomes the state Back returns to.
                    storeObj.Index1 = cmbAll.SelectedItem.ToString();
                    storeObj.Index2 = cmbSelective.SelectedItem.ToString();
                    storeObj.TimePeriod = cmbTimePeriod.Text;

                    // Apply is invoked directly with a null event argument, so btnApply_Click must
                    // not rely on e.
                    btnApply_Click(dk, null);
                }

            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.btnHome_Click", generalException);
            }
        }
        #endregion

        #region btnTradeCalc_Click
        private void btnTradeCalc_Click(object sender, RoutedEventArgs e)
        {
            // The callback is optional; a click with no handler assigned does nothing.
            if (OnTradeCalculator != null)
                OnTradeCalculator();
        }
        #endregion

        #region btnRotate_Click
        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast throws if the chart's diagram is not an XYDiagram2D; the catch reports
                // it and leaves the chart unchanged.
                XYDiagram2D diagram = (XYDiagram2D)chartControl1.Diagram;
                // Each click flips the rotation and swaps the X axis label template to match, so
                // the template always follows the current orientation.
                if (diagram.Rotated)
                {
                    diagram.Rotated = false;
                    AxisLabel axisLabel = diagram.AxisX.Label;
                    DataTemplate labelTemplate = FindResource("AxisXLabelTemplate") as DataTemplate;
                    axisLabel.ElementTemplate = labelTemplate;
                }
                else
                {
                    diagram.Rotated = true;
                    AxisLabel axisLabel = diagram.AxisX.Label;
                    DataTemplate labelTemplate = FindResource("RotatedAxisXLabelTemplate") as DataTemplate;
                    axisLabel.ElementTemplate = labelTemplate;
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("btnRotate_Click", generalException);
            }
        }
        #endregion

        #region rdbRS_Checked
        private void rdbRS_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // bz false selects the relative-strength mode and true the price-comparison mode;
                // cq is cleared in both.
                bz = false;
                cq = false;
                if (ed != null)
                {
                    ed.Content = QMsgHelper.GetItem(ClientMessageKeys.RelativeStrength);
                }
                // Only cache type 3 reloads data on a mode switch, using the key stored in db
                // instead of the current selection.
                if (CurrentCacheType == 3)
                {
                    SelectedDataKey = db;
                    LoadDataFromCacheOrCSV(3);
                }
                SetDefaultColumnsVisiblity();
                RSTypeAction(Pelralix.TradeTiger.Global.Constants.eRSUserAction.Change);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.rdbRS_Checked", exception);
            }
        }
        #endregion

        #region rdbRSC_Checked
        private void rdbRSC_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                bz = true;
                cq = false;
                if (CurrentCacheType == 3)
                {
                    SelectedDataKey = db;
                    LoadDataFromCacheOrCSV(3);
                }

                // Unlike rdbRS_Checked, ed is used here without a null check, so this throws if
                // the handler fires before ed exists.
                ed.Content = QMsgHelper.GetItem(ClientMessageKeys.RSCPrice);
                SetDefaultColumnsVisiblity();
                RSTypeAction(Pelralix.TradeTiger.Global.Constants.eRSUserAction.Change);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.rdbRSC_Checked", exception);
            }
        }
        #endregion

        #region bullish,bearish,bullish reversal,bearish reversal

        private void mnuBullish_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Pelralix.TradeTiger.Global.Constants.BullBearNames.Bullish);
        }

        private void mnuBearish_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Pelralix.TradeTiger.Global.Constants.BullBearNames.Bearish);
        }

        private void mnuBullishReversal_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Pelralix.TradeTiger.Global.Constants.BullBearNames.BullishReversal);
        }

        private void mnuBearishReversal_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Pelralix.TradeTiger.Global.Constants.BullBearNames.BearishReversal);
        }

        #endregion

        #region pre def index data
        private void ProcessDataForPreDefIndex(string IndexOne, string IndexTwo)
        {
            try
            {
                // Both codes present draws a combined graph from the local cache with no server
                // request; only when one or both are missing does a request get sent.
                if (IndexOne.IsNotNullOrEmptyOrWhiteSpace() && IndexTwo.IsNotNullOrEmptyOrWhiteSpace())
                {
                    SetGraphType(5);
                    // The first list is consolidated before the second is appended, then the whole
                    // combined list is consolidated again into cr; the second index's raw rows
                    // only pass through consolidation once.
                    List<RSIDataSelective> lstCombinedData = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                    List<RSIDataSelective> lstIndexTwoData = DataAccess.RefreshLocalCache(IndexTwo);
                    lstCombinedData.AddRange(lstIndexTwoData);
                    cr = LScharts.GetConsolidateChartData(lstCombinedData);
                    SetDefaultColumnsVisiblity();
                    return;
                }

                if (IndexOne.IsNotNullOrEmptyOrWhiteSpace())
                {
                    SetGraphType(3);
                    bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                    // The missing side is requested from the server while the present side is
                    // drawn from the local cache; graph types 3 and 4 tell the two cases apart.
                    string indexList = BuildIndexList(IndexTwo, new string[] { SAConstants.IndexSeparator });
                    string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                    SendRequest(request);
                }
                else if (IndexTwo.IsNotNullOrEmptyOrWhiteSpace())
                {
                    SetGraphType(4);
                    bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexTwo));
                    string indexList = BuildIndexList(IndexOne, new string[] { SAConstants.IndexSeparator });
                    string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                    SendRequest(request);
                }
                else
                {
                    // Neither code is set, so the request covers the full index list rather than a
                    // single index.
                    SetGraphType(0);
                    string indexList = BuildIndexList(new string[] { SAConstants.IndexSeparator });
                    string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                    SendRequest(request);
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.ProcessDataForPreDefIndex", generalException);
            }
        }
        #endregion

        #region pre def and udf consolgraph combined

        public void ProcessDataForUdfAndPreDefIndex(string IndexOne, string IndexTwo)
        {
            try
            {
                if ((IndexOne.IsNotNullOrEmptyOrWhiteSpace()) &&
                   (IndexTwo.IsNotNullOrEmptyOrWhiteSpace()))
                {
                    //consolidate graph
                    SetGraphType(9);
                    List<RSIDataSelective> lstCombinedData = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                    List<RSIDataSelective> lstIndexTwoData = DataAccess.RefreshLocalCache(IndexTwo);
                    lstCombinedData.AddRange(lstIndexTwoData);
                    cr = LScharts.GetConsolidateChartData(lstCombinedData);
                    SetDefaultColumnsVisiblity();
                }
                else
                {
                    //single graph
                    if (IndexOne.IsNotNullOrEmptyOrWhiteSpace())
                    {
                        bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                        // Unlike ProcessDataForPreDefIndex, this branch maps IndexTwo to its full
                        // name through cx and requests that single index, so a code absent from cx
                        // sends a null name.
                        string strIndex2Enum = cx.Where(y => y.GetIndexCode == IndexTwo).Select(y => y.FullName).FirstOrDefault();
                        string request = SAConstants.Header + BuildIndexRequest(strIndex2Enum);
                        SendRequest(request);
                    }
                    else if (IndexTwo.IsNotNullOrEmptyOrWhiteSpace())
                    {
                        bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexTwo));
                        string indexList = BuildIndexList(IndexOne, new string[] { SAConstants.IndexSeparator });
                        string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                        SendRequest(request);
                    }
                    else
                    {
                        isUDFGraph = true;
                        // Both codes were empty to reach this branch, so this lookup compares
                        // against an empty or null IndexTwo and can yield null, which is then
                        // passed on to BuildIndexRequest.
                        string indexUDF = cx.Where(x => x.GetIndexCode == IndexTwo).Select(y => y.FullName).FirstOrDefault();
                        // Each call to BuildAllSymbolsRequest registers a fresh request ID, so the
                        // two requests below carry two separate IDs in lstReqID.
                        string udfRequest = BuildAllSymbolsRequest() + BuildIndexRequest(indexUDF);
                        SendRequest(udfRequest);
                        // Two requests go out back to back here; this short pause on the calling
                        // thread separates the sending of the first from the second, and it blocks
                        // the UI for that time if called from a handler.
                        System.Threading.Thread.Sleep(50);
                        string indexList = BuildIndexList(IndexOne, new string[] { SAConstants.IndexSeparator });
                        string request = BuildAllSymbolsRequest() + BuildSubscription(indexList, SAConstants.RequestSuffix);
                        SendRequest(request);
                    }
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.ProcessDataForUdfAndPreDefIndex", generalException);
            }
        }
        #endregion

        string BuildAllSymbolsRequest()
        {
            StringBuilder sb = STHelper.GetInstance();
            try
            {
                // The ID is derived from the current time in milliseconds plus an offset, so two
                // calls within the same millisecond could produce the same ID.
                string reqIDAllSymbols = STHelper.GetTimeInMillisec(RiskingModuleKeys.AssignAllSymbolsReqID, RiskingModuleKeys.PelralixOffset);
                // lstReqID is locked because it is shared with objRSIAnalyzer; every ID added here
                // must be added under the same lock that any reader of the list takes.
                lock (objRSIAnalyzer.lstReqID)
                {
                    objRSIAnalyzer.lstReqID.Add(reqIDAllSymbols);
                }
                sb.Append(MessageTypes.BCAST_DATA_RESP_RBH).Append(RiskingModuleKeys.Virtual);
                sb.Append(Pelralix.TradeTiger.Global.Constants.SessionID).Append(RiskingModuleKeys.Virtual);
                sb.Append(RiskingModuleKeys.AssignAllSymbolsReqID).Append(RiskingModuleKeys.Virtual);
                sb.Append(reqIDAllSymbols).Append(RiskingModuleKeys.Virtual);
                sb.Append(RiskingModuleKeys.NSECM).Append(RiskingModuleKeys.Virtual);
                sb.Append(RiskingModuleKeys.RequestEnd);
            }
            catch (Exception generalException)
            {
                // The label passed here names another method, so error reports from this method
                // appear under that name.
                GeneralEvents.Reference.DisplayExceptionError("SelectControlHelper.ConfigureChartSubscriptionRequests", generalException);
            }
            // On an exception the partly built text is still returned, so callers can send a
            // truncated request rather than an empty one.
            return sb.ToString();
        }
    }
}
