using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        /// <summary>
        /// This method will be executed when user click all period with respect to sector vs stocks
        /// </summary>
        /// <param name="sender">Object type argument</param>
        /// <param name="e">Routed event args type</param>
        private void mnuSectorPerfAllPeriod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.GetStocksForAllPeriod(Constants.eRSUserAction.Click);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(9919), ex);
            }
        }
        /// <summary>
        /// This method will be executed when user click stocks with respect to sector
        /// </summary>
        /// <param name="sender">Object type argument</param>
        /// <param name="e">Routed event args type</param>
        private void mnuSectorVsStock_Click(object sender, RoutedEventArgs e)
        {
            this.GetDtForAllIndexVsScrips(Constants.eRSUserAction.Click);
        }
        /// <summary>
        /// This method is used to log the user action data for the RelativeStrength control
        /// </summary>
        /// <param name="action">eRSUserAction</param>
        private void LogUserAction(Constants.eRSUserAction action)
        {
            try
            {
                // With rdbPerChange null the display value stays empty, and the log parameter still carries
                // index, symbol and time frame.
                string display = string.Empty;
                if (rdbPerChange != null)
                {
                    // rdbPerChange takes precedence over rdbRSChange. The third value is logged only when neither is
                    // checked.
                    if (rdbPerChange.IsChecked == true)
                    {
                        display = MZKC.JXKC.MexZKC(9791);
                    }
                    else
                    {
                        display = rdbRSChange.IsChecked == true ? MZKC.JXKC.MexZKC(9784) : MZKC.JXKC.MexZKC(9779);
                    }
                }

                UATRSData uatData = new UATRSData();
                uatData.Parameter = string.Concat(new string[] { MZKC.JXKC.MexZKC(9806), CStore.SelectedIndex, MZKC.JXKC.MexZKC(9819), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(9834), CStore.SelectedTimeFrame, MZKC.JXKC.MexZKC(9851), display });
                uatData.UserAction = action;
                UATLogger.Log(uatData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(9868), ex);
            }
        }
        /// <summary>
        /// This method will get relative strength data for the Index versus Scrips
        /// </summary>
        /// <param name="action">Contains onload user action structure.</param>
        public void GetDtForAllIndexVsScrips(Constants.eRSUserAction action)
        {
            try
            {
                // Comparing an item with itself is rejected up front, before any list or selection
                // state is touched. The selector box is re-enabled so the user can pick again.
                if (CStore.SelectedIndex == CStore.SelectedSymbol)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show(MZKC.JXKC.MexZKC(6363), MZKC.JXKC.MexZKC(316), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    EnableDisableHideShowSelectorBox(true);
                    return;
                }
                // The no-match message is shown only when neither cmbOptionIndexCodesList nor cy has a match. A match
                // in either list is enough to go on.
                if (!cmbOptionIndexCodesList.Any(IsComparisonIndexMatch))
                {
                    if (!cy.Any(IsSymbolIndexMatch))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show(MZKC.JXKC.MexZKC(9420), MZKC.JXKC.MexZKC(316), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        GeneralEvents.Reference.ExceptionLog(this, string.Concat(new string[] { MZKC.JXKC.MexZKC(9511), CStore.SelectedIndex, MZKC.JXKC.MexZKC(6236), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(9602) }));
                        EnableDisableHideShowSelectorBox(true);
                        return;
                    }
                }
                // From here on the previous results are discarded. Every path below fills either
                // cr (merged) or bu (single-source), never both, from an empty start.
                btnGetData.IsEnabled = true;
                PhysicalCleanupRSILists();
                RSHelper.SetNoDataFound(false);
                if (bu != null)
                {
                    bu.Clear();
                }
                storeObj.Index1 = cmbAll.Text;
                storeObj.Index2 = cmbSelective.Text;
                string defaultTimeFrame;
                storeObj.TimePeriod = defaultTimeFrame = cmbTimePeriod.Text;
                CStore.SetTimeFrame(defaultTimeFrame);
                RSHelper.SetDisplayMode(2);
                // The default comparison index is selected only when cmbOptionIndexCodesList contains one. With null
                // the combo box keeps its current item.
                IndexCodeName indexCodeName = cmbOptionIndexCodesList.FirstOrDefault(IsDefaultComparisonIndex);
                if (indexCodeName != null)
                {
                    cmbAll.SelectedItem = indexCodeName;
                }

                // Branch order matters: the stock-versus-index case is tested first and needs both
                // an index entry and a stock-versus-index entry in cy. The later branches are
                // tried only when that pair is absent.
                if (cy.Any(IsIndexEntry) && cy.Any(IsStockVsIndexEntry))
                {
                    RSHelper.SetScenario(0);
                    GetStockVsIndex(CStore.SelectedIndex, CStore.SelectedSymbol);
                }
                else if (cy.Any(IsIndexVsScripEntry))
                {
                    RSHelper.SetScenario(1);
                    RSHelper.LoadComparison(this, CStore.SelectedIndex, CStore.SelectedSymbol);
                }
                else if (cy.Any(IsScripVsIndexEntry))
                {
                    RSHelper.SetScenario(2);
                    // Same loader as scenario 1 but with the arguments swapped, so the selected
                    // symbol is passed first and the index second.
                    RSHelper.LoadComparison(this, CStore.SelectedSymbol, CStore.SelectedIndex);
                }
                else
                {
                    // Scenario 6 is the fallback when no comparison entry matches. It merges
                    // whatever cached data exists, and with none it still sets a header from the
                    // display names.
                    RSHelper.SetScenario(6);
                    if (RSHelper.HasData(CStore.SelectedIndex) && RSHelper.HasData(storeObj.ComparisonSymbol))
                    {
                        // Only the index list is cloned, because MergeData writes into its first
                        // argument. The symbol list is read as it stands and the cached index list
                        // stays unchanged.
                        List<RSIDataSelective> indexData = RSHelper.CloneList(RSHelper.GetData(CStore.SelectedIndex));
                        List<RSIDataSelective> symbolData = RSHelper.GetData(storeObj.ComparisonSymbol);
                        RSHelper.MergeData(indexData, symbolData);
                        cr = RSHelper.CloneList(indexData);
                        SelectiveDataForAllPeriodStocks();
                    }
                    else if (RSHelper.HasData(CStore.SelectedIndex))
                    {
                        bu = RSHelper.CloneList(RSHelper.GetData(CStore.SelectedIndex));

                        string selectedSetorFromDll = cmbCompareIndexCodesList.Where(IsSelectedIndexEntry).Select(
                            c => c.IndexName).FirstOrDefault();
                        string uatHeader = SAConstants.Header + GetSectorHeader(selectedSetorFromDll);
                        SetHeader(uatHeader);
                    }
                    else if (RSHelper.HasData(storeObj.ComparisonSymbol))
                    {
                        bu = RSHelper.CloneList(RSHelper.GetData(storeObj.ComparisonSymbol));

                        string selectedScripFromDll = cmbCompareIndexCodesList.Where(IsStoredSymbolEntry).Select(
                                c => c.IndexName).FirstOrDefault();
                        string uatHeader = SAConstants.Header + GetSectorHeader(selectedScripFromDll);

                        SetHeader(uatHeader);
                    }
                    else
                    {
                        string uatHeader = SAConstants.Header + GetHeaderText(RSHelper.IndexDisplayName, RSHelper.SymbolDisplayName);
                        SetHeader(uatHeader);
                    }
                }
                // prevStateObj records the selection that was actually loaded, read back from CStore after
                // any combo-box changes made above.
                prevStateObj.oldAllIndex = CStore.SelectedIndex;
                prevStateObj.oldSelectiveIndex = CStore.SelectedSymbol;
                prevStateObj.oldTimePeriod = CStore.SelectedTimeFrame;
                ShowHideResultView(true);
                // co is built from CStore, not from the combo-box text. It is set only on success,
                // because every early return skips it.
                co = string.Concat(MZKC.JXKC.MexZKC(9677), CStore.SelectedIndex, MZKC.JXKC.MexZKC(7919), CStore.SelectedSymbol);
                // The action is logged last, so that CStore and the radio buttons already reflect
                // the new view.
                LogUserAction(action);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(9698), ex);
            }
        }
        /// <summary>
        /// Clears bw, bv and bu in place instead of replacing them, so any holder of the same list
        /// instance sees it empty. Null lists are skipped.
        /// </summary>
        private void PhysicalCleanupRSILists()
        {
            try
            {
                if (bw != null)
                {
                    bw.Clear();
                }
                if (bv != null)
                {
                    bv.Clear();
                }
                if (bu != null)
                {
                    bu.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(10020), ex);
            }
        }
        /// <summary>
        /// Get the relative strength details of indexor sector versus all stocks for All Period
        /// </summary>
        /// <param name="action">Contains onload user action structure.</param>
        public void GetStocksForAllPeriod(Constants.eRSUserAction action)
        {
            try
            {
                RSHelper.SetNoDataFound(false);

                // Same validation as the single-time-frame path, but done before btnGetData is enabled, so
                // a rejected choice leaves the panel state untouched.
                if (!cmbOptionIndexCodesList.Any(IsAllPeriodComparisonIndexMatch))
                {
                    if (!cy.Any(IsAllPeriodSymbolIndexMatch))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show(MZKC.JXKC.MexZKC(9420), MZKC.JXKC.MexZKC(316), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        GeneralEvents.Reference.ExceptionLog(this, string.Concat(new string[] { MZKC.JXKC.MexZKC(10083), CStore.SelectedIndex, MZKC.JXKC.MexZKC(6236), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(6236), CStore.SelectedTimeFrame, MZKC.JXKC.MexZKC(9602) }));
                        EnableDisableHideShowSelectorBox(true);
                        return;
                    }
                }
                
                btnGetData.IsEnabled = true;
                PhysicalCleanupRSILists();
                string defaultTimeFrame;
                // LoadType 1 restores the previously chosen index and symbol into the combo boxes
                // before the time frame is derived.
                if (CStore.LoadType == 1)
                {
                    IndexCodeName indexCodeName = cmbOptionIndexCodesList.FirstOrDefault(IsPreviousComparisonIndex);
                    if (indexCodeName != null)
                    {
                        cmbAll.SelectedItem = indexCodeName;
                    }

                    IndexCodeName symbolIndexCodeName = cmbCompareIndexCodesList.FirstOrDefault(IsPreviousSymbolIndex);
                    if (symbolIndexCodeName != null)
                    {
                        cmbSelective.SelectedItem = symbolIndexCodeName;
                    }

                    RSHelper.SetDisplayMode(2);
                }
                // cd and the time frame are both derived from ci. cd must be set before any
                // HasPeriodData/GetPeriodData call below, since those calls are keyed by it.
                cd = ConvertToNewFilterSymbol(ci);
                defaultTimeFrame = ConvertToNewTimeFrame(ci);
                cmbTimePeriod.SelectedItem = defaultTimeFrame;
                CStore.SetTimeFrame(defaultTimeFrame);
                if (CStore.LoadType == 2)
                {
                    RSHelper.SetDisplayMode(3);
                    RSHelper.ResetAllPeriodView(this);
                    // storeObj is refreshed only when the load type has changed, so a repeated
                    // LoadType 2 load keeps the stored selection.
                    if (CStore.PreviousLoadType != CStore.LoadType)
                    {
                        storeObj.Index1 = cmbAll.Text;
                        storeObj.Index2 = cmbSelective.Text;
                        storeObj.TimePeriod = cmbTimePeriod.Text;
                    }
                    if (RSHelper.HasPeriodData(CStore.SelectedIndex, cd))
                    {
                        cr = RSHelper.CloneList(RSHelper.GetPeriodData(CStore.SelectedIndex, cd));
                        SelectiveDataForAllPeriodStocks();
                    }
                    else
                    {
                        RSHelper.SetScenario(20);
                        string uatHeader = SAConstants.Header + GetHeaderText(RSHelper.IndexDisplayName, RSHelper.SymbolDisplayName);
                        SetHeader(uatHeader);
                    }
                }
                else
                {
                    RSHelper.SetDisplayMode(3);
                    storeObj.Index1 = cmbAll.Text;
                    storeObj.Index2 = cmbSelective.Text;
                    storeObj.TimePeriod = cmbTimePeriod.Text;
                    if (cy.Any(IsSectorEntry))
                    {
                        bool index = RSHelper.HasPeriodData(CStore.SelectedIndex, cd);
                        bool indexsector = RSHelper.HasData(CStore.SelectedSymbol);

                        // Both sources present: the symbol list is cloned and filtered, then the
                        // index rows are merged into it, and the result is copied into cr.
                        if (index == true && indexsector == true)
                        {
                            List<RSIDataSelective> scripData = RSHelper.CloneList(RSHelper.GetData(CStore.SelectedSymbol));
                            List<RSIDataSelective> indexData = RSHelper.GetPeriodData(CStore.SelectedIndex, cd);
                            List<RSIDataSelective> filteredScripData = scripData.Where(FilterScripRow).ToList();
                            indexData = indexData.Where(FilterIndexRow).ToList();

                            // MergeData writes into its first argument. Here that is the filtered
                            // clone, so the cached symbol data is never modified.
                            RSHelper.MergeData(filteredScripData, indexData);

                            cr = RSHelper.CloneList(filteredScripData);
                            SelectiveDataForAllPeriodStocks();
                        }
                        else if (indexsector == true)
                        {
                            RSHelper.SetScenario(11);
                            bw = RSHelper.CloneList(RSHelper.GetData(CStore.SelectedSymbol));

                            bw = bw.Where(FilterScripOnlyRow).ToList();

                            // The index display name is passed for both header parts in this
                            // branch.
                            string uatHeader = SAConstants.Header + GetHeaderText(RSHelper.IndexDisplayName, RSHelper.IndexDisplayName);

                            SetHeader(uatHeader);
                        }
                        else if (index == true)
                        {
                            RSHelper.SetScenario(14);
                            bw = RSHelper.CloneList(RSHelper.GetPeriodData(CStore.SelectedIndex, cd));
                            bw = bw.Where(FilterIndexOnlyRow).ToList();

                            string selectedLogOnSetorFromDll = FormatName(CStore.SelectedSymbol, new string[] { MZKC.JXKC.MexZKC(3033) });
                            string uatHeader = SAConstants.Header + FormatName(selectedLogOnSetorFromDll, MZKC.JXKC.MexZKC(4913));
                            SetHeader(uatHeader);
                        }
                        else
                        {
                            // With neither source present, the header is set twice. The first
                            // header is shown around SetStatus(50), then replaced by the one built
                            // from display names.
                            RSHelper.SetNoDataFound(true);
                            RSHelper.SetScenario(15);
                            string selectedLogOnSetorFromDll = FormatName(CStore.SelectedSymbol, new string[] { MZKC.JXKC.MexZKC(3033) });
                            string uatHeader = GetDefaultHeader() + FormatName(selectedLogOnSetorFromDll, MZKC.JXKC.MexZKC(4913));
                            SetHeader(uatHeader);
                            RSHelper.SetStatus(50);
                            uatHeader = GetDefaultHeader() + GetHeaderText(RSHelper.IndexDisplayName, RSHelper.IndexDisplayName);
                            SetHeader(uatHeader);
                        }
                    }
                    else
                    {
                        bool index = RSHelper.HasPeriodData(CStore.SelectedIndex, cd);
                        bool indexsector = RSHelper.HasData(CStore.SelectedSymbol);

                        if (index == true && indexsector == true)
                        {
                            List<RSIDataSelective> dtScripData = RSHelper.CloneList(RSHelper.GetData(CStore.SelectedSymbol));
                            List<RSIDataSelective> dtIndexData = RSHelper.GetPeriodData(CStore.SelectedIndex, cd);
                            // In the stock case the stock-specific filters are used, unlike the
                            // sector case above.
                            dtIndexData = dtIndexData.Where(FilterIndexRowForStock).ToList();
                            dtScripData = dtScripData.Where(FilterScripRowForStock).ToList();

                            // An empty filtered symbol list aborts the load before merging, with
                            // an error that names the symbol and time frame. prevStateObj, co and the
                            // user-action log are left unchanged.
                            if (dtScripData.Count <= 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(string.Concat(MZKC.JXKC.MexZKC(5887), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(10217), defaultTimeFrame), MZKC.JXKC.MexZKC(316), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                GeneralEvents.Reference.ExceptionLog(this, string.Concat(new string[] { MZKC.JXKC.MexZKC(10083), CStore.SelectedIndex, MZKC.JXKC.MexZKC(6236), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(6236), CStore.SelectedTimeFrame }));
                                EnableDisableHideShowSelectorBox(true);
                                return;
                            }

                            RSHelper.MergeData(dtScripData, dtIndexData);

                            cr = RSHelper.CloneList(dtScripData);
                            SelectiveDataForAllPeriodStocks();
                        }
                        else if (indexsector == true)
                        {
                            RSHelper.SetScenario(11);
                            bw = RSHelper.CloneList(RSHelper.GetData(CStore.SelectedSymbol));
                            bw = bw.Where(FilterScripOnlyRowForStock).ToList();
                            // The same empty-result guard applies when only the symbol data
                            // exists.
                            if (bw.Count <= 0)
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show(string.Concat(MZKC.JXKC.MexZKC(5887), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(5906), defaultTimeFrame), MZKC.JXKC.MexZKC(316), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                GeneralEvents.Reference.ExceptionLog(this, string.Concat(new string[] { MZKC.JXKC.MexZKC(10083), CStore.SelectedIndex, MZKC.JXKC.MexZKC(6236), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(6236), CStore.SelectedTimeFrame }));
                                EnableDisableHideShowSelectorBox(true);
                                return;
                            }
                            string uatHeader = SAConstants.Header + GetHeaderText(RSHelper.IndexDisplayName, RSHelper.IndexDisplayName);
                            SetHeader(uatHeader);
                        }
                        else if (index == true)
                        {
                            RSHelper.SetScenario(12);
                            bw = RSHelper.CloneList(RSHelper.GetPeriodData(CStore.SelectedIndex, cd));
                            bw = bw.Where(FilterIndexOnlyRowForStock).ToList();
                            string selectedSetorFromDll = cmbCompareIndexCodesList.Where(IsAllPeriodIndexEntry).Select(
                                c => c.IndexName).FirstOrDefault();
                            string uatHeader = SAConstants.Header + GetHeaderText(selectedSetorFromDll);
                            SetHeader(uatHeader);
                        }
                        else
                        {
                            RSHelper.SetNoDataFound(true);
                            RSHelper.SetScenario(13);
                            string selectedLogOnSetorFromDll = cmbCompareIndexCodesList.Where(IsAllPeriodNoDataEntry).Select(
                                c => c.IndexName).FirstOrDefault();
                            string uatHeader = GetDefaultHeader() + GetHeaderText(selectedLogOnSetorFromDll);
                            SetHeader(uatHeader);
                            RSHelper.SetStatus(50);
                            uatHeader = GetDefaultHeader() + GetHeaderText(RSHelper.IndexDisplayName, RSHelper.IndexDisplayName);
                            SetHeader(uatHeader);
                        }
                    }
                }
                                
                // Reached by every branch that did not return early, including the no-data
                // branches, so the result view is shown even when empty.
                prevStateObj.oldAllIndex = CStore.SelectedIndex;
                prevStateObj.oldSelectiveIndex = CStore.SelectedSymbol;
                prevStateObj.oldTimePeriod = CStore.SelectedTimeFrame;
                ShowHideResultView(true);
                co = string.Concat(new string[] { CStore.SelectedTimeFrame, MZKC.JXKC.MexZKC(1620), CStore.SelectedIndex, MZKC.JXKC.MexZKC(10262), CStore.SelectedSymbol });
                LogUserAction(action);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(10279), ex);
            }
        }
    }
}
