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
        public void ProcessSubscripUnSubscriptionForStrategyWat()
        {
            try
            {
                // Every tab's product type is subscribed or unsubscribed, then the calls as a
                // whole.
                foreach (TabItem item in ucStrategySelector.tbcTabControl.Items)
                {
                    string ProductType = ((TextBlock)((StackPanel)item.Header).Children[1]).Text;

                    PreservedEvents.Reference.RESSubUnSubsEvent(UniversalTasks.IsLocalBroadcast, ProductType);
                }
                PreservedEvents.Reference.RESSubUnSubsCall(UniversalTasks.IsLocalBroadcast);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window ProcessSubscripUnSubscriptionForStrategyWat : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the layout file existed and was restored. A missing file or an
        /// error leaves the grid unchanged.
        /// </summary>
        public static bool RestoreLayout(string ResearchLayout, GridControl grid)
        {
            bool restored = false;
            try
            {
                StringBuilder layoutFilePath = new StringBuilder().Append(Directory.GetCurrentDirectory()).Append(FoldersPath.Reference.UserFolder).Append(ResearchLayout);
                if (File.Exists(Convert.ToString(layoutFilePath)))
                {
                    grid.RestoreLayoutFromXml(Convert.ToString(layoutFilePath));
                    restored = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(LabelResource.Research_RestoreLayout, ex);
            }
            return restored;
        }

        /// <summary>
        /// Order management component and common component
        /// </summary>
        public MarketWatchItem FetchResearchData()
        {
            MarketWatchItem researchData = null;
            try
            {
                GridViewBase view = gridControl.View as GridViewBase;
                if (view == gridView)
                {
                    if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                    {
                        int ObjRoW = gridView.FocusedRowHandle;
                        if (ObjRoW >= 0)
                        {
                            var simpleResearch = (SimpleResearchCall)gridControl.GetRow(ObjRoW);

                            researchData = new MarketWatchItem();
                            researchData.EntityCode = simpleResearch.BM_EntityCode;
                            researchData.ScripCode = CommonFunctions.GetBaseAssetResearch(simpleResearch.BM_EntityCode);
                            researchData.UniqueResearchID = simpleResearch.BM_ResearchID;
                            researchData.StrategyID = simpleResearch.BM_StrategyID;
                        }
                    }
                }
                else
                {
                    var v = view;
                    if (v != null)
                    {
                        int ObjRoW = v.FocusedRowHandle;
                        if (ObjRoW >= 0)
                        {
                            var simpleResearch = (ResearchCallBaseData)gridControl.GetRow(ObjRoW);
                            researchData = new MarketWatchItem();
                            researchData.EntityCode = simpleResearch.BM_EntityCode;
                            researchData.ScripCode = CommonFunctions.GetBaseAssetResearch(simpleResearch.BM_EntityCode);
                            researchData.UniqueResearchID = simpleResearch.BM_ResearchID;
                            researchData.StrategyID = simpleResearch.BM_StrategyID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window FetchResearchData : " + ex.Message + Environment.NewLine + ex.StackTrace);
                researchData = null;
            }

            return researchData;
        }

        /// <summary>
        /// Raising Event When Order Placement
        /// </summary>
        public void ShowOrderWindowForResCall(Constants.OrderTradeType ordTradeType)
        {
            // Dealers and other users get different single-row actions for delivery calls. When
            // the selection is not exactly one row, both fall back to a generic order with no call
            // attached.
            try
            {
                if (Constants.UserTyp == Constants.User.DEALER)
                {
                    int[] ObjRow = gridView.GetSelectedRowHandles();
                    if (ObjRow.Length == 1)
                    {
                        try
                        {
                            if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                            {
                                SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(ObjRow[0]);
                                StratergyList.Reference.ActOnOrder(simpleCall, ordTradeType);
                            }
                            else if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Nifty_DerivativeID)
                            {
                                ShowOrder(ordTradeType);
                            }
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                    {
                        StratergyList.Reference.ActOnOrder(ordTradeType);
                    }
                }
                else
                {
                    int[] ObjRow = gridView.GetSelectedRowHandles();
                    if (ObjRow.Length == 1)
                    {
                        try
                        {
                            if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                            {
                                SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(ObjRow[0]);
                                StratergyList.Reference.ActOnClientOrder(simpleCall, ordTradeType);
                            }
                            else if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Nifty_DerivativeID)
                            {
                                ShowOrder(ordTradeType);
                            }
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                    {
                        StratergyList.Reference.ActOnOrder(ordTradeType);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(GlobalResources.Research_ON_CREATEORDER, ex);
            }
        }

        public void ShowOrderWindowForResCallNew(BuySellType ordTradeType)
        {
            try
            {
                // The buy/sell type is converted by name into the order trade type, so the two
                // enums must use the same member names.
                Constants.OrderTradeType ordType = Utils.Convert<Constants.OrderTradeType>(ordTradeType.ToString());
                if (Constants.UserTyp == Constants.User.DEALER)
                {
                    int[] ObjRow = gridView.GetSelectedRowHandles();
                    if (ObjRow.Length == 1)
                    {
                        try
                        {
                            if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                            {
                                SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(ObjRow[0]);
                                StratergyList.Reference.ActOnOrder(simpleCall, ordTradeType);
                            }
                            else if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Nifty_DerivativeID)
                            {
                                ShowOrder(ordType);
                            }
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                    {
                        StratergyList.Reference.ActOnOrder(ordType);
                    }
                }
                else
                {
                    int[] ObjRow = gridView.GetSelectedRowHandles();
                    if (ObjRow.Length == 1)
                    {
                        try
                        {
                            if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Delivery)
                            {
                                SimpleResearchCall simpleCall = (SimpleResearchCall)gridControl.GetRow(ObjRow[0]);
                                StratergyList.Reference.ActOnOrder(simpleCall, ordTradeType, ordType);
                            }
                            else if (CommonFunctions.GetLinkProductID(currentProductType) == CurentProducts.Research_Nifty_DerivativeID)
                            {
                                ShowOrder();
                            }
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                    {
                        StratergyList.Reference.ActOnOrder(ordType);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(GlobalResources.Research_ON_CREATEORDER, ex);
            }
        }

        /// <summary>
        /// An open call is ordered straight away. A closed call asks the user to confirm first. The
        /// parent master ID comes from the focused row, which is expected to be the selected one.
        /// </summary>
        private void ShowOrder(Constants.OrderTradeType ordTradeType)
        {
            try
            {
                if (gridControl.View.Name.Equals(gridView.Name))
                {
                    int[] ObjRoW = ((TableView)gridControl.View).GetSelectedRowHandles();

                    if (ObjRoW.Length == 1)
                    {
                        ResearchCallBaseData basecalldata = (ResearchCallBaseData)gridControl.GetRow(ObjRoW[0]);

                        if (basecalldata.BM_BSStatusLit.ToUpper() == LabelResource.Research_OPEN_CALLSTATUS)
                        {
                            AdvancedResearchCall adv = (AdvancedResearchCall)gridControl.GetRow(gridView.FocusedRowHandle);
                            OrderInfo orderInfo = StratergyList.Reference.GetOrderInfo(basecalldata, adv.BM_MasterId);
                            StratergyList.Reference.ActOnOrder(orderInfo, ordTradeType);
                        }
                        else if (basecalldata.BM_BSStatusLit.ToUpper() == LabelResource.Research_CLOSED_CALLSTATUS)
                        {
                            if (CustomMessageBox.CustomMessageBox.Show(LabelResource.Research_CLOSECALLMESSAGEBUY, Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                            {
                                AdvancedResearchCall adv = (AdvancedResearchCall)gridControl.GetRow(gridView.FocusedRowHandle);
                                OrderInfo orderInfo = StratergyList.Reference.GetOrderInfo(basecalldata, adv.BM_MasterId);
                                StratergyList.Reference.ActOnOrder(orderInfo, ordTradeType);
                            }
                        }
                    }
                    else
                    {
                        StratergyList.Reference.ActOnOrder(ordTradeType);
                    }
                }
                else
                {
                    StratergyList.Reference.ActOnOrder(ordTradeType);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(GlobalResources.Research_ONCLICKGRID, ex);
            }
        }

        /// <summary>
        /// Searches the Nifty strategy calls first and then the pair trades for the master ID,
        /// matching after trimming and ignoring case. Returns an empty string when neither has it
        /// or when an error occurs.
        /// </summary>
        public static string GetProductType(string masterID)
        {
            string productType = string.Empty;
            try
            {
                var obResCall = from objRes in CommonFunctions.GetKBSDatas().objResNiftyDerivStrategy
                                where objRes.BM_MasterId.ToUpper().Trim() == masterID.ToUpper().Trim()
                                select objRes;
                if (obResCall.Count() > 0)
                {
                    productType = obResCall.ElementAt(0).strategyProduct;
                }
                else
                {
                    productType = string.Empty;
                }
                if (string.IsNullOrEmpty(productType))
                {
                    var obResPair = from objRes in CommonFunctions.GetKBSDatas().objResNiftyPairTrading
                                    where objRes.BM_MasterId.ToUpper().Trim() == masterID.ToUpper().Trim()
                                    select objRes;
                    if (obResPair.Count() > 0)
                    {
                        productType = obResPair.ElementAt(0).strategyProduct;
                    }
                    else
                    {
                        productType = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(null, ex);
                return productType;
            }
            return productType;
        }

        /// <summary>
        /// Restores the current product's file straight into the grid, then loads every file in the
        /// layout folder into memory. Each file name without its extension becomes the key, and
        /// that key must match the product type for LoadLayout to find it.
        /// </summary>
        public void LoadStrategyWatchLayout(string layoutRoot)
        {
            FileStream fileStream = null;
            string key = string.Empty;
            string strLayoutPath = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(currentProductType))
                {
                    strLayoutPath = layoutRoot + LabelResource.Research_ResAdvanceLayoutconsider + currentProductType + LabelResource.Research_RestoreResearchLayout;
                    if (File.Exists(strLayoutPath))
                    {
                        gridControl.RestoreLayoutFromXml(strLayoutPath);
                    }
                }
                string[] layoutFilePaths = Directory.GetFiles(layoutRoot + LabelResource.Research_ResAdvanceLayoutconsider);

                foreach (string items in layoutFilePaths)
                {
                    try
                    {
                        layoutStream = null;
                        layoutStream = new MemoryStream();
                        fileStream = new FileStream(items, FileMode.Open, FileAccess.Read);
                        fileStream.CopyTo(layoutStream);
                        key = Path.GetFileNameWithoutExtension(items);
                        layoutStreams[key] = layoutStream;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Write(this, ex);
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
                GeneralEvents.Reference.Write(this, ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
    }
}
