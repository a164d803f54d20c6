/*
 * Part of a WPF settings control that exposes notification hooks and fills its editing controls
 * from a Global.UserSettings object. LoadSavedSettings rebinds the market watch, shortcut, colour
 * and dynamic item lists, chooses shortcut defaults from the user's module rights, then copies
 * each stored flag, number and colour into its checkbox, text box or radio button. After the
 * individual research boxes are set, it derives the group "all" boxes from them. Along the way it
 * writes some defaults back into the settings object, the shared settings instance, UICommon's
 * static colours and a Constants flag, so loading also changes state outside this control.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.UserSettings
{
    public partial class UserSettingsControl : UserControl
    {
        public delegate void OnSettingsAppliedHanlder(object sender, Constants.SettingsFile settingsFile);

        public event OnSettingsAppliedHanlder OnSettingsApplied;

        /// <summary>
        /// These are public Action fields rather than events, so any code holding the control can
        /// invoke them directly, and a plain assignment replaces whatever handler was there before.
        /// </summary>
        public Action OnReportSeparation;

        public Action OnDynamicRptEnable;

        public Action OnReportPBClientVisibile;

        public Action OnHideRibbonMenu;

        /// <summary>
        /// Copies one settings object into the form; isPopUPCalled only decides whether
        /// Constants.IsResearchPreviousState is recorded. Everything runs inside one try block, so
        /// an exception at any step skips every later assignment, while controls already filled
        /// keep their new values.
        /// </summary>
        private void LoadSavedSettings(Global.UserSettings userSettings, bool isPopUPCalled = false)
        {
            try
            {

                this.ApplyColorSettings();

                // FirstOrDefault gives null when no entry has the active trading segment type, so
                // shortCuts can be null after this line.
                this.shortCuts = userSettings.ShortCutsColleciton.FirstOrDefault(x => x.MarketType == Constants.SegmentTypeForActiveTrading);
                // An empty collection leaves the list bound to whatever source it already had.
                if (userSettings.MktColumnCollection.Count() > 0)
                {
                    // Clearing the source before assigning it again makes the list regenerate even
                    // when the same collection instance is passed, since WPF raises no change when
                    // a dependency property gets an equal value.
                    this.lstMktWatchColHeader.ItemsSource = null;
                    this.lstMktWatchColHeader.ItemsSource = userSettings.MktColumnCollection;
                }
                if (userSettings.ShortCutsColleciton.Count() > 0)
                {
                    // Both lookups go by MarketType, not by SelectedItem, so they still find these
                    // entries after a selection has been changed to a Radar item.
                    var shortCutsDetails1 = userSettings.ShortCutsColleciton.FirstOrDefault(shortCut => shortCut.MarketType == "Normal");
                    var shortCutsDetails2 = userSettings.ShortCutsColleciton.FirstOrDefault(shortCut => shortCut.MarketType == "Normal with Pin");

                    if (shortCutsDetails1 == null || shortCutsDetails2 == null)
                    {
                        // One of the two entries is missing, so the saved selections stay as loaded.
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MWActiveTrading) && UserInfo.DicModule[(Constants.eAccessModule.MWActiveTrading)] && UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Derivatives) && UserInfo.DicModule[(Constants.eAccessModule.Derivatives)] && UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Radar) && UserInfo.DicModule[(Constants.eAccessModule.Radar)])
                    {
                        shortCutsDetails1.SelectedItem = "Radar";
                        shortCutsDetails2.SelectedItem = "Radar With Pin";
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MWActiveTrading) && UserInfo.DicModule[(Constants.eAccessModule.MWActiveTrading)] && UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Derivatives) && UserInfo.DicModule[(Constants.eAccessModule.Derivatives)])
                    {
                        shortCutsDetails1.SelectedItem = "Normal";
                        shortCutsDetails2.SelectedItem = "Normal with Pin";
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Radar) && UserInfo.DicModule[(Constants.eAccessModule.Radar)] && UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Derivatives) && UserInfo.DicModule[(Constants.eAccessModule.Derivatives)])
                    {
                        shortCutsDetails1.SelectedItem = "Radar";
                        shortCutsDetails2.SelectedItem = "Radar With Pin";
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MWActiveTrading) && UserInfo.DicModule[(Constants.eAccessModule.MWActiveTrading)] && UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Radar) && UserInfo.DicModule[(Constants.eAccessModule.Radar)])
                    {
                        shortCutsDetails1.SelectedItem = "Radar";
                        shortCutsDetails2.SelectedItem = "Radar With Pin";
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MWActiveTrading) && UserInfo.DicModule[(Constants.eAccessModule.MWActiveTrading)])
                    {
                        shortCutsDetails1.SelectedItem = "Normal";
                        shortCutsDetails2.SelectedItem = "Normal with Pin";
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Derivatives) && UserInfo.DicModule[(Constants.eAccessModule.Derivatives)])
                    {
                        shortCutsDetails1.SelectedItem = "Normal";
                        shortCutsDetails2.SelectedItem = "Normal with Pin";
                    }
                    else if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Radar) && UserInfo.DicModule[(Constants.eAccessModule.Radar)])
                    {
                        shortCutsDetails1.SelectedItem = "Radar";
                        shortCutsDetails2.SelectedItem = "Radar With Pin";
                    }

                    // Rebinding after the selections change shows the new values, and
                    // RefreshShortCuts runs only after the grid holds the updated collection.
                    this.dgShortCuts.ItemsSource = null;
                    this.dgShortCuts.ItemsSource = userSettings.ShortCutsColleciton;
                    this.RefreshShortCuts();
                }

                if (userSettings.ControlColorCollection.Count() > 0)
                {
                    this.lstControlColors.ItemsSource = null;
                    this.lstControlColors.ItemsSource = userSettings.ControlColorCollection;
                    // The Count guard ensures index 0 exists, so the first colour row is selected
                    // whenever the list is filled.
                    this.lstControlColors.SelectedIndex = 0;
                }

                // This uses the Count property of dynamicItems rather than the LINQ Count() used
                // for the other collections.
                if (userSettings.dynamicItems.Count > 0)
                {
                    this.itemsControl.ItemsSource = null;
                    this.itemsControl.ItemsSource = userSettings.dynamicItems;
                    this.itemsControl.SelectedIndex = 0;
                }

                chkShowTaskBar.IsChecked = userSettings.ShowTaskBar;
                chkMWGridHrz.IsChecked = userSettings.GridHorzLines;

                // The beep list is read from the shared instance, not from the userSettings
                // parameter, and a null list leaves the current source unchanged.
                if (Global.UserSettings.GetInstance().lstBeepList != null)
                {
                    this.lstBeeps.ItemsSource = Global.UserSettings.GetInstance().lstBeepList;
                }

                // Integer division truncates, so 150 stored minutes shows as 2 and anything under
                // 60 shows as 0.
                int hours = userSettings.InactiveMinites / 60;
                cboIdle.Text = Convert.ToString(hours);
                txtTimeLimit2Disp.Text = userSettings.TickQryItm2Disp.ToString();
                if (userSettings.DOCFItm2Dip.HasValue)
                {
                    txtOrderConfim.Text = userSettings.DOCFItm2Dip.ToString();
                }
                else
                {
                    // A missing value defaults to 5000 and is written to both the passed object
                    // and the shared instance, which keeps them in step if they are different
                    // objects.
                    userSettings.DOCFItm2Dip = 5000;
                    Global.UserSettings.GetInstance().DOCFItm2Dip = 5000;
                    txtOrderConfim.Text = userSettings.DOCFItm2Dip.ToString();
                }
                // These are static colours on UICommon, so loading settings here changes them for
                // every consumer of UICommon, not just this control.
                UICommon.UpColor = userSettings.UPColor;
                UICommon.DownColor = userSettings.DownColor;
                UICommon.DynamicUpColor = userSettings.DynamicUpColor;
                UICommon.DynamicDownColor = userSettings.DynamicDownColor;
                chkHideRibbon.IsChecked = userSettings.HideRibbon;
                chkWatchlistIndicesonTop.IsChecked = userSettings.IndicesOnTop;
                chkDisWhatsNew.IsChecked = Convert.ToBoolean(userSettings.ShowWhatsNew);
                chkEnableChart.IsChecked = userSettings.ShowChart;
                chkShowBest5Bid.IsChecked = userSettings.ShowBest5Bid;
                chkShowDisclaimer.IsChecked = userSettings.ShowDisclaimer;
                chkIsDefultLay.IsChecked = userSettings.IsDefaultLay;
                txtLayName.Text = userSettings.DefaultLay;
                this.chkShowAllTrades.IsChecked = userSettings.ShowAllTrades;
                // A null stored value shows as checked, but the null stays in the settings object
                // until something saves the checkbox state.
                this.chkShowFOTurnOverSummary.IsChecked = userSettings.ShowFOTurnOverSummary.HasValue ? userSettings.ShowFOTurnOverSummary.Value : true;
                this.ChkIsDynCashRptEnablePB.IsChecked = userSettings.IsDynCashRptEnablePB.HasValue ? userSettings.IsDynCashRptEnablePB.Value : true;
                this.chkCustID.IsChecked = userSettings.CustID;
                this.chkS2kID.IsChecked = userSettings.S2kID;
                this.chkIsAdvanceOrderEnabled.IsChecked = userSettings.IsAdvanceOrderEnabled;
                this.chkIsPreOrderEnabled.IsChecked = userSettings.IsPreOrderEnabled;
                this.chkIsBBOrderEnabled.IsChecked = userSettings.IsAdminOrderEnabled;
                chkShowMenu.IsChecked = userSettings.ShowMenuInMW;
                chkShowIndicator.IsChecked = userSettings.ShowIndicatorInMW;
                chkShowReportWindow.IsChecked = userSettings.ShowSeparateReportsWnd;
                this.chkSkipOrderConfirm.IsChecked = userSettings.DoNotShowMsgOrderConfirmation;
                this.chkScrollMsgBoard.IsChecked = userSettings.IsPrintOnBottomMsgBoard;
                this.gridView.HorizontalScrollbarVisibility = this.GetScrollBarVisibility();
                this.gridMktWatch.RefreshData();
                // Clearing all six templates first makes each column apply its template again even
                // if TryFindResource returns the same instances.
                this.bidColumn.RenderTemplate = this.askColumn.RenderTemplate = this.mwAlertColumn.RenderTemplate = this.ignoreAlert.RenderTemplate = this.ignoreMWAlert.RenderTemplate = this.positionsColumn.RenderTemplate = null;
                // TryFindResource returns null for a missing key, and the as cast gives null for a
                // resource that is not a ControlTemplate, so a column can end up with no render
                // template.
                this.bidColumn.RenderTemplate = this.gridMktWatch.TryFindResource("RenderTemplateGridColumnBid") as ControlTemplate;
                this.askColumn.RenderTemplate = this.gridMktWatch.TryFindResource("RenderTemplateGridColumnAsk") as ControlTemplate;
                this.mwAlertColumn.RenderTemplate = this.gridMktWatch.TryFindResource("RenderTemplateGridColumnAlert") as ControlTemplate;
                this.ignoreAlert.RenderTemplate = this.gridMktWatch.TryFindResource("RenderTemplateGridIgnoreAlert") as ControlTemplate;
                this.ignoreMWAlert.RenderTemplate = this.gridMktWatch.TryFindResource("RenderTemplateGridIgnoreMWAlert") as ControlTemplate;
                this.positionsColumn.RenderTemplate = this.gridMktWatch.TryFindResource("RenderTemplateGridPositions") as ControlTemplate;
                this.txtOrder1.Text = userSettings.OrderKey1;
                this.txtOrder2.Text = userSettings.OrderKey2;
                this.txtOrder3.Text = userSettings.OrderKey3;
                this.txbOrder1CashQty.Text = userSettings.OrderCashQty1.ToString();
                this.txbOrder2CashQty.Text = userSettings.OrderCashQty2.ToString();
                this.txbOrder3CashQty.Text = userSettings.OrderCashQty3.ToString();
                this.txbOrder1DerLots.Text = userSettings.OrderDerLot1.ToString();
                this.txbOrder2DerLots.Text = userSettings.OrderDerLot2.ToString();
                this.txbOrder3DerLots.Text = userSettings.OrderDerLot3.ToString();
                chkAutoSign.IsChecked = userSettings.AutoSignInMessenger;
                chkAlwaysOnTop.IsChecked = userSettings.MsgrAlwaysOnTop;
                chkDynRep.IsChecked = userSettings.DynamicRep;
                chkCashLmt.IsChecked = userSettings.CashLmt;
                chkCommLmt.IsChecked = userSettings.CommLmt;
                chkCurrLmt.IsChecked = userSettings.CurrLmt;
                chkCashOps.IsChecked = userSettings.CashOps;
                chkFnoOps.IsChecked = userSettings.FnoOps;
                chkCommOps.IsChecked = userSettings.CommOps;
                chkCurrOps.IsChecked = userSettings.CurrOps;
                chkCashMTM.IsChecked = userSettings.CashMtm;
                chkFnoMTM.IsChecked = userSettings.FnoMtm;
                chkCommMTM.IsChecked = userSettings.CommMtm;
                chkCurrMTM.IsChecked = userSettings.CurrMtm;
                chkCashPL.IsChecked = userSettings.CashBPl;
                chkFnoPl.IsChecked = userSettings.FnoBpl;
                chkCommPl.IsChecked = userSettings.CommBpl;
                chkCurrPl.IsChecked = userSettings.CurrBpl;
                sldrOpacity.Text = userSettings.ResAlertOpacity.ToString();
                cboDuration.Text = userSettings.ResAlertDuration.ToString();
                cboAlertDuration.Text = userSettings.IgAlertDuration.ToString();
                cboAlertOpc.Text = userSettings.IgAlertOpacity.ToString();
                // When neither view mode is stored, time view becomes the default. The assignment
                // inside new bool? sets AN_ViewbyTime to true on the settings object and checks
                // radioViewbyTime in one step.
                if (!userSettings.AN_ViewbyTime && !userSettings.AN_ViewbyPer)
                {
                    radioViewbyTime.IsChecked = new bool?(userSettings.AN_ViewbyTime = true);
                    // The default green, red, black and white colours only go into the text boxes;
                    // the AN colour properties of the settings object are not changed here.
                    this.txtUp.Text = this.GetColorName(System.Drawing.Color.Green);
                    this.txtDown.Text = this.GetColorName(System.Drawing.Color.Red);
                    this.txtBackground.Text = this.GetColorName(System.Drawing.Color.Black);
                    this.txtFont.Text = this.GetColorName(System.Drawing.Color.White);
                    // The default font is set on Global.UserSettings.Instance, not on the
                    // userSettings parameter.
                    Global.UserSettings.Instance.ANTextFont = new System.Drawing.Font("Tahoma", 11f, System.Drawing.FontStyle.Regular);
                }
                else
                {
                    // In this branch only radioViewbyPer is set, from the stored flag, and
                    // radioViewbyTime is not assigned.
                    this.radioViewbyPer.IsChecked = new bool?(userSettings.AN_ViewbyPer);
                    this.txtBackground.Text = this.GetColorName(userSettings.ANBackgroundColor);
                    this.txtDown.Text = this.GetColorName(userSettings.ANDownColor);
                    this.txtUp.Text = this.GetColorName(userSettings.ANUPColor);
                    this.txtFont.Text = this.GetColorName(userSettings.ANTextColor);
                }
                // True stored sort order means descending, and false means ascending.
                if (userSettings.AN_Sortorder)
                {
                    radioSortDesc.IsChecked = new bool?(true);
                }
                else
                {
                    radioSortAsce.IsChecked = new bool?(true);
                }
                // Both FNA radio buttons are assigned straight from their stored flags, with no
                // default when both are false.
                radioFnA_ViewbyTime.IsChecked = userSettings.FNA_ViewbyTime;
                radioFnA_ViewbyPer.IsChecked = userSettings.FNA_ViewbyPer;
                if (userSettings.FNA_Sortorder)
                {
                    radioSortDescornum.IsChecked = new bool?(true);
                }
                else
                {
                    radioSortAscendornum.IsChecked = new bool?(true);
                }
                this.chkTurnover.IsChecked = new bool?(userSettings.CallMID);
                this.chkLiveRecommendations.IsChecked = new bool?(userSettings.CallSmartTrade);
                this.chkBTSTCalls.IsChecked = new bool?(userSettings.CallBTST);
                this.chkMomentumCalls.IsChecked = new bool?(userSettings.CallMomentum);
                this.chkPositionalCalls.IsChecked = new bool?(userSettings.CallPositional);
                this.chkAlphaDelivery.IsChecked = new bool?(userSettings.CallAlphaDelivery);
                this.chkDerivativeCalls.IsChecked = new bool?(userSettings.CallDerivativeCall);
                this.chkBestCallOfDayPremium.IsChecked = new bool?(userSettings.CallSmartTrade250);
                this.chkBestCallOfDayCurrency.IsChecked = new bool?(userSettings.CallSmartTrade500);
                this.chkBestCallofDayMega.IsChecked = new bool?(userSettings.CallSmartTradeMega);
                this.chkIntradayCalls.IsChecked = new bool?(userSettings.CallIntraday);
                this.chkDerivativeIdeas.IsChecked = new bool?(userSettings.DerWatDerIdea);
                this.chkDerWatDerIdeaLinear.IsChecked = new bool?(userSettings.DerWatDerIdeaLinear);
                this.chkPairTrade.IsChecked = new bool?(userSettings.DerWatPairTrade);
                this.chkInterCommoditySpread.IsChecked = new bool?(userSettings.CommInterCommSpread);
                this.chkCommIntraday.IsChecked = new bool?(userSettings.CommIntraday);
                this.chkCommMomentum.IsChecked = new bool?(userSettings.CommMomentum);
                this.chkCommDTC.IsChecked = new bool?(userSettings.CommDTC);
                this.chkCommPositional.IsChecked = new bool?(userSettings.CommPositional);
                this.chkResCompany.IsChecked = new bool?(userSettings.MWScrip);
                this.chkResScrips.IsChecked = new bool?(userSettings.ReportScrip);
                this.chkCurrPositional.IsChecked = new bool?(userSettings.CurrPositional);
                this.chkCurrDirectional.IsChecked = new bool?(userSettings.CurrDirectional);
                this.chkCurrSpecialResearch.IsChecked = new bool?(userSettings.CurrSpecialResearch);
                this.chkCurrCrossCurrency.IsChecked = new bool?(userSettings.CurrCrossCurrency);
                this.chkCurrOptions.IsChecked = new bool?(userSettings.CurrOptions);
                this.chkCurrOptionsStrategy.IsChecked = new bool?(userSettings.CurrOptionsStrategy);
                this.chkCurrSmartChart.IsChecked = new bool?(userSettings.CurrSmartChart);
                this.chkCurrIntraday.IsChecked = new bool?(userSettings.CurrIntraday);
                this.chkCurrMomentum.IsChecked = new bool?(userSettings.CurrMomentum);
                this.chkPremiumTechnicalViews.IsChecked = new bool?(userSettings.CallPremiumTechnicalView);
                // This value is replaced further down by the aggregate test over the research
                // groups, so the stored DisableAllPopUp does not decide what this box finally
                // shows.
                this.chkAllResearch.IsChecked = new bool?(userSettings.DisableAllPopUp);
                this.cbOptionChainSettings.SelectedIndex = Convert.ToInt32(userSettings.optionChainRange);
                this.chkNewOptionChainLayout.IsChecked = userSettings.IsNewOptionChainLayout;
                this.rbOldOptionChainLayout.IsChecked = !userSettings.IsNewOptionChainLayout;
                this.rbExpiryOnLimitted.IsChecked = new bool?(!userSettings.IsShowDerExpiryType);
                this.rbExpiryByExpiryType.IsChecked = new bool?(userSettings.IsShowDerExpiryType);

                // Each group box is checked only if every CheckBox in its panel is checked. Other
                // child types are skipped, a null IsChecked counts as unchecked, and the loop
                // stops at the first unchecked box. A panel with no checkboxes gives true. For
                // example, boxes checked, checked and unchecked give false on the third.
                bool allChecked = true;
                foreach (object child in this.pnlEquityCalls.Children)
                {
                    CheckBox checkBox = child as CheckBox;
                    if (checkBox != null)
                    {
                        allChecked = checkBox.IsChecked.GetValueOrDefault();
                        if (!allChecked)
                            break;
                    }
                }
                this.chkAllEquityCalls.IsChecked = new bool?(allChecked);

                allChecked = true;
                foreach (object child in this.pnlCommodityCalls.Children)
                {
                    CheckBox checkBox = child as CheckBox;
                    if (checkBox != null)
                    {
                        allChecked = checkBox.IsChecked.GetValueOrDefault();
                        if (!allChecked)
                            break;
                    }
                }
                this.chkAllCommodityCalls.IsChecked = new bool?(allChecked);

                allChecked = true;
                foreach (object child in this.pnlDerivativeCalls.Children)
                {
                    CheckBox checkBox = child as CheckBox;
                    if (checkBox != null)
                    {
                        allChecked = checkBox.IsChecked.GetValueOrDefault();
                        if (!allChecked)
                            break;
                    }
                }
                this.chkAllDerivativeCalls.IsChecked = new bool?(allChecked);

                allChecked = true;
                foreach (object child in this.pnlCurrencyCalls.Children)
                {
                    CheckBox checkBox = child as CheckBox;
                    if (checkBox != null)
                    {
                        allChecked = checkBox.IsChecked.GetValueOrDefault();
                        if (!allChecked)
                            break;
                    }
                }
                this.chkAllCurrencyCalls.IsChecked = new bool?(allChecked);

                // The master research box is checked only when all four group boxes and both
                // individual research boxes are checked.
                if (this.chkAllEquityCalls.IsChecked.GetValueOrDefault()
                    && this.chkAllCommodityCalls.IsChecked.GetValueOrDefault()
                    && this.chkAllDerivativeCalls.IsChecked.GetValueOrDefault()
                    && this.chkResCompany.IsChecked.GetValueOrDefault()
                    && this.chkResScrips.IsChecked.GetValueOrDefault()
                    && this.chkAllCurrencyCalls.IsChecked.GetValueOrDefault())
                {
                    this.chkAllResearch.IsChecked = new bool?(true);
                }
                else
                {
                    this.chkAllResearch.IsChecked = new bool?(false);
                }

                // The research scrips box is shown only to customers who have equity or all
                // reports enabled. Visibility is set after the aggregate test above, so a
                // collapsed box still counts toward the master box.
                if (UserInfo.UserId == Constants.User.Customer && (Segregation.IsEquityReportEnabled || Segregation.IsAllReportsEnabled))
                    this.chkResScrips.Visibility = Visibility.Visible;
                else
                    this.chkResScrips.Visibility = Visibility.Collapsed;
                this.chkShowResearchAlert.IsChecked = new bool?(userSettings.ShowResearchAlert);
                this.chkEnableResearch.IsChecked = new bool?(userSettings.EnableResearch);
                // Only a non-popup load records the previous research state, so a popup load keeps
                // whatever value an earlier full load stored.
                if (!isPopUPCalled)
                {
                    Constants.IsResearchPreviousState = userSettings.EnableResearch ? true : false;
                }
                this.chkBeepOnResAlert.IsChecked = new bool?(userSettings.BeepOnResAlert);
                // Both feature modules must be enabled for SMS and email alerts to keep their
                // stored values. Otherwise both flags are forced to false on the settings object
                // and shown unchecked.
                if (FeatureModulesInfo.IsEmailModule() && FeatureModulesInfo.IsAlertSMSEmailModule())
                {
                    this.chkRemindSMS.IsChecked = userSettings.AlertSms;
                    this.chkAlertEmail.IsChecked = userSettings.AlertEmail;
                }
                else
                {
                    userSettings.AlertSms = new bool?(false);
                    userSettings.AlertEmail = new bool?(false);
                    this.chkRemindSMS.IsChecked = userSettings.AlertSms;
                    this.chkAlertEmail.IsChecked = userSettings.AlertEmail;
                }
                this.chkShowPopUp.IsChecked = userSettings.AlertShowPopup;
                // The contact fields come from UserInfo, not from the settings object.
                this.txtRemindShortSMS.Text = UserInfo.MobileNo;
                this.txtRemindEmail.Text = UserInfo.EmailID;
                this.chkOptimisedConfirmation.IsChecked = userSettings.IsOptimisedConfirmation;
                this.chkIsMsgScrollToEnd.IsChecked = userSettings.IsMsgScrollToEnd;
                // A stored zero is replaced with 1 on the settings object, so the text box shows 1
                // and the zero is not kept.
                userSettings.OptimisedConfirmationInSecs = userSettings.OptimisedConfirmationInSecs == 0 ? Convert.ToInt16(1) : userSettings.OptimisedConfirmationInSecs;
                this.txtOptimisedConfirmationInSecs.Text = Convert.ToString(userSettings.OptimisedConfirmationInSecs);
                this.chkRptActive.IsChecked = userSettings.isRptActive;
                this.chkTradeConfirmWindowActive.IsChecked = new bool?(userSettings.IsTradeConfirmWindowActive);
                this.chkBeepOnIgAlert.IsChecked = new bool?(userSettings.IsBeepOnIgAlert);
                this.chkPopUpAlertState.IsChecked = new bool?(userSettings.isDisabledAllPopUp);
                this.chkShowXltPopUp.IsChecked = new bool?(userSettings.isDisabledXltPopUp);
                this.chkShowTradeHunterPopUp.IsChecked = new bool?(userSettings.isDisabledTradeHunterPopUp);
                // The labels are written as they stand. The first value comes from
                // ChkIsDynCashRptEnablePB and the second from chkIsAdvanceOrderEnabled, and a
                // nullable bool that is null prints as an empty string.
                GeneralEvents.Reference.CommonLog(null, string.Concat("Margin Tract Settings IsMarginTrackEnabled = ", this.ChkIsDynCashRptEnablePB.IsChecked.ToString(), ", IsNewOptionCHainEnabled = ", this.chkIsAdvanceOrderEnabled.IsChecked.ToString()));
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace and is not rethrown, so
                // callers cannot tell that loading stopped partway.
                GeneralEvents.Reference.MyExceptHndlr(this, string.Concat("LoadSavedSettings - ", ex.Message, ex.StackTrace));
            }
        }
    }
}
