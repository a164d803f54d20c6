using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for PreOrders.xaml
    /// </summary>
    public partial class PreOrders : UserControl
    {
        #region Variables
        /// <summary>
        /// Column whose header currently shows the sort arrow; also used to decide whether a repeat
        /// click on the same header reverses the direction.
        /// </summary>
        GridViewColumn _lastHeaderClicked = null;

        /// <summary>
        /// Raised with a cloned OrderInfo when a pre-order is loaded through the older order-entry
        /// path.
        /// </summary>
        public delegate void PreWindowLoadHandler(OrderInfo oOrderInfo);
        public event PreWindowLoadHandler PreWindowLoad;

        /// <summary>
        /// Raised with a cloned IOrder and the trigger kind when a pre-order is loaded through the
        /// newer order-entry path.
        /// </summary>
        public delegate void PreWindowLoadNewHandler(OrderServices.IOrder oOrderInfo,OrderInvoke orderInvoke);
        public event PreWindowLoadNewHandler PreWindowLoadNew;


        /// <summary>
        /// Backing list for the newer path; SetData(IOrder) adds PrevOrder rows here, while
        /// SetData(OrderInfo) adds straight to the ListView items.
        /// </summary>
        private ObservableCollectionEx<PrevOrder> lstPrevOrder = new ObservableCollectionEx<PrevOrder>();
        public ObservableCollectionEx<PrevOrder> LstPrevOrder
        {
            get { return lstPrevOrder; }
        }

        #endregion

        /// <summary>
        /// This is Create Form constructor
        /// </summary>
        public PreOrders(String orderType)
        {
            InitializeComponent();
            // The string overload only compares against the Basket name; PreOrdersWindow passes
            // null, which is not equal, so the Load button stays visible there.
            if (String.Equals(orderType, Pelralix.TradeTiger.Global.Constants.OrderType.Basket.ToString()))
            {
                btnLoad.Visibility = false.ToVisibility();
            }
            else
            {
                btnLoad.Visibility = true.ToVisibility();
            }
        }

        /// <summary>
        /// This is Create Form constructor
        /// </summary>
        public PreOrders(AdvOrderType orderType)
        {
            InitializeComponent();
            if (orderType == AdvOrderType.Basket)
            {
                btnLoad.Visibility = false.ToVisibility();
            }
            else
            {
                btnLoad.Visibility = true.ToVisibility();
            }
            ApplyTheme(Constants.ThemeData);
            this.DataContext = this;
        }

        /// <summary>
        /// Only Online orders are listed; any other order type is silently skipped. A null argument
        /// throws, and the exception is logged rather than rethrown.
        /// </summary>
        internal void SetData(OrderInfo oOrderInfo)
        {
            try
            {
                if (oOrderInfo.OrderType == Pelralix.TradeTiger.Global.Constants.OrderType.Online)
                {
                    lvwPreOrders.Items.Add(oOrderInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - SetData] Exception Occured :" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores a PrevOrder snapshot rather than the caller's order, so later edits to the
        /// caller's object do not change the listed row.
        /// </summary>
        public void SetData(OrderServices.IOrder order)
        {
            try
            {
                if (order.OrderType == Pelralix.TradeTiger.Global.OrderType.Online)
                {
                    lstPrevOrder.Add(GetPreOrder(order));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - SetData] Exception Occured :" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears only the ListView's direct items; rows held in lstPrevOrder are not removed here.
        /// </summary>
        public void ClearData()
        {
            try
            {
                lvwPreOrders.Items.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - SetData] Exception Occured :" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns a clone so the caller can change the order, as LoadOrder does with OrderType,
        /// without altering the listed row. Returns null when nothing is selected.
        /// </summary>
        internal OrderInfo GetSelectedOrderInfo()
        {
            if(lvwPreOrders.SelectedItem != null)
            {
                return (OrderInfo)((OrderInfo)lvwPreOrders.SelectedItem).Clone();
            }
            return null;
        }

        /// <summary>
        /// Clones the stored order a second time, so each load hands out an independent copy.
        /// Assumes the selected item is a PrevOrder.
        /// </summary>
        internal OrderServices.IOrder GetSelectedOrder()
        {
            if (lvwPreOrders.SelectedItem != null)
            {
                return (OrderServices.IOrder)(((PrevOrder)lvwPreOrders.SelectedItem).Order).Clone();
            }
            return null;
        }
        
        private void lvwPreOrders_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast assumes the click came from a column header; anything else throws and
                // is only logged.
                GridViewColumn oCurColumn = (((GridViewColumnHeader)e.OriginalSource).Column);
                if (_lastHeaderClicked != null)
                {
                    // Drop the arrow from the previously sorted header before the new header gets
                    // its own.
                    _lastHeaderClicked.HeaderTemplate = null;
                }

                SortDescriptionCollection sd = lvwPreOrders.Items.SortDescriptions;

                this.SortView(sd, oCurColumn, GetListSortDirection(sd, oCurColumn));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - SortView] Exception Occured :" + ex.Message + " at " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A first click on any column sorts ascending; a repeat click on the same column flips the
        /// current direction. sd[0] relies on SortView having left exactly one description.
        /// </summary>
        private ListSortDirection GetListSortDirection(SortDescriptionCollection sd, GridViewColumn oCurColumn)
        {
            ListSortDirection oDirection = ListSortDirection.Ascending;
            if (oCurColumn == this._lastHeaderClicked)
            {
                SortDescription sortDes = sd[0];
                if (sortDes.Direction == ListSortDirection.Ascending)
                {
                    oDirection = ListSortDirection.Descending;
                }
            }
            return oDirection;
        }

        private void SortView(SortDescriptionCollection sd,GridViewColumn oCurColumn, ListSortDirection oDirection)
        {
            try
            {
                // The resource key is built from the enum name, so templates named
                // HeaderTemplateArrowAscending and HeaderTemplateArrowDescending must exist.
                oCurColumn.HeaderTemplate = (DataTemplate)this.lvwPreOrders.FindResource("HeaderTemplateArrow" + oDirection.ToString());

                // column using sort
                System.Windows.Data.Binding oBinding = oCurColumn.DisplayMemberBinding as System.Windows.Data.Binding;
                // Columns that use a CellTemplate have no DisplayMemberBinding; they get the arrow
                // but are not sorted and do not become the last clicked column.
                if (oBinding != null)
                {
                    // Only one sort key is kept at a time, which GetListSortDirection depends on.
                    sd.Clear();

                    SortDescription sortDescription = new SortDescription(oBinding.Path.Path, oDirection);
                    sd.Add(sortDescription);

                    this._lastHeaderClicked = oCurColumn;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - SortView] Exception Occured :" + ex.Message + " at " + ex.StackTrace);
            }
        }

        internal void ApplyTheme(ResourceDictionary resourceDictionary)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(resourceDictionary);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus must run on the UI thread, so calls made from another thread are queued to the
            // dispatcher.
            if (Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
                { lvwPreOrders.Focus(); });
            }
            else
            {
                lvwPreOrders.Focus();
            }
        }

        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case System.Windows.Input.Key.Return:
                        // Enter follows whichever order-entry path the global flag selects;
                        // passing null sender and args is fine because btnLoad_Click reads
                        // neither.
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl == true)
                        {
                            btnLoad_Click(null, null);
                        }
                        else
                        {
                            LoadOrder();
                        }
                        break;
                    case System.Windows.Input.Key.Escape:
                        GeneralEvents.Reference.InvokeClosePopup(this, "PreOrders", false);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - UserControl_PreviewKeyDown] Exception Occured :" + ex.Message + " at " + ex.StackTrace);
            }
        }

        private void LoadOrder()//Edit Or Load
        {
            try
            {
                // While the terminal is locked, loading is ignored with no message.
                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
                {
                    return;
                }

                // Loading needs exactly one selected pre-order; a multi-selection is rejected and
                // focus goes back to the list.
                if (lvwPreOrders.SelectedItems.Count > 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult R = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                    R = CustomMessageBox.CustomMessageBox.Show("Tradeplus - Because more than one pre-order is selected, this operation is not permitted. Please uncheck the check-box preceding the pre-orders that you do not wish to load.", "TradePlus - Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    lvwPreOrders.Focus();
                    return;
                }

                OrderInfo oOrderinfo = GetSelectedOrderInfo();

                if (oOrderinfo != null)
                {
                    // The OrderType is forced to Online on the clone before it is handed to order
                    // entry.
                    oOrderinfo.OrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Online;
                    if (PreWindowLoad != null)
                    {
                        PreWindowLoad(oOrderinfo);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult R = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                    R = CustomMessageBox.CustomMessageBox.Show("Tradeplus - Please select a pre-order to proceed", "TradePlus - Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - LoadOrder] Exception Occured :" + ex.Message + " at " + ex.StackTrace);
            }
        }

        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same lock and single-selection rules as LoadOrder, but for the IOrder path.
                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
                {
                    return;
                }

                if (lvwPreOrders.SelectedItems.Count > 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult R = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                    R = CustomMessageBox.CustomMessageBox.Show("Tradeplus - Because more than one pre-order is selected, this operation is not permitted. Please uncheck the check-box preceding the pre-orders that you do not wish to load.", "TradePlus - Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    lvwPreOrders.Focus();
                    return;
                }

                OrderServices.IOrder oOrderinfo = GetSelectedOrder();

                if (oOrderinfo != null)
                {
                    if (PreWindowLoadNew != null)
                    {
                        // BtnLoad is passed even when the load comes from the Enter key.
                        PreWindowLoadNew(oOrderinfo,OrderInvoke.BtnLoad);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult R = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                    R = CustomMessageBox.CustomMessageBox.Show("Tradeplus - Please select a pre-order to proceed", "TradePlus - Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeLogData(this, "[PreOrders Control - btnLoad_Click] Exception Occured :" + ex.Message + " at " + ex.StackTrace);
            }
        }

        private PrevOrder GetPreOrder(OrderServices.IOrder oOrderinfo)
        {
            PrevOrder oPrevOrder = new PrevOrder();

            oPrevOrder.BuySell = oOrderinfo.BuySell;
            oPrevOrder.CustomerID = oOrderinfo.CustomerID;
            oPrevOrder.Exchange = oOrderinfo.Exchange;
            oPrevOrder.OrderPrice = oOrderinfo.OrderPrice;
            oPrevOrder.Quantity = oOrderinfo.Quantity;
            oPrevOrder.ScripName = oOrderinfo.ScripName;
            oPrevOrder.AdvOrderType = oOrderinfo.AdvOrderType;
            // Only the stored Order is cloned; the display fields are copied from the caller's
            // order at the time of the call.
            oPrevOrder.Order = (OrderServices.IOrder)oOrderinfo.Clone();

            return oPrevOrder;
        }
    }
}
