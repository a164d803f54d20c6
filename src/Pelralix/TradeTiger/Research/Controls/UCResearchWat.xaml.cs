/*
 * Shows research calls in a grid that is rebuilt each time the user picks another product tab in
 * the tab selector, and gives that grid a context menu for acting on, updating, closing and
 * reporting on calls. The constructor wires the menu items, the tab selection event and the
 * open-link relay, then stores the instance in a static reference. On a tab change the handler
 * reloads pending data for the product being left, reads the new product type from the tab header
 * and restores the layout choice remembered for it. It then rebuilds the grid and picks a table
 * view by layout name. Closing a call turns the selected row into a parent call and a list of
 * unique ids, checking status codes, and then raises the close event.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCResearchWat
    {
        /// <summary>
        /// Built in the constructor, with its click handlers wired there; its cmResearch menu is
        /// attached to grid ti, so each handler can reach the clicked grid through the menu's
        /// PlacementTarget.
        /// </summary>
        private ResContextMenuControl resContextMenu;
        private TableView activeView;
        private ResearchCallBaseData selectedCall;
        /// <summary>
        /// Maps a product type, taken from the tab header text, to its layout name. A product gets
        /// an empty entry on its first visit, so the lookup after the grid rebuild always finds a
        /// key.
        /// </summary>
        private Dictionary<string, string> productLayouts = new Dictionary<string, string>();
        private MemoryStream  layoutStream;
        /// <summary>
        /// Static, so it is one dictionary shared by every instance of the control.
        /// </summary>
        private static Dictionary<string, MemoryStream> layoutStreams = new Dictionary<string, MemoryStream>();
        /// <summary>
        /// When true at the next tab change, the data of the product being left is reloaded before
        /// the switch. The flag is cleared on every change handled on the UI thread.
        /// </summary>
        private bool isTabDataDirty;
        private bool isUpdating;

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Setter for the Expanded attached property. Any exception, including the one from a null
        /// element, is logged and not rethrown.
        /// </summary>
        public static void SetExpanded(DependencyObject element, bool value)
        {
            try
            {
                element.SetValue(ExpandedProperty, value);
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.FileLogger(null, null, gc);
            }
        }

        /// <summary>
        /// Returns false when the read or the cast to bool fails, so callers never see an
        /// exception.
        /// </summary>
        public static bool GetExpanded(DependencyObject element)
        {
            try
            {
                return (bool)element.GetValue(ExpandedProperty);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Passes the selector's open-link event on to this control's own subscribers. With no
        /// subscribers it does nothing.
        /// </summary>
        private void RaiseOpenLink()
        {
            if (this.OnOpenLink != null)
            {
                OnOpenLink();
            }
        }

        /// <summary>
        /// Assigned only as the last step of the constructor's try block. If an earlier step
        /// throws, Reference keeps its previous value, which may be null.
        /// </summary>
        private static UCResearchWat reference;

        public static UCResearchWat Reference
        {
            get { return reference; }
        }

        public UCResearchWat()
        {
            // Kept outside the try block, so a failure while loading the XAML reaches the caller
            // instead of being logged.
            InitializeComponent();
            try
            {
                #region initialize context menu
                resContextMenu = new ResContextMenuControl();
                resContextMenu.mnuItemActOnCall.Click += new RoutedEventHandler(mnuItemActOnCall_Click);
                resContextMenu.mnuItemUpdateCall.Click += new RoutedEventHandler(mnuItemUpdateCall_Click);
                resContextMenu.mnuItemCloseCall.Click += new RoutedEventHandler(mnuItemCloseCall_Click);
                resContextMenu.mnuAddScrip.Click += new RoutedEventHandler(mnuAddScrip_Click);
                resContextMenu.mnuAddAllScrip.Click += new RoutedEventHandler(mnuAddAllScrip_Click);
                resContextMenu.mnuSaveLayout.Click += new RoutedEventHandler(mnuSaveLayout_Click);
                resContextMenu.mnuRemoveLayout.Click += new RoutedEventHandler(mnuRemoveLayout_Click);
                resContextMenu.mnuItemSaveReport.Click += new RoutedEventHandler(mnuItemSaveReport_Click);
                #endregion

                this.tg.researchTabControl.SelectionChanged +=
                (new System.Windows.Controls.SelectionChangedEventHandler(this.tbcTabControl_SelectionChanged));
                this.tg.OnOpenLink += new ResearchWatchSelector.OnOpenLinkHandler(this.RaiseOpenLink);
                // The close handler depends on this attachment, because it finds the target grid
                // through the menu's PlacementTarget.
                this.ti.ContextMenu = resContextMenu.cmResearch;
                this.Loaded += new System.Windows.RoutedEventHandler(this.UCResearchWat_Loaded);
                this.gridView.AutoWidth = false;
                reference = this;
            }
            catch (Exception ec)
            {
                GeneralEvents.Reference.FileLogger(null, "UCResearchWat", ec);
            }
        }

        private void UCResearchWat_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void tbcTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Raised off the UI thread, the event only marshals LoadTabData onto the
                // dispatcher and returns. The layout and grid rebuild are then skipped for that
                // event.
                if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(this.LoadTabData));
                    return;
                }
                // Runs before currentProductType is overwritten below, so the reload targets the
                // product being left. On the first change the product type is still empty, and
                // nothing is reloaded.
                if (!string.IsNullOrEmpty(currentProductType) && isTabDataDirty)
                {
                    this.LoadTabData(currentProductType);
                }
                isTabDataDirty = false;

                // The header must be a StackPanel whose second child is a TextBlock; any other
                // shape makes a cast throw, which the catch logs.
                currentProductType = ((TextBlock)((StackPanel)((TabItem)tg.researchTabControl.SelectedItem).Header).Children[1]).Text;
                // Example: the first visit to a product stores "" and selects layout index 0. A
                // later visit selects the index of the stored layout name in th's items, which is
                // -1 if the name is not in the list.
                if (productLayouts.ContainsKey(currentProductType))
                {
                    th.SelectedIndex = th.Items.IndexOf(productLayouts[currentProductType]);
                }
                else
                {
                    productLayouts.Add(currentProductType, "");
                    th.SelectedIndex = 0;
                }

                // Column removal is done under a lock on ti.
                lock (ti)
                {
                    ti.Columns.Clear();
                    foreach (var column in ti.Columns)
                    {
                        ti.RemoveColumn(column.FieldName);
                    }
                }

                // The columns are built first, then the appearance, the saved layout and a
                // refresh, and only after that focus and the alert and refresh colours.
                this.PrepareGrid();
                this.SetResearchGridAppearanceSettings(gridView);
                this.ApplyLayout();
                this.RefreshView();

                this.FocusTab(currentProductType);
                this.ApplyAlertColour();
                this.ApplyRefreshColour();

                // Layout names are compared after trimming. The full layout leaves View null, the
                // simple layout loads the SimpleLayout resource, and any other value loads
                // CustomLayout, including the empty first-visit entry.
                var layout = productLayouts[currentProductType];
                if (layout.Trim().Equals(ResLayout.FullLayout))
                {
                    ti.View = null;
                }
                else if (layout.Trim().Equals(ResLayout.SimpleLayout))
                {
                    ti.View = null;
                    ti.View = (DevExpress.Xpf.Grid.TableView)this.FindResource("SimpleLayout");
                }
                else
                {
                    ti.View = null;
                    ti.View = (DevExpress.Xpf.Grid.TableView)this.FindResource("CustomLayout");
                }
            }
            catch (Exception ec)
            {
                GeneralEvents.Reference.FileLogger(null, "ERROR", ec);
            }
        }

        /// <summary>
        /// Raises OnUnLock with the fixed argument "UnLock" when it has subscribers.
        /// </summary>
        private void RaiseUnLock()
        {
            if (this.OnUnLock != null)
            {
                OnUnLock("UnLock");
            }
        }

        /// <summary>
        /// Compares productType with each tab's header text in turn and focuses only the first
        /// match; no match does nothing. A null productType throws, and the throw is logged.
        /// </summary>
        private void FocusTab(string productType)
        {
            try
            {
                if (productType.Equals(tg.G.Header.ToString()))
                {
                    tg.G.Focus();
                }
                else if (productType.Equals(tg.F.Header.ToString()))
                {
                    tg.F.Focus();
                }
                else if (productType.Equals(tg.C.Header.ToString()))
                {
                    tg.C.Focus();
                }
                else if (productType.Equals(tg.D.Header.ToString()))
                {
                    tg.D.Focus();
                }
                else if (productType.Equals(tg.mz.Header.ToString()))
                {
                    tg.mz.Focus();
                }
                else if (productType.Equals(tg.I.Header.ToString()))
                {
                    tg.I.Focus();
                }
                else if (productType.Equals(tg.J.Header.ToString()))
                {
                    tg.J.Focus();
                }
                else if (productType.Equals(tg.K.Header.ToString()))
                {
                    tg.K.Focus();
                }
                else if (productType.Equals(tg.L.Header.ToString()))
                {
                    tg.L.Focus();
                }
            }
            catch (Exception gc)
            {
                GeneralEvents.Reference.FileLogger(null, "", gc);
            }
        }

        private void mnuItemCloseCall_Click(object sender, RoutedEventArgs e)
        {
            #region
            try
            {
                // An empty grid makes the menu item do nothing.
                if (this.ti.VisibleRowCount == 0)
                {
                    return;
                }

                // Stays this fresh, empty instance when a simple call has a status other than the
                // two codes checked. The close event is then still raised, with an empty id list.
                AdvancedResearchCall objResearchCall = new AdvancedResearchCall();
                List<string> objCallList = new List<string>();

                // The menu item leads to its context menu, and that to the grid it was opened on.
                // If any link is missing, the handler returns silently.
                System.Windows.Controls.MenuItem menuItem = sender as System.Windows.Controls.MenuItem;
                if (menuItem == null)
                {
                    return;
                }
                System.Windows.Controls.ContextMenu contextMenu = menuItem.Parent as System.Windows.Controls.ContextMenu;
                if (contextMenu == null)
                {
                    return;
                }
                DevExpress.Xpf.Grid.GridControl grid = contextMenu.PlacementTarget as DevExpress.Xpf.Grid.GridControl;
                if (grid == null)
                {
                    return;
                }


                int[] selRows;

                // A grid tagged "BOND" takes its selection from its own view, and every other grid
                // from gridView.
                if (grid.Tag.Equals("BOND"))
                {
                    selRows = (grid.View as TableView).GetSelectedRowHandles();
                }
                else
                {
                    selRows = gridView.GetSelectedRowHandles();
                }

                // Exactly one selected row is required; zero or several rows are ignored.
                if (selRows.Length != 1)
                {
                    return;
                }

                // The product type is upper-cased before it is compared with the selector's
                // constants.
                if (this.currentProductType.ToUpper().Equals(ResearchWatchSelector.SimpleCalls))
                {
                    SimpleResearchCall objSimpleResearchCall = (SimpleResearchCall)ti.GetRow(selRows[0]);
                    // A simple call with the KYA status closes through its parent, with only its
                    // own id listed. A call with the KYC status shows the already-closed message
                    // and stops.
                    if (objSimpleResearchCall.Status.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYA))
                    {
                        objResearchCall = objSimpleResearchCall.Parent;
                        objCallList.Add(objSimpleResearchCall.ResearchUniqueID);
                    }
                    else if (objSimpleResearchCall.Status.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYC))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.StringConstants.RECOMMENDATION_IS_ALREADY_CLOSED, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                }
                else if (this.currentProductType.ToUpper().Equals(ResearchWatchSelector.AdvancedCalls))
                {
                    AdvancedResearchCall objAdvResearchCall;
                    if (grid.Tag.Equals("BOND"))
                    {
                        ResearchCallBaseData objBasecall;
                        IEnumerable<AdvancedResearchCall> qry = null;
                        objAdvResearchCall = null;
                        // For a BOND row, the row's id is reduced to a product id, as described
                        // below. The matching advanced call is the first one whose
                        // MasterResearchID starts with that product id, searched in the delivery
                        // or the intraday series list. Example: an id of "abc (x)" gives "ABC".
                        objBasecall = (ResearchCallBaseData)grid.GetRow(selRows[0]);
                        string productId = objBasecall.ResearchUniqueID;
                        // The product id is the research unique id up to the first "(", trimmed and
                        // upper-cased; an id without "(" makes IndexOf return -1 and Substring
                        // throw, which is logged by the outer catch.
                        productId = productId.Substring(0, productId.IndexOf("(")).Trim().ToUpper();
                        if (currentProductType == ResearchWatchSelector.DeliveryCalls)
                        {
                            qry = from objCall in ResearchMaster.OBJResearchMasterHolder.objResDeliverySeries.LstResearchCalls
                                  where objCall.MasterResearchID.StartsWith(productId) == true
                                  select objCall;
                        }
                        else if (currentProductType == ResearchWatchSelector.IntradayCalls)
                        {
                            qry = from objCall in ResearchMaster.OBJResearchMasterHolder.objResNiftyDerivStrategy.LstResearchCalls
                                  where objCall.MasterResearchID.StartsWith(productId) == true
                                  select objCall;
                        }

                        // Only the first match is used. No match leaves objAdvResearchCall null,
                        // and the handler returns.
                        if (qry.Count() > 0)
                        {
                            objAdvResearchCall = qry.ElementAt(0);
                        }

                        if (objAdvResearchCall == null)
                        {
                            return;
                        }
                    }
                    else
                    {
                        objAdvResearchCall = (AdvancedResearchCall)grid.GetRow(selRows[0]);
                    }

                    // The call that is closed is always the parent of the resolved advanced call.
                    objResearchCall = (AdvancedResearchCall)objAdvResearchCall.Parent;
                    if (objResearchCall.Status.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYA))
                    {
                        // For intraday calls every child id is listed, whatever its status, and
                        // IsClicked is copied from IsSelected on each child.
                        if (this.currentProductType.Equals(ResearchWatchSelector.IntradayCalls))
                        {
                            foreach (var obj in objResearchCall.ResearchDataList)
                            {
                                obj.IsClicked = obj.IsSelected;
                                objCallList.Add(obj.ResearchUniqueID);
                            }
                        }
                        else if (!grid.Tag.Equals("BOND") && grid.View.IsEditing)
                        {
                            // While a non-BOND grid is being edited, IsClicked is copied on every
                            // child, but only children with the KYA status are listed.
                            foreach (var objTempAdvCall in objResearchCall.ResearchDataList)
                            {
                                objTempAdvCall.IsClicked = objTempAdvCall.IsSelected;
                                if (objTempAdvCall.CallStatus.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYA))
                                {
                                    objCallList.Add(objTempAdvCall.ResearchUniqueID);
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the selection is read again from the grid's view. A single
                            // KYA row is listed, a KYC row shows the already-closed message, and
                            // any other status lists nothing.
                            int[] sel = (grid.View as TableView).GetSelectedRowHandles();
                            if (sel.Length == 1)
                            {
                                ResearchCallBaseData objTempAdvCall = (ResearchCallBaseData)grid.GetRow(sel[0]);
                                if (objTempAdvCall.CallStatus.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYA))
                                {
                                    objTempAdvCall.IsClicked = objTempAdvCall.IsSelected;
                                    objCallList.Add(objTempAdvCall.ResearchUniqueID);
                                }
                                else if (objTempAdvCall.CallStatus.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYC))
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.StringConstants.RECOMMENDATION_IS_ALREADY_CLOSED, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else if (objResearchCall.Status.Trim().ToUpper().Equals(Constants.WINDOW_CODE_KYC))
                    {
                        // A parent that is already closed shows the message and stops before the
                        // close event.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.StringConstants.RECOMMENDATION_IS_ALREADY_CLOSED, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return;
                    }
                }

                // Receives the parent call and the ids gathered above, and the list may be empty.
                RaiseCloseCall(objResearchCall, objCallList);
            }
            catch (Exception ec)
            {
                GeneralEvents.Reference.FileLogger(null, "mnuItemCloseCall_Click", ec);
            }

            return;

            #endregion
        }

    }
}
