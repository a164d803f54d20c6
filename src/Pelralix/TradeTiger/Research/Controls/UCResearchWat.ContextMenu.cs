/*
 * Handles the context-menu commands of the research grids: updating a call, acting on a call,
 * adding scrips and exporting the grid to a file. Each click handler walks from the clicked
 * MenuItem to its parent ContextMenu, and from that menu's PlacementTarget to the GridControl it
 * was opened on. Selected row handles come from that grid's TableView when the grid is named
 * "AdvanceResMid" and from gridView otherwise. The field currentProductType decides how a row is
 * read and which call object is built. MaxOrderItemLimitReached gates updates of simple calls, and
 * Clear_FilterButton re-applies button looks after an export restores the saved layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using Xceed.Zip;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Interaction logic for UCResearchWat.xaml
    /// </summary>
    public partial class UCResearchWat : UserControl
    {
        /// <summary>
        /// Builds an AdvancedResearchCall from the single selected row and hands it to
        /// RaiseUpdateCall. When zero or several rows are selected, or the product type is not one
        /// of the three tested, nothing is raised. Any exception is reported through GeneralEvents
        /// with the RESEARCH002 text instead of being rethrown.
        /// </summary>
        private void mnuItemUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ti.VisibleRowCount == 0)
                {
                    return;
                }
                MenuItem mnu = sender as MenuItem;

                if (mnu == null)
                {
                    return;
                }

                // The menu item's Parent is the ContextMenu, and its PlacementTarget is the
                // element the menu was opened on. If any link in this chain is missing, the
                // handler ends without a message.
                ContextMenu contextMenu = mnu.Parent as ContextMenu;

                if (contextMenu == null)
                {
                    return;
                }
                GridControl gridCon = contextMenu.PlacementTarget as GridControl;
                if (gridCon == null)
                {
                    return;
                }
                int[] rowHandles = { };
                // The AdvanceResMid grid keeps its own TableView selection, so its handles come
                // from that view; every other grid uses the gridView selection.
                if (gridCon.Name == "AdvanceResMid")
                {
                    rowHandles = ((gridCon.View) as TableView).SelectedRowHandles;
                }
                else
                {
                    rowHandles = gridView.SelectedRowHandles;
                }


                // Starts as a default call. A simple row whose product type is neither INTRADAY
                // nor SMART TRADE IDEAS, or an advanced lookup with no match, still reaches
                // RaiseUpdateCall with this default object.
                AdvancedResearchCall selectedItem = new AdvancedResearchCall();
                if (rowHandles.Length == 1)
                {
                    if (currentProductType == "IntraDaySimple")
                    {
                        // Simple rows are read through ti and cast directly, so a row of another
                        // type throws and ends in the catch.
                        SimpleResearchCall ResearchCall = (SimpleResearchCall)ti.GetRow(rowHandles[0]);
                        // Refuses the update with the RESEARCH001 notice when the order's count
                        // limit is reached or cannot be judged.
                        if (MaxOrderItemLimitReached(ResearchCall.OrderNumber, ResearchCall.OrderItemNumber))
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show("", LanguageManager.Reference.GetValue("RESEARCH001"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                        else
                        {
                            // Product type is compared upper-cased and trimmed, so " intraday "
                            // matches INTRADAY.
                            if (ResearchCall.ProductType.ToUpper().Trim() == "INTRADAY")
                            {
                                selectedItem = new AdvancedResearchCall(ResearchCall);
                            }
                            else if (ResearchCall.ProductType.ToUpper().Trim() == "SMART TRADE IDEAS")
                            {
                                // Calls of this product type cannot be updated; the error notice
                                // is shown and nothing is raised.
                                CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show("", LanguageManager.Reference.GetValue("RESHISTORY018"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                        }
                        RaiseUpdateCall(selectedItem);
                    }
                    else if (currentProductType == "IntraDayAdvanced" || currentProductType == "Technical View")
                    {
                        if (gridCon.Name == "AdvanceResMid")
                        {
                            // In the AdvanceResMid branch, the row at handle 0 is read, and its
                            // Expiry prefix is used to find the matching call in a ResearchMaster
                            // list.
                            ResearchCallBaseData row = (ResearchCallBaseData)gridCon.GetRow(0);
                            string strPreffix;
                            strPreffix = row.Expiry;
                            // Keeps the text before the first dash, upper-cased and trimmed; an
                            // Expiry of "abc-def" gives the prefix "ABC". An Expiry without a dash
                            // makes IndexOf return -1 and Substring throw, and the catch reports
                            // it.
                            strPreffix = strPreffix.Substring(0, strPreffix.IndexOf("-")).ToUpper().Trim();
                            IEnumerable<AdvancedResearchCall> multiLeg = null;
                            // The product type selects which ResearchMaster holder list is
                            // searched. The enclosing condition admits only these two product
                            // types, so multiLeg is set before Count is called.
                            if (currentProductType == "IntraDayAdvanced")
                            {
                                multiLeg = ResearchMaster.OBJResearchMasterHolder.objResDeliverySeries.LstResearchCalls.Where(d => d.Expiry.StartsWith(strPreffix));
                            }
                            else if (currentProductType == "Technical View")
                            {
                                multiLeg = ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls.Where(d => d.Expiry.StartsWith(strPreffix));
                            }
                            // Only the first call whose Expiry starts with the prefix is taken.
                            // Its Clone result is what gets raised, after the same SMART TRADE
                            // IDEAS refusal as the simple path.
                            if (multiLeg.Count() > 0)
                            {
                                selectedItem = (AdvancedResearchCall)multiLeg.ElementAt(0).Clone();
                                if (selectedItem.ProductType.ToUpper().Trim() == "SMART TRADE IDEAS")
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show("", LanguageManager.Reference.GetValue("RESHISTORY018"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }
                            }

                        }
                        else
                        {
                            // For other grids, the selected row itself is cast to
                            // AdvancedResearchCall and cloned.
                            selectedItem = (AdvancedResearchCall)((AdvancedResearchCall)gridCon.GetRow(rowHandles[0])).Clone();
                            if (selectedItem.ProductType.ToUpper().Trim() == "SMART TRADE IDEAS")
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show("", LanguageManager.Reference.GetValue("RESHISTORY018"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }

                        }
                        RaiseUpdateCall(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RESEARCH002"), ex);
            }
        }

        /// <summary>
        /// Exports the grid the menu was opened on to a file the user picks, choosing the export
        /// format from the file name, then logs an export record through UATLogger. The export
        /// folder is created first so the dialog's InitialDirectory exists.
        /// </summary>
        private void mnuItemSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Folder Creation
                DirectoryInfo rptdir = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);
                if (!rptdir.Exists)
                {
                    rptdir.Create();
                }
                #endregion

                MenuItem mnu = sender as MenuItem;

                if (mnu == null)
                {
                    return;
                }

                ContextMenu contextMenu = mnu.Parent as ContextMenu;

                if (contextMenu == null)
                {
                    return;
                }
                GridControl gridCon = contextMenu.PlacementTarget as GridControl;
                if (gridCon == null)
                {
                    return;
                }

                System.Windows.Forms.SaveFileDialog saveReportDialog = new System.Windows.Forms.SaveFileDialog();

                saveReportDialog.Title = LanguageManager.Reference.GetValue("RESEARCH003");

                saveReportDialog.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;

                // Suggests a name made of the product type, "_TPV_" and the exchange time
                // formatted as day-month-year with dashes.
                saveReportDialog.FileName = (currentProductType + "_TPV_" + Constants.ExchangeTime.ToString("dd-MM-yyyy"));

                saveReportDialog.Filter = LanguageManager.Reference.GetValue("RESEARCH004");

                // Only an OK result exports; cancelling skips both the export and the UAT log
                // entry.
                if (saveReportDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    GeneralEvents.Reference.RaiseInformation(this, LanguageManager.Reference.GetValue("RESEARCH005"));
                    // The first branch tests for ".zip" and the second for ".htm", so the second
                    // branch can only run when the first one does not.
                    if (saveReportDialog.FileName.IndexOf(".zip") > 0)
                    {
                        if (gridCon.Name == "AdvanceResMid")
                        {
                            TableView view = gridCon.View as TableView;
                            if (view != null)
                            {
                                view.ExportToXls(saveReportDialog.FileName);
                            }
                        }
                        else
                        {
                            gridView.ExportToXls(saveReportDialog.FileName);
                        }
                    }
                    else if (saveReportDialog.FileName.IndexOf(".htm") > 0)
                    {
                        if (gridCon.Name == "AdvanceResMid")
                        {
                            TableView view = gridCon.View as TableView;
                            if (view != null)
                            {
                                view.ExportToHtml(saveReportDialog.FileName, new HtmlExportOptions("FilterState"));
                            }
                        }
                        else
                        {
                            gridView.ExportToHtml(saveReportDialog.FileName, new HtmlExportOptions("FilterState"));
                        }
                    }
                    else if (gridCon.Name == "AdvanceResMid")
                    {
                        // For any other extension, the layout is saved, row headers are hidden for
                        // the export and shown again, and the layout is restored. This way the
                        // on-screen grid ends as it started.
                        TableView TabView = (gridCon.View) as TableView;
                        if (TabView != null)
                        {
                            using (MemoryStream ErrorMessages = new MemoryStream())
                            {
                                // The saved layout is held in memory only for the duration of this
                                // using block.
                                gridCon.SaveLayoutToStream(ErrorMessages);

                                // Rewinds the stream after writing, because
                                // RestoreLayoutFromStream reads from the current position and
                                // would otherwise start at the end.
                                ErrorMessages.Seek(0, SeekOrigin.Begin);


                                TabView.ShowRowHeaders = false;
                                // Exported with grid lines shown while row headers are off.
                                TabView.ExportToXls(saveReportDialog.FileName, new XlsExportOptions { ShowGridLines = true });
                                // The message box blocks until it is dismissed, so headers and
                                // layout are restored only after the user acknowledges the export.
                                CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show("", LanguageManager.Reference.GetValue("RESEARCH006"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                                TabView.ShowRowHeaders = true;
                                gridCon.RestoreLayoutFromStream(ErrorMessages);
                                // After the layout is restored, the filter, column and
                                // close-filter button looks are re-applied from resources.
                                Clear_FilterButton((gridCon.View) as GridViewBase);
                            }
                        }
                    }
                    else
                    {
                        using (MemoryStream ErrorMessages = new MemoryStream())
                        {
                            // Follows the same save, hide, export and restore sequence as the
                            // AdvanceResMid branch, but takes the layout from ti and toggles the
                            // headers on gridView.
                            ti.SaveLayoutToStream(ErrorMessages);

                            ErrorMessages.Seek(0, SeekOrigin.Begin);
                            gridView.ShowRowHeaders = false;
                            gridView.ExportToXls(saveReportDialog.FileName, new XlsExportOptions { ShowGridLines = true });
                            CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show("", LanguageManager.Reference.GetValue("RESEARCH006"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                            gridView.ShowRowHeaders = true;
                            ti.RestoreLayoutFromStream(ErrorMessages);
                            Clear_FilterButton((ti.View) as GridViewBase);
                        }
                    }
                    GeneralEvents.Reference.RaiseInformation(this, LanguageManager.Reference.GetValue("RESEARCH007"));
                    // Records that an export happened. It runs after whichever branch handled the
                    // file, including the zip and htm ones.
                    UATResearch_Data objUATData = new UATResearch_Data(0);
                    objUATData.IsExport = true;
                    objUATData.ReportType = TTModules.UTSResearch;
                    UATLogger.Log(objUATData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RESEARCH008"), ex);
            }
        }

        /// <summary>
        /// Both advance handlers pass the RESEARCH009 text and do not check ti's visible row count.
        /// This one passes true to AddResearch, and the next passes false.
        /// </summary>
        private void mnuAddAllScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddResearch(true, LanguageManager.Reference.GetValue("RESEARCH009"), sender);
        }

        private void mnuAddScripAdvance_Click(object sender, RoutedEventArgs e)
        {
            AddResearch(false, LanguageManager.Reference.GetValue("RESEARCH009"), sender);
        }

        /// <summary>
        /// Unlike the advance handlers, these two return when ti.VisibleRowCount is zero and pass
        /// the RESEARCH010 text; this one passes true, the next false.
        /// </summary>
        private void mnuAddAllScrip_Click(object sender, RoutedEventArgs e)
        {
            if (ti.VisibleRowCount == 0)
            {
                return;
            }
            AddResearch(true, LanguageManager.Reference.GetValue("RESEARCH010"), sender);
        }

        private void mnuAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (ti.VisibleRowCount == 0)
            {
                return;
            }
            AddResearch(false, LanguageManager.Reference.GetValue("RESEARCH010"), sender);
        }

        /// <summary>
        /// Sends the single selected call to ActOnCallManager, choosing the ActOnTerminal overload
        /// by row type. Errors are reported with the RESEARCH011 text.
        /// </summary>
        private void mnuItemActOnCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A locked terminal triggers RaiseUnLock and the action is dropped; nothing here
                // retries it after unlocking.
                if (Constants.IsTerminalLocked)
                {
                    RaiseUnLock();
                    return;
                }
                if (ti.VisibleRowCount == 0)
                {
                    return;
                }
                // Users whose UserId equals Constants.User.Franchisee get no action at all from
                // this handler.
                if (UserInfo.UserId != Constants.User.Franchisee)
                {
                    MenuItem mnu = sender as MenuItem;

                    if (mnu == null)
                    {
                        return;
                    }

                    ContextMenu contextMenu = mnu.Parent as ContextMenu;

                    if (contextMenu == null)
                    {
                        return;
                    }
                    GridControl gridCon = contextMenu.PlacementTarget as GridControl;
                    if (gridCon == null)
                    {
                        return;
                    }

                    int[] rowHandles = { };
                    if (gridCon.Name == "AdvanceResMid")
                    {
                        rowHandles = ((gridCon.View) as TableView).SelectedRowHandles;
                    }
                    else
                    {
                        rowHandles = gridView.SelectedRowHandles;
                    }
                    // Exactly one selected row is required; otherwise nothing happens.
                    if (rowHandles.Length == 1)
                    {
                        if (currentProductType == "IntraDaySimple")
                        {
                            SimpleResearchCall selectedItem1 = (SimpleResearchCall)ti.GetRow(rowHandles[0]);
                            ActOnCallManager.Reference.ActOnTerminal(selectedItem1);
                        }
                        else if (currentProductType == "IntraDayAdvanced" || currentProductType == "Technical View")
                        {
                            if (gridCon.Name == "AdvanceResMid")
                            {
                                // AdvanceResMid rows are read as ResearchCallBaseData with as, and
                                // the current product type is passed along with them.
                                ResearchCallBaseData selectedItem2 = gridCon.GetRow(rowHandles[0]) as ResearchCallBaseData;
                                ActOnCallManager.Reference.ActOnTerminal(selectedItem2, currentProductType);
                            }
                            else
                            {
                                AdvancedResearchCall selectedItem2 = (AdvancedResearchCall)gridCon.GetRow(rowHandles[0]);
                                ActOnCallManager.Reference.ActOnTerminal(selectedItem2);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RESEARCH011"), ex);
            }
        }

        /// <summary>
        /// Maps a product name to a display text. For example, "smallcap" upper-cases to SMALLCAP
        /// and gets RESEARCH012, while VOLATILITY and every other name get RESEARCH013.
        /// </summary>
        private static string GetProductDisplay(string strProductName)
        {
            string productName = string.Empty;
            switch (strProductName.ToUpper())
            {
                case "SMALLCAP":
                    productName = LanguageManager.Reference.GetValue("RESEARCH012");
                    break;
                case "VOLATILITY":
                default:
                    productName = LanguageManager.Reference.GetValue("RESEARCH013");
                    break;
            }
            return productName;
        }

        /// <summary>
        /// Returns true when an order may not take another item. The order number selects which
        /// USFunctions counts are read and a threshold of 5 or 10, and reaching the threshold
        /// returns true. A null order number, an unlisted order number or any exception also
        /// returns true, so callers treat doubt as the limit being reached.
        /// </summary>
        private static bool MaxOrderItemLimitReached(string orderNumber, string orderItemNumber)
        {
            try
            {
                if (orderNumber != null)
                {
                    switch (orderNumber.ToUpper())
                    {
                        case "MIS60D":
                            // Combined counts are tested; for example, 3 MIS and 2 BTST orders
                            // give 5, which meets the limit of 5 and returns true.
                            if ((USFunctions.GetMISCount(60) + USFunctions.GetBTSTCount(60)) >= 5)
                            {
                                return true;
                            }
                            break;
                        case "BTST1M":
                            if ((USFunctions.GetBTSTCount(1) + USFunctions.GetMISCount(1)) >= 10)
                            {
                                return true;
                            }
                            break;
                        case "DEL1M":
                            if ((USFunctions.GetDeliveryCount(1) + USFunctions.GetAlphaCount(1)) >= 10)
                            {
                                return true;
                            }
                            break;
                        case "OPT1M":
                            if (USFunctions.GetOptionsCount(1) >= 10)
                            {
                                return true;
                            }
                            break;
                        case "MOM3M":
                            if (USFunctions.GetMomentumCount(3) >= 5)
                            {
                                return true;
                            }
                            // Below the momentum total limit, the order item number is converted
                            // to a 16-bit integer and cast to EFCallType2, which applies a second
                            // limit of 5. A non-numeric item number throws and is caught, giving
                            // true; values outside the four listed cases leave the result false.
                            switch ((EFCallType2)Convert.ToInt16(orderItemNumber))
                            {
                                #region MOMENTUM
                                case EFCallType2.SLC:
                                case EFCallType2.MLC:
                                    {
                                        // The condition text passed to GetHCCount names two item
                                        // numbers per check: one check covers SLC and MLC, another
                                        // covers SLP and MLP.
                                        if (USFunctions.GetHCCount("table012.orderitemnumber in ( 2,20)", 3) >= 5)
                                        {
                                            return true;
                                        }
                                        break;
                                    }
                                case EFCallType2.SLP:
                                case EFCallType2.MLP:
                                    {
                                        if (USFunctions.GetHCCount("table012.orderitemnumber in ( 3,21)", 3) >= 5)
                                        {
                                            return true;
                                        }
                                        break;
                                    }
                                #endregion
                            }
                            break;
                        case "POS6M":
                            if (USFunctions.GetPositionalCount(6) >= 5)
                            {
                                return true;
                            }
                            break;
                        // Each SML order number passes its own fixed code to GetHCCount with 1,
                        // and all of them share the limit of 5.
                        case "SML1D":
                            if (USFunctions.GetHCCount("101", 1) >= 5)
                            {
                                return true;
                            }
                            break;
                        case "SML5D":
                            if (USFunctions.GetHCCount("102", 1) >= 5)
                            {
                                return true;
                            }
                            break;
                        case "SML20D":
                            if (USFunctions.GetHCCount("103", 1) >= 5)
                            {
                                return true;
                            }
                            break;
                        case "SML30D":
                            if (USFunctions.GetHCCount("105", 1) >= 5)
                            {
                                return true;
                            }
                            break;
                        case "SML40D":
                            if (USFunctions.GetHCCount("104", 1) >= 5)
                            {
                                return true;
                            }
                            break;
                        // Any other order number is treated as already at its limit.
                        default:
                            {
                                return true;
                            }
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RES003"), ex);
                return true;
            }
        }

        /// <summary>
        /// Re-skins up to three named parts of the view's template, using template and style
        /// resources found through ti. Each part is changed only when the view has a template and
        /// that part exists in it. Failures are reported with the RES429 text.
        /// </summary>
        private void Clear_FilterButton(GridViewBase g1)
        {
            try
            {
                if ((ControlTemplate)(g1.Template) != null && (((System.Windows.Controls.Button)g1.Template.FindName("PART_FilterButton", g1))) != null)
                {
                    System.Windows.Controls.ControlTemplate objControlTemplate = ti.TryFindResource("UGC_FilterButtonControlTemplate") as System.Windows.Controls.ControlTemplate;
                    (((System.Windows.Controls.Button)g1.Template.FindName("PART_FilterButton", g1))).Template = objControlTemplate;
                }
                if ((ControlTemplate)(g1.Template) != null && g1.Template.FindName("PART_ChangeColumnsButton", g1) != null)
                {
                    System.Windows.Style objControlStyle = ti.TryFindResource("UGC_ColButtonStyle") as System.Windows.Style;
                    (((System.Windows.Controls.Button)g1.Template.FindName("PART_ChangeColumnsButton", g1))).Style = objControlStyle;
                }
                if ((ControlTemplate)(g1.Template) != null && g1.Template.FindName("PART_CloseFilterEditorButton", g1) != null)
                {
                    System.Windows.Controls.ControlTemplate objControlTemplate = ti.TryFindResource("UGC_CloseFilterEditorButtonTemplate") as System.Windows.Controls.ControlTemplate;
                    (((System.Windows.Controls.Button)g1.Template.FindName("PART_CloseFilterEditorButton", g1))).Template = objControlTemplate;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RES429"), ex);
            }
        }

    }
}
