/*
 * Code-behind for a WPF call-watch grid that passes mouse, button and context-menu actions to an
 * IgniteCallsVM view model. The view model comes from the second constructor or, when that was not
 * used, is read from DataContext the first time a handler needs it and is then kept in
 * m_ViewModel. A static IgniteBusinessObjects event shows or hides the clmType column by product
 * type. Placing an exit order, double-click update and the Place and Update menu items depend on
 * the current call's eOpenCallStr being OP or OC. Save depends on CallStatus being 0. Handlers
 * catch exceptions and log only the message through CLogger, so failures never reach the caller.
 */
using DevExpress.Xpf.Grid;
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Ignite.Model;
using static Pelralix.TradeTiger.Ignite.Model.IgniteBusinessObjects;
using Pelralix.TradeTiger.Ignite.ViewModel;

namespace Pelralix.TradeTiger.Ignite.View
{
	/// <summary>
	/// Interaction logic for IgniteCallWatch.xaml
	/// </summary>
	public partial class IgniteCallWatch : UserControl
	{
        /// <summary>
        /// Backing field for ViewModel. It stays null until the second constructor sets it or a
        /// handler fills it from DataContext.
        /// </summary>
        private IgniteCallsVM m_ViewModel = null;


        public IgniteCallWatch()
		{
			// Must run first so that named elements such as clmType, grdDetail, tblDetail and the
			// menu items exist before any handler touches them.
			this.InitializeComponent();

            // The event is static, so every constructed instance subscribes. Each instance's
            // handler decides from its own DataContext.
            IgniteBusinessObjects.OnXltCallWatch += new OnXltCallWatchHandler(IgniteCallWatch_CallWatchHandler);

		}

        /// <summary>
        /// Chains to the parameterless constructor so components and the event subscription are set
        /// up before the view model is stored.
        /// </summary>
        public IgniteCallWatch(IgniteCallsVM vm)
            : this()
        {
            m_ViewModel = vm;
            // Binding the same object as DataContext makes the XAML bindings and the handlers work
            // on one view model.
            this.DataContext = m_ViewModel;
        }

        /// <summary>
        /// XltCall Watch Handler
        /// </summary>
     
        void IgniteCallWatch_CallWatchHandler()
        {
            try
            {
                // Reads DataContext instead of m_ViewModel, so it still works when DataContext was
                // set by a parent after the parameterless constructor.
                IgniteCallsVM ViewModel = this.DataContext as IgniteCallsVM;
                if (ViewModel == null)
                {
                    return;
                }
                Constants.eAccessModule prodType = ViewModel.eProdType;
                // Visible is written only when it differs from the target state. Product types
                // other than EqIgnite and EqXlt leave the column unchanged.
                bool isvisible = clmType.Visible;
                switch (prodType)
                {
                    case Constants.eAccessModule.EqIgnite:
                        if (isvisible)
                        {
                            clmType.Visible = false;  
                        }
                        break;
                    case Constants.eAccessModule.EqXlt:
                        if (!isvisible)
                        {
                            clmType.Visible = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
            
        }


        #region Properties

        /// <summary>
        /// The setter lets handlers cache the DataContext cast, so later events skip the lookup.
        /// </summary>
        public IgniteCallsVM ViewModel
        {
            get { return m_ViewModel; }
            set { m_ViewModel = value; }
        }
        #endregion

     

        #region Event Handler

        private void Button_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Lazy fallback repeated across handlers: use the cached view model, otherwise
                // cast DataContext once and keep the result.
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                // Without a view model, a current call or stored call data, the click does
                // nothing.
                if (ViewModel == null || ViewModel.ICallIgnite == null || ViewModel.ICallIgnite.CallStored == null)
                {
                    return;
                }

                // An alert order is placed only for a call whose CallStatus is 0. Any other status
                // is ignored without a message.
                if (ViewModel.ICallIgnite.CallStatus == 0)
                {
                    ViewModel.PlaceAlertOrder(null);
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);

            }
        }


        private void PlaceButton_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }
                if (ViewModel == null)
                {
                    return;
                }
                // Exit orders are allowed only for OP or OC calls. Any other call type gets an
                // informational "Completed" message instead.
                if (ViewModel.ICallIgnite.eOpenCallStr == eCallType.OP|| ViewModel.ICallIgnite.eOpenCallStr==eCallType.OC)
                {
                    // The global IsNewOrderControl flag picks the newer order menu (order type E)
                    // or the older PlaceOrder path.
                    if (Constants.IsNewOrderControl)
                    {
                        ViewModel.GetNewOrderMenu(false, Constants.IgOrderType.E, false);
                    }
                    else
                    {
                        ViewModel.PlaceOrder(null);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = IgniteGlobalMethods.MessageBox("Status of this call is Completed, So you can't place an exit order!", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);

            }
        }

        private void grdDetail_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The saved layout is looked up by the grid's Name, so renaming the grid in XAML
                // changes which layout is restored.
                IgniteGlobalMethods.RestoreGridLayout(grdDetail.Name, grdDetail);
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);

            }
        }

        private void grdDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // CalcHitInfo maps the clicked element to a row handle. Negative handles, which
                // DevExpress uses for group rows and for points outside data rows, are skipped.
                int rowHandle = tblDetail.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle;

                if (rowHandle >= 0)
                {
                    if (ViewModel == null)
                    {
                        ViewModel = this.DataContext as IgniteCallsVM;
                    }

                    // A double-click opens the update flow only for OP or OC calls, matching the
                    // rule in PlaceButton_Click.
                    if (ViewModel != null && ViewModel.ICallIgnite != null && (ViewModel.ICallIgnite.eOpenCallStr == eCallType.OP || ViewModel.ICallIgnite.eOpenCallStr == eCallType.OC))
                    {
                        ViewModel.UpdateCall(null);
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Do Nothing 
        }

        private void mnuPlace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                if (ViewModel == null)
                {
                    return;
                }
                
                // There is no OP/OC check here. The item is enabled only for OP or OC by
                // contxtCall_ContextMenuOpening.
                if (Constants.IsNewOrderControl)
                {
                    ViewModel.GetNewOrderMenu(false, Constants.IgOrderType.E, false);
                }
                else
                {
                    ViewModel.PlaceOrder(null);
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        private void mnuAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                if (ViewModel == null)
                {
                    return;
                }

                // Unlike Button_Click, this calls PlaceAlertOrder without checking ICallIgnite or
                // CallStatus.
                ViewModel.PlaceAlertOrder(null);
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        private void mnuPopup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }
                if (ViewModel == null)
                {
                    return;
                }
                Constants.eAccessModule eProdType = ViewModel.eProdType;
                // Passes the product type so the popup matches the Ignite or Xlt variant.
                ViewModel.DisplayXltSheetPopUp(null, eProdType);
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        private void mnuUpdateCall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                if (ViewModel == null)
                {
                    return;
                }
                // Enabled only for OP or OC calls by contxtCall_ContextMenuOpening. It saves with
                // the current product type.
                ViewModel.SaveCall(null, ViewModel.eProdType);
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                if (ViewModel == null)
                {
                    return;
                }

                Constants.eAccessModule eProdType = ViewModel.eProdType;
                // Saves the grid's data. The menu item is enabled only when CallStatus is 0.
                ViewModel.SaveGridData(this.grdDetail);
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        private void mnuChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                if (ViewModel == null)
                {
                    return;
                }

                // Opens the same UpdateCall flow as a row double-click, but without the OP/OC
                // test.
                ViewModel.UpdateCall(null);

            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        #endregion
        
        #region Button Click

        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }

                if (ViewModel == null)
                {
                    return;
                }

                // Clears any grid filter so every row shows before the column counts are applied.
                grdDetail.FilterString = null;

                // The tooltip is rebuilt only when some count is positive; otherwise the previous
                // tooltip stays. For example, MIS 2, LIS 0 and SIS 5 give "Closed Call(MIS):2,
                // Running Call:5 (No. Double Click Row for Update)." because the empty LIS part
                // adds nothing.
                if (ViewModel.CallCountMIS > 0 || ViewModel.CallCountLIS > 0 || ViewModel.CallCountSIS > 0)
                {
                    string strMis = ViewModel.CallCountMIS > 0 ? "Closed Call(MIS):" + Convert.ToString(ViewModel.CallCountMIS) + ",  " : "";
                    string strLis = ViewModel.CallCountLIS > 0 ? "Closed Call(LIS):" + Convert.ToString(ViewModel.CallCountLIS) + ",  " : "";
                    string strSis = ViewModel.CallCountSIS > 0 ? "Running Call:" + Convert.ToString(ViewModel.CallCountSIS) : "";
                    string displayNmbrOfCalls = strMis + strLis + strSis;
                    this.grdDetail.ToolTip = string.Format(displayNmbrOfCalls + " (" + "No. Double Click Row for Update" + ").");
                }
                // Copies the old values before they are overwritten, so SetColumn receives both
                // the new counts and the previous ones.
                int[] filteredColNameIndx = new int[(IgniteGlobalMethods.Instance.FilteredColNameList).Length];                
                Array.Copy(IgniteGlobalMethods.Instance.FilteredColNameList, filteredColNameIndx, IgniteGlobalMethods.Instance.FilteredColNameList.Length);

                // Slots 0, 1 and 2 hold the LIS, SIS and MIS counts, in that order. A list shorter
                // than three entries throws, and the catch logs it.
                IgniteGlobalMethods.Instance.FilteredColNameList[0] = ViewModel.CallCountLIS;
                IgniteGlobalMethods.Instance.FilteredColNameList[1] = ViewModel.CallCountSIS;
                IgniteGlobalMethods.Instance.FilteredColNameList[2] = ViewModel.CallCountMIS;
                // Defaults to the Ignite tab; only EqXlt switches to the Xlt tab.
                eIgnitetabs eTabName = eIgnitetabs.IgniteCallWatch;
                if (ViewModel.eProdType == Constants.eAccessModule.EqXlt)
                {
                    eTabName = eIgnitetabs.XltCallWatch;
                }
                IgniteGlobalMethods.Instance.SetColumn(IgniteGlobalMethods.Instance.FilteredColNameList, filteredColNameIndx, ViewModel.eProdType, eTabName);
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        #endregion
        
        #region Context Menu
        
        private void contxtCall_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                if (ViewModel == null)
                {
                    ViewModel = this.DataContext as IgniteCallsVM;
                }
                if (ViewModel == null)
                {
                    return;
                }
                // Marking the event handled when no call is current stops the menu from opening.
                e.Handled = ViewModel.ICallIgnite == null;
                if (ViewModel.ICallIgnite == null)
                    return;
                // && binds tighter than ||, so each product test pairs with its own auto
                // square-off check. A product type other than these two collapses the popup item.
                if ((ViewModel.eProdType == Constants.eAccessModule.EqIgnite) && IgniteGlobalMethods.MIsAutoSqOffAvailable(Constants.eAccessModule.EqIgnite) ||
                    (ViewModel.eProdType == Constants.eAccessModule.EqXlt) && IgniteGlobalMethods.MIsAutoSqOffAvailable(Constants.eAccessModule.EqXlt))
                {
                    ViewModel.PopUpEnable = Visibility.Visible;
                }
                else
                {
                    ViewModel.PopUpEnable = Visibility.Collapsed;
                }
                
                // Place and Update are enabled together, only for OP or OC calls.
                if (ViewModel.ICallIgnite.eOpenCallStr == eCallType.OP || ViewModel.ICallIgnite.eOpenCallStr == eCallType.OC)
                {
                    mnuPlace.IsEnabled = true;
                    mnuUpdateCall.IsEnabled = true;
                }
                else
                {
                    mnuPlace.IsEnabled = false;
                    mnuUpdateCall.IsEnabled = false;
                }
                
                // Returning here leaves mnuSave's enabled state and header as they were from the
                // previous opening.
                if (ViewModel.ICallIgnite.CallStored == null)
                    return;
                
                if (ViewModel.ICallIgnite.CallStatus == 0)
                {
                    mnuSave.IsEnabled = true;
                    if (ViewModel.eProdType == Constants.eAccessModule.EqXlt)
                    {
                        // The header is set only for Xlt. This method never sets it for other
                        // product types, so it keeps whatever value it last held.
                        mnuSave.Header = "Save Call";
                    }
                }
                else
                {
                    mnuSave.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                CLogger.LogError(GeneralEvents.Reference, this, ex.Message);
            }
        }

        #endregion               
    }
}
