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
                        if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                        {
                            SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(ObjRow[0]);
                            if (simpleCall.ISM_CallStatus.ToUpper() == LabelResource.Research_OPEN_CALLSTATUS)
                            {
                                if (StratergyList.Reference.IsOrderAllowed(simpleCall.ISM_ActionStatus.ToLower(), ordType))
                                {
                                    return StratergyList.Reference.GetMarketWatchItem(simpleCall);
                                }
                                return null;
                            }
                            if (simpleCall.BM_BSStatusLit.ToUpper().Trim() == LabelResource.Research_CLOSED_CALLSTATUS
                                && CustomMessageBox.CustomMessageBox.Show(LabelResource.Research_CLOSECALLMESSAGEBUY, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            {
                                if (StratergyList.Reference.IsOrderAllowed(simpleCall.ISM_ActionStatus.ToLower(), ordType))
                                {
                                    return StratergyList.Reference.GetMarketWatchItem(simpleCall);
                                }
                                return null;
                            }
                        }
                        else if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Nifty_DerivativeID)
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
                GeneralEvents.Reference.Write(GlobalResources.Research_ON_CREATEORDER, ex);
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
                            if (basecalldata.BM_BSStatusLit.ToUpper() == LabelResource.Research_OPEN_CALLSTATUS)
                            {
                                if (StratergyList.Reference.IsOrderAllowed(basecalldata.ISM_ActionStatus.ToLower(), ordType))
                                {
                                    return StratergyList.Reference.GetMarketWatchItem(basecalldata);
                                }
                                return null;
                            }
                            if (basecalldata.BM_BSStatusLit.ToUpper() == LabelResource.Research_CLOSED_CALLSTATUS)
                            {
                                if (CustomMessageBox.CustomMessageBox.Show(LabelResource.Research_CLOSECALLMESSAGEBUY, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                {
                                    if (StratergyList.Reference.IsOrderAllowed(basecalldata.ISM_ActionStatus.ToLower(), ordType))
                                    {
                                        return StratergyList.Reference.GetMarketWatchItem(basecalldata);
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
                GeneralEvents.Reference.Write(GlobalResources.Research_ONCLICKGRID, ex);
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
                if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                {
                    SimpleResearchCall call = (SimpleResearchCall)gridControl.GetRow(ObjRoW[0]);
                    BasicDetailsOfCall basicCall = StratergyList.Reference.GetOrderDetails(call, buySellType);
                    StratergyList.Reference.ShowOrderDetailsHoldings(basicCall, buySellType, ordTradeType,
                        advOrdType, pType, isIgnite, isSam);
                    return;
                }
                if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Nifty_DerivativeID && selectedResearchCall != null)
                {
                    BasicDetailsOfCall basicCall = StratergyList.Reference.GetOrderDetails(selectedResearchCall, buySellType);
                    StratergyList.Reference.ShowOrderDetailsHoldings(basicCall, buySellType, ordTradeType,
                        advOrdType, pType, isIgnite, isSam);
                }
            }
        }
    }
}
