/*
 * Handles keyboard and selection events for the customer and status inputs and marshals incoming
 * report data onto the UI thread. Key-down and key-up share the bDoNotSelCust flag: key-down sets
 * it when Alt is held, and the next key-up that gets past the early return clears it.
 * UpdateAdminReport is the public entry point for report data and always runs Update_Admin on the
 * dispatcher thread. Each handler catches its own exceptions and sends the message to
 * GeneralEvents instead of letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Control = System.Windows.Controls.Control;
using DataGridColumn = DevExpress.Xpf.Grid.GridColumn;
using Keys = System.Windows.Forms.Keys;
using TableView = DevExpress.Xpf.Grid.TableView;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBox = System.Windows.MessageBox;
using Pelralix.TradeTiger.TS.Equity;
using MessageBoxButton = System.Windows.MessageBoxButton;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep
    {
        private void cmbStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler never reads the new selection, so any status change, even back to the
            // same value, resets these heights and empties the four content values.
            try
            {
                dw.Height = new GridLength(0.0001, GridUnitType.Star);
                dx.Height = new GridLength(0, GridUnitType.Pixel);
                cs.Content = "";
                ct.Content = "";
                cu.Content = "";
                cw.Content = "";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNewMessage(this, "cmbStatus_SelectionChanged - Exception " + Environment.NewLine + ex.Message);
            }
        }

        private void cmbCustomer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.Modifiers == Keys.Alt)
                {
                    // It is done to prevent Select of Customer by pressing Alt+Down key

                    bDoNotSelCust = true;
                }
                // The Alt, Tab and Return checks are separate ifs, not an else-chain, so one key
                // event can match more than one of them.
                if (e.KeyCode == Keys.Tab)
                {
                    if (!e.Shift)
                    {
                        // Forward Tab goes to the first target whose paired element is visible,
                        // checked in this fixed order, and falls back to cp when none of the three
                        // is visible.
                        if (cd.Visibility == Visibility.Visible)
                        {
                            ce.Focus();
                        }
                        else if (cf.Visibility == Visibility.Visible)
                        {
                            cg.Focus();
                        }
                        else if (cm.Visibility == Visibility.Visible)
                        {
                            cn.Focus();
                        }
                        else
                            cp.Focus();
                    }
                    else
                    {
                        bx.Focus();
                    }
                }
                // Return raises AdminEvent with empty arguments, so a handler gets no key or
                // selection detail from the event.
                if (e.KeyCode == Keys.Return)
                {
                    AdminEvent(this, new AdminEventArgs());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNewMessage(this, "cmbCustomer_KeyDown - Exception" + Environment.NewLine + ex.Message + ex.StackTrace);
            }
        }

        private void cmbCustomer_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Marks every character as handled, so typed characters are not processed by the
            // control.
            e.Handled = true;
        }

        private void cmbCustomer_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // For these three key values the method returns before the flag check, so a
                // pending bDoNotSelCust stays set until some other key is released.
                if (e.KeyValue == 9 || e.KeyValue == 16 || e.KeyValue == 18)
                    return;
                if (bDoNotSelCust == true)
                {
                    bDoNotSelCust = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNewMessage(this, "cmbCustomer_KeyUp - Exception" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }

        #region Public methods
        public void UpdateAdminReport(string column, List<AdminReportResponse> reportData, OrderReportHeader header)
        {
            try
            {
                // When the caller is already on the dispatcher thread, the update runs directly;
                // otherwise Invoke runs it synchronously on the dispatcher thread, so the caller
                // waits until Update_Admin returns.
                if (Dispatcher.CheckAccess())
                {
                    Update_Admin(column, reportData, header);
                }
                else
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate { Update_Admin(column, reportData, header); }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNewMessage(this, "UpdateAdminReport - Exception" + Environment.NewLine + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        private bool ApplyDrillDownFilterForCategory()
        {
            try
            {
                // Only indexes 0 and 3 turn on the drill-down filter; any other index, including
                // -1 when nothing is selected, gives false.
                switch (ca.SelectedIndex)
                {
                    case 0: // status
                    case 3:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException("", ex);
            }
            // Reached only after an exception, so a failure reads as "no filter".
            return false;
        }

    }
}
