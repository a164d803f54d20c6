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
    public partial class UCRelativeStrength
    {
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both saved codes are searched in cmbOptionIndexCodesList, even though the second combo elsewhere is
                // filled from cmbCompareIndexCodesList.
                IndexCodeName objIndexAll = cmbOptionIndexCodesList.FirstOrDefault(x => x.IndexCode == storeObj.Index1);
                IndexCodeName objSelctive = cmbOptionIndexCodesList.FirstOrDefault(x => x.IndexCode == storeObj.Index2);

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
                btnBack.IsEnabled = false;
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.btnBack_Click", generalException);
            }
        }
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            Home();
        }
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
        private void btnTradeCalc_Click(object sender, RoutedEventArgs e)
        {
            // The callback is optional; a click with no handler assigned does nothing.
            if (OnTradeCalculator != null)
                OnTradeCalculator();
        }
        private void InitializeMixedControls(bool isEnabled)
        {
            rdbRS.IsEnabled = isEnabled;
            rdbRSChange.IsEnabled = isEnabled;
            rdbPerChange.IsEnabled = isEnabled;
        }
        private void cmbAllIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A missing selection falls back to NIFTY for the first index and BSX for the
                // second, so both codes are never null after this handler.
                string indexOneCode = cmbAll.SelectedItem == null ? Constants.NIFTY : cmbAll.SelectedItem.ToString();

                IndexOneCode = indexOneCode;

                IndexTwoCode = cmbSelective.SelectedItem != null ? cmbSelective.SelectedItem.ToString() : Constants.BSX;
                // SelectedDataKey is looked up in cmbOptionIndexCodesList while IndexTwoName is looked up in cmbCompareIndexCodesList; each
                // code must exist in its own list or the name is null.
                SelectedDataKey = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(cmbOptionIndexCodesList.Where(x => x.IndexCode == IndexOneCode), x => x.IndexName));
                IndexTwoName = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(cmbCompareIndexCodesList, x => x.IndexCode == IndexTwoCode), x => x.IndexName));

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
        private void cmbSelective_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string indexSelectiveCode = cmbSelective.SelectedItem == null ? Constants.BSX : cmbSelective.SelectedItem.ToString();
                IndexTwoCode = indexSelectiveCode;
                IndexOneCode = cmbAll.SelectedItem != null ? cmbAll.SelectedItem.ToString() : Constants.NIFTY;
                SelectedDataKey = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(cmbOptionIndexCodesList.Where(x => x.IndexCode == IndexOneCode), x => x.IndexName));
                IndexTwoName = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(cmbCompareIndexCodesList, x => x.IndexCode == IndexTwoCode), x => x.IndexName));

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
        private void rdbRS_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // bz false selects the relative-strength mode and true the price-comparison mode;
                // cq is cleared in both.
                bz = false;
                cq = false;
                if (change != null)
                {
                    change.Text = rdbRS.Content as string;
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

                // Unlike rdbRS_Checked, change is used here without a null check, so this throws if
                // the handler fires before change exists.
                change.Text = rdbRSChange.Content as string;
                SetDefaultColumnsVisiblity();
                RSTypeAction(Pelralix.TradeTiger.Global.Constants.eRSUserAction.Change);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.rdbRSC_Checked", exception);
            }
        }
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
        public void Home()
        {
            try
            {
                btnGetData.IsEnabled = false;
                // The time period is set to index 1 while the combo cmbTimePeriod is set to index 0; these
                // are separate settings.
                comTimePeriodSelectedIndex = 1;

                cmbAll.SelectedIndex = 0;
                cmbTimePeriod.SelectedIndex = 0;

                IndexCodeName objSelctive = cmbCompareIndexCodesList.FirstOrDefault(x => x.IndexCode == Constants.NIFTY);
                // If NIFTY is missing from cmbCompareIndexCodesList nothing below runs, leaving the controls as set
                // above and no data loaded.
                if (objSelctive != null)
                {
                    cmbSelective.SelectedItem = objSelctive;
                    EnableIndexControls(true);
                    btnBack.IsEnabled = false;
                    cmbSelective.IsEnabled = true;
                    cmbAll.IsEnabled = true;
                    cmbTimePeriod.IsEnabled = true;

                    LoadDataFromCSV(1);

                    // The saved back position is taken after the CSV load so it records the
                    // defaults set just above; the home view becomes the state Back returns to.
                    storeObj.Index1 = cmbAll.SelectedItem.ToString();
                    storeObj.Index2 = cmbSelective.SelectedItem.ToString();
                    storeObj.TimePeriod = cmbTimePeriod.Text;

                    // Apply is invoked directly with a null event argument, so btnGetData_Click must
                    // not rely on e.
                    btnGetData_Click(btnGetData, null);
                }

            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.btnHome_Click", generalException);
            }
        }
    }
}
