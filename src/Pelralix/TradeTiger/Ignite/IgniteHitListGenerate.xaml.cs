/*
 * Drives a WPF form that creates or edits one hit list and its four optional price zones, each
 * zone with price fields, an F3 and F4 value and a display colour. The constructor fills the combo
 * boxes; a host then calls LoadIgniteHitList, which copies a hit list into the controls and stores
 * it as the working object. The create button copies the colours and F3 values back, then either
 * serialises the whole list as one new request or sends a header request and a detail request for
 * an update. Requests leave through RequestHandler and the host closes the form through
 * CloseHandler. LoadIgniteHitList has to run before the create button is used, because it sets the
 * trade code that the button uses to pick a branch.
 */
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Threading;

namespace Pelralix.TradeTiger.Ignite
{
    public partial class IgniteHitListGenerate : UserControl, IComponentConnector
    {

        #region Declaration

        #region Delegates

        /// <summary>
        /// Signature for outgoing requests: the trade code picks the operation and sData holds the
        /// delimited message built by the click handlers.
        /// </summary>
        public delegate void OnRequestHandler(TradeRequestTranCode transCode, string sData);
        public delegate void onCloseHandler();

        #endregion

        #region Events

        /// <summary>
        /// Raised by Send_Request for every outgoing message. With no subscriber the message is
        /// dropped without an error.
        /// </summary>
        public event OnRequestHandler RequestHandler;
        /// <summary>
        /// Raised after the create button, the cancel button or Escape, so the host can close or
        /// remove this control.
        /// </summary>
        public event onCloseHandler CloseHandler;

        #endregion

        /// <summary>
        /// Working hit list. LoadIgniteHitList replaces it, SetColorType and btnCreate_Click change
        /// it in place, and its ToString output is what gets sent.
        /// </summary>
        private IgniteHitList hitListToCreate;
        /// <summary>
        /// Set by LoadIgniteHitList. Only TTIgniteHitListNew and TTIgniteHitListUpdate make the
        /// create button send anything; any other value sends nothing but still closes the form.
        /// </summary>
        private TradeRequestTranCode transCode;
        /// <summary>
        /// The four zone display names. Their order is the order in which SetColorType visits the
        /// details.
        /// </summary>
        private List<string> CheckBoxList;

        #endregion

        #region Constructor

        public IgniteHitListGenerate()
        {
            // Starts with an empty hit list so the fields are never null before LoadIgniteHitList
            // assigns the real one.
            hitListToCreate = new IgniteHitList();
            CheckBoxList = new List<string>
            {
                IgniteConstant.BidExtemeLowDisplayName,
                IgniteConstant.BidRegLowDisplayName,
                IgniteConstant.AskExtemeHighDisplayName,
                IgniteConstant.AskRegHighDisplayName
            };
            // Has to run before Initialize, because UpdateUI uses the named controls that
            // InitializeComponent creates.
            InitializeComponent();
            Initialize();
        }

        #endregion

        #region Private Methods

        private void Initialize()
        {
            try
            {
                // If this is called off the UI thread, UpdateUI is queued with BeginInvoke and
                // runs later. Its exceptions are logged inside the delegate, because the outer try
                // has already returned by then.
                if (this.Dispatcher.Thread != Thread.CurrentThread)
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            UpdateUI();
                        }
                        catch (Exception generalException)
                        {
                            GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.Initialize", generalException);
                        }
                    }));
                else
                    UpdateUI();
            }
            catch (Exception generalException)
            {

                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.Initialize", generalException);
            }

        }

        private void UpdateUI()
        {
            // The header gets the user name as its DataContext, so its bindings resolve against
            // that string.
            lblHeader.DataContext = Global_Variables.UserName;
            cmbAssetType.ItemsSource = null;
            // Asset types come from a helper keyed by login ID and access module, shown by
            // DisplayName and selected by Value.
            HashSet<IgniteAssetType> assetTypes = Ignite_Helper.GetSecurityType(Constants.LoginID, eAccessModule.IgniteHitListSecurityType);
            cmbAssetType.ItemsSource = assetTypes;
            cmbAssetType.DisplayMemberPath = "DisplayName";
            cmbAssetType.SelectedValuePath = "Value";

            cmbBidExtemeLow.ItemsSource = null;
            cmbBidRegLow.ItemsSource = null;
            cmbAskRegHigh.ItemsSource = null;
            cmbAskExtemeHigh.ItemsSource = null;

            HashSet<IgniteHLColorType> DisplayColorList = Ignite_HitList_Helper.GetHLDisplayColor(Constants.LoginID);
            // Zone type 0 passes both filters, 1 passes only the bid filter and 2 only the ask
            // filter. A colour with zone type 1 appears in the two bid combos but not in the ask
            // combos. The Where queries are deferred and run over the shared set whenever a combo
            // enumerates them.
            cmbBidExtemeLow.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 1);
            cmbAskExtemeHigh.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 2);
            cmbBidRegLow.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 1);
            cmbAskRegHigh.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 2);

            // The member paths come from enum descriptions, so they must match the property names
            // on the colour items.
            cmbBidExtemeLow.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
            cmbAskExtemeHigh.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
            cmbBidRegLow.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
            cmbAskRegHigh.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();

            cmbBidExtemeLow.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            cmbAskExtemeHigh.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            cmbBidRegLow.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            cmbAskRegHigh.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();

            // Selects the first item of each combo, giving default selections before any hit list
            // is loaded.
            cmbAssetType.SelectedIndex = 0;
            cmbBidExtemeLow.SelectedIndex = 0;
            cmbAskExtemeHigh.SelectedIndex = 0;
            cmbBidRegLow.SelectedIndex = 0;
            cmbAskRegHigh.SelectedIndex = 0;
        }

        /// <summary>
        /// Passes the parameters of selected HitList to the corresponding UI elements to be displayed
        /// </summary>
        /// <param name="inParams"></param>
        public void LoadIgniteHitList(Tuple<IgniteHitList, TradeRequestTranCode> inParams)
        {
            // Any exception stops the load partway and is only logged, so the form may show a
            // partially filled list.
            try
            {
                // Clears and hides everything first, so only the zones present in the new list
                // become visible in CheckValid and no values carry over from an earlier load.
                ClearDomainControls();

                cmbTradeType.ItemsSource = null;
                HashSet<IgniteHitListTradeType> hashSetTrnType = Ignite_HitList_Helper.GetGenericTranType(Constants.LoginID);

                // Both the hit list and the trade code are taken from the tuple through helpers
                // and kept for the click handler.
                hitListToCreate = Ignite_HitList_Helper.GetHitListDetail(inParams);
                transCode = Ignite_HitList_Helper.GetTransCode(inParams);

                txtName.Text = hitListToCreate.Name;
                cmbAssetType.SelectedValue = hitListToCreate.AssetID;
                txtDescription.Text = hitListToCreate.Description;
                // Shows the zone panels and fills their fields from the details. This must follow
                // ClearDomainControls, which collapses all four panels.
                CheckValid(hitListToCreate.LstHitListDetail);
                // Update mode locks the trade type, stamps ModifiedBy and shows the stored
                // creator. Any other code stamps creator, client and modifier for a new list.
                if (transCode == TradeRequestTranCode.TTIgniteHitListUpdate)
                {
                    txtCreatedBy.Clear();
                    hitListToCreate.ModifiedBy = Constants.ClientId;

                    cmbTradeType.IsEnabled = false;

                    btnCreate.IsEnabled = true;
                    // The update branch labels the button REQUEST and the other branch labels it
                    // MODIFY.
                    btnCreate.Content = Button_Name.REQUEST.GetDescription();
                    txtCreatedBy.Text = hitListToCreate.CreatedBy;
                }
                else
                {
                    hitListToCreate.CreatedBy = Global_Variables.UserName;
                    txtCreatedBy.Clear();
                    hitListToCreate.ClientID = Constants.ClientId;
                    hitListToCreate.ModifiedBy = Constants.ClientId;

                    // Trade types tied to this hit list's type and name are merged into the
                    // generic set. The HashSet drops any entry it considers a duplicate.
                    List<IgniteHitListTradeType> HitListTranTypeList = Ignite_HitList_Helper.GetHLTradeType(Constants.LoginID, hitListToCreate.HitListType, hitListToCreate.Name);
                    if (HitListTranTypeList != null)
                    {
                        foreach (IgniteHitListTradeType Transaction in HitListTranTypeList)
                        {
                            hashSetTrnType.Add(Transaction);
                        }
                    }
                    cmbTradeType.IsEnabled = true;
                    btnCreate.IsEnabled = true;
                    btnCreate.Content = Button_Name.MODIFY.GetDescription();

                    // In this branch the four colour combos return to their first entry, replacing
                    // any colours CheckValid selected from the details.
                    cmbBidExtemeLow.SelectedIndex = 0;
                    cmbAskExtemeHigh.SelectedIndex = 0;
                    cmbBidRegLow.SelectedIndex = 0;
                    cmbAskRegHigh.SelectedIndex = 0;
                }
                cmbTradeType.ItemsSource = hashSetTrnType;
                // Selects the list's stored trade type. The display and value paths are assigned
                // after this line.
                cmbTradeType.SelectedValue = hitListToCreate.TransType;

                cmbTradeType.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
                cmbTradeType.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.LoadIgniteHitList", generalException);
            }
        }

        /// <summary>
        /// Goes through the details and, for each of the four known display names, makes that panel
        /// visible and fills its F1–F4 fields and colour. Other names are ignored. If two details
        /// share a name, the later one overwrites the earlier. A null list throws on Count and the
        /// exception is logged.
        /// </summary>
        private void CheckValid(List<IgniteHitListDetail> list)
        {
            try
            {
                for (int i = 0; i < list.Count; i++)
                {
                    switch (list[i].DisplayName)
                    {
                        case IgniteConstant.BidExtemeLowDisplayName:
                            {
                                pnlBidExtemeLow.Visibility = Visibility.Visible;
                                // PriceOne and PriceTwo are shown with ToString, while F3 and F4
                                // are already strings and are copied as they are.
                                txtBidExtemeLowF1.Text = list[i].PriceOne.ToString();
                                txtBidExtemeLowF2.Text = list[i].PriceTwo.ToString();
                                txtBidExtemeLowF3.Text = list[i].F3Value;
                                txtBidExtemeLowF4.Text = list[i].F4Value;
                                cmbBidExtemeLow.SelectedValue = list[i].DisplayColor;
                            }
                            break;
                        case IgniteConstant.BidRegLowDisplayName:
                            {
                                pnlBidRegLow.Visibility = Visibility.Visible;
                                txtBidRegLowF1.Text = list[i].PriceOne.ToString();
                                txtBidRegLowF2.Text = list[i].PriceTwo.ToString();
                                cmbBidRegLow.SelectedValue = list[i].DisplayColor;
                                txtBidRegLowF3.Text = list[i].F3Value;
                                txtBidRegLowF4.Text = list[i].F4Value;
                            }
                            break;
                        case IgniteConstant.AskExtemeHighDisplayName:
                            {
                                pnlAskExtemeHigh.Visibility = Visibility.Visible;
                                txtAskExtemeHighF1.Text = list[i].PriceOne.ToString();
                                txtAskExtemeHighF2.Text = list[i].PriceTwo.ToString();
                                cmbAskExtemeHigh.SelectedValue = list[i].DisplayColor;
                                txtAskExtemeHighF3.Text = list[i].F3Value;
                                txtAskExtemeHighF4.Text = list[i].F4Value;
                            }
                            break;
                        case IgniteConstant.AskRegHighDisplayName:
                            {
                                pnlAskRegHigh.Visibility = Visibility.Visible;
                                txtAskRegHighF1.Text = list[i].PriceOne.ToString();
                                txtAskRegHighF2.Text = list[i].PriceTwo.ToString();
                                cmbAskRegHigh.SelectedValue = list[i].DisplayColor;
                                txtAskRegHighF3.Text = list[i].F3Value;
                                txtAskRegHighF4.Text = list[i].F4Value;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.CheckValid", generalException);
            }


        }

        /// <summary>
        /// Forwards one message to the RequestHandler subscribers, if there are any.
        /// </summary>
        private void Send_Request(TradeRequestTranCode transCode, string query)
        {
            if (RequestHandler != null)
                RequestHandler(transCode, query);
        }

        /// <summary>
        /// Sets the selected display color and F3 value in HitListDetail
        /// </summary>
        private void SetColorType()
        {
            try
            {
                // For each zone name, only the first detail with that name takes the UI values.
                // Zones with no detail are skipped, so hiding or showing a panel does not add or
                // remove details.
                for (int i = 0; i < CheckBoxList.Count; i++)
                {
                    var HitListRecord = hitListToCreate.LstHitListDetail.Where(x => x.DisplayName == CheckBoxList[i]).FirstOrDefault();
                    if (HitListRecord != null)
                    {
                        switch (HitListRecord.DisplayName)
                        {
                            case IgniteConstant.BidExtemeLowDisplayName:
                                {
                                    // Convert.ToInt32 returns 0 when no colour is selected, so a
                                    // detail can end up with colour 0. Only the colour and F3 are
                                    // copied back; F1, F2 and F4 edits are not.
                                    HitListRecord.DisplayColor = Convert.ToInt32(cmbBidExtemeLow.SelectedValue);
                                    HitListRecord.F3Value = txtBidExtemeLowF3.Text;
                                }
                                break;
                            case IgniteConstant.AskExtemeHighDisplayName:
                                {
                                    HitListRecord.DisplayColor = Convert.ToInt32(cmbAskExtemeHigh.SelectedValue);
                                    HitListRecord.F3Value = txtAskExtemeHighF3.Text;
                                }
                                break;
                            case IgniteConstant.BidRegLowDisplayName:
                                {
                                    HitListRecord.DisplayColor = Convert.ToInt32(cmbBidRegLow.SelectedValue);
                                    HitListRecord.F3Value = txtBidRegLowF3.Text;
                                }
                                break;
                            case IgniteConstant.AskRegHighDisplayName:
                                {
                                    HitListRecord.DisplayColor = Convert.ToInt32(cmbAskRegHigh.SelectedValue);
                                    HitListRecord.F3Value = txtAskRegHighF3.Text;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.CheckValid", generalException);
            }
        }

        /// <summary>
        /// Sends the modify request for the hit list when it differs from the saved one
        /// </summary>
        private void GetTranTypeSetUp()
        {
            try
            {
                // Compares the stored hit list with the working one through object.Equals, which
                // handles null and uses the type's Equals override if it has one. The header is
                // only sent when they differ.
                if (!Equals(Ignite_HitList_Helper.GetHitList(Constants.LoginID, hitListToCreate.HitListID), hitListToCreate))
                {
                    hitListToCreate.IsModified = 1;
                    // Message layout: request key, separator, client ID, separator, then the hit
                    // list's own ToString output.
                    string queryMessage = string.Concat(TradeRequestKeys.Select_To_Modify_This_HitList.GetDescription(), Constants.DollarSeperator[0], Constants.ClientId, Constants.DollarSeperator[0], hitListToCreate.ToString());
                    Send_Request(TradeRequestTranCode.TTIgniteHitListUpdate, queryMessage);
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.GetTranTypeSetUp", generalException);
            }
        }

        /// <summary>
        /// Sends the modify request for the removed, changed and added hit list details
        /// </summary>
        private void GetCalcTypeSetUp()
        {
            try
            {
                // Compares the stored details with the working ones to build one message covering
                // removed, changed and new details. Example: stored A, B and C with IDs 1, 2 and
                // 3; working A unchanged, B edited with ID 2, and a new D. A is unchanged, so the
                // working list becomes [B', D]. The stored list loses A, and also B because ID 2
                // is still in the working list, leaving [C].
                var hitListModeifiedFields = Ignite_HitList_Helper.GetFieldList(Constants.LoginID, hitListToCreate.HitListID);
                // ToList makes a copy, so RemoveAll below does not change
                // hitListToCreate.LstHitListDetail.
                var hitListDetail = hitListToCreate.LstHitListDetail.ToList();
                var nonModifiedFields = hitListModeifiedFields.Where(x => hitListDetail.Contains(x)).ToList();
                hitListDetail.RemoveAll(x => nonModifiedFields.Contains(x));
                // Stored entries are dropped if they are unchanged, already marked 2, or share a
                // DetailID with a remaining working detail. What remains exists only in the stored
                // list.
                hitListModeifiedFields.RemoveAll(x => nonModifiedFields.Contains(x) || x.IsModified == 2 || hitListDetail.Exists(y => y.DetailID == x.DetailID));
                StringBuilder queryMessageBuilder = new StringBuilder();

                if (hitListModeifiedFields.Count > 0)
                {
                    int i = 0;
                    while (i < hitListModeifiedFields.Count)
                    {
                        // Each stored-only detail is marked 2 and appended as its ToString output,
                        // followed by ':' and the separator.
                        hitListModeifiedFields[i].IsModified = 2;
                        queryMessageBuilder.Append(hitListModeifiedFields[i].ToString()).Append(":").Append(Constants.DSEX_FS);
                        i++;
                    }
                }
                if (hitListDetail.Count > 0)
                {
                    int j = 0;
                    while (j < hitListDetail.Count)
                    {
                        // A working detail that already belongs to this hit list is marked 1. Any
                        // other detail is moved onto this hit list's ID and marked 0. In the
                        // example, C gets 2, B' gets 1 and D gets 0.
                        if (hitListDetail[j].IhlHitListID == hitListToCreate.HitListID)
                        {
                            hitListDetail[j].IsModified = 1;
                        }
                        else
                        {
                            hitListDetail[j].IhlHitListID = hitListToCreate.HitListID;
                            hitListDetail[j].IsModified = 0;
                        }
                        queryMessageBuilder.Append(hitListDetail[j].ToString()).Append(":").Append(Constants.DSEX_FS);
                        j++;
                    }

                }
                if (queryMessageBuilder.Length > 0)
                {
                    // Removes ':'.Length + 1, which is two characters: the ':' and separator after
                    // the last entry. The request is only sent if at least one entry was appended.
                    queryMessageBuilder.Remove(queryMessageBuilder.Length - (":".Length + 1), ":".Length + 1);
                    Send_Request(TradeRequestTranCode.TTIgniteHitListUpdate, string.Concat(TradeRequestKeys.Select_To_Modify_This_HitList.GetDescription(), Constants.DollarSeperator[0], Constants.ClientId, Constants.DollarSeperator[0], queryMessageBuilder.ToString()));
                }

            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.GetCalcTypeSetUp", generalException);
            }
        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs first so that the colours and F3 values are in the details before anything
                // is serialised.
                SetColorType();

                // Strips the separator, ':' and ',' from the free text, so it cannot break the
                // delimited message it is joined into.
                txtCreatedBy.Text = txtCreatedBy.Text.Replace(Constants.DSEX_FS, string.Empty).Replace(":", string.Empty).Replace(",", string.Empty);
                // QueryRequest is the cleaned text followed by the current time as formatted by
                // the shared converter.
                hitListToCreate.QueryRequest = string.Concat(txtCreatedBy.Text, Global_Variables.NNFCurrencyDateConverter.Convert(DateTime.Now));
                // With no trade type selected, the list keeps its previous TransType.
                if (cmbTradeType.SelectedValue != null)
                {
                    hitListToCreate.TransType = Convert.ToInt32(cmbTradeType.SelectedValue);
                }
                switch (transCode)
                {
                    case TradeRequestTranCode.TTIgniteHitListNew:
                        hitListToCreate.ActionType = Ignite_HitList_Values.I.GetDescription();
                        hitListToCreate.IsModified = 0;
                        // builder and queryString refer to the same StringBuilder. The header, a
                        // separator and then every detail as "detail:separator" all go into it.
                        var builder = new StringBuilder();
                        StringBuilder queryString = builder.Append(hitListToCreate.ToString()).Append(Constants.DollarSeperator[0]);

                        if (hitListToCreate.LstHitListDetail.Count > 0)
                        {
                            int i = 0;
                            while (i < hitListToCreate.LstHitListDetail.Count)
                            {
                                StringBuilder detailList = builder.Append(hitListToCreate.LstHitListDetail[i].ToString()).Append(":").Append(Constants.DSEX_FS);
                                i++;
                            }
                            // Removes the two characters after the last detail, the ':' and the
                            // separator, the same way as in GetCalcTypeSetUp.
                            queryString.Remove(queryString.Length - (":".Length + 1), ":".Length + 1);
                        }
                        Send_Request(TradeRequestTranCode.TTIgniteHitListNew, queryString.ToString());
                        break;

                    case TradeRequestTranCode.TTIgniteHitListUpdate:

                        // An update can send up to two requests: the header when it differs from
                        // the stored one, then the detail changes.
                        GetTranTypeSetUp();

                        GetCalcTypeSetUp();
                        break;

                    default:
                        break;
                }
                // The form closes after every trade code, including ones that sent nothing. An
                // exception earlier in this method skips the close, so the form stays open.
                if (CloseHandler != null)
                    CloseHandler();
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.CalculationButton_Click", generalException);
            }
        }

        /// <summary>
        /// Resets selections and text and collapses all four zone panels. It also disables the
        /// create button, and both branches of LoadIgniteHitList enable it again.
        /// </summary>
        private void ClearDomainControls()
        {
            cmbAssetType.SelectedIndex = 0;
            cmbTradeType.SelectedIndex = 0;
            txtName.Text = string.Empty;
            txtCreatedBy.Clear();
            cmbBidExtemeLow.SelectedIndex = 0;
            cmbBidRegLow.SelectedIndex = 0;
            cmbAskRegHigh.SelectedIndex = 0;
            cmbAskExtemeHigh.SelectedIndex = 0;
            txtBidExtemeLowF1.Text = string.Empty;
            txtBidExtemeLowF2.Text = string.Empty;
            txtBidExtemeLowF3.Text = string.Empty;
            txtBidExtemeLowF4.Text = string.Empty;
            txtBidRegLowF1.Text = string.Empty;
            txtBidRegLowF2.Text = string.Empty;
            txtBidRegLowF3.Text = string.Empty;
            txtBidRegLowF4.Text = string.Empty;
            txtAskRegHighF1.Text = string.Empty;
            txtAskRegHighF2.Text = string.Empty;
            txtAskRegHighF3.Text = string.Empty;
            txtAskRegHighF4.Text = string.Empty;
            txtAskExtemeHighF1.Text = string.Empty;
            txtAskExtemeHighF2.Text = string.Empty;
            txtAskExtemeHighF3.Text = string.Empty;
            txtAskExtemeHighF4.Text = string.Empty;
            btnCreate.IsEnabled = false;
            pnlBidExtemeLow.Visibility = Visibility.Collapsed;
            pnlBidRegLow.Visibility = Visibility.Collapsed;
            pnlAskRegHigh.Visibility = Visibility.Collapsed;
            pnlAskExtemeHigh.Visibility = Visibility.Collapsed;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (CloseHandler != null)
                CloseHandler();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    // In this preview (tunnelling) handler, Enter is marked handled while the
                    // creator text box has focus, so the box never receives that Enter key.
                    case Key.Enter: if (txtCreatedBy.IsFocused)
                            e.Handled = true; break;
                    // Escape closes the form from anywhere inside the control, through the same
                    // CloseHandler as the cancel button.
                    case Key.Escape: if (CloseHandler != null)
                            CloseHandler(); break;
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog(generalException, Exception_Log.USER_CNTRL_LAUNCHER.GetDescription());
            }

        }

        #endregion
    }
}
