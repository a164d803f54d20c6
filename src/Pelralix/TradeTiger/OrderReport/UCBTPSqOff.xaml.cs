/*
 * Shows the BTP result rows for one scrip in a grid and turns its two buttons into events for the
 * host: a market square-off request and a jump to the order book. Init must run first so the grid
 * source and scrip name are set, since the order-book event passes that name. The host decides
 * what each event does, and OnClose lets it dismiss the control.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class UCBTPSqOff
    {
        public event System.Action OnPlaceOrder;
        public event System.Action<string> OnOpenOrderBook;
        public event System.Action OnClose;

        string _strScripName = string.Empty;

        DataTable _dtData;

        public UCBTPSqOff()
        {
            InitializeComponent();
        }

        public void Init(string scripName, DataTable dtData)
        {
            _strScripName = scripName;
            _dtData = dtData;
            gridBTPResult.ItemsSource = _dtData;
        }

        private void btnSqOffMkt_Click(object sender, RoutedEventArgs e)
        {
            DataRow[] tempData = BTPSqrOff.Reference.GetOpenBTPPositions();
            // With no open positions the user gets a message and no event is raised.
            if (tempData.Length == 0)
            {
                CustomMessageBox.CustomMessageBox.Show("No Open BTP found", Global.GeneralParameters.ApplicationTitle);
                return;
            }
            if (OnPlaceOrder != null) OnPlaceOrder();
            if (OnClose != null)
            {
                // The open position count was read before OnPlaceOrder ran and is compared with
                // the grid's visible rows; e.g. 3 open and 3 shown raises OnClose, while a grid
                // filtered to 2 rows stays open.
                if (tempData.Length == gridBTPResult.VisibleRowCount)
                {
                    OnClose();
                }
            }
            return;
        }

        private void btnOrderBook_Click(object sender, RoutedEventArgs e)
        {
            if (OnOpenOrderBook != null) OnOpenOrderBook(_strScripName);
            // The order-book button always raises OnClose after opening the book.
            if (OnClose != null) OnClose();
        }
    }
}
