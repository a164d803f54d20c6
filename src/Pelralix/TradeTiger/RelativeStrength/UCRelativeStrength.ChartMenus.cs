using DevExpress.Xpf.Charts;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        private void chartControl1_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                ChartControl cc = sender as ChartControl;
                if (cc == null)
                { return; }

                if (LayoutMode != LayoutModes.Test)
                {
                    ChartHitInfo chi = cc.CalcHitInfo(Mouse.GetPosition(cc));
                    if (chi != null)
                    {
                        if (chi.SeriesPoint != null)
                        {
                            e.Handled = false;
                            if (chi.SeriesPoint.Tag is SeriesTag stag)
                            {
                                selectedScrip = stag.ScripName;
                                selectedPeriod = stag.PeriodName;
                            }
                            contextIndexCode = SelectedAllIndex;
                            CurrentScrip = selectedScrip;
                            switch (CurrentTrend)
                            {
                                case ViewIndex.Bullish:
                                    SetBullishMenuVisibility(Visibility.Visible);
                                    SetBearishMenuVisibility(Visibility.Collapsed);
                                    SetBearishReversalMenuVisibility(Visibility.Collapsed);
                                    break;
                                case ViewIndex.Bearish:
                                    SetBullishMenuVisibility(Visibility.Collapsed);
                                    SetBearishMenuVisibility(Visibility.Collapsed);
                                    SetBearishReversalMenuVisibility(Visibility.Collapsed);
                                    SetBullishReversalMenuVisibility(Visibility.Visible);
                                    break;
                                case ViewIndex.Both:
                                    SetBullishMenuVisibility(Visibility.Collapsed);
                                    SetBearishReversalMenuVisibility(Visibility.Visible);
                                    SetBearishMenuVisibility(Visibility.Visible);
                                    break;
                                default:
                                    SetBullishMenuVisibility(Visibility.Collapsed);
                                    SetBearishMenuVisibility(Visibility.Collapsed);
                                    SetBullishReversalMenuVisibility(Visibility.Collapsed);
                                    SetBearishReversalMenuVisibility(Visibility.Collapsed);
                                    break;
                            }
                        }
                        else
                        {
                            e.Handled = true;
                            SetBullishMenuVisibility(Visibility.Collapsed);
                            SetBearishMenuVisibility(Visibility.Collapsed);
                            SetBullishReversalMenuVisibility(Visibility.Collapsed);
                            SetBearishReversalMenuVisibility(Visibility.Collapsed);
                        }
                    }
                    else
                    {
                        e.Handled = true;
                        SetBullishMenuVisibility(Visibility.Collapsed);
                        SetBearishMenuVisibility(Visibility.Collapsed);
                        SetBullishReversalMenuVisibility(Visibility.Collapsed);
                        SetBearishReversalMenuVisibility(Visibility.Collapsed);
                    }
                }
                else
                {
                    ChartHitInfo chi = cc.CalcHitInfo(Mouse.GetPosition(cc));
                    if (chi != null)
                    {
                        if (chi.SeriesPoint != null)
                        {
                            e.Handled = false;
                            if (chi.SeriesPoint.Tag is SeriesTag stag)
                            {
                                selectedScrip = stag.ScripName;
                            }
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                    SetBearishReversalMenuVisibility(Visibility.Collapsed);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "(ChartControl_ContextMenuOpening) Handled in UCRelativeStrength -> " + ex?.ToString());
            }
        }
        private void cmbTimePeriod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedPeriod = cmbTimePeriod.SelectedItem == null ? selectedPeriod : GetPeriodCode(cmbTimePeriod.SelectedItem.ToString());
            if (cmbTimePeriod.SelectedItem != null)
            {
                SelectedTimePeriodText = cmbTimePeriod.SelectedItem.ToString();
            }
            else
            {
                SelectedTimePeriodText = GetPeriodText(selectedPeriod);
            }
            if (lastRequest.Index1 != SelectedAllIndex ||
            lastRequest.Index2 != SelectedSelectiveIndex ||
            lastRequest.TimePeriod != SelectedTimePeriod)
            {
                GetDayData(false);
            }
            else
            {
                GetDayData(true);
            }
        }
        private void mnuExportToCsv_Click(object sender, RoutedEventArgs e)
        {
            DirectoryInfo store = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);
            if (!store.Exists)
            {
                store.Create();
            }
            SaveFileDialog savecsv = new SaveFileDialog();
            savecsv.Filter = csvExportName;
            savecsv.FileName = "RS_Data";
            savecsv.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
            savecsv.Title = csvExportName;
            if (savecsv.ShowDialog().ToString() == "None")
            {
                return;
            }
            Grid_WriteCSV(savecsv);

            try
            {
                LogUserAction(Constants.eRSUserAction.Export_CSV);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent("mnuExport_Click Clicked In UCRelativeStrength", ex);
            }
        }
        private void mnuFinal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (savedFinalGetSS != null)
                {
                    savedFinalGetSS.Clear();
                }
                btnHome.IsEnabled = true;
                SetRadioButtonsEnabled(false);
                if (cmbOptionIndexCodesList.Any(IsFinalIndexUnavailable))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Information", "SC_RSFIN Index not Available", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    SetRadioButtonsEnabled(true);
                    return;
                }
                storeObj.Index1 = cmbAll.Text;
                storeObj.Index2 = cmbSelective.Text;
                ScripDetail Index;
                string timePeriod;
                storeObj.TimePeriod = timePeriod = cmbTimePeriod.Text;
                SelectedTimePeriodText = timePeriod;
                SelectedPageIndex = 0;
                Index = scripDetails.FirstOrDefault(b => b.ScripCode == "SC_RSFIN");
                if (Index != null)
                {
                    SelectedIsin = Index.ScripCode;
                }
                CurrentScrip = Index.ScripCode;
                if (HasValue(SelectedAllIndex) && HasValue(storeObj.Index2))
                {
                    List<RSIDataSelective> daySeriesAll = new List<RSIDataSelective>(GetRSDataForIndex(SelectedAllIndex));
                    List<RSIDataSelective> getDay = GetRSDataForIndex(storeObj.Index2);
                    daySeriesAll.AddRange(getDay);
                    rsChartData = new List<RSIDataSelective>(daySeriesAll);
                    DisplayChart();
                }
                else if (HasValue(SelectedAllIndex))
                {
                    DrillLevel = 16;
                    savedFinalGetSS = new List<RSIDataSelective>(GetRSDataForIndex(SelectedAllIndex));
                    string indexName = cmbOptionIndexCodesList.Where(i => i.IndexCode == SelectedAllIndex).Select(i => i.IndexName).FirstOrDefault();
                    string stringMessage = SAConstants.Header + GetIndexDisplayName(indexName);
                    SetHeaderText(stringMessage);
                }
                else if (HasValue(storeObj.Index2))
                {
                    DrillLevel = 17;
                    savedFinalGetSS = new List<RSIDataSelective>(GetRSDataForIndex(storeObj.Index2));
                    string stringMessage = SAConstants.Header + GetIndexDisplayName(SelectedSelectiveIndexName);
                    SetHeaderText(stringMessage);
                }
                else
                {
                    DrillLevel = 18;
                    string stringMessage = SAConstants.Header + GetPeriodHeader(PeriodFromDate, PeriodToDate);
                    SetHeaderText(stringMessage);
                }
                lastRequest.Index1 = SelectedAllIndex;
                lastRequest.Index2 = SelectedSelectiveIndex;
                lastRequest.TimePeriod = SelectedTimePeriod;
                GetDayData(true);
                csvExportName = string.Concat("RS_", SelectedAllIndex, "_", SelectedSelectiveIndex);
                LogUserAction(Constants.eRSUserAction.PressedButton_Get);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "(mnuFinal_Click) Handled in UCRelativeStrength -> " + ex?.ToString());
            }
        }
        private void mnuViewGraph_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(selectedScrip))
                {
                    return;
                }
                string scripCode = selectedScrip;
                string sectorRSIndexCode = GetExchangeToken("Relative_Strength");
                string selectedChartScripCode = GetScripSymbol(sectorRSIndexCode, scripCode);
                getChartScripCode5YR(sectorRSIndexCode, selectedChartScripCode);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent("(ViewGraph_Click) Handled in UCRelativeStrength -> ", ex);
            }
        }
        private void pointTooltip_Opened(object sender, EventArgs e)
        {
        }
        private void rdbPerChange_Checked(object sender, RoutedEventArgs e)
        {
            checkedFormatString = true;
            IsRdbRsChecked = false;
            tTitle.Content = "Top Gainer & Loser chart (% Change)";
            if (LayoutMode == LayoutModes.Test)
            {
                CurrentScrip = Title;
                ViewLevel = 3;
            }
            DisplayChart();
            LogUserAction(Constants.eRSUserAction.Perc_Chg_Checked_Clicked);
        }
        public void AddToMwandSaveScripList(Constants.BullBearNames mwName)
        {
            try
            {
                marketWatchItems.Clear();
                if (string.IsNullOrEmpty(selectedScrip))
                { return; }

                if (cmbOptionIndexCodesList.Any(IsMwIndexUnavailable))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Information", "SC_RSFIN Index not Available", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                MarketWatchItem mwObject = new MarketWatchItem();
                mwObject.Exchange = "Relative_Strength";
                mwObject.Token = GetExchangeToken("Relative_Strength");
                mwObject.ScripCode = selectedScrip;
                mwObject.ScripName = GetScripSymbol("Relative_Strength", selectedScrip);
                mwObject.ModuleName = Constants.TTModules.RS.ToString();
                marketWatchItems.Add(mwObject);
                if (marketWatchItems.Count > 0 && OnAddToMWandSaveScripList != null)
                {
                    OnAddToMWandSaveScripList(mwName, marketWatchItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "(AddToMwandSaveScripList) Handled in UCRelativeStrength -> " + ex?.ToString());
            }
        }
    }
}
