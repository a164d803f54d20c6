using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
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
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.Tools;
using CustomMessageBoxControl = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;


namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCCommWatch
    {

        private ResearchCallBaseData _currentResearchRowObj;

        public delegate void OnUnLockHandler(string url);

        public string currentProductType = string.Empty;

        public event OnUnLockHandler OnUnLock;

        /// <summary>
        /// Raised with the act-on-call name, so the host can release its lock state when the action
        /// is aborted.
        /// </summary>
        private void NotifyProcessingComplete()
        {
            if (OnUnLock != null)
                OnUnLock("mnuItemActOnCall_Click");
        }

        private static CustomMessageBoxControl.MessageBoxResult ShowAlreadyActedOnMessage()
        {
            return CustomMessageBoxControl.Show("This call is already acted on. Do you want to proceed?",
                Constants.MessageBoxTitle,
                CustomMessageBoxControl.MessageBoxButton.YesNo,
                CustomMessageBoxControl.MessageBoxIcon.Information,
                CustomMessageBoxControl.SetButtonFocus.None);
        }

        /// <summary>
        /// Returns a watch item only when the order type is allowed for the call's mode. OPEN
        /// proceeds directly; ActedOn needs confirmation. Any other status returns null.
        /// </summary>
        public MarketWatchItem FetchMarketWatchItemSimpleCall(Constants.OrderTradeType ordType)
        {
            try
            {
                int[] activeRows = gridView.GetSelectedRowHandles();

                if (activeRows.Length == 1)
                {
                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            var activeResearchCall = (SimpleResearchCall)gridControl.GetRow(activeRows[0]);
                            if (activeResearchCall.Status.ToUpper() == Constants.EXEC_STATUS_R)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(activeResearchCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(activeResearchCall);
                                }
                                return null;
                            }
                            if (activeResearchCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N &&
                                ShowAlreadyActedOnMessage() == CustomMessageBoxControl.MessageBoxResult.Yes)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(activeResearchCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(activeResearchCall);
                                }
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
                GeneralEvents.Reference.OnWriteToFile("UCCommWatch", ex);
            }
            return null;
        }

        public MarketWatchItem FetchMarketWatchItemAdvancedCall(Constants.OrderTradeType ordType)
        {
            try
            {
                if (string.Equals(gridControl.View.Name, gridView.Name))
                {
                    GridViewBase gView = gridControl.View as GridViewBase;
                    if (gView != null)
                    {
                        int[] activeRows = gView.GetSelectedRowHandles();
                        if (activeRows.Length == 1)
                        {
                            var activeResearchCall = (ResearchCallBaseData)gridControl.GetRow(activeRows[0]);
                            if (activeResearchCall.CallStatus.ToUpper() == Constants.EXEC_STATUS_R)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(activeResearchCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(activeResearchCall);
                                }
                                return null;
                            }
                            if (activeResearchCall.CallStatus.ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                if (ShowAlreadyActedOnMessage() == CustomMessageBoxControl.MessageBoxResult.Yes)
                                {
                                    if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(activeResearchCall.OrderTradeType, ordType))
                                    {
                                        return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(activeResearchCall);
                                    }
                                    return null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile("UCCommWatch|FetchMarketWatchItemAdvancedCall", ex);
            }
            return null;
        }

        /// <summary>
        /// Locked terminals and reporting users never place orders. Advanced calls use the cached
        /// detail row, so nothing is sent until a detail row was clicked or keyed.
        /// </summary>
        public void PlaceOrder(BuySellType buySellType, Constants.IgOrderType ordTradeType, AdvOrderType advOrdType,
                               ProductType pType, bool isIgnite, bool isSam)
        {
            if (Constants.IsTerminalLocked)
            {
                NotifyProcessingComplete();
                return;
            }
            if (UserInfo.UserId == Constants.User.Reporting)
                return;
            int[] activeRows = gridView.GetSelectedRowHandles();
            if (activeRows.Length == 1)
            {
                if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                {
                    var simpleResearchCall = (SimpleResearchCall)gridControl.GetRow(activeRows[0]);
                    ResearchOrder.ResearchOrderRef.PlaceCallOrder(simpleResearchCall, buySellType, ordTradeType, isSam);
                    return;
                }
                if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL && _currentResearchRowObj != null)
                {
                    ResearchOrder.ResearchOrderRef.PlaceCallOrder(_currentResearchRowObj, buySellType, ordTradeType, isSam);
                }
            }
        }
    }
}
