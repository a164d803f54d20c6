namespace Pelralix.TradeTiger.OptionChain
{
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global.UAT;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// this event is for showing option sheet for selected scrip
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Args</param>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            // The three checks below only warn; the sheet is still shown even when a selection is
            // empty. A null SelectedItem skips its check entirely.
            try
            {
                //Check call sheet
                if (this.cmbScripName.SelectedItem != null)
                {
                    if (this.cmbScripName.SelectedItem.ToString().Length <= 0)
                    {
                        CustomMessageBox.MessageBoxResult CustomMessageBoxResult = CustomMessageBox.Show(g.TTResourceManagerr.GetString("PLSSELCCALL"), g.TTResourceManagerr.GetString("CM_INFO"), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    }
                }
                //Check put sheet
                if (this.cmbScripName.SelectedItem != null)
                {
                    if (this.cmbScripName.SelectedItem.ToString().Length <= 0)
                    {
                        CustomMessageBox.MessageBoxResult MsgBoxResult = CustomMessageBox.Show(g.TTResourceManagerr.GetString("PLSSELCPUT"), g.TTResourceManagerr.GetString("CM_INFO"), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    }
                }
                //Check quote sheet
                if (this.cmbScripName.SelectedItem != null)
                {
                    if (this.cmbScripName.SelectedItem.ToString().Length <= 0)
                    {
                        CustomMessageBox.MessageBoxResult MsgBoxResult = CustomMessageBox.Show(g.TTResourceManagerr.GetString("PLSSELCQUOTE"), g.TTResourceManagerr.GetString("CM_INFO"), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.Second);
                    }
                }

                // The underlying's subscription is toggled before the timer restarts, so the first
                // refresh runs against the new head scrip.
                this.ToggleScollBar(this.headSecurityName, OptionChainChange.Segment);

                this.btnShow.IsEnabled = false;

                // This handler is added on every click without being removed first, so repeated
                // shows attach it again.
                this.grdOptionChain.LayoutUpdated += new EventHandler(this.grdOptionChainCall_LayoutUpdated);

                // Resetting both times to default forces the next timer tick to treat the data as
                // fresh instead of comparing with the previous sheet.
                this.ShowCutoverTimer = default(DateTime);
                this.spotOptionChain.LastTickTime = default(DateTime);

                // User Action Tracking
                UATOptionSheet uatobj = g.UAT.CreateUATByEvent<UATOptionSheet>();
                if (uatobj != null)
                {
                    uatobj.Segment = this.segment;
                    uatobj.ScripName = this.headSecurityName;
                    uatobj.ExpiryDate = this.selectedExpiryDate;
                    uatobj.Range = this.selectedRange;
                    g.UAT.SendUATRecordToServer(uatobj);
                }

                // Cleared so the next build does not diff against the chain of the previously
                // shown scrip.
                this.previousOptionChain = null;

                // Stop then Start restarts the interval from now rather than continuing a running
                // countdown.
                if (this.optionChainTimer.IsEnabled)
                {
                    this.optionChainTimer.Stop();
                }

                this.optionChainTimer.Start();

                // Width is recomputed whenever the vertical scrollbar appears or disappears, since
                // that changes the space available to the columns.
                DependencyPropertyDescriptor.FromProperty(ScrollViewer.ComputedVerticalScrollBarVisibilityProperty, typeof(ScrollViewer)).AddValueChanged(OptionSheet.GetScrollViewer(this.Content), new EventHandler(this.SetGridWidth));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception in OptionSheet btnShow_Click-" + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// this event opens the double clicked strike or scrip in its module
        /// </summary>
        /// <param name="sender">Event object</param>
        /// <param name="e">Event Args</param>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 2)
                {
                    TextBlock txtBlock = sender as TextBlock;
                    if (txtBlock != null)
                    {
                        var savedtextblock = txtBlock.DataContext as DerivativeOptionChain;
                        if (savedtextblock == null)
                        {
                            return;
                        }
                        else
                        {
                            // The strike cell opens the option contract itself, and the scrip name
                            // is looked up from SelectedOption with InstrumentName. Any other cell
                            // opens the underlying.
                            if (txtBlock.Uid == CDSCAN_STRIKEPRICE)
                            {
                                var securityObj = g.MarketData.GetScripDetails(savedtextblock.SelectedOption, savedtextblock.InstrumentName) as ScripMaster;
                                if (securityObj != null)
                                {
                                    g.GEVT.RequestTTModule(GeneralEvents.Reference, securityObj.ScripName, Convert.ToInt32(savedtextblock.InstrumentName), false, savedtextblock.SelectedOption);
                                }
                                return;
                            }
                            else
                            {
                                string txtIName = savedtextblock.SelectedOption;

                                // Index codes are shown by their display name. The NCDEX code is
                                // renamed only in the commodity segment; elsewhere the raw code is
                                // passed on.
                                if (txtIName == GeneralEvents.NSE_INDEX_CODE)
                                {
                                    txtIName = g.TTResourceManagerr.GetString("TT_SCRIPTNAME_NIFTY");
                                }
                                else if (txtIName == GeneralEvents.BSE_INDEX_CODE)
                                {
                                    txtIName = g.TTResourceManagerr.GetString("TT_SCRIPTNAME_SENSEX");
                                }
                                else if (txtIName == GeneralEvents.NCDEX_INDEX_CODE)
                                {
                                    if (this.segment == g.TTResourceManagerr.GetString("COM"))
                                    {
                                        txtIName = g.TTResourceManagerr.GetString("TT_SCRIPTNAME_COMDEX");
                                    }
                                }

                                // Convert.ToInt32 throws on a non-numeric underlying token, and
                                // that is only logged.
                                g.GEVT.RequestTTModule(GeneralEvents.Reference, savedtextblock.Underlying.InstrumentName, Convert.ToInt32(savedtextblock.Underlying.Token), false, txtIName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception in OptionSheet TextBlock_MouseDown- " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
