/*
 * A company-details panel for one scrip: a text box with a suggestion list filtered from a name
 * list loaded once at construction, and a tab control whose tabs are mapped to eCompanyTab values.
 * Choosing a name with Enter or a click runs GetDetailScripDetails, which resolves the name to a
 * StockViewScripDetail, stores its code in StockViewCoreData.Reference and calls
 * CompanyDetailsView to rebind DataContext when the code changes. Tab changes go through
 * ChangeFocusToSelectedTab, which updates shared core-data state, loads the chosen tab's content
 * and drops the chart request of the other chart view. Tick requests from both chart views are
 * re-raised through one static event, and every focus-loss path closes the popup and uppercases
 * the text.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Interaction logic for UCCompanyDetails.xaml
    /// </summary>
    public partial class UCCompanyDetails : UserControl
    {
        /// <summary>
        /// Static, so one value is shared by every instance; only the SelectedScripName property
        /// reads or writes it here.
        /// </summary>
        private static string selectedScripName;
        /// <summary>
        /// The detail bound as DataContext; null until the first CompanyDetailsView call, and
        /// replaced there only when the scrip code differs. Several handlers below read its
        /// ScripName.
        /// </summary>
        private StockViewScripDetail scripDetail;
        /// <summary>
        /// Static, so a subscriber receives tick requests from the charts of every instance of this
        /// control.
        /// </summary>
        public static event OnAddCurrentTickDataHandler OnAddCurrentTickData;

       
        /// <summary>
        /// Single relay for both chart containers; the null check skips raising when nothing is
        /// subscribed.
        /// </summary>
        private void OnFundamentalAddCurrentTickData(GraphKey gk)
        {
            if (OnAddCurrentTickData != null)
            {
                OnAddCurrentTickData(gk);
            }
        }

        #region "Public Methods"


        public static string SelectedScripName
        {
            get { return selectedScripName; }
            set { selectedScripName = value; }
        }



        #endregion
        /// <summary>
        /// Full name list searched by txtAuto_TextChanged; it is filled once in the constructor.
        /// </summary>
        List<string> symbolNames = new List<string>();
        /// <summary>
        /// Holds the raw text box value last copied before uppercasing or before a trade request.
        /// </summary>
        string companyNameSelected = string.Empty;

        public UCCompanyDetails()
        {
            this.InitializeComponent();

            // The list is taken once here, so the suggestion filter searches only what this call
            // returned.
            symbolNames = ScripNameList.SetScripNameList(StockViewCoreData.Reference);

            // Attached in code rather than markup so lbSuggestion_SelectionChanged can detach and
            // reattach this same handler.
            txtAuto.TextChanged += new TextChangedEventHandler(txtAuto_TextChanged);
            // handledEventsToo is true because the ListBox marks MouseLeftButtonDown as handled
            // while selecting, so an ordinary handler would not run on a click.
            lbSuggestion.AddHandler(ListBox.MouseLeftButtonDownEvent, new MouseButtonEventHandler(lbSuggestion_MouseLeftButtonDown), true);

            // Lets the core data ask this control to run its focus-lost handling.
            StockViewCoreData.OnDetailScripLostFocus += new OnDetailScripFocusLostHandler(OncompanyDetailsfocuslost);
            // Both chart views share one handler, so consumers cannot tell which chart raised the
            // request.
            ucFundamentalView.htbFundamentalGraph.OnAddCurrentTickData += new ChartContainer.OnAddCurrentTickDataHandler(OnFundamentalAddCurrentTickData);

            ucTechnicalView.ChartContainer.OnAddCurrentTickData += new ChartContainer.OnAddCurrentTickDataHandler(OnFundamentalAddCurrentTickData);
        }

        /// <summary>
        /// Closes the popup and uppercases the text in all cases; before that it reassigns the
        /// current name when the text is empty, or unknown with the popup closed, or matches the
        /// current name and is known with no suggestion selected.
        /// </summary>
        void OncompanyDetailsfocuslost()
        {
            try
            {
                // && binds tighter than ||, so this reads: empty, or (unknown and popup closed);
                // unknown text with the popup open goes to the else branch.
                if (string.IsNullOrEmpty(txtAuto.Text.Trim())
                    || (!StockViewCoreData.Reference.CheckScripName(txtAuto.Text.Trim())
                    && !oPopup.IsOpen))
                {
                    if (scripDetail != null)
                    {
                        // Assigns the name to itself, so the property setter runs again with the
                        // unchanged value.
                        scripDetail.ScripName = scripDetail.ScripName;
                    }
                }
                else
                {
                    if (lbSuggestion.SelectedItem == null)
                    {
                        if (txtAuto.Text == scripDetail.ScripName)
                        {
                            if (StockViewCoreData.Reference.CheckScripName(txtAuto.Text.Trim()))
                            {
                                if (scripDetail != null)
                                {
                                    scripDetail.ScripName = scripDetail.ScripName;
                                }
                            }
                        }
                    }
                }

                lbSuggestion.Visibility = Visibility.Collapsed;
                oPopup.IsOpen = false;
                // Changing Text raises TextChanged, so the suggestions are refiltered against the
                // uppercased text.
                txtAuto.Text = txtAuto.Text.ToUpper();
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.OnLogWrite(this, exc.ToString());
            }
        }

        /// <summary>
        /// Resolves the selected suggestion, or else the typed text when it equals the current name
        /// and is known, then records the code and reloads through CompanyDetailsView on the
        /// current tab. The local scripDetail hides the field; the field is replaced only inside
        /// CompanyDetailsView.
        /// </summary>
        void GetDetailScripDetails()
        {
            try
            {
                if (lbSuggestion.SelectedItem != null)
                {
                    StockViewScripDetail scripDetail = ScripNameList.GetScripDetailsFromName(StockViewCoreData.Reference, lbSuggestion.SelectedItem.ToString());
                    // Convert.ToInt32 throws on a non-numeric code; the catch below logs it, and
                    // the popup cleanup lines are then skipped.
                    StockViewCoreData.Reference.SelectedScripCode = Convert.ToInt32(scripDetail.ScripCode);
                    // SelectedTab parses the current tab header, so the reload keeps the tab the
                    // user is on.
                    CompanyDetailsView(Convert.ToInt32(scripDetail.ScripCode), scripDetail.ScripName, SelectedTab, false);
                }
                else if (lbSuggestion.SelectedItem == null)
                {
                    // Explicitly the field, because the locals in the other branch share its name.
                    if (txtAuto.Text == this.scripDetail.ScripName)
                    {
                        if (StockViewCoreData.Reference.CheckScripName(txtAuto.Text.Trim()))
                        {
                            StockViewScripDetail scripDetail = ScripNameList.GetScripDetailsFromName(StockViewCoreData.Reference, txtAuto.Text);
                            StockViewCoreData.Reference.SelectedScripCode = Convert.ToInt32(scripDetail.ScripCode);
                            CompanyDetailsView(Convert.ToInt32(scripDetail.ScripCode), scripDetail.ScripName, SelectedTab, false);
                       }
                    }
                }

                oPopup.IsOpen = false;
                lbSuggestion.Visibility = Visibility.Collapsed;
                txtAuto.Text = txtAuto.Text.ToUpper();
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.OnLogWrite(this, exc.ToString());
            }

        }

        /// <summary>
        /// Switches the tab first, then loads a new detail only when none is held or the codes
        /// differ. Codes are compared as strings, so a stored "0500" against 500 ("500") counts as
        /// different and reloads.
        /// </summary>
        public void CompanyDetailsView(int scripCode, string scripName, eCompanyTab eTab, bool isCalledGlobal = false)
        {
            try
            {
                ChangeFocusToSelectedTab(eTab, isCalledGlobal);

                if (scripDetail == null)
                {
                    // Marks the CompanyDetails feed as selected before the detail for the new code
                    // is fetched.
                    StockViewCoreData.Reference.SelectedFeedToView(eStockViewFeed.CompanyDetails, true);

                    scripDetail = ScripNameList.GetScripDetailsFromCode(StockViewCoreData.Reference, scripCode);

                    // The caller's name overwrites the name in the fetched detail.
                    scripDetail.ScripName = scripName;

                    txtAuto.Text = scripName;
                    // Rebinding DataContext refreshes every XAML binding on this control to the
                    // new detail.
                    this.DataContext = scripDetail;
                }
                else if (scripDetail.ScripCode != scripCode.ToString())
                {
                    StockViewCoreData.Reference.SelectedFeedToView(eStockViewFeed.CompanyDetails, true);

                    scripDetail = ScripNameList.GetScripDetailsFromCode(StockViewCoreData.Reference, scripCode);

                    scripDetail.ScripName = scripName;

                    txtAuto.Text = scripName;
                    this.DataContext = scripDetail;
                }

                // Runs even when the code is unchanged, so the text box always ends up showing the
                // caller's name in upper case.
                this.txtAuto.Text = scripName;
                txtAuto.Text = txtAuto.Text.ToUpper();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(this, ex.ToString());
            }
        }

        /// <summary>
        /// Setting this replaces the field only; DataContext and the text box are left as they
        /// were.
        /// </summary>
        public StockViewScripDetail ScripDetail
        {
            get { return scripDetail; }
            set { scripDetail = value; }
        }

        #region Scrip Discovery Events

        /// <summary>
        /// TextChanged is detached while the text is rewritten, so the uppercasing does not
        /// refilter and replace ItemsSource during the selection. Removing a new delegate works
        /// because delegates with the same target and method compare equal.
        /// </summary>
        private void lbSuggestion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (lbSuggestion.SelectedItem != null)
                {
                    lbSuggestion.Visibility = Visibility.Collapsed;
                    this.txtAuto.TextChanged -= new TextChangedEventHandler(txtAuto_TextChanged);

                    // Copies the text box value, not the selected item.
                    companyNameSelected = txtAuto.Text;
                    txtAuto.Text = companyNameSelected.ToUpper();
                    this.txtAuto.TextChanged += new TextChangedEventHandler(txtAuto_TextChanged);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(General.UI_REFERENCE, ex.ToString());
            }
        }

        /// <summary>
        /// Keeps names containing the text (ordinal, case-sensitive), sorted. With names "TATA",
        /// "DATA", "ITC" and text "TA", the list becomes "DATA", "TATA". Empty or whitespace text
        /// matches nothing.
        /// </summary>
        private void txtAuto_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A new list is filled on every change, so items from an earlier filter never linger.
            List<string> symNames = new List<string>();
            string filterTag = this.txtAuto.Text;
            symNames.Clear();

            foreach (string item in symbolNames)
            {
                // The text does not change inside the loop, so empty text simply skips every item.
                if (!string.IsNullOrEmpty(txtAuto.Text.Trim()))
                {
                    if (item.Contains(filterTag))
                    {
                        symNames.Add(item);
                    }
                }
            }

            // The default string sort is culture-sensitive.
            symNames.Sort();
            // Only the list is made visible; the popup itself is opened in txtAuto_PreviewKeyDown.
            if (symNames.Count > 0)
            {
                lbSuggestion.ItemsSource = symNames;
                lbSuggestion.Visibility = Visibility.Visible;
            }
            else
            {
                // Both branches clear the same state; the early return only ends the method
                // sooner.
                if (string.IsNullOrEmpty(txtAuto.Text.Trim()))
                {
                    lbSuggestion.Visibility = Visibility.Collapsed;
                    oPopup.IsOpen = false;
                    lbSuggestion.ItemsSource = null;
                    return;
                }
                else
                {
                    lbSuggestion.Visibility = Visibility.Collapsed;
                    oPopup.IsOpen = false;
                    lbSuggestion.ItemsSource = null;
                }
            }
        }


        #endregion

        /// <summary>
        /// Sends a Buy market order request for the name in the text box; whitespace-only text
        /// sends nothing.
        /// </summary>
        private void btnTrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(string.IsNullOrEmpty(txtAuto.Text.Trim())))
                {
                    {
                        companyNameSelected = txtAuto.Text;
                        PriceDetails pd = new PriceDetails();
                        pd.BSType = BuySellType.Buy;
                        pd.ScripName = companyNameSelected;
                        LiveFeedsEvents.OnScripTickTakenForTrade(StockViewCoreData.Reference, pd, pd.Price, Constants.IgOrderType.MarketOrder, false);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(General.UI_REFERENCE, ex.ToString());
            }
        }


        /// <summary>
        /// Sets core-data state in a fixed order (real-time status off, current tab,
        /// peer-comparison feed off), then selects the tab. The indexes 0 to 6 must match the tab
        /// order in the markup, and SelectedTab needs headers equal to the enum names.
        /// </summary>
        public void ChangeFocusToSelectedTab(eCompanyTab etab, bool isCalledGlobal)
        {
            try
            {
                StockViewCoreData.Reference.DisplayRealTimeViewStatus(false);

                StockViewCoreData.Reference.CurrentCompanyTab = etab;

                StockViewCoreData.Reference.SelectedFeedToView(eStockViewFeed.PeerComparison, false);
                switch (etab)
                {
                    case eCompanyTab.Position:
                        mycompTab.SelectedIndex = 0;
                        this.ucPosition.fetchAndLoadData(false);
                        break;
                    case eCompanyTab.News:
                        mycompTab.SelectedIndex = 1;
                        this.ucNews.NewsFocus();
                        break;
                    case eCompanyTab.FundamentalView:
                        mycompTab.SelectedIndex = 2;
                        // Opening the fundamental tab drops the technical chart's request, and the
                        // technical tab does the reverse, so only one chart request stays
                        // registered. Each tab sends its own transaction code for the sell/buy
                        // ratio.
                        FundamentalViewVM.Reference.OnNotifyPropertyChanged();

                        UCTechnicalView technicalView = tiTechnicalView.Content as UCTechnicalView;
                        if (technicalView != null)
                        {
                            technicalView.ChartContainer.ClearData();
                            // The chart key is logged before its request is removed.
                            GeneralEvents.Reference.OnLogWrite(this, technicalView.ChartContainer.gk.ToString());
                            ChartDataManager.GetInstance().RemoveChartRequest(technicalView.ChartContainer, technicalView.ChartContainer.gk, false, null);
                        }

                        LiveFeedsEvents.OnGetObtainSellBuyRatioData
                            (StockViewCoreData.Reference, Constants.TradeRequestTranCode.TRADE_REQUEST_TRAN_CODE_20054, "");

                        break;
                    case eCompanyTab.TechnicalView:
                        mycompTab.SelectedIndex = 3;
                        if (StockViewCoreData.Reference != null)
                        {
                            StockViewCoreData.Reference.RemoveLocationService();
                        }

                        UCFundamentalView fundamentalView = tiFundamentalView.Content as UCFundamentalView;
                        if (fundamentalView != null)
                        {
                            fundamentalView.htbFundamentalGraph.ClearData();
                            GeneralEvents.Reference.OnLogWrite(this, fundamentalView.htbFundamentalGraph.gk.ToString());
                            ChartDataManager.GetInstance().RemoveChartRequest(fundamentalView.htbFundamentalGraph, fundamentalView.htbFundamentalGraph.gk, false, null);
                        }

                        LiveFeedsEvents.OnGetObtainSellBuyRatioData
                                    (StockViewCoreData.Reference, Constants.TradeRequestTranCode.TRADE_REQUEST_TRAN_CODE_20053, "");

                        break;
                    case eCompanyTab.MarketView:
                        mycompTab.SelectedIndex = 4;
                        MarketViewVM.Reference.OnNotifyPropertyChanged();
                        break;

                    case eCompanyTab.Financials:
                        mycompTab.SelectedIndex = 5;
                        if (StockViewCoreData.Reference != null)
                        {
                            StockViewCoreData.Reference.RemoveLocationService();
                        }
                        break;

                    case eCompanyTab.Peers:
                        mycompTab.SelectedIndex = 6;
                        if (StockViewCoreData.Reference != null)
                        {
                            StockViewCoreData.Reference.RemoveLocationService();
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnLogWrite(this, e.ToString());
            }
        }

        /// <summary>
        /// Clears both charts and their requests; each `as` cast gives null, and skips that chart,
        /// when the tab content is not the expected control.
        /// </summary>
        public void RemoveChart()
        {
            try
            {
                UCTechnicalView technicalView = tiTechnicalView.Content as UCTechnicalView;
                if (technicalView != null)
                {
                    technicalView.ChartContainer.ClearData();
                    ChartDataManager.GetInstance().RemoveChartRequest(technicalView.ChartContainer, technicalView.ChartContainer.gk, false, null);
                }

                UCFundamentalView fundamentalView = tiFundamentalView.Content as UCFundamentalView;
                if (fundamentalView != null)
                {
                    fundamentalView.htbFundamentalGraph.ClearData();
                    ChartDataManager.GetInstance().RemoveChartRequest(fundamentalView.htbFundamentalGraph, fundamentalView.htbFundamentalGraph.gk, false, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(this + "-RemoveChart", ex.ToString());
            }
        }
        /// <summary>
        /// Used to map the tabs in the UCCompanyDetails to the corresponding data feeds.
        /// </summary>
        public eCompanyTab SelectedTab
        {

            // Throws InvalidCastException if the selected item is not a TabItem,
            // NullReferenceException if nothing is selected, and ArgumentException if the header
            // is not an eCompanyTab name.
            get
            {
                String name = ((TabItem)this.mycompTab.SelectedItem).Header.ToString();

                return (eCompanyTab)(Enum.Parse(typeof(eCompanyTab), name));
            }
        }

        /// <summary>
        /// Same header parse as SelectedTab, then applies that tab.
        /// </summary>
        void SelectTabItem()
        {
            String name = ((TabItem)this.mycompTab.SelectedItem).Header.ToString();

            eCompanyTab etab = (eCompanyTab)(Enum.Parse(typeof(eCompanyTab), name));
            ChangeFocusToSelectedTab(etab, false);
        }

        private void mycompTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When raised off the UI thread, the work is marshalled there with a blocking
                // Invoke; the returned object is not used.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    object opbj = Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => { SelectTabItem(); }));
                }
                else
                {
                    SelectTabItem();
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.OnLogWrite(this, exc.ToString());
            }
        }


        /// <summary>
        /// PreviewKeyDown runs before the TextBox handles the key, so the popup opens before the
        /// typed character's TextChanged fills the list.
        /// </summary>
        private void txtAuto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtAuto.Text.Trim()))
                {
                    lbSuggestion.Visibility = Visibility.Collapsed;
                    oPopup.IsOpen = true;
                    lbSuggestion.ItemsSource = null;
                }
                else
                {
                    oPopup.IsOpen = true;
                }

                if (e.Key == Key.Down)
                {
                    // Starting from no selection (-1), the first Down selects item 0.
                    lbSuggestion.SelectedIndex += 1;
                    // Parsed as (index < 0 and empty text) or no selected item; stepping past the
                    // last item leaves SelectedItem null, so the list and popup close.
                    if ((lbSuggestion.SelectedIndex < 0) && string.IsNullOrEmpty(txtAuto.Text.Trim()) || lbSuggestion.SelectedItem == null)
                    {
                        lbSuggestion.Visibility = Visibility.Collapsed;
                        oPopup.IsOpen = false;
                    }
                    else
                    {
                        lbSuggestion.Visibility = Visibility.Visible;
                    }
                }

                else if (e.Key == Key.Up)
                {
                    // Up from index 0 reaches -1, which clears the selection while the list stays
                    // visible.
                    lbSuggestion.SelectedIndex -= 1;
                    lbSuggestion.Visibility = Visibility.Visible;
                }

                else if (e.Key == Key.Return)
                {
                    // With nothing selected, a different known name reaches GetDetailScripDetails,
                    // but its text-equals-current-name check stops any load.
                    if (lbSuggestion.SelectedItem == null)
                    {
                        if (string.IsNullOrEmpty(txtAuto.Text.Trim())
                        || ((txtAuto.Text == scripDetail.ScripName)
                        && (!StockViewCoreData.Reference.CheckScripName(txtAuto.Text.Trim()))))
                        {
                            lbSuggestion.ItemsSource = null;
                            scripDetail.ScripName = scripDetail.ScripName;
                        }
                        else
                        {
                            GetDetailScripDetails();
                        }
                    }
                    else
                    {
                        GetDetailScripDetails();
                    }

                    // Runs after either branch, so Enter always closes the suggestions.
                    oPopup.IsOpen = false;
                    lbSuggestion.Visibility = Visibility.Collapsed;
                    txtAuto.Text = txtAuto.Text.ToUpper();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(General.WORKSPACES.COMPANY_DETAILS_NAMESPACE + ":" + GetType().Name + "-txtAuto_PreviewKeyDown", ex.ToString());
            }
        }

        /// <summary>
        /// A pressed left button means focus left through a click, possibly on the suggestion list;
        /// this path never closes the popup, so that click can still pick an item. Other focus loss
        /// gets the full handling.
        /// </summary>
        private void txtAuto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    if (txtAuto.Text.Trim() == scripDetail.ScripName)
                    {
                        if (string.IsNullOrEmpty(txtAuto.Text.Trim()))
                        {
                            if (scripDetail != null)
                            {
                                scripDetail.ScripName = scripDetail.ScripName;
                            }
                        }
                        else
                        {
                            // Reassigns the name only when nothing is selected, at most one
                            // suggestion exists, the name is known and the list is not focused.
                            if ((lbSuggestion.SelectedItem == null) && (lbSuggestion.Items.Count <= 1)
                                && StockViewCoreData.Reference.CheckScripName(txtAuto.Text.Trim())
                                && (!lbSuggestion.IsFocused))
                            {
                                if (scripDetail != null)
                                {
                                    scripDetail.ScripName = scripDetail.ScripName;
                                }
                            }
                            else if ((lbSuggestion.SelectedItem == null) && (lbSuggestion.Items.Count == 0))
                            {
                                if (!(StockViewCoreData.Reference.CheckScripName(txtAuto.Text.Trim())))
                                {
                                    if (scripDetail != null)
                                    {
                                        scripDetail.ScripName = scripDetail.ScripName;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    OncompanyDetailsfocuslost();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(General.WORKSPACES.COMPANY_DETAILS_NAMESPACE + ":" + GetType().Name + "-CompanyDetailtxtAuto_LostFocus", ex.ToString());
            }
        }

        /// <summary>
        /// Reached through the handledEventsToo registration, so a click on a suggestion loads it.
        /// </summary>
        private void lbSuggestion_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GetDetailScripDetails();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(General.WORKSPACES.COMPANY_DETAILS_NAMESPACE + ":" + GetType().Name + "-lbSuggestion_MouseLeftButtonDown", ex.ToString());
            }
        }

        /// <summary>
        /// Nulls the fields for three child views; an `is` test is false for null, so repeated
        /// calls do nothing further.
        /// </summary>
        public void ClearObjects()
        {
            if (ucPosition is UCPosition)
            {
                ucPosition = null;
            }
            if (ucNews is UCNews)
            {
                ucNews = null;
            }
            if (ucFundamentalView is UCFundamentalView)
            {
                ucFundamentalView = null;
            }
        }

        /// <summary>
        /// Asks the core data to switch between its narrow and wide layouts.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                StockViewCoreData.Reference.SetNarrowandWideView();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(this, ex.ToString());
            }
        }

        /// <summary>
        /// A mouse press anywhere on the control runs the same handling as focus loss.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                OncompanyDetailsfocuslost();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogWrite(General.WORKSPACES.COMPANY_DETAILS_NAMESPACE + ":" + GetType().Name + "-UserControl_MouseDown", ex.ToString());
            }
        }
    }
}
