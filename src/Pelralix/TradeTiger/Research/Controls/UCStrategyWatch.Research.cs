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
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCStrategyWatch : System.Windows.Controls.UserControl
    {

        private ResearchCallBaseData selectedResearchCall;

        public string currentProductType = string.Empty;

        public delegate void OnUnLockHandler(string url);

        public event OnUnLockHandler OnUnLock;

        private void RaiseUnLock()
        {
            if (OnUnLock != null)
            {
                OnUnLock("Trade Research Combi");
            }
        }

        /// <summary>
        /// Returns an item only for an open call whose action status allows this order type, or for
        /// a closed call the user chose to go on with. Every other case returns null.
        /// </summary>
        public MarketWatchItem FetchMarketWatchItemSimpleCall(Constants.OrderTradeType ordType)
        {
            try
            {
                int[] ObjRow = gridView.GetSelectedRowHandles();
                if (ObjRow.Length == 1)
                {
                    try
                    {
                        if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                        {
                            SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(ObjRow[0]);
                            if (simpleCall.CallStatus.ToUpper() == Constants.EXEC_STATUS_R)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(simpleCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(simpleCall);
                                }
                                return null;
                            }
                            if (simpleCall.CallStatus.ToUpper().Trim() == Constants.EXEC_STATUS_N
                                && CustomMessageBox.CustomMessageBox.Show(LabelResource.Research_CLOSECALLMESSAGEBUY, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(simpleCall.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(simpleCall);
                                }
                                return null;
                            }
                        }
                        else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                        {
                            return this.FetchMarketWatchItemAdvancedCall(ordType);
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
                GeneralEvents.Reference.Write("UCStrategyWatch:FetchMarketWatchItemSimpleCall", ex);
            }
            return null;
        }

        public MarketWatchItem FetchMarketWatchItemAdvancedCall(Constants.OrderTradeType ordType)
        {
            try
            {
                // Works only while the main grid still uses gridView. For closed calls the user is
                // asked before the order check.
                if (gridControl.View.Name.Equals(gridView.Name))
                {
                    GridViewBase view = gridControl.View as GridViewBase;
                    if (view != null)
                    {
                        int[] ObjRoW = view.GetSelectedRowHandles();
                        if (ObjRoW.Length == 1)
                        {
                            ResearchCallBaseData basecalldata = (ResearchCallBaseData)gridControl.GetRow(ObjRoW[0]);
                            if (basecalldata.CallStatus.ToUpper() == Constants.EXEC_STATUS_R)
                            {
                                if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(basecalldata.OrderTradeType, ordType))
                                {
                                    return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(basecalldata);
                                }
                                return null;
                            }
                            if (basecalldata.CallStatus.ToUpper() == Constants.EXEC_STATUS_N)
                            {
                                if (CustomMessageBox.CustomMessageBox.Show(LabelResource.Research_CLOSECALLMESSAGEBUY, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                {
                                    if (ResearchOrder.ResearchOrderRef.IsOrderAllowed(basecalldata.OrderTradeType, ordType))
                                    {
                                        return ResearchOrder.ResearchOrderRef.CreateMarketWatchItem(basecalldata);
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
                GeneralEvents.Reference.Write("UCStrategyWatch:FetchMarketWatchItemAdvancedCall", ex);
            }
            return null;
        }

        /// <summary>
        /// Nothing happens on a locked terminal, which asks for unlock instead, or for research
        /// accounts. Exactly one main-grid row must be selected. Derivative orders use the last
        /// detail leg remembered by SetRESData.
        /// </summary>
        public void PlaceOrder(BuySellType buySellType, Constants.IgOrderType ordTradeType,
            AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSam)
        {
            if (Constants.IsTerminalLocked)
            {
                RaiseUnLock();
                return;
            }

            // Research accounts cannot place orders from here.
            if (UserInfo.UserId == Constants.User.RESEARCHACCOUNT)
                return;

            int[] ObjRoW = gridView.GetSelectedRowHandles();
            if (ObjRoW.Length == 1)
            {
                if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                {
                    SimpleResearchCall call = (SimpleResearchCall)gridControl.GetRow(ObjRoW[0]);
                    ResearchOrder.ResearchOrderRef.PlaceCallOrder(call, buySellType, ordTradeType, isSam);
                    return;
                }
                if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL && selectedResearchCall != null)
                {
                    ResearchOrder.ResearchOrderRef.PlaceCallOrder(selectedResearchCall, buySellType, ordTradeType, isSam);
                }
            }
        }
    }
}
