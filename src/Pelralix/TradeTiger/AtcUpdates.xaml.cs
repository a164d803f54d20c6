/*
 * Shows one row per product with counts of today's new and updated strategy calls, and turns
 * clicks on those counts into events for the host. The constructor binds the list box to the row
 * collection, publishes itself through the static Reference and subscribes to the repository's
 * call add/update event. LoadProductsData rebuilds every row on the dispatcher thread, while the
 * event handler recounts a single product. Counts reach the screen only through
 * UpdateNotification, which needs the product's row to exist already, so LoadProductsData must
 * have run for a product before its updates can show.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategyRepository.Models;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for AtcUpdates.xaml
    /// </summary>
    public partial class AtcUpdates : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed instance; each new AtcUpdates overwrites it.
        /// </summary>
        public static AtcUpdates Reference;

        /// <summary>
        /// Row source for lsbNotifications; LoadProductsData fills it with one entry per product id
        /// from the repository.
        /// </summary>
        private ObservableCollection<ATCDisplay> upadtes = new ObservableCollection<ATCDisplay>();

        /// <summary>
        /// IsNewCalls is true when the clicked label is the new-calls one (named "txtNew") and
        /// false for any other label.
        /// </summary>
        public delegate void OnClickHanlder(int productID, bool IsNewCalls);

        public event OnClickHanlder OnClick;

        /// <summary>
        /// Raised when the left mouse button goes down on the control, with no data beyond the
        /// sender.
        /// </summary>
        public event EventHandler ExecuteMethod;

        public AtcUpdates()
        {
            InitializeComponent();

            lsbNotifications.ItemsSource = upadtes;

            Reference = this;
            // The repository's event is static, so this subscription keeps the control referenced
            // for as long as the handler stays attached.
            StrategyRepository.StrategyMasterDatas.OnStrategyCallAddUpdate += StrategyRepositoryPlugIn_CallUpdates;
        }

        /// <summary>
        /// Only ADD and UPDATE actions recount; any other action type falls through the switch and
        /// does nothing.
        /// </summary>
        void StrategyRepositoryPlugIn_CallUpdates(Constants.eCRUD ActionType, StrategyRepository.StrategyCall SelectedCall)
        {
            try
            {
                switch (ActionType)
                {
                    case Constants.eCRUD.ADD:
                    case Constants.eCRUD.UPDATE:
                        // A call counts as new when its alert time equals its update time and the
                        // alert is on today's exchange date; e.g. an alert at 09:15 that has not
                        // changed since 09:15 today is new. The call list is fetched again for
                        // each of the two counts.
                        int NewCount = StrategyRepositoryPlugIn.GetInstance.GetCHMChangedCalls(SelectedCall.ProductId).Count(e => e.AlertTime == e.DateTimeOfUpdate && e.AlertTime.Date == Constants.ExchangeTime.Date);
                        // A call counts as updated when its update time differs from its alert
                        // time and the update is on today's exchange date; e.g. an alert from
                        // yesterday at 15:00 that was changed today at 10:00 is updated, not new.
                        int UpdateCount = StrategyRepositoryPlugIn.GetInstance.GetCHMChangedCalls(SelectedCall.ProductId).Count(e => e.AlertTime != e.DateTimeOfUpdate && e.DateTimeOfUpdate.Date == Constants.ExchangeTime.Date);
                        UpdateNotification(SelectedCall.ProductId, NewCount, UpdateCount);

                        GeneralEvents.Reference.TradeConfirmLog(this, "Productwise Updated-Add:" + SelectedCall.ProductId + " Greenbullet:" + NewCount + "/" + "Update:" + UpdateCount);

                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);
            }
            finally { }
        }

        /// <summary>
        /// Copies the delegate to a local first so that a handler removed between the null check
        /// and the call cannot leave a null to invoke.
        /// </summary>
        public virtual void OnExecuteMethod()
        {
            EventHandler handler = ExecuteMethod;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Loads the products data.
        /// </summary>
        public void LoadProductsData()
        {
            try
            {
                // BeginInvoke queues the rebuild and returns at once, so the outer catch sees only
                // scheduling failures; failures inside the rebuild are caught by the inner handler
                // instead.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    try
                    {
                        int[] productIds = StrategyRepositoryPlugIn.GetInstance.GetProductIds();
                        // Clearing first means products no longer returned by the repository lose
                        // their rows.
                        upadtes.Clear();

                        for (int i = 0; i <  productIds.Length; i++)
                        {

                            ATCDisplay display = new ATCDisplay { NewCalls = 0, UpdatedCalls = 0, ProductId = productIds[i], Title = StrategyRepositoryPlugIn.GetInstance.GetProductTitle(productIds[i]) };
                            // The row is added before UpdateNotification runs, so the lookup there
                            // finds it; until then the row shows 0 new and 0 updated.
                            upadtes.Add(display);
                            int NewCount = StrategyRepositoryPlugIn.GetInstance.GetCHMChangedCalls(display.ProductId).Count(e => e.AlertTime == e.DateTimeOfUpdate && e.AlertTime.Date == Constants.ExchangeTime.Date);
                            int UpdateCount = StrategyRepositoryPlugIn.GetInstance.GetCHMChangedCalls(display.ProductId).Count(e => e.AlertTime != e.DateTimeOfUpdate && e.DateTimeOfUpdate.Date == Constants.ExchangeTime.Date);
                            UpdateNotification(display.ProductId, NewCount, UpdateCount);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);
            }
            finally
            {
            }
        }

         /// <summary>
        /// Handles the MouseLeftButtonDown event of the AtcUpdates control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void AtcUpdates_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                {
                    OnExecuteMethod();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the txtNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void txtNew_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (OnClick != null)
                {
                    // The sender is a Label here; the DataContext is the row item, so the product
                    // id is read from the row.
                    Control control = sender as Control;
                    ATCDisplay row = control.DataContext as ATCDisplay;
                    // The product id comes from the row when DataContext is an ATCDisplay,
                    // otherwise DataContext itself is converted to an int.
                    OnClick(row != null ? row.ProductId : Convert.ToInt32(control.DataContext), control.Name == "txtNew");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("GridControl_MouseDoubleClick", ex.ToString());
            }
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the txtUpdates control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void txtUpdates_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The message is "Alert" followed by the Tag of the event's source; a source that
                // is not a Label makes the cast throw, which is only logged.
                CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("Alert" + ((Label)e.Source).Tag);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("txtUpdates_MouseDoubleClick", ex.ToString());
            }
        }

        /// <summary>
        /// Updates the notification.
        /// </summary>
        /// <param name="productID">The product ID.</param>
        /// <param name="New">The new.</param>
        /// <param name="Update">The update.</param>
        public void UpdateNotification(int productID, int New, int Update)
        {
            try
            {
                // Only the first row with this product id is updated. If no row has it, detail is
                // null, the assignment throws, and the exception is only logged, so nothing
                // changes on screen.
                ATCDisplay detail = upadtes.FirstOrDefault(e => e.ProductId == productID);
                detail.NewCalls = New;
                detail.UpdatedCalls = Update;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);
            }
            finally { }
        }

        /// <summary>
        /// Clears the specified product ID.
        /// </summary>
        /// <param name="productID">The product ID.</param>
        public void Clear(int productID)
        {
            try
            {
                // Resets both counts to zero but keeps the row. Like UpdateNotification, an
                // unknown product id throws and is only logged.
                ATCDisplay detail = upadtes.FirstOrDefault(e => e.ProductId == productID);
                detail.NewCalls = 0;
                detail.UpdatedCalls = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);
            }
            finally { }
        }

        /// <summary>
        /// Handles the MouseLeftButtonUp event of the txtNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void txtNew_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (OnClick != null)
                {
                    // Accepts only a Label sender; any other sender gives null here, and the
                    // resulting exception is logged.
                    Label label = sender as Label;
                    ATCDisplay row = label.DataContext as ATCDisplay;

                    OnClick(row != null ? row.ProductId : Convert.ToInt32(label.DataContext), label.Name == "txtNew");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(this, ex.Message + ex.StackTrace);                
            }
        }
    }
}
