using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.PriceAlert
{
    /// <summary>
    /// The price alert screen the client opens in a tool window (members as its callers use them).
    /// An alert is set on the scrip the screen was given (SetScrip) at the price typed, above or below; the feed's ticks
    /// (MainWindow.CheckForAlerts) fire it once, through its pop-up (OnPriceAlertPopUP), and it leaves the list.
    /// </summary>
    public partial class PriceAlertControl : UserControl
    {
        /// <summary>The alerts waiting to fire.</summary>
        private readonly ObservableCollection<PriceAlertItem> alerts = new ObservableCollection<PriceAlertItem>();

        public PriceAlertControl()
        {
            InitializeComponent();
            lstAlerts.ItemsSource = alerts;
        }

        /// <summary>
        /// Fires the alerts of the tick's scrip whose price the tick reached: each is taken off the list, its scrip's feed
        /// given up (OnDeleteClick) and its pop-up asked for (OnPriceAlertPopUP: the message, the exchange and the scrip
        /// code, as PriceAlertPopUp takes them). Ticks come on the feed's thread; the list is the window's.
        /// </summary>
        public void CheckAlerts(Tick tick)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (PriceAlertItem alert in alerts.Where(a => a.IsHitBy(tick)).ToList())
                {
                    alerts.Remove(alert);
                    if (OnDeleteClick != null)
                        OnDeleteClick(new MarketWatchItem { Exchange = alert.Exchange, Token = alert.Token, Symbol = alert.ScripName });
                    if (OnPriceAlertPopUP != null)
                        OnPriceAlertPopUP(alert.Message(tick.LTP), alert.Exchange, alert.Token);
                }
            }));
        }

        /// <summary>Sets an alert on the screen's scrip at the typed price and asks for the scrip's feed (OnAddClick).</summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            float price;
            if (string.IsNullOrEmpty(Token) || !float.TryParse(txtPrice.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out price) || price <= 0)
            {
                MessageBox.Show("Choose a scrip and type the price of the alert.", "Price Alert");
                return;
            }
            PriceAlertItem alert = new PriceAlertItem { Exchange = Segment, Token = Token, ScripName = ScripName, IsAbove = cmbCondition.SelectedIndex == 0, Price = price };
            alerts.Add(alert);
            if (OnAddClick != null)
                OnAddClick(new MarketWatchItem { Exchange = alert.Exchange, ScripCode = alert.Token, Token = alert.Token, Symbol = alert.ScripName });
        }

        /// <summary>Deletes the selected alert and gives up its scrip's feed (OnDeleteClick).</summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            PriceAlertItem alert = lstAlerts.SelectedItem as PriceAlertItem;
            if (alert == null)
                return;
            alerts.Remove(alert);
            if (OnDeleteClick != null)
                OnDeleteClick(new MarketWatchItem { Exchange = alert.Exchange, Token = alert.Token, Symbol = alert.ScripName });
        }

        private void btnAddScrip_Click(object sender, RoutedEventArgs e)
        {
            if (OnOpenAddScrip != null)
                OnOpenAddScrip();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (OnClosingEvent != null)
                OnClosingEvent();
        }
    }
}
