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
    public partial class IgniteHitListGenerate
    {
        public IgniteHitListGenerate()
        {
            hitListToCreate = new IgniteHitList();
            CheckBoxList = new List<string>
            {
                IgniteConstant.BidExtemeLowDisplayName,
                IgniteConstant.BidRegLowDisplayName,
                IgniteConstant.AskExtemeHighDisplayName,
                IgniteConstant.AskRegHighDisplayName
            };
            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            try
            {
                // UpdateUI touches controls, so it must run on the dispatcher thread. When called
                // from another thread it is queued rather than run inline.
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
            lblHeader.DataContext = Global_Variables.UserName;
            cmbAssetType.ItemsSource = null;
            HashSet<IgniteAssetType> assetTypes = Ignite_Helper.GetSecurityType(Constants.LoginID, eAccessModule.IgniteHitListSecurityType);
            cmbAssetType.ItemsSource = assetTypes;
            cmbAssetType.DisplayMemberPath = "DisplayName";
            cmbAssetType.SelectedValuePath = "Value";

            cmbBidExtemeLow.ItemsSource = null;
            cmbBidRegLow.ItemsSource = null;
            cmbAskRegHigh.ItemsSource = null;
            cmbAskExtemeHigh.ItemsSource = null;

            HashSet<IgniteHLColorType> DisplayColorList = Ignite_HitList_Helper.GetHLDisplayColor(Constants.LoginID);
            // Bid bands offer colours with value 0 or 1 and ask bands offer 0 or 2. These are lazy
            // queries over the same set, re-evaluated each time they are enumerated.
            cmbBidExtemeLow.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 1);
            cmbAskExtemeHigh.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 2);
            cmbBidRegLow.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 1);
            cmbAskRegHigh.ItemsSource = DisplayColorList.Where(SC => SC.ZoneType == 0 || SC.ZoneType == 2);

            cmbBidExtemeLow.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
            cmbAskExtemeHigh.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
            cmbBidRegLow.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
            cmbAskRegHigh.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();

            cmbBidExtemeLow.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            cmbAskExtemeHigh.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            cmbBidRegLow.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            cmbAskRegHigh.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();

            // Index 0 preselects the first entry so that SelectedValue is set even on a fresh
            // dialog.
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
            try
            {
                // Clearing first hides every band panel. CheckValid then shows only those bands
                // that have a detail row.
                ClearDomainControls();

                cmbTradeType.ItemsSource = null;
                HashSet<IgniteHitListTradeType> hashSetTrnType = Ignite_HitList_Helper.GetGenericTranType(Constants.LoginID);

                // This replaces the object built in the constructor. All later edits and requests
                // use the loaded hit list.
                hitListToCreate = Ignite_HitList_Helper.GetHitListDetail(inParams);
                transCode = Ignite_HitList_Helper.GetTransCode(inParams);

                txtName.Text = hitListToCreate.Name;
                cmbAssetType.SelectedValue = hitListToCreate.AssetID;
                txtDescription.Text = hitListToCreate.Description;
                CheckValid(hitListToCreate.HitListDetail);
                // Query edits an existing hit list. The trade type is locked and the stored
                // creator is shown.
                if (transCode == TradeRequestTranCode.IgniteHitListTradeQuery)
                {
                    txtCreatedBy.Clear();
                    hitListToCreate.ModifiedBy = Constants.ClientId;

                    cmbTradeType.IsEnabled = false;

                    btnCreate.IsEnabled = true;
                    btnCreate.Content = Button_Name.REQUEST.GetDescription();
                    txtCreatedBy.Text = hitListToCreate.CreatedBy;
                }
                else
                {
                    // Any other code is treated as a new hit list. The creator, client and
                    // modifier are stamped from the current session.
                    hitListToCreate.CreatedBy = Global_Variables.UserName;
                    txtCreatedBy.Clear();
                    hitListToCreate.ClientID = Constants.ClientId;
                    hitListToCreate.ModifiedBy = Constants.ClientId;

                    List<IgniteHitListTradeType> HitListTranTypeList = Ignite_HitList_Helper.GetHLTradeType(Constants.LoginID, hitListToCreate.HitListType, hitListToCreate.Name);
                    // Extra trade types for this hit list are merged into the generic set. Because
                    // it is a HashSet, duplicates are merged only when the type's equality treats
                    // them as equal.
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

                    // The colour choices are reset to the first entry, replacing any colour that
                    // CheckValid set from the loaded details.
                    cmbBidExtemeLow.SelectedIndex = 0;
                    cmbAskExtemeHigh.SelectedIndex = 0;
                    cmbBidRegLow.SelectedIndex = 0;
                    cmbAskRegHigh.SelectedIndex = 0;
                }
                // ItemsSource is assigned before SelectedValue so that the value can match an
                // item.
                cmbTradeType.ItemsSource = hashSetTrnType;
                cmbTradeType.SelectedValue = hitListToCreate.TransType;

                cmbTradeType.DisplayMemberPath = Ignite_HitList_Values.DisplayName.GetDescription();
                cmbTradeType.SelectedValuePath = Ignite_HitList_Values.Value.GetDescription();
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.RaiseLog("IgniteHitListGenerate.LoadIgniteHitList", generalException);
            }
        }

        private void CheckValid(ObservableCollectionEx<IgniteHitListDetail> list)
        {
            try
            {
                // Display names that match no band are ignored, and a later row with the same name
                // overwrites an earlier one.
                for (int i = 0; i < list.Count; i++)
                {
                    switch (list[i].DisplayName)
                    {
                        case IgniteConstant.BidExtemeLowDisplayName:
                            {
                                pnlBidExtemeLow.Visibility = Visibility.Visible;
                                txtBidExtemeLowF1.Text = list[i].F1Value.ToString();
                                txtBidExtemeLowF2.Text = list[i].F2Value.ToString();
                                txtBidExtemeLowF3.Text = list[i].F3Value;
                                txtBidExtemeLowF4.Text = list[i].F4Value;
                                cmbBidExtemeLow.SelectedValue = list[i].DisplayColor;
                            }
                            break;
                        case IgniteConstant.BidRegLowDisplayName:
                            {
                                pnlBidRegLow.Visibility = Visibility.Visible;
                                txtBidRegLowF1.Text = list[i].F1Value.ToString();
                                txtBidRegLowF2.Text = list[i].F2Value.ToString();
                                cmbBidRegLow.SelectedValue = list[i].DisplayColor;
                                txtBidRegLowF3.Text = list[i].F3Value;
                                txtBidRegLowF4.Text = list[i].F4Value;
                            }
                            break;
                        case IgniteConstant.AskExtemeHighDisplayName:
                            {
                                pnlAskExtemeHigh.Visibility = Visibility.Visible;
                                txtAskExtemeHighF1.Text = list[i].F1Value.ToString();
                                txtAskExtemeHighF2.Text = list[i].F2Value.ToString();
                                cmbAskExtemeHigh.SelectedValue = list[i].DisplayColor;
                                txtAskExtemeHighF3.Text = list[i].F3Value;
                                txtAskExtemeHighF4.Text = list[i].F4Value;
                            }
                            break;
                        case IgniteConstant.AskRegHighDisplayName:
                            {
                                pnlAskRegHigh.Visibility = Visibility.Visible;
                                txtAskRegHighF1.Text = list[i].F1Value.ToString();
                                txtAskRegHighF2.Text = list[i].F2Value.ToString();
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
    }
}
