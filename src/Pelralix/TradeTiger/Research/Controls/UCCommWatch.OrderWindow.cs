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
        /// <summary>
        /// Unsubscribes CommWatch feeds for every product tab, then resubscribes once. The order
        /// matters: the resubscribe must follow all unsubscribes.
        /// </summary>
        public void ProcessSubscripUnSubscriptionForCommWat()
        {
            try
            {
                foreach (var selectedItem in cmnControlSelector.tbcMarketInfo.Items)
                {
                    // The product type is the text of the second child of the tab header's
                    // StackPanel. It throws if a header has a different shape.
                    var productType =
                     ((TextBlock)((StackPanel)((TabItem)selectedItem).Header).Children[1]).Text;
                    DataProvider.Reference.UnsubscribeCommWatchScript("CommWatch", productType);
                }
                DataProvider.Reference.ReSubscribeCommWatchScript("CommWatch");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|ProcessSubscripUnSubscriptionForCommWat|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Places an order from the single selected sub-call on the main view. ActedOn calls need a
        /// Yes from the user. Any other selection count, or another view, opens a blank order of
        /// the given type.
        /// </summary>
        private void ProceedOrderWindow(Constants.OrderTradeType ordTradeType)
        {
            try
            {
                if (string.Equals(gridControl.View.Name, gridView.Name))
                {
                    GridViewBase gView = gridControl.View as GridViewBase;
                    if (gView != null)
                    {
                        int[] selectedRows = gView.GetSelectedRowHandles();
                        if (selectedRows.Length == 1)
                        {
                            var researchCall = (ResearchCallBaseData)gridControl.GetRow(selectedRows[0]);
                            if (researchCall.CallStatus.ToUpper() == ExchangeConstants.Open)
                            {
                                // The parent CallID comes from the focused row, which can differ
                                // from the selected row when several rows are involved.
                                var parentCall = (AdvancedResearchCall)gridControl.GetRow(gridView.FocusedRowHandle);
                                OrderInfo orderInfo = WindowManager.windowManager.FetchOrderInfo(researchCall, parentCall.CallID);
                                WindowManager.windowManager.SendOrder(orderInfo, ordTradeType);
                            }
                            else if (researchCall.CallStatus.ToUpper() == ExchangeConstants.ActedOn)
                            {
                                if (ShowAlreadyActedOnMessage() == CustomMessageBoxControl.MessageBoxResult.Yes)
                                {
                                    var parentCall = (AdvancedResearchCall)gridControl.GetRow(gridView.FocusedRowHandle);
                                    OrderInfo orderInfo = WindowManager.windowManager.FetchOrderInfo(researchCall, parentCall.CallID);
                                    WindowManager.windowManager.SendOrder(orderInfo, ordTradeType);
                                }
                            }
                        }
                        else
                        {
                            WindowManager.windowManager.SendOrder(ordTradeType);
                        }
                    }
                }
                else
                {
                    WindowManager.windowManager.SendOrder(ordTradeType);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|ProceedOrderWindow|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        /// <summary>
        /// Restores the current product's saved layout from disk, then loads every file in the
        /// CommWatch folder into the in-memory cache. Each file is keyed by its name without
        /// extension, so the key matches the product the tab uses later in RestoreColumnLayout.
        /// </summary>
        public void LoadCommWatchLayout(string layoutRoot)
        {
            FileStream fileStream = null;
            string productType = string.Empty;
            string layoutPath = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(currentProductType))
                {
                    // The folder name is appended with a backslash, so layoutRoot is expected to
                    // end with a separator.
                    layoutPath = layoutRoot + "CommWatch\\" + currentProductType + Constants.SaveResAdvCommLayoutPath;
                    if (File.Exists(layoutPath))
                    {
                        gridControl.RestoreLayoutFromXml(layoutPath);
                    }
                }
                foreach (string layoutFile in Directory.GetFiles(layoutRoot + "CommWatch\\"))
                {
                    try
                    {
                        oMemoryStream = CommonFunctions.CreateMemoryStream();
                        fileStream = new FileStream(layoutFile, FileMode.Open, FileAccess.Read);
                        fileStream.CopyTo(oMemoryStream);
                        // For a file named "Intraday.xml", the cache key becomes "Intraday".
                        productType = Path.GetFileNameWithoutExtension(layoutFile);
                        _layoutStreamlist[productType] = oMemoryStream;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.OnWriteToFile(this, ex);
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Dealers send simple calls through SendOrder; other users go through
        /// SendOrderFromResearchCall. Advanced calls use ProceedOrderWindow in both cases. Without
        /// exactly one selected row, a blank order of that type opens.
        /// </summary>
        public void ShowOrderWindowForResCall(Constants.OrderTradeType ordTradeType)
        {
            try
            {
                if (Constants.BOUser == Constants.User.Dealer)
                {
                    int[] selectedRows = gridView.GetSelectedRowHandles();
                    if (selectedRows.Length == 1)
                    {
                        try
                        {
                            if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                            {
                                SimpleResearchCall simpleResearchCall =
                                    (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                                WindowManager.windowManager.SendOrder(simpleResearchCall, ordTradeType);
                            }
                            else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                            {
                                ProceedOrderWindow(ordTradeType);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        WindowManager.windowManager.SendOrder(ordTradeType);
                    }
                }
                else
                {
                    int[] selectedRows = gridView.GetSelectedRowHandles();
                    if (selectedRows.Length == 1)
                    {
                        try
                        {
                            if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                            {
                                SimpleResearchCall simpleResearchCall =
                                    (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                                WindowManager.windowManager.SendOrderFromResearchCall(simpleResearchCall, ordTradeType);
                            }
                            else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                            {
                                ProceedOrderWindow(ordTradeType);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        WindowManager.windowManager.SendOrder(ordTradeType);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWriteToFile(this, "|ShowOrderWindowForResCall|" + ex.StackTrace + "|" + ex.Message);
            }
        }

        public void ShowOrderWindowForResCallNew(BuySellType ordTradeType)
        {
            try
            {
                var orderTradeType = Constants.GetOrderType(ordTradeType.ToString());
                if (Constants.BOUser == Constants.User.Dealer)
                {
                    int[] selectedRows = gridView.GetSelectedRowHandles();
                    if (selectedRows.Length == 1)
                    {
                        try
                        {
                            if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                            {
                                SimpleResearchCall simpleResearchCall =
                                    (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                                WindowManager.windowManager.SendOrder(simpleResearchCall, ordTradeType);
                            }
                            else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                            {
                                ProceedOrderWindow(orderTradeType);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        WindowManager.windowManager.SendOrder(orderTradeType);
                    }
                }
                else
                {
                    int[] selectedRows = gridView.GetSelectedRowHandles();
                    if (selectedRows.Length == 1)
                    {
                        try
                        {
                            if (Constants.GetCallType(currentProductType) == Constants.SIMPLECALL)
                            {
                                SimpleResearchCall simpleResearchCall =
                                    (SimpleResearchCall)gridControl.GetRow(selectedRows[0]);
                                WindowManager.windowManager.SendOrder(simpleResearchCall, ordTradeType,
                                                                      orderTradeType);
                            }
                            else if (Constants.GetCallType(currentProductType) == Constants.ADVANCEDCALL)
                            {
                                ProceedOrderWindow(orderTradeType);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        WindowManager.windowManager.SendOrder(orderTradeType);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnWriteToFile("UCCommWatch", exception);
            }
        }
    }
}
