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
    public partial class UCCurrFundamentalWat
    {
        /// <summary>
        /// Returns the focused row as a market watch item, or null if no row is focused or reading
        /// the row fails.
        /// </summary>
        public MarketWatchItem FetchResearchData()
        {
            MarketWatchItem mwItem = null;
            try
            {
                GridViewBase currentView = gridControl.View as GridViewBase;
                // Compared by reference to tell the master table view apart from any view that has
                // replaced it.
                if (((object)currentView) == ((object)gridView))
                {
                    if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLGENERIC.ToUpper())
                    {
                        int rowHandle = gridView.FocusedRowHandle;
                        if (rowHandle >= 0)
                        {
                            SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(rowHandle);
                            mwItem = new MarketWatchItem();
                            mwItem.Symbol = researchCall.ProductName;
                            mwItem.FilterString = GenericResearchSubscriptionKeyGenerator.GenerateKey(researchCall.ProductName);
                            mwItem.UniqueId = researchCall.UniqueId;
                            mwItem.Product = researchCall.MarketWatchProduct;
                        }
                    }
                }
                else
                {
                    GridViewBase tableView = currentView;
                    if (tableView != null)
                    {
                        int rowHandle = tableView.FocusedRowHandle;
                        if (rowHandle >= 0)
                        {
                            ResearchCallBaseData resGenericCall = (ResearchCallBaseData)gridControl.GetRow(rowHandle);
                            mwItem = new MarketWatchItem();
                            mwItem.Symbol = resGenericCall.GetProductName();
                            mwItem.FilterString = GenericResearchSubscriptionKeyGenerator.GenerateKey(resGenericCall.GetProductName());
                            mwItem.UniqueId = resGenericCall.GetUniqueId();
                            mwItem.Product = resGenericCall.GetMarketWatchProduct();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:FetchResearchData():" + ex.Message + "<StackTrace>" + ex.StackTrace);
                mwItem = null;
            }
            return mwItem;
        }

        public void ShowOrderWindowForResCall(Constants.OrderTradeType ordTradeType)
        {
            try
            {
                // The dealer and non-dealer branches run the same steps; a single selected row
                // gives a call-specific window, any other selection count a plain one.
                if (Constants.WorkingUser == Constants.User.DEALER)
                {
                    int[] totalRows = gridView.GetSelectedRowHandles();
                    if (totalRows.Length == 1)
                    {
                        try
                        {
                            if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLGENERIC.ToUpper())
                            {
                                SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(totalRows[0]);
                                StrategyWatch.Reference.ShowOrderWindow(researchCall, ordTradeType);
                            }
                            else if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLPMS.ToUpper())
                            {
                                ShowOrderWindowForAdvanceCall(ordTradeType);
                            }
                            // Any failure in the call-specific path returns silently with no
                            // fallback window.
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                        StrategyWatch.Reference.ShowOrderWindow(ordTradeType);
                }
                else
                {
                    int[] totalRows = gridView.GetSelectedRowHandles();
                    if (totalRows.Length == 1)
                    {
                        try
                        {
                            if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLGENERIC.ToUpper())
                            {
                                SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(totalRows[0]);
                                StrategyWatch.Reference.ShowOrderWindow(researchCall, ordTradeType);
                            }
                            else if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLPMS.ToUpper())
                            {
                                ShowOrderWindowForAdvanceCall(ordTradeType);
                            }
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                        StrategyWatch.Reference.ShowOrderWindow(ordTradeType);

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger("UCCurrFundamentalWat:ShowOrderWindowForResCall(ordType):", ex);
            }
        }

        public void ShowOrderWindowForResCallNew(BuySellType ordTradeType)
        {
            try
            {
                Constants.OrderTradeType ordType = Utility.GetOrderTradeType(ordTradeType.ToString());
                if (Constants.WorkingUser == Constants.User.DEALER)
                {
                    int[] totalRows = gridView.GetSelectedRowHandles();
                    if (totalRows.Length == 1)
                    {
                        try
                        {
                            if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLGENERIC.ToUpper())
                            {
                                SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(totalRows[0]);
                                StrategyWatch.Reference.ShowOrderWindow(researchCall, ordTradeType);
                            }
                            else if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLPMS.ToUpper())
                            {
                                ShowOrderWindowForAdvanceCall(ordType);
                            }
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                        StrategyWatch.Reference.ShowOrderWindow(ordType);
                }
                else
                {
                    int[] totalRows = gridView.GetSelectedRowHandles();
                    if (totalRows.Length == 1)
                    {
                        try
                        {
                            if (currentProductType.ToUpper() == ProductConstants.PRODUCT_DERIVATIVES_ADVCALLGENERIC.ToUpper())
                            {
                                SimpleResearchCall researchCall = (SimpleResearchCall)gridControl.GetRow(totalRows[0]);
                                // For non-dealers only the generic product gets a call-specific
                                // window; for other products with one row selected nothing opens.
                                StrategyWatch.Reference.ShowOrderWindow(researchCall, ordTradeType, ordType);
                            }
                            return;
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                        StrategyWatch.Reference.ShowOrderWindow(ordType);

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger("UCCurrFundamentalWat:ShowOrderWindowForResCall(ordType):", ex);
            }
        }

        private void ShowOrderWindowForAdvanceCall(Constants.OrderTradeType e)
        {
            try
            {
                // The order is built from the master grid only while its current view is gridView;
                // otherwise a plain order window opens without research context.
                if (gridControl.View.Name.Equals(gridView.Name))
                {
                    int[] totalRows = ((TableView)gridControl.View).GetSelectedRowHandles();

                    if (totalRows.Length == 1)
                    {
                        ResearchCallBaseData resAdvCall = (ResearchCallBaseData)gridControl.GetRow(totalRows[0]);
                        if (resAdvCall.ResearchStatus.ToUpper() == Constants.WINDOW_CODE_KYA)
                        {
                            // The master ID comes from the focused row, which may differ from the
                            // selected row used for resAdvCall.
                            AdvancedResearchCall call = (AdvancedResearchCall)gridControl.GetRow(gridView.FocusedRowHandle);
                            OrderInfo info = StrategyWatch.Reference.CreateOrderInfoForAdvanceCall(resAdvCall, call.MasterID);
                            StrategyWatch.Reference.ShowOrderWindow(info, e);
                        }
                        else if (resAdvCall.ResearchStatus.ToUpper() == Constants.WINDOW_CODE_KYC)
                        {
                            // A closed call still opens the order window, but only after the user
                            // confirms; the default button is No.
                            if (CustomMessageBox.CustomMessageBox.Show("Selected scrip is already closed. Trade on Research Call is not permissible." + Environment.NewLine + "Do you want to continue?", DBOperations.GetErrTitleStr(), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            {
                                AdvancedResearchCall call = (AdvancedResearchCall)gridControl.GetRow(gridView.FocusedRowHandle);
                                OrderInfo info = StrategyWatch.Reference.CreateOrderInfoForAdvanceCall(resAdvCall, call.MasterID);
                                StrategyWatch.Reference.ShowOrderWindow(info, e);
                            }
                        }
                    }
                    else
                        StrategyWatch.Reference.ShowOrderWindow(e);
                }
                else
                    StrategyWatch.Reference.ShowOrderWindow(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger("UCCurrFundamentalWat:ShowOrderWindowForAdvanceCall()::", ex);
            }
        }

        /// <summary>
        /// Finds the product type by master ID, searching option strategies first and
        /// cross-currency calls only if no product type was found there. Returns empty when neither
        /// has one; a null masterID throws and also returns empty.
        /// </summary>
        public static string GetProductType(string masterID)
        {
            string productType = string.Empty;
            try
            {
                IEnumerable<AdvancedResearchCall> advCall = from res in DataBaseCache.Reference.objOptionStrategy where res.MasterID.ToUpper().Trim() == masterID.ToUpper().Trim() select res;
                if (advCall.Count() > 0)
                {
                    productType = advCall.ElementAt(0).ProductType;
                }
                else
                {
                    productType = string.Empty;
                }
                if (string.IsNullOrWhiteSpace(productType))
                {
                    IEnumerable<AdvancedResearchCall> crossCall = from res in DataBaseCache.Reference.objCrossCurrency where res.MasterID.ToUpper().Trim() == masterID.ToUpper().Trim() select res;
                    if (crossCall.Count() > 0)
                    {
                        productType = crossCall.ElementAt(0).ProductType;
                    }
                    else
                    {
                        productType = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogger(null, ex);
                return productType;
            }
            return productType;
        }

        /// <summary>
        /// Subscribes every product tab under the "CurrFundWat" key, then lets the cache process
        /// unsubscriptions for that key.
        /// </summary>
        public void ProcessSubscripUnSubscriptionForCurrFundWat()
        {
            try
            {
                foreach (TabItem tab in ucCurrFundSelector.tbcTabControl.Items)
                {
                    string productType = ((TextBlock)((StackPanel)tab.Header).Children[1]).Text;
                    DataBaseCache.Reference.ProcessSubscription("CurrFundWat", productType);
                }
                DataBaseCache.Reference.ProcessUnSubscription("CurrFundWat");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnInfoLogger(this, "UCCurrFundamentalWat:ProcessSubscripUnSubscriptionForCurrFundWat():" + ex.Message + "<StackTrace>" + ex.StackTrace);
            }
        }
    }
}
