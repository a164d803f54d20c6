#region References

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.ResearchDataTypes;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

#endregion

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    ///     Interaction logic for UCCurrFundamentalWat.xaml
    /// </summary>
    public partial class UCCurrFundamentalWat : UserControl
    {

        public string currentProductType = string.Empty;

        private ResearchCallBaseData selectedDetailCall = null;

        public delegate void OnUnLockHandler(string url);

        public event OnUnLockHandler OnUnLock;

        private void SendUnLockMsg()
        {
            if (OnUnLock != null)
            {
                OnUnLock.Invoke("comunnock");
            }
        }

        public MarketWatchItem FetchMarketWatchItemSimpleCall(Constants.OrderTradeType ordType)
        {
            try
            {
                int[] totalRows = gridView.GetSelectedRowHandles();
                if (totalRows.Length == 1)
                {

                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(totalRows[0]);
                            // An open call gives a market watch item only if the order side agrees
                            // with the call's direction. A closed call needs user confirmation as
                            // well. Any other status gives null.
                            if (researchCall.CallStatus.ToUpper() == Constants.WINDOW_CODE_KYA)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(researchCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(researchCall);
                                }
                                else
                                    return null;
                            }
                            if (researchCall.CallStatus.ToUpper().Trim() == Constants.WINDOW_CODE_KYC && CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed. Trade on Research Call is not permissible." + Environment.NewLine + "Do you want to continue?", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(researchCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(researchCall);
                                }
                                else
                                    return null;
                            }
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            return FetchMarketWatchItemAdvancedCall(ordType);
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger("UCCurrFundamentalWat:FetchMarketWatchItemSimpleCall(ordType):", ex);
            }
            return null;
        }

        public MarketWatchItem FetchMarketWatchItemAdvancedCall(Constants.OrderTradeType ordType)
        {
            try
            {
                if (gridControl.View.Name.Equals(gridView.Name))
                {
                    GridViewBase structure = gridControl.View as GridViewBase;
                    if (structure != null)
                    {
                        int[] totalRows = structure.GetSelectedRowHandles();
                        if (totalRows.Length == 1)
                        {
                            ResearchCallBaseData resAdvCall = (ResearchCallBaseData)gridControl.GetRow(totalRows[0]);
                            if (resAdvCall.CallStatus.ToUpper() == Constants.WINDOW_CODE_KYA)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(resAdvCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(resAdvCall);
                                }
                                else
                                    return null;
                            }
                            if (resAdvCall.CallStatus.ToUpper() == Constants.WINDOW_CODE_KYC)
                            {
                                if (CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed. Trade on Research Call is not permissible." + Environment.NewLine + "Do you want to continue?", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                {
                                    if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(resAdvCall.OrderTradeType, ordType))
                                    {
                                        return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(resAdvCall);
                                    }
                                    else
                                        return null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger("UCCurrFundamentalWat:ShowOrderWindowForAdvanceCall()::", ex);
            }
            return null;
        }

        public void PlaceOrder(BuySellType buySellType, Constants.IgOrderType ordTradeType, AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSam)
        {
            if (Constants.IsTerminalLocked)
            {
                SendUnLockMsg();
                return;
            }
            if (UserInfo.UserId == Constants.User.PELRALIX_CALL)
            {
                return;
            }
            // Orders go through only for a single selected master row, and they are skipped while
            // the terminal is locked or for the call user.
            int[] totalRows = gridView.GetSelectedRowHandles();
            if (totalRows.Length == 1)
            {
                if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                {
                    SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(totalRows[0]);
                    ResearchOrder.ResearchOrderRef.PlaceCallOrder(researchCall, buySellType, ordTradeType, isSam);
                    return;
                }
                // For advanced calls the leg last selected in a detail grid is used, which may
                // belong to a different master row than the one now selected.
                if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL && selectedDetailCall != null)
                {
                    ResearchOrder.ResearchOrderRef.PlaceCallOrder(selectedDetailCall, buySellType, ordTradeType, isSam);
                }
            }
        }
    }
}
