/*
 * Fills the expiry list for the chosen underlying, saves and restores the option grid layout,
 * forwards two context-menu order commands, and builds the chain when the show button is clicked.
 * loadUnderling reads scrip-master dictionaries into comobj maps and binds the combo with future
 * expiries only. btnshowoptionchain_Click checks the inputs, copies them into state, rebuilds the
 * visibility and order of the strategy columns, and marks the matching strategy holders active or
 * inactive. When no call/put pairs exist yet, it also saves the configuration, loads the strategy
 * data and starts the background thread. The flags flagCurrency, flagChange, am and al, plus the
 * comobj dictionaries, are shared with the rest of the class.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl : UserControl
    {
        #region
        /// <summary>
        /// Rebuilds the token-to-expiry maps and the expiry combo for the underlying selected in
        /// cmbunderlying, so it must run after that combo has a selection. Any exception, including
        /// a null selection or an unparsable code or date, is logged and the method stops, leaving
        /// the combo as far as it got.
        /// </summary>
        public void loadUnderling()
        {
            try
            {
                // flagCurrency picks the data source. When false, the derivative master
                // nfScripMaster and the cash master are used; when true, only
                // nfCurrencyScripMaster is read and the cash symbol map is left untouched.
                if (flagCurrency == false)
                {
                    if (KUnderlyingVFutToken.Count > 0)
                        KUnderlyingVFutToken.Clear();

                    // ToString on a null SelectedItem throws before the combo is cleared, so the
                    // previous expiry list stays bound in that case.
                    undlying = cmbunderlying.SelectedItem.ToString();
                    cmbexpiry.ItemsSource = null;
                    List<DateTime> templist = new List<DateTime>();
                    List<string> templist2 = new List<string>();
                    // Maps each instrument code of this underlying, parsed to int, to its expiry
                    // string. A code repeated in the master keeps the expiry of its last entry in
                    // expiry order.
                    foreach (KeyValuePair<string, string> j in from k in nfScripMaster
                                                               where k.Value.Segment == undlying
                                                               orderby k.Value.Expiry
                                                               select new KeyValuePair<string, string>(k.Value.Expiry, k.Value.InstCode))
                    {
                        comobj.KFutTokenVExpiry[Convert.ToInt32(j.Value)] = j.Key;
                    }
                    // Maps every cash symbol to its scrip code, whatever the underlying is. A
                    // symbol seen again overwrites its earlier code.
                    foreach (KeyValuePair<string, string> l in from k in nfCashScripMaster
                                                               orderby k.Value.Symbol
                                                               select new KeyValuePair<string, string>(k.Value.Symbol, k.Value.ScripCode))
                    {
                        comobj.KCashSNameVSCode[l.Key] = Convert.ToInt32(l.Value);
                    }
                    // Distinct expiry strings of this underlying are parsed with the fixed
                    // "dd-MMM-yy" pattern in the invariant culture, so month names must be English
                    // abbreviations. A string in any other shape throws and aborts the whole load.
                    foreach (DateTime date in from p in (from j in nfScripMaster
                                                         where j.Value.Segment == undlying
                                                         orderby j.Value.Expiry
                                                         select j.Value.Expiry).Distinct()
                                              select DateTime.ParseExact(p, "dd-MMM-yy", CultureInfo.InvariantCulture))
                    {
                        // Only dates strictly after today are offered, so an expiry that falls
                        // today is dropped from the list.
                        if (date > DateTime.Now.Date)
                        {
                            templist.Add(date);
                        }
                    }
                    // The LINQ orderby sorted the raw strings, which puts the day before the
                    // month. A sort on parsed dates is needed so that, for example, day "01" of a
                    // later month does not come ahead of day "28" of an earlier one.
                    templist.Sort();
                    foreach (DateTime greg in templist)
                    {
                        // Dates are formatted back into the same "dd-MMM-yy" text, so the combo
                        // items match the expiry strings stored in KFutTokenVExpiry.
                        templist2.Add(greg.ToString("dd-MMM-yy"));
                    }
                    cmbexpiry.ItemsSource = templist2;
                    // The nearest future expiry is preselected. With no future expiries the combo
                    // stays empty and nothing is selected.
                    if (templist2.Count > 0)
                        cmbexpiry.SelectedIndex = 0;
                }
                else
                {
                    // Currency branch: the same steps as above, run on nfCurrencyScripMaster,
                    // without rebuilding the cash symbol map.
                    if (KUnderlyingVFutToken.Count > 0)
                        KUnderlyingVFutToken.Clear();

                    undlying = cmbunderlying.SelectedItem.ToString();
                    cmbexpiry.ItemsSource = null;
                    List<DateTime> templist = new List<DateTime>();
                    List<string> templist2 = new List<string>();
                    foreach (KeyValuePair<string, string> j in from k in nfCurrencyScripMaster
                                                               where k.Value.Segment == undlying
                                                               orderby k.Value.Expiry
                                                               select new KeyValuePair<string, string>(k.Value.Expiry, k.Value.InstCode))
                    {
                        comobj.KFutTokenVExpiry[Convert.ToInt32(j.Value)] = j.Key;
                    }
                    foreach (DateTime date in from p in (from j in nfCurrencyScripMaster
                                                         where j.Value.Segment == undlying
                                                         orderby j.Value.Expiry
                                                         select j.Value.Expiry).Distinct()
                                              select DateTime.ParseExact(p, "dd-MMM-yy", CultureInfo.InvariantCulture))
                    {
                        if (date > DateTime.Now.Date)
                        {
                            templist.Add(date);
                        }
                    }
                    templist.Sort();
                    foreach (DateTime greg in templist)
                    {
                        templist2.Add(greg.ToString("dd-MMM-yy"));
                    }
                    cmbexpiry.ItemsSource = templist2;
                    if (templist2.Count > 0)
                        cmbexpiry.SelectedIndex = 0;
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.LogError(Constants.CurrentLogPath, ex);
            }
        }
        #endregion
        #region Form Event

        /// <summary>
        /// Lets the user pick a file and writes the grid's current layout to it as XML. Cancelling
        /// the dialog writes nothing.
        /// </summary>
        private void mnueSaveLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            try
            {
                // The folder is created first so that the dialog's InitialDirectory points at an
                // existing path.
                DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.AdvanceOptionChainFolderPath);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                saveFileDialog.Filter = "Layout files (*.lay*)|*.lay*";
                saveFileDialog.InitialDirectory = FoldersPath.Reference.AdvanceOptionChainFolderPath;
                saveFileDialog.FileName = "OptionChainLayout.lay";
                saveFileDialog.Title = Caption + " Save Layout";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    gridOptionChain.SaveLayoutToXml(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Restores a layout chosen by the user from XML. After the restore, SD, TD and UD are set
        /// visible whenever their Tag does not equal the "" reference, because a saved layout could
        /// otherwise leave those columns hidden.
        /// </summary>
        private void mnueLoadLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.InitialDirectory = FoldersPath.Reference.AdvanceOptionChainFolderPath;
                openFileDialog.Filter = "Save files (*.lay*)|*.lay*";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    gridOptionChain.RestoreLayoutFromXml(openFileDialog.FileName);
                    if (SD.Tag != (object)"")
                    {
                        SD.Visible = true;
                    }
                    if (TD.Tag != (object)"")
                    {
                        TD.Visible = true;
                    }
                    if (UD.Tag != (object)"")
                    {
                        UD.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Sends the selected rows plus the focused row to sendBasketOrder with the flag true. The
        /// returned order list is not used here, and errors are only logged.
        /// </summary>
        private void mnuSendLLOrder_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                List<OrderInfo> temp = sendBasketOrder(grdView1.GetSelectedRowHandles(), true, grdView1.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.CurrentLogPath, ex);
            }   

        }

        /// <summary>
        /// Same as the handler above, but it also passes Constants.OrderPriceType.CL and false to
        /// sendBasketOrder.
        /// </summary>
        private void mnuSendLSOrder_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                List<OrderInfo> temp = sendBasketOrder(grdView1.GetSelectedRowHandles(), true, grdView1.FocusedRowHandle, Constants.OrderPriceType.CL, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Builds or refreshes the chain. The checks run in this order: strikes text present,
        /// exchange, underlying, expiry, then a strikes count from 1 to 10. Each failed check shows
        /// a message and returns without changing state. Non-numeric strikes text throws in
        /// Convert.ToInt32 and is only logged, with no message shown.
        /// </summary>
        private void btnshowoptionchain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // am is reset on every click and is set only when the strike range changes on an
                // already loaded chain. It stops the thread start below for that click.
                am = false;
                int temp = 0;
                if (txtStrikes.Text != "")
                {
                    temp = Convert.ToInt32(Convert.ToString(txtStrikes.Text));
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show("Please Enter No Of Strikes.", "Option Chain", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                    return;
                }
                if(cmbExchange.SelectedItem==null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show("Select Market", "Option Chain", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                    return;
                }
                if (cmbunderlying.SelectedItem == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show("Select Book", "Option Chain", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                    return;
                }
                if (cmbexpiry.SelectedItem == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show("Select Expiry", "Option Chain", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                    return;
                }
                if (temp > 10 || temp <= 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show("No Of Strikes Should Be Grater Then 0 & Less Then 11", "Option Chain", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation);
                    return;
                }

                // When currentprice is not positive, nothing further happens and no message is
                // shown.
                if (currentprice > 0)
                {
                    // Header text is rebuilt once after flagChange is raised, then the flag is
                    // cleared.
                    if (flagChange)
                    {
                        setHeaderText(this);
                        flagChange = false;
                    }
                    if(AdvanceOptionChainItems.Count>0)
                    {
                        // A previous range of 0 means no chain has been shown yet, so a reset is
                        // needed only when a loaded chain gets a different strike count, for
                        // example going from 5 to 8.
                        if (state.Range> 0)
                        {
                            if (state.Range != temp)
                            {
                               
                                    if (cmbunderlying.SelectedItem != null)
                                    {
                                        am = true;
                                        ResetAllCallPut(this);
                                    }
                                
                            }
                        }
                    } 
                    bw.Visibility = Visibility.Visible;
                    // state is written only after every check passes, so a rejected click keeps
                    // the previous selection.
                    state.Underlying = cmbunderlying.SelectedItem.ToString();
                    state.Expiry = cmbexpiry.SelectedItem.ToString();
                    state.Exchange = cmbExchange.SelectedItem.ToString();
                    state.Range = temp;
                    

                    // First pass: hides each listed strategy column except cl, VB and WB. For the
                    // TMDiff, TODiff and TIDiff columns it marks the holder keyed by the column
                    // Tag inactive. Ids with no column are skipped.
                    if (state.customstgyID!=null)
                    {
                        foreach (string j in state.customstgyID.ToList())
                        {
                            DevExpress.Xpf.Grid.GridColumn templist = null;
                            if (kNameVGridColumn.ContainsKey(j))
                            {
                                templist = kNameVGridColumn[j];

                                if ((templist != cl) && (templist != VB) && (templist != WB))
                                templist.Visible = false;
                                if (templist.Name == "TMDiff"
                                    || templist.Name == "TODiff"
                                    || templist.Name == "TIDiff"
                                    )
                                {
                                            if (!templist.Visible)
                                            {
                                                if (comobj.KcustomstgyidVCustomstgyholder.Count > 0)
                                                {
                                                    if (comobj.KcustomstgyidVCustomstgyholder.ContainsKey(templist.Tag.ToString()))
                                                    {
                                                        comobj.KcustomstgyidVCustomstgyholder[templist.Tag.ToString()].isactive = false;
                                                    }
                                                }
                                            }
                                    
                                }
                            }
                        }
                    }
                    // temppp counts every listed column, cl, VB and WB included, so the other
                    // columns take their list position as VisibleIndex. For ids [cl, X, Y] the
                    // result is cl 0, X 1, Y 2, while for [X, cl] both X and cl get 0.
                    int temppp = 0;
                    if (bt.IsChecked == true)
                    {
                        // When bt is checked, the current strategy string is shown to the user
                        // before it is stored.
                        MessageBox.Show(_trendholder.StrategyString, "TradeVariable");
                    }
                    state.TVString = _trendholder.StrategyString;
                    // Second pass over the same ids: every listed column is shown again with its
                    // new index. Together with the first pass, the column set and order follow
                    // state.customstgyID.
                    foreach (string j in state.customstgyID)
                    {
                        string templist = j;
                        DevExpress.Xpf.Grid.GridColumn templist2 = kNameVGridColumn[templist];
                        templist2.Visible = true;
                        if (templist2 == cl)
                        {
                            templist2.VisibleIndex = 0;
                        }
                        else if (templist2 == VB)
                        {
                            templist2.VisibleIndex = 1;
                        }
                        else if (templist2 == WB)
                        {
                            templist2.VisibleIndex = 2;
                        }
                        else
                        {
                            templist2.VisibleIndex = temppp;
                        }
                        temppp++;
                        if (templist2.Name == "TMDiff"
                            || templist2.Name == "TODiff"
                            || templist2.Name == "TIDiff"
                            )
                        {
                            // For the TMDiff, TODiff and TIDiff columns, an empty holder map is
                            // filled by calling Deseriallise(true). Otherwise the holder keyed by
                            // the column Tag is marked active again.
                            if (comobj.KcustomstgyidVCustomstgyholder.Count == 0)
                            {
                                Deseriallise(true);
                            }
                            else if (comobj.KcustomstgyidVCustomstgyholder.Count > 0)
                            {
                                if (comobj.KcustomstgyidVCustomstgyholder.ContainsKey(templist2.Tag.ToString()))
                                {
                                    comobj.KcustomstgyidVCustomstgyholder[templist2.Tag.ToString()].isactive = true;
                                }
                            }
                        }
                        
                    }
                    // An empty call-pair map means the chain has not been set up yet. The one-time
                    // steps then run: save the shared configuration, load the strategy data, raise
                    // the add event for any market watch items, set al and start the thread.
                    if (comobj.KCallTokenVCallputpairId.Count == 0)
                    {
                        SaveSharedConfiguration();
                        LoadCustomColumnToolTip();
                        if (lstMarketWatchItems1.Count > 0)
                        {
                            RaiseOnAddInAdvanceOptionChain(this, lstMarketWatchItems1, Constants.LastFocusedAdvanceOptionChain);
                        }
                        al = true;
                        if (!am)
                            _thread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.CurrentLogPath, ex);
            }
        }
        #endregion
        /// <summary>
        /// For every strategy holder and every call token in kcalltokenVcallputpair, looks up a
        /// pair id and passes the holder and the id to comobj.LoadCustomStrategy. The number of
        /// calls is holders times tokens.
        /// </summary>
        public void LoadCustomColumnToolTip()
        {
            foreach (CCOmmon.CustomStgyHolder j in comobj.KcustomstgyidVCustomstgyholder.Values)
            {
                foreach (int temp in comobj.kcalltokenVcallputpair.Keys)
                {
                    try
                    {
                        // The id stays 0 if neither map branch runs. Because the try sits inside
                        // the inner loop, a failure for one token is logged and the remaining
                        // tokens are still processed.
                        int templist = 0;
                        if (comobj.kcalltokenVcallputpair.ContainsKey(temp))
                        {
                            // A token that is a key of kcalltokenVcallputpair takes its id from
                            // KCallTokenVCallputpairId. Otherwise the put-side map is checked.
                            templist = comobj.KCallTokenVCallputpairId[temp];
                        }
                        else if (comobj.KPutTokenVCallputpairId.ContainsKey(temp))
                        {
                            templist = comobj.KPutTokenVCallputpairId[temp];
                        }
                        comobj.LoadCustomStrategy(j, templist);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.LogError(Constants.CurrentLogPath, Assembly.GetEntryAssembly().ToString(), ex);
                    }
                }
            }
        }
        private void grdView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
           
        }
    }
}
