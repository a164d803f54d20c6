using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Security.Cryptography;
using Pelralix.TradeTiger.Tools;
using System.Windows.Resources;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OrderReport;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows;
using Pelralix.TradeTiger.Research.Controls;
using System.Windows.Forms;
using CMBMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Method to show Bulk  Order window
        /// </summary>
        /// <param name="orderBook">OrderInformation object presenting order details</param>
        /// <param name="isActive">bool value does order window need to be activated</param>
        public void ShowBulkOrderWindow(OrderInfo orderBook, bool isActive)
        {
            try
            {
                // On a locked terminal the window opens only after a successful unlock, and only
                // when isActive is set. The unlock flag is then cleared.
                if (Constants.IsTerminalLocked)
                {
                    UnLock();
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        if (isActive)
                        {
                            MainWindow.Reference.CreateBulkOrderToolwindow(LocalConstants.BULK_ORDER_REFERENCE_HEADER, false, false, "", false);
                        }
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
                else if (isActive)
                {
                    MainWindow.Reference.CreateBulkOrderToolwindow(LocalConstants.BULK_ORDER_REFERENCE_HEADER, false, false, "", false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to show Bulk  Order window
        /// </summary>
        /// <param name="orderBook">OrderInformation object presenting order details</param>
        /// <param name="isActive">bool value does order window need to be activated</param>
        public void ShowBulkOrderWindow(OrderInfo orderBook, List<OrderInfo> OrderInfoList, bool isActive, bool isSqrOff, bool IsMarketwatch = false, OrderInvoke orderInvoke = OrderInvoke.Manual)
        {
            try
            {
                if (Constants.IsTerminalLocked == false)
                {
                    if (isActive)
                    {
                        ///If bulk order winodow is not opened from UI thread ,then open it on UI thread
                        if (MainWindow.Reference.Dispatcher != Dispatcher.CurrentDispatcher)
                        {
                            MainWindow.Reference.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
                            {
                                ShowBulkOrderWindow(orderBook, OrderInfoList, isActive, isSqrOff, IsMarketwatch, orderInvoke);
                            });
                            return;
                        }
                        else
                        {
                            {
                                switch (UserInfo.UserId)
                                {
                                    // These client types never get the bulk window. EQ and TT get
                                    // it only when technical is enabled, and other types fall
                                    // through.
                                    case Constants.User.EQWithBulkOrder:
                                    case Constants.User.CM:
                                        return;
                                    case Constants.User.EQ:
                                    case Constants.User.TT:
                                        if (!IsTechnicalEnabled())
                                        {
                                            return;
                                        }
                                        break;
                                }
                                // Only UpdatePrice opens the window with the second flag false.
                                // Every other invoke kind passes true.
                                if (orderInvoke == OrderInvoke.UpdatePrice)
                                {
                                    MainWindow.Reference.CreateBulkOrderToolwindow(LocalConstants.BULK_ORDER_REFERENCE_HEADER, false, isSqrOff, "", IsMarketwatch);
                                }
                                else
                                {
                                    MainWindow.Reference.CreateBulkOrderToolwindow(LocalConstants.BULK_ORDER_REFERENCE_HEADER, true, isSqrOff, "", IsMarketwatch);
                                }
                                // Reading the first element needs a non-empty list. An empty or
                                // null list throws after the window is already shown, and the
                                // catch below only logs it.
                                if (BulkOrderControl.CheckExchangeForOrderBook(OrderInfoList[0]))
                                {
                                    // Squareoff and UpdatePrice add just the list. Other invoke
                                    // kinds also pass the single order and the square-off flag.
                                    if (orderInvoke == OrderInvoke.Squareoff || orderInvoke == OrderInvoke.UpdatePrice)
                                    {
                                        if (BulkOrderControl.InitilizeOrderBookNew(OrderInfoList))
                                        {
                                            Global.Utility.CheckIsTabVisible(MainWindow.Reference, LocalConstants.BULK_ORDER_REFERENCE_HEADER, true);
                                        }
                                        else
                                        {
                                            var retValue = CMBMessageBox.Show(LocalConstants.BULK_ORDER_ADD_MANUAL, GeneralParameters.ApplicationTitle, MessageBoxButton.OK, MessageBoxIcon.Warning, SetButtonFocus.First);
                                        }
                                    }
                                    else
                                    {
                                        if (BulkOrderControl.InitilizeOrderBook(orderBook, OrderInfoList, isSqrOff))
                                        {
                                            Global.Utility.CheckIsTabVisible(MainWindow.Reference, LocalConstants.BULK_ORDER_REFERENCE_HEADER, true);
                                        }
                                        else
                                        {
                                            var retValue = CMBMessageBox.Show(LocalConstants.BULK_ORDER_ADD_MANUAL, GeneralParameters.ApplicationTitle, MessageBoxButton.OK, MessageBoxIcon.Warning, SetButtonFocus.First);
                                        }
                                    }
                                }
                                else
                                {
                                    var retValue = CMBMessageBox.Show(LocalConstants.BULK_ORDER_ADD_MANUAL, GeneralParameters.ApplicationTitle, MessageBoxButton.OK, MessageBoxIcon.Warning, SetButtonFocus.First);
                                }
                            }

                        }
                    }
                }
                else
                {
                    // After a successful unlock the method calls itself again and is now on the
                    // unlocked path. orderInvoke is not passed, so the retry uses Manual, and the
                    // unlock flag is left set.
                    UnLock();
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        ShowBulkOrderWindow(orderBook, OrderInfoList, isActive, isSqrOff, IsMarketwatch);
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Error
                GeneralEvents.Reference.LogException(ex);
            }
        }
    }
}
