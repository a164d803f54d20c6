/*
 * Code-behind for a settings control that moves values between form controls, the ae object and
 * several singleton settings handlers (GeneralSettingHandler, UserSettingDefaultLayoutHandler,
 * LayoutConfig and LayoutConfigDefaultLayoutHandler). Initialize reads from ae into check boxes,
 * while the save handlers read controls and write each value to ae and to the matching handler
 * Instance objects. Each save button then raises OnSettingsApplied with a Constants.SettingsFile
 * value naming which group was saved. SaveGeneral validates all three numeric text boxes before
 * writing anything, so a rejected entry leaves every stored value unchanged. The handlers share
 * the ae object and the singleton Instance objects, and no state is kept in this file beyond them.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls.Primitives;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.UserSettings
{
    /// <summary>
    /// Interaction logic for UserSettingsControl.xaml
    /// </summary>
    public partial class UserSettingsControl : UserControl
    {
        #region Methods

        /// <summary>
        /// Copies sixteen flags from ae into check boxes and takes the two dynamic colors from ae.
        /// The list control fv is rebound only when ae.dynamicItems has items; with an empty
        /// collection fv keeps whatever source and selection it already had.
        /// </summary>
        private void Initialize()
        {
            fb.IsChecked = ae.DynamicRep;
            fd.IsChecked = ae.CashLmt;
            fh.IsChecked = ae.CommLmt;
            IB.IsChecked = ae.CurrLmt;
            fl.IsChecked = ae.CashOps;
            fm.IsChecked = ae.FnoOps;
            fo.IsChecked = ae.CommOps;
            fp.IsChecked = ae.CurrOps;
            ff.IsChecked = ae.CashMtm;
            fs.IsChecked = ae.FnoMtm;
            fj.IsChecked = ae.CommMtm;
            KB.IsChecked = ae.CurrMtm;
            fe.IsChecked = ae.CashBPl;
            fr.IsChecked = ae.FnoBpl;
            fi.IsChecked = ae.CommBpl;
            JB.IsChecked = ae.CurrBpl;
           
            DynamicUpColor = ae.DynamicUpColor;
            DynamicDownColor = ae.DynamicDownColor;

            if (ae.dynamicItems.Count > 0)
            {
                // Setting ItemsSource to null first makes the control reload even when the same
                // collection instance is assigned again, and index 0 is safe because the count was
                // just checked to be above zero.
                this.fv.ItemsSource = null;
                this.fv.ItemsSource = ae.dynamicItems;
                this.fv.SelectedIndex = 0;
            }
        }

        #endregion

        #region Events
        private void btnAlertDefault_Click(object sender, RoutedEventArgs e)
        {
            // Email and SMS are enabled together only when both rights allow them; if either right
            // is missing, both become false. For example, email allowed but SMS not gives false
            // for both, while the popup flag is true in every case.
            if (ApplicationRights.IsEmailAlertAllow())
            {
                if (ApplicationRights.IsSMSAlertAllow())
                {
                    ae.AlertEmail = true;
                    ae.AlertSms = true;
                }
                else
                {
                    ae.AlertEmail = false;
                    ae.AlertSms = false;
                }
            }
            else
            {
                ae.AlertEmail = false;
                ae.AlertSms = false;
            }
            ae.AlertShowPopup = true;
            // The check boxes are set from ae after the assignments, so they show the final values
            // chosen above.
            ID.IsChecked = ae.AlertSms;
            JD.IsChecked = ae.AlertEmail;
            KD.IsChecked = ae.AlertShowPopup;
            
        }
        /// <summary>
        /// Assigns fixed values to seven flags on ae and then calls ApplyDefaults; no handler
        /// Instance object is written directly in this method.
        /// </summary>
        private void btnAdmin_Click(object sender, RoutedEventArgs e)
        {
            ae.IsAdvanceOrderEnabled = false;
            ae.IsPreOrderEnabled = false;
            ae.IsAdminOrderEnabled = false;
            ae.ShowAllTrades = true;
            ae.CustID = true;
            ae.S2kID = false;
            ae.IsDynCashRptEnablePB = true;
            ApplyDefaults();
        }

        /// <summary>
        /// OnSettingsApplied is raised after SaveGeneral returns whether or not SaveGeneral stored
        /// anything, because SaveGeneral returns void. The null check skips the raise when there
        /// are no subscribers, and this handler has no try block, so an exception thrown by a
        /// subscriber propagates out of the click.
        /// </summary>
        private void btnGeneralSave_Click(object sender, RoutedEventArgs e)
        {
            SaveGeneral();
            Logger.Logger.LogString(SharedMethods.GetMessage(999), NSpring.Logging.Level.Debug);
            if (OnSettingsApplied != null)
                OnSettingsApplied(this, Pelralix.TradeTiger.Global.Constants.SettingsFile.GeneralSettings);
        }

        /// <summary>
        /// Runs in three phases: check ax, then check bb and bc, then write every general setting.
        /// Each failed check replaces the box text with a message, gives the box focus last so it
        /// keeps keyboard focus with its text selected, and returns before the write phase.
        /// </summary>
        private void SaveGeneral()
        {        
            try
            {
                // The Length test runs first, so an empty box never reaches int.Parse. For
                // example, "5" is below 10 and is rejected here, "15" passes, "abc" throws
                // FormatException and a value beyond int range throws OverflowException, which the
                // general catch handles.
                if (ax.Text.Length == 0 || int.Parse(ax.Text) < 10)
                {
                    ax.Text = SharedMethods.GetMessage(2882);
                    TiGeneral.Focus();
                    ax.SelectAll();
                    ax.Focus();
                    return;
                }
            }
           catch(FormatException fex)
           { 
               // On a parse failure the error is only logged: the box text is not replaced and
               // focus does not move, unlike the range failures above.
               StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(6226) + fex.ToString());
               return;
           }
           catch(Exception ex)
           { 
                StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(6233) + ex.ToString());
                return;
           }
           
            try
            {
                // Both row limits must lie in 50..10000 inclusive. They are parsed as long
                // here but stored with int.Parse later, which works because the upper bound
                // keeps them well inside int range.
                if (string.IsNullOrEmpty(bb.Text) || long.Parse(bb.Text) < 50)
                {
                    bb.Text = SharedMethods.GetMessage(4929);
                    TiGeneral.Focus();
                    bb.SelectAll();
                    bb.Focus();
                    return;
                }
                // This is reached only after the lower check passed, so "40" gives message 4929
                // above, "20000" gives message 5140 here and "500" passes both. bb is fully
                // checked before bc, so a bad bb returns without bc being examined.
                if (long.Parse(bb.Text) > 10000)
                {
                    bb.Text = SharedMethods.GetMessage(5140);
                    TiGeneral.Focus();
                    bb.SelectAll();
                    bb.Focus();
                    return;
                }
            
                // A negative number in this box is below 50, so it is rejected like any other
                // value that is too small.
                if (string.IsNullOrEmpty(bc.Text) || long.Parse(bc.Text) < 50)
                {
                    bc.Text = SharedMethods.GetMessage(4929);
                    TiGeneral.Focus();
                    bc.SelectAll();
                    bc.Focus();
                    return;
                }
                // Same upper bound as for bb. long.Parse accepts leading and trailing white space
                // by default, so " 500 " also passes, and the later int.Parse accepts it the same
                // way.
                if (long.Parse(bc.Text) > 10000)
                {
                    bc.Text = SharedMethods.GetMessage(5140);
                    TiGeneral.Focus();
                    bc.SelectAll();
                    bc.Focus();
                    return;
                }
            }
            catch (FormatException fex)
            {
                // Text such as "12a" lands here. A number too long even for long, such as a
                // twenty-digit value, throws OverflowException and goes to the general catch below
                // instead.
                StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(6240) + fex.ToString());
                return;
            }
            catch (Exception ex)
            {
                StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(6247) + ex.ToString());
                return;
            }
            try
            {
                // Many settings are written to three places, ae, GeneralSettingHandler.Instance
                // and UserSettingDefaultLayoutHandler.Instance, while a few, such as ShowTaskBar,
                // go to only two. The single catch at the end only logs, so an exception partway
                // through leaves the earlier writes in place and skips the later ones.
                Global.Settings.GeneralSettingHandler.Instance.optionChainRange = bx.Value;
                Global.Settings.GeneralSettingHandler.Instance.IsNewOptionChainLayout = bz.IsChecked; ;
                ae.optionChainRange = bx.Value;
                ae.IsNewOptionChainLayout = bz.IsChecked;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.optionChainRange = bx.Value;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsNewOptionChainLayout = bz.IsChecked;
                // Convert.ToBoolean on a null IsChecked returns false, so an indeterminate check
                // box is stored as unchecked.
                ae.IsDefaultLay = Convert.ToBoolean(bo.IsChecked);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsDefaultLay = Convert.ToBoolean(bo.IsChecked);
                Pelralix.TradeTiger.Global.Settings.GeneralSettingHandler.Instance.IsDefaultLay = Convert.ToBoolean(bo.IsChecked);
                // The path is examined only when the flag is set; when it is clear, DefaultLay
                // keeps its stored value in all three places.
                if (ae.IsDefaultLay)
                {
                    if (!string.IsNullOrEmpty(bp.Text))
                    {
                        if (File.Exists(bp.Text))
                        {
                            ae.DefaultLay = bp.Text;
                            Global.Settings.GeneralSettingHandler.Instance.DefaultLay = bp.Text;
                            Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.DefaultLay = bp.Text;
                        }
                        else
                        {
                            // On a missing file the box is cleared, bo is unchecked and
                            // BtnDefLay_Click runs with null sender and args before the method
                            // returns. IsDefaultLay was already stored as true above, and every
                            // write after this point is skipped.
                            bp.Clear();
                            bo.IsChecked = false;
                            BtnDefLay_Click(null, null);
                            bp.Focus();
                            return;
                        }
                    }
                    else
                    {
                        // The check box is on but the path box is empty, so an empty path is
                        // stored in all three places.
                        ae.DefaultLay = string.Empty;
                        Global.Settings.GeneralSettingHandler.Instance.DefaultLay = string.Empty;
                        Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.DefaultLay = string.Empty;
                    }
                }

                //Set Ribbon settings
                bool MenuHideshow = Convert.ToBoolean(Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.HideRibbon);
                // MenuHideshow, read just above, holds the stored value before this overwrite, so
                // the comparison further down can tell whether the ribbon setting changed.
                ae.HideRibbon = Convert.ToBoolean(bk.IsChecked);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.HideRibbon = Convert.ToBoolean(bk.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.HideRibbon = Convert.ToBoolean(bk.IsChecked);

                ae.IndicesOnTop = Convert.ToBoolean(bi.IsChecked);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IndicesOnTop = Convert.ToBoolean(bi.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.IndicesOnTop = Convert.ToBoolean(bi.IsChecked);
                // ShowWhatsNew is stored as a short: Convert.ToInt16 gives 1 for checked, 0 for
                // unchecked and 0 for a null IsChecked.
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowWhatsNew = Convert.ToInt16(bj.IsChecked);
                ae.ShowWhatsNew = Convert.ToInt16(bj.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.ShowWhatsNew = Convert.ToInt16(bj.IsChecked);

                // int.Parse cannot fail on range here because both boxes were checked to lie in
                // 50..10000 earlier. bb feeds DOCFItm2Dip and ActnWtchItm2Dip, and bc feeds
                // TickQryItm2Disp.
                ae.DOCFItm2Dip = int.Parse(bb.Text);
                Global.Settings.GeneralSettingHandler.Instance.ActnWtchItm2Dip = int.Parse(bb.Text);
                Global.Settings.GeneralSettingHandler.Instance.TickQryItm2Disp = int.Parse(bc.Text);
                Global.Settings.GeneralSettingHandler.Instance.DOCFItm2Dip = int.Parse(bb.Text);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.DOCFItm2Dip = int.Parse(bb.Text);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.TickQryItm2Disp = int.Parse(bc.Text);

                Pelralix.TradeTiger.Global.Settings.GeneralSettingHandler.Instance.ShowMenuInMW = Convert.ToBoolean(bd.IsChecked);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowMenuInMW = Convert.ToBoolean(bd.IsChecked);
                ae.ShowMenuInMW = Convert.ToBoolean(bd.IsChecked);
                ae.TickQryItm2Disp = int.Parse(bc.Text);

                ae.ShowTaskBar = Convert.ToBoolean(bg.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.ShowTaskBar = Convert.ToBoolean(bg.IsChecked);

                ae.GridHorzLines = Convert.ToBoolean(be.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.GridHorzLines = Convert.ToBoolean(be.IsChecked);
                Global.Settings.UserSettingDefaultLayoutHandler.Instance.GridHorzLines = Convert.ToBoolean(be.IsChecked);

                // The inactivity flag is forced to true on every save, whatever the controls show.
                Global.Settings.GeneralSettingHandler.Instance.IsInactiveMinitesDef = true;
                ae.IsInactiveMinitesDef = true;
                Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsInactiveMinitesDef = true;
                // The stored value is the box value times 60, so "15" becomes 900, and the earlier
                // check of at least 10 makes the smallest stored value 600.
                ae.InactiveMinites = int.Parse(ax.Text) * 60;
                Global.Settings.GeneralSettingHandler.Instance.InactiveMinites = int.Parse(ax.Text) * 60;
                Global.Settings.UserSettingDefaultLayoutHandler.Instance.InactiveMinites = int.Parse(ax.Text) * 60;
                ae.ShowChart = Convert.ToBoolean(br.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.ShowChart = Convert.ToBoolean(br.IsChecked);
                Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowChart = Convert.ToBoolean(br.IsChecked);

                ae.ShowBest5Bid = Convert.ToBoolean(bs.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.ShowBest5Bid = Convert.ToBoolean(bs.IsChecked);
                Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowBest5Bid = Convert.ToBoolean(bs.IsChecked);

                ae.ShowDisclaimer = Convert.ToBoolean(bf.IsChecked);
                Global.Settings.GeneralSettingHandler.Instance.ShowDisclaimer = Convert.ToBoolean(bf.IsChecked);

                // Unlike Convert.ToBoolean, the direct cast throws InvalidOperationException when
                // IsChecked is null. That exception goes to the catch at the end with every
                // earlier write already made.
                Global.Settings.GeneralSettingHandler.Instance.isRptActive = (bool)ay.IsChecked;
                Global.Settings.GeneralSettingHandler.Instance.IsTradeConfirmWindowActive = (bool)az.IsChecked;
                ae.isRptActive = (bool)ay.IsChecked;
                ae.IsTradeConfirmWindowActive = (bool)az.IsChecked;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowDisclaimer = Convert.ToBoolean(bf.IsChecked);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.isRptActive = (bool)ay.IsChecked;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsTradeConfirmWindowActive = (bool)az.IsChecked;


                short ocsec = (short)this.cc.Value;
                // A zero from cc is replaced by 1 in all three places, so 0 stores 1 while 5
                // stores 5. Only zero is replaced; other values are stored as they are.
                ae.OptimisedConfirmationInSecs = ocsec == 0 ? (short)1 : ocsec;
                ae.IsOptimisedConfirmation = (bool)cb.IsChecked;
                ae.IsMsgScrollToEnd = (bool)cd.IsChecked;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.OptimisedConfirmationInSecs = ocsec == 0 ? (short)1 : ocsec;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsOptimisedConfirmation = (bool)cb.IsChecked;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsMsgScrollToEnd = (bool)cd.IsChecked;
                Global.Settings.GeneralSettingHandler.Instance.OptimisedConfirmationInSecs = ocsec == 0 ? (short)1 : ocsec;
                Global.Settings.GeneralSettingHandler.Instance.IsOptimisedConfirmation = (bool)cb.IsChecked;
                Global.Settings.GeneralSettingHandler.Instance.IsMsgScrollToEnd = (bool)cd.IsChecked;


                Global.Settings.GeneralSettingHandler.Instance.ShowIndicatorInMW = (bool)bh.IsChecked;
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowIndicatorInMW = (bool)bh.IsChecked;
                ae.ShowIndicatorInMW = (bool)bh.IsChecked;
                // In each chained assignment the check box value goes first to ae, the rightmost
                // target, and then to both handlers, so all three end up with the same value.
                Global.Settings.GeneralSettingHandler.Instance.ShowSeparateReportsWnd =
                    Global.Settings.UserSettingDefaultLayoutHandler.Instance.ShowSeparateReportsWnd = ae.ShowSeparateReportsWnd = (bool)bl.IsChecked;
                Global.Settings.GeneralSettingHandler.Instance.DoNotShowMsgOrderConfirmation =
                    Global.Settings.UserSettingDefaultLayoutHandler.Instance.DoNotShowMsgOrderConfirmation = ae.DoNotShowMsgOrderConfirmation = (bool)bm.IsChecked;
                Global.Settings.GeneralSettingHandler.Instance.IsPrintOnBottomMsgBoard =
                    Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsPrintOnBottomMsgBoard = ae.IsPrintOnBottomMsgBoard = (bool)bn.IsChecked;
                
                // This flag is copied from UserSettingDefaultLayoutHandler into
                // GeneralSettingHandler rather than read from a control.
                Global.Settings.GeneralSettingHandler.Instance.IsPrintOnBottomMsgBoardExistInFile = Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsPrintOnBottomMsgBoardExistInFile;

                // OnReportSeparation is raised on every save that gets this far, whether or not bl
                // changed, and after ShowSeparateReportsWnd has been written.
                if (OnReportSeparation != null)
                    OnReportSeparation();

                // Example: stored HideRibbon was false and bk is now checked, so true differs from
                // false and OnHideRibbonMenu is raised. If both values match, no event is raised.
                if (MenuHideshow != Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.HideRibbon && OnHideRibbonMenu != null)
                    OnHideRibbonMenu();

                // This and the version below are written after both events above have been raised,
                // so those subscribers run before these values are stored.
                Global.Settings.GeneralSettingHandler.Instance.IsShowDerExpiryType = Convert.ToBoolean(bv.IsChecked);
                ae.IsShowDerExpiryType = Convert.ToBoolean(bv.IsChecked);
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.IsShowDerExpiryType = Convert.ToBoolean(bv.IsChecked);

                // The version string comes from this control's assembly name in Version.ToString()
                // form, Major.Minor.Build.Revision, and is written to all three places.
                Global.Settings.GeneralSettingHandler.Instance.Version = this.GetType().Assembly.GetName().Version.ToString();
                ae.Version = this.GetType().Assembly.GetName().Version.ToString();
                Pelralix.TradeTiger.Global.Settings.UserSettingDefaultLayoutHandler.Instance.Version = this.GetType().Assembly.GetName().Version.ToString();
            }
            catch (Exception ex)
            {
                // Only logs the error; writes made before the exception are not undone.
                StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(6254) + ex.ToString());
            }

            
        }

        /// <summary>
        /// Each text box goes through GetLayoutPath and then to ae, LayoutConfig.Instance and
        /// LayoutConfigDefaultLayoutHandler.Instance, with GetLayoutPath called separately for each
        /// target. TxtboxSector feeds both Equity and Sector, and TxtboxEquity feeds Growth.
        /// </summary>
        private void SaveLayout()
        {
            try
            {
                ae.OpenEnded = GetLayoutPath(TxtboxOpenEnded.Text);
                Global.Settings.LayoutConfig.Instance.OpenEnded = GetLayoutPath(TxtboxOpenEnded.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.OpenEnded = GetLayoutPath(TxtboxOpenEnded.Text);
                ae.CloseEnded = GetLayoutPath(TxtboxClosedEnded.Text);
                Global.Settings.LayoutConfig.Instance.CloseEnded = GetLayoutPath(TxtboxClosedEnded.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.CloseEnded = GetLayoutPath(TxtboxClosedEnded.Text);
                ae.Growth = GetLayoutPath(TxtboxEquity.Text);
                Global.Settings.LayoutConfig.Instance.Growth = GetLayoutPath(TxtboxEquity.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Growth = GetLayoutPath(TxtboxEquity.Text);
                ae.IncomeDividend = GetLayoutPath(TxtboxIncomeDividend.Text);
                Global.Settings.LayoutConfig.Instance.IncomeDividend = GetLayoutPath(TxtboxIncomeDividend.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.IncomeDividend = GetLayoutPath(TxtboxIncomeDividend.Text);
                ae.Debt = GetLayoutPath(TxtboxDebt.Text);
                Global.Settings.LayoutConfig.Instance.Debt = GetLayoutPath(TxtboxDebt.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Debt = GetLayoutPath(TxtboxDebt.Text);
                ae.Equity = GetLayoutPath(TxtboxSector.Text);
                ae.EquityDebt = GetLayoutPath(TxtboxEquityDebt.Text);
                Global.Settings.LayoutConfig.Instance.Equity = GetLayoutPath(TxtboxSector.Text);
                Global.Settings.LayoutConfig.Instance.EquityDebt = GetLayoutPath(TxtboxEquityDebt.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Equity = GetLayoutPath(TxtboxSector.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.EquityDebt = GetLayoutPath(TxtboxEquityDebt.Text);
                ae.Gilt = GetLayoutPath(TxtboxGlAndBon.Text);
                Global.Settings.LayoutConfig.Instance.Gilt = GetLayoutPath(TxtboxGlAndBon.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Gilt = GetLayoutPath(TxtboxGlAndBon.Text);
                ae.FundofFunds = GetLayoutPath(TxtboxFnd.Text);
                ae.MoneyMarket = GetLayoutPath(TxtboxMny.Text);
                ae.FMP = GetLayoutPath(TxtboxFMP.Text);
                ae.Taxplanning = GetLayoutPath(TxtboxTaxplanning.Text);
                ae.ShortTerm = GetLayoutPath(TxtboxShortTerm.Text);
                ae.Diversified = GetLayoutPath(TxtboxDiversified.Text);
                ae.Sector = GetLayoutPath(TxtboxSector.Text);
                ae.MIP = GetLayoutPath(TxtboxMip.Text);
                ae.Index = GetLayoutPath(TxtboxIndex.Text);
                Global.Settings.LayoutConfig.Instance.FundofFunds = GetLayoutPath(TxtboxFnd.Text);
                Global.Settings.LayoutConfig.Instance.MoneyMarket = GetLayoutPath(TxtboxMny.Text);
                Global.Settings.LayoutConfig.Instance.FMP = GetLayoutPath(TxtboxFMP.Text);
                Global.Settings.LayoutConfig.Instance.Taxplanning = GetLayoutPath(TxtboxTaxplanning.Text);
                Global.Settings.LayoutConfig.Instance.ShortTerm = GetLayoutPath(TxtboxShortTerm.Text);
                Global.Settings.LayoutConfig.Instance.Diversified = GetLayoutPath(TxtboxDiversified.Text);
                Global.Settings.LayoutConfig.Instance.Sector = GetLayoutPath(TxtboxSector.Text);
                Global.Settings.LayoutConfig.Instance.MIP = GetLayoutPath(TxtboxMip.Text);
                Global.Settings.LayoutConfig.Instance.Index = GetLayoutPath(TxtboxIndex.Text);
                // Each handler receives its own new List built from ae's collection, so adding or
                // removing items in one list does not change the others.
                Global.Settings.LayoutConfig.Instance.ControlColorCollection = new System.Collections.Generic.List<ControlColor>(ae.ControlColorCollection);

                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.FundofFunds = GetLayoutPath(TxtboxFnd.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.MoneyMarket = GetLayoutPath(TxtboxMny.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.FMP = GetLayoutPath(TxtboxFMP.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Taxplanning = GetLayoutPath(TxtboxTaxplanning.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.ShortTerm = GetLayoutPath(TxtboxShortTerm.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Diversified = GetLayoutPath(TxtboxDiversified.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Sector = GetLayoutPath(TxtboxSector.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.MIP = GetLayoutPath(TxtboxMip.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.Index = GetLayoutPath(TxtboxIndex.Text);
                Pelralix.TradeTiger.Global.Settings.LayoutConfigDefaultLayoutHandler.Instance.ControlColorCollection = new System.Collections.Generic.List<ControlColor>(ae.ControlColorCollection);
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace; assignments made before the failure stay in
                // place.
                StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(999) + ExceptionUtility.FormatExceptionMessage(ex) + SharedMethods.GetMessage(592) + ExceptionUtility.FormatExceptionStackTrace(ex));
            }
        }

        private void btnLaySave_Click(object sender, RoutedEventArgs e)
        {
            // Here the try block also covers the OnSettingsApplied raise, so an exception thrown
            // by a subscriber is logged rather than propagated, unlike in the general and market
            // save handlers.
            try
            {
                SaveLayout();
                Logger.Logger.LogString(SharedMethods.GetMessage(999), NSpring.Logging.Level.Debug);
                if (OnSettingsApplied != null)
                    OnSettingsApplied(this, Pelralix.TradeTiger.Global.Constants.SettingsFile.LayoutConfig);
            }
            catch (Exception ex)
            {
                StandardEvents.Instance.LogString(GeneralEvents.Reference, this, SharedMethods.GetMessage(999) + ExceptionUtility.FormatExceptionMessage(ex) + SharedMethods.GetMessage(592) + ExceptionUtility.FormatExceptionStackTrace(ex));
            }
        }

     

        /// <summary>
        /// Runs ChangeUserSettings and then raises OnSettingsApplied with MarketSettings; there is
        /// no try block here, so exceptions from either call propagate out of the click.
        /// </summary>
        private void btnMktSave_Click(object sender, RoutedEventArgs e)
        {
            ChangeUserSettings();
            Logger.Logger.LogString(SharedMethods.GetMessage(999), NSpring.Logging.Level.Debug);
            if (OnSettingsApplied != null)
                OnSettingsApplied(this, Pelralix.TradeTiger.Global.Constants.SettingsFile.MarketSettings);
        }
        #endregion
    }
}
