#pragma warning disable 1591
namespace Pelralix.TradeTiger.Research.Controls
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Threading;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.DataModel;
    using System.Windows.Threading;
    using System.IO;
    using DevExpress.Xpf.Grid;
    using DevExpress.XtraPrinting;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global.UAT;
    #endregion

    /// <summary>
    /// Interaction logic for UCTodaysCalls.xaml
    /// </summary>
    public partial class UCTodaysCalls : System.Windows.Controls.UserControl
    {

        public delegate void OnUnLockHandler(string url);

        public event OnUnLockHandler OnUnLock;

        private void UnLock()
        {
            if (this.OnUnLock != null)
            {
                this.OnUnLock(Constants.LockScreenMessage);
            }
        }

        /// <summary>
        /// On a locked terminal, the unlock request is raised instead of an order. Inquiry users
        /// are ignored. An order window opens only when exactly one row is selected.
        /// </summary>
        public void PlaceOrder(BuySellType buySellType, Constants.IgOrderType ordTradeType, AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSam)
        {

            if (Constants.IsTerminalLocked == true)
            {
                UnLock();
                return;
            }

            if (UserInfo.UserId == Constants.User.InquiryUser)
                return;

            int[] selectedIndex = gridView.GetSelectedRowHandles();

            if (selectedIndex.Length == 1)
            {
                SimpleResearchCall selRow = (SimpleResearchCall)gridControl.GetRow(selectedIndex[0]);
                ResearchOrder.ResearchOrderRef.PlaceCallOrder(selRow, buySellType, ordTradeType, isSam);
            }
        }
    }
}
