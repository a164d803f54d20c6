/*
 * Builds the right-click cell menus for the report grids of CashReportWindow, with one builder
 * method per report layout. Each builder empties the target grid's CellMenuCustomizations and then
 * appends freshly created BarButtonItem entries in display order. Every entry carries a
 * ReportOptions value in Tag and is wired to the shared btnItemClick_Click handler. Most builders
 * target gvOtherReports and end with a separator and a ReportOptions.Refesh entry, while
 * LoadNetPositionReportGridCotextMenuSP targets gvEMFDetails and has neither. Because each builder
 * starts with Clear, only the menu from the last builder called stays on that grid, and each
 * builder logs any exception through GeneralLog.LogReport instead of rethrowing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using System.Windows.Media.Effects;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        #region "User Defined Method"

        /// <summary>
        /// Builds the widest menu on gvOtherReports: thirteen report entries when the user is the
        /// channel partner and twelve otherwise, followed by a separator and the refresh entry,
        /// which is always last.
        /// </summary>
        private void LoadSampleReports()
        {
            try
            {

                // Clearing first makes the method safe to call repeatedly; without it each call
                // would append another full set and every entry would appear twice or more. Items
                // show in the order they are added here, so moving a block moves that entry in the
                // menu.
                gvOtherReports.CellMenuCustomizations.Clear();
                // mm is reassigned for each entry, and items already added stay in the collection,
                // so reusing the reference does not disturb them. Only some entries get a
                // KeyGesture: Alt+S here, then Alt+R for CashPosition, Alt+W, Alt+V and Alt+G
                // further down.
                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65775);
                mm.Tag = ReportOptions.RMSReport1;
                mm.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);
                // Every entry attaches btnItemClick_Click, so among these items only the Tag,
                // caption, gesture and CommandParameter differ from one entry to the next.
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65798);
                mm.Tag = ReportOptions.RMSReport2;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65821);
                mm.Tag = ReportOptions.ClientMargin;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65846);
                mm.Tag = ReportOptions.BranchMargin;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65594);
                mm.Tag = ReportOptions.CashPosition;
                mm.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65633);
                mm.Tag = ReportOptions.NetPositionSegment;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49833);
                mm.Tag = ReportOptions.ShortFall;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65871);
                mm.Tag = ReportOptions.Position;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                // The NetPosition entry is inserted between Position and PendingCollateral only
                // when UserInfo.UserId equals Constants.User.ChannelPartner. For any other user
                // the menu lacks it and every later entry moves up by one place.
                if (UserInfo.UserId == Constants.User.ChannelPartner)
                {
                    mm = new BarButtonItem();
                    mm.Content = UGXK.XUGXK.k(65906);
                    mm.Tag = ReportOptions.NetPosition;
                    mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                    gvOtherReports.CellMenuCustomizations.Add(mm);
                }

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65738);
                mm.Tag = ReportOptions.PendingCollateral;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49903);
                mm.Tag = ReportOptions.PreviousDayNetPosition;
                mm.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                // The order-history entry is the only one in this menu with CommandParameter set;
                // the value "G" is the same letter as its Alt+G gesture.
                mm.CommandParameter = "G";
                // The caption depends on the DynamicRep user setting as read when the menu is
                // built. A later change to the setting does not relabel an existing menu until a
                // builder runs again.
                if (Global.UserSettings.GetInstance().DynamicRep)
                {
                    mm.Content = UGXK.XUGXK.k(50007);
                }
                else
                {
                    mm.Content = UGXK.XUGXK.k(49986);
                }

                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                // The separator divides the report entries from the refresh entry that follows it.
                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);
                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);
            }
            catch (Exception exc)
            {
                // On any exception the menu keeps whatever entries were added before the failure,
                // because Clear has already run. The message and stack trace are joined with
                // UGXK.XUGXK.k(1664) and logged under GeneralEvents.Reference, and the exception
                // does not reach the caller.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Menu for net-position layouts: order history (Alt+G), previous-day net position (Alt+W)
        /// and previous-day position (Alt+V), then separator and refresh. Unlike LoadSampleReports,
        /// the order-history caption here is fixed, with no DynamicRep check and no
        /// CommandParameter.
        /// </summary>
        private void LoadNetPositionContextMenu()
        {
            try
            {

                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49986);
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49903);
                mm.Tag = ReportOptions.PreviousDayNetPosition;
                mm.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                // Here KeyGesture is set after the handler is attached, the reverse of other
                // entries; both are assigned before the item is added, so the item ends up the
                // same either way.
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                // As in the other builders, a failure is only logged, and the grid may be left
                // with a partly built menu.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Menu for the order-history layout: the order-history entry, a back-office trade view
        /// entry, then separator and refresh. It has no previous-day entries.
        /// </summary>
        private void LoadOrderHistoryContextMenu()
        {
            try
            {

                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                // Built the same way as the order-history entry in LoadSampleReports:
                // CommandParameter "G", Alt+G, and a caption chosen by DynamicRep.
                mm.CommandParameter = "G";

                if (Global.UserSettings.GetInstance().DynamicRep)
                {
                    mm.Content = UGXK.XUGXK.k(50007);
                }
                else
                {
                    mm.Content = UGXK.XUGXK.k(49986);
                }

                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);


                // BackOfficeTradeView is the only entry in this menu given no KeyGesture.
                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(65931);

                mm.Tag = ReportOptions.BackOfficeTradeView;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);


                // The separator again places refresh apart from the report entries, as the last
                // item.
                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }


        /// <summary>
        /// Builds the same four entries in the same order as LoadNetPositionContextMenu. The two
        /// methods are separate copies, so an edit to one menu does not carry over to the other.
        /// </summary>
        private void LoadNetPositionReportGridCotextMenu1()
        {
            try
            {
                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49986);
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49903);
                mm.Tag = ReportOptions.PreviousDayNetPosition;
                mm.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Targets gvEMFDetails rather than gvOtherReports, so it neither clears nor changes the
        /// menu on the other grid. It adds three entries and ends without a separator or refresh
        /// entry.
        /// </summary>
        private void LoadNetPositionReportGridCotextMenuSP()
        {
            try
            {
                //To Clear all previous menu
                gvEMFDetails.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                // The caption is picked in two steps: DynamicRep matters only when ReportName is
                // ReportsName.PositionSummaryReportSP. For example, that report with DynamicRep
                // true gets UGXK.XUGXK.k(50007), and with DynamicRep false, or for any other
                // report, it gets UGXK.XUGXK.k(49986). Each branch assigns the same value to
                // nr.Content and mm.Content, so the two always match.
                if (ReportName == ReportsName.PositionSummaryReportSP)
                {
                    if (Global.UserSettings.GetInstance().DynamicRep)
                    {
                        nr.Content = UGXK.XUGXK.k(50007);
                        mm.Content = UGXK.XUGXK.k(50007);
                    }
                    else
                    {
                        nr.Content = UGXK.XUGXK.k(49986);
                        mm.Content = UGXK.XUGXK.k(49986);
                    }
                }
                else
                {
                    nr.Content = UGXK.XUGXK.k(49986);
                    mm.Content = UGXK.XUGXK.k(49986);
                }

                // The tag, Alt+G gesture and handler are set the same way whichever caption was
                // chosen above.
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                // Added to gvEMFDetails, as are the two entries below.
                gvEMFDetails.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49903);
                mm.Tag = ReportOptions.PreviousDayNetPosition;
                mm.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvEMFDetails.CellMenuCustomizations.Add(mm);

                // The previous-day position entry is the last item on this grid.
                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvEMFDetails.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                // A failure is logged the same way as on gvOtherReports and may leave gvEMFDetails
                // with only some of its three entries.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Builds the same four entries as LoadNetPositionContextMenu, including a previous-day net
        /// position entry within the previous-day net position menu.
        /// </summary>
        private void LoadPreviousDayNetPositionReportGridCotextMenu()
        {
            try
            {
                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49986);
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49903);
                mm.Tag = ReportOptions.PreviousDayNetPosition;
                mm.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                // A failure is logged and leaves a partly built menu, as in the other builders.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Shorter menu for previous-day position: order history (Alt+G), previous-day position
        /// (Alt+V), then separator and refresh. It has no previous-day net position entry.
        /// </summary>
        private void LoadPreviousDayPositionReportGridContextMenu()
        {
            try
            {
                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49986);
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                // Keeps Alt+V, the same gesture as the previous-day position entry in the other
                // menus.
                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                // A failure is logged and leaves a partly built menu, as in the other builders.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Builds the same entries in the same order as LoadNetPositionReportGridCotextMenu1 and
        /// LoadNetPositionContextMenu.
        /// </summary>
        private void LoadNetPositionReportGridContextMenu2()
        {
            try
            {
                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49986);
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49903);
                mm.Tag = ReportOptions.PreviousDayNetPosition;
                mm.KeyGesture = new KeyGesture(Key.W, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                // A failure is logged and leaves a partly built menu, as in the other builders.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }

        /// <summary>
        /// Builds the same entries and order as LoadPreviousDayPositionReportGridContextMenu: order
        /// history, previous-day position, separator, refresh.
        /// </summary>
        private void LoadPositionReportGridContextMenu()
        {
            try
            {
                //To Clear all previous menu
                gvOtherReports.CellMenuCustomizations.Clear();

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49986);
                mm.Tag = ReportOptions.OrderHistory;
                mm.KeyGesture = new KeyGesture(Key.G, ModifierKeys.Alt);
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(49942);
                mm.Tag = ReportOptions.PreviousDayPosition;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                mm.KeyGesture = new KeyGesture(Key.V, ModifierKeys.Alt);
                gvOtherReports.CellMenuCustomizations.Add(mm);

                BarItemLinkSeparator separator = new BarItemLinkSeparator();
                gvOtherReports.CellMenuCustomizations.Add(separator);

                // Refresh is added last, after the separator, as in every gvOtherReports menu.
                mm = new BarButtonItem();
                mm.Content = UGXK.XUGXK.k(50030);
                mm.Tag = ReportOptions.Refesh;
                mm.ItemClick += new ItemClickEventHandler(btnItemClick_Click);
                gvOtherReports.CellMenuCustomizations.Add(mm);

            }
            catch (Exception exc)
            {
                // A failure is logged under GeneralEvents.Reference and is not rethrown, so the
                // caller cannot tell that the menu is incomplete.
                GeneralLog.LogReport(GeneralEvents.Reference, UGXK.XUGXK.k(50059), exc.Message + UGXK.XUGXK.k(1664) + exc.StackTrace);
            }
        }
        #endregion


    }
}
