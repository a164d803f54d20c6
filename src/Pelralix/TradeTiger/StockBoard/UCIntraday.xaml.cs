/*
 * A grid user control that, on each grid menu request, either clears its table view's context menu
 * or points it at the shared Stock360 menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using DevExpress.Data;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class UCIntradayCalls : UserControl
    {
        #region Variables
        /// <summary>
        /// Created with the control, so each instance owns its own menu, whose cmStock360 is reused
        /// as the table view's context menu.
        /// </summary>
        public Stock360ContextMenu contextMenu = new Stock360ContextMenu();
        #endregion Variables

        #region Constructor
        public UCIntradayCalls()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Events

        private void gcIntraday_ShowGridMenu(object sender, GridMenuEventArgs e)
        {

            try
            {

                // Menu types other than these two leave the current ContextMenu as it was.
                switch (e.MenuType)
                {
                    case GridMenuType.Column:
                        // Column header requests clear the context menu and mark the event
                        // handled.
                        gridTableView.ContextMenu = null;
                        e.Handled = true;
                        break;
                    case GridMenuType.GroupPanel:
                        // Unlike the column case, the event is left unhandled here.
                        gridTableView.ContextMenu = this.contextMenu.cmStock360;
                        break;
                }

            }
            catch (Exception ex)
            { GeneralEvents.Reference.NotifyEvents(this, ex.Message); }


        }
        #endregion Events
    }


}
