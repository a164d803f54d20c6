/*
 * Part of the CashReportWindow user control: each private helper shown relays a report action
 * outward by raising one of the control's handler members (OnPopUpOrder, OnProcessAllOrder,
 * OnAddInMarketWatch, OnLoadHeatMap, OnLoadChartbook, OnMarketDepth). Every helper first checks
 * that the handler is non-null, so nothing happens when no listener has subscribed. The helpers
 * keep no state of their own and need no call order.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        #region [ ... Load CustomerList ... ]

        #endregion

        #region [ ... Set CustomerList Row Index ... ]

        #endregion

        #region [ ... Total Summary ... ]

        #endregion

        #region Working with available report UI

        #endregion

        #region [ ... OrderBook Private Method ... ]

        #endregion [ : ]

        #region [ ... Get SelectedAdminUserInfo ... ]

        #endregion [ ... Get SelectedAdminUserInfo ... ]

        #region [ ... Get SelectedCustid ... ]

        #endregion [ ... ]

        #region [ ... Callbacks ... ]

        /// <summary>
        /// Raises OnPopUpOrder only when a handler exists and the order is non-null, so a null
        /// order is dropped quietly; reportAction is OrderInvoke.None unless the caller gives
        /// another value.
        /// </summary>
        private void OnPopUpOrders(IOrder order, OrderInvoke reportAction = OrderInvoke.None)
        {
            if (OnPopUpOrder != null)
            {
                if (order != null)
                {
                    OnPopUpOrder(order, reportAction);
                }
            }
        }

        /// <summary>
        /// Passes the list through unchecked, so a null or empty list still reaches the handler.
        /// </summary>
        private void OnProcessAllOrders(List<IOrder> listIorder, Global.OrderType orderType, OrderInvoke reportAction)
        {
            if (OnProcessAllOrder != null)
            {
                OnProcessAllOrder(listIorder, orderType, reportAction);
            }
        }

        /// <summary>
        /// Item2 and Item3 are read before the handler check, so a null tuple throws even with no
        /// subscriber. Item1, the report name, is never passed on.
        /// </summary>
        private void OnAddInMarketWatches(Tuple<ReportsName, string, List<MarketWatchItem>> ExploreGridList)
        {
            string selectedMarketWatch = ExploreGridList.Item2;
            List<MarketWatchItem> selectedMarketWatchItems = ExploreGridList.Item3;
            if (OnAddInMarketWatch != null)
            {
                OnAddInMarketWatch(selectedMarketWatch, selectedMarketWatchItems);
            }
        }

        /// <summary>
        /// Passes the heat map list on as given, including null or empty.
        /// </summary>
        private void OnLoadHeatMapData(List<MarketWatchItem> heatMap)
        {
            if (OnLoadHeatMap != null)
            {
                OnLoadHeatMap(heatMap);
            }
        }

        /// <summary>
        /// Passes the watch name, note and instrument list on unchanged.
        /// </summary>
        private void LoadChartbookOnUI(string watchname, string note, List<MarketWatchItem> lstInstruments)
        {
            if (OnLoadChartbook != null)
            {
                OnLoadChartbook(watchname, note, lstInstruments);
            }
        }

        /// <summary>
        /// Passes the item on without a null check.
        /// </summary>
        private void LoadMarketDepth(MarketWatchItem marketwatchItem)
        {
            if (OnMarketDepth != null)
            {
                OnMarketDepth(marketwatchItem);
            }
        }

        #endregion  [ : ]

        #region  --- Application WisePreference Layout Setting ---


        #endregion  [ ... ]

        #region [ ... ColumnsPopulated Event ... ]


        #endregion [ : ]
    }
}
