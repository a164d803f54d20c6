/*
 * Backs a dialog for adding a scrip: the caller sets EQExchange and EQScripName, then
 * GetScripNameDetail builds a sorted list of matching contracts from that exchange's scrip master
 * and selects the first. Each selection, whether from that call, a combo edit, or OK pressed
 * without a combo edit, looks up the scrip's tokens, stores them on the AddScripVM and sends a
 * graph header request. Ticks from the static OnLtpGraphHeaderReqUpdate event are moved to the UI
 * thread and, when their scrip code matches the stored token, copy the last traded price into
 * LtPrice and RecoPrice. Closing the window unsubscribes from that event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.XltOption
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for XltOptAddScrip.xaml
    /// </summary>
    public partial class XltOptAddScrip : Window
    {

        
        private AddScripVM _addScripViewModel;
        private List<XltOptActionName> _xltoptactionname;
        /// <summary>
        /// Backing field for EQScripName; the filter predicates below compare each scrip master
        /// entry's Name against it.
        /// </summary>
        private string m_ScripName;
        private string m_Exchange;
        /// <summary>
        /// Set to true by the first combo edit and never reset, so after that OK no longer resends
        /// the token request.
        /// </summary>
        private bool _isEditValueChanged;
        /// <summary>
        /// Holds the last list built by GetScripNameDetail; it starts empty, so calling that method
        /// before a scrip name or known exchange is set leaves nothing at index 0.
        /// </summary>
        public List<string> lstTemp = new List<string>();
        public XltOptAddScrip()
        {
           
            InitializeComponent();
            _addScripViewModel = new AddScripVM();
            // The action list is loaded before ItemsSource is assigned so that SelectedIndex 0 can
            // select its first entry on the next lines.
            xltoptactionname = XltOptBusinessObjects.Reference.GetXltOptAction().ToList();
            cmbOrderActionName.ItemsSource = xltoptactionname;
            cmbOrderActionName.DisplayMemberPath = "";
            cmbOrderActionName.SelectedValuePath = "";
            cmbOrderActionName.SelectedIndex = 0;
            cmbScripName.SelectedIndex = 0;
            DataContext = _addScripViewModel;
            // Subscribed to a static event, so Window_Closed must remove it or the handler keeps
            // this window reachable and updating after close.
            XltOptBusinessObjects.OnLtpGraphHeaderReqUpdate += OnLtpGraphHeaderReqUpdate;
        }
                 
        public List<XltOptActionName> xltoptactionname
        {
            get
            {
                return this._xltoptactionname;
            }
            set
            {
                this._xltoptactionname = value;
            }
        }
        /// <summary>
        /// Tick events may arrive off the UI thread, so the view model is updated inside
        /// BeginInvoke on the main window's dispatcher.
        /// </summary>
        private void OnLtpGraphHeaderReqUpdate(DataModel.Tick tickData)
        {
            // UI(wpf) thread using the parent's dispatcher
            var x = Pelralix.TradeTiger.Global.Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (tickData == null) return;
                int scripToken = _addScripViewModel.ScripToken;
                // The int token is compared as text, so a tick whose ScripCode is "1234" updates
                // the view only when ScripToken is 1234; every other tick is ignored.
                if (scripToken.ToString() == tickData.ScripCode)
                {
                    _addScripViewModel.LtPrice = tickData.LTP;
                    // Each matching tick overwrites RecoPrice with the LTP, so a price the user
                    // typed is replaced by the next tick.
                    _addScripViewModel.RecoPrice = tickData.LTP;
                }
            }), new object[0]);

        }

        public string EQScripName
        {
            get
            {
                return m_ScripName;
            }
            set
            {
                m_ScripName = value;
                // UI Changes
                _addScripViewModel.ScripName = EQScripName;
            }
        }

        public string EQExchange
        {
            get
            {
                return m_Exchange;
            }
            set
            {
                m_Exchange = value;
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Exact text matches only, so "0.0" or " " pass this check while "", "0", "NA" and
            // "N/A" are rejected.
            if (txtRecoLot.Text == "" || txtRecoLot.Text == "0" || txtRecoLot.Text == "NA" || txtRecoLot.Text == "N/A")
            {
                CustomMessageBox.CustomMessageBox.Show("Reco Lot can not be blank !!", Constants.ApplicationTitle,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                    CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                return;
            }
            if (txtRecoPrice.Text == "" || txtRecoPrice.Text == "0")
            {
                CustomMessageBox.CustomMessageBox.Show("Reco Price can not be blank !!", Constants.ApplicationTitle,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                    CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                return;

            }
            // If the user typed into the combo without raising EditValueChanged, the tokens on the
            // view model may belong to an older selection, so the lookup is repeated before
            // closing.
            if (!_isEditValueChanged)
            {
                //To take care of text change, without selecting from dropdown.
                OnLtpGraphHeaderReqUpdate(Convert.ToString(cmbScripName.SelectedItem));
            }
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

        private void txtRecoLot_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;

            // Currency and commodity segments get the numeric-only key filter with argument 4;
            // every other exchange instead routes Enter through ClickOnEnterToOrder.
            if (EQExchange != null &&
                (EQExchange == PelralixConstants.NseCurrency ||
                EQExchange == PelralixConstants.BseCurreny ||
                EQExchange == PelralixConstants.Currency ||
                EQExchange == PelralixConstants.BSECurrency ||
                EQExchange == PelralixConstants.NseCommodity))
            {
                Pelralix.TradeTiger.Global.Utility.AllowOnlyNumbers(tb, e, 4);
            }
            else
            {
                Pelralix.TradeTiger.Global.Utility.ClickOnEnterToOrder(tb, e);
            }
        }
        public List<string> GetScripNameDetail()
        {
            try
            {
                // With no scrip name, or an exchange not matched below, lstTemp keeps its previous
                // contents.
                if (!string.IsNullOrEmpty(EQScripName))
                {
                    switch (EQExchange)
                    {
                        case PelralixConstants.Nse:
                        case PelralixConstants.Nfo:
                            {
                                // Contracts are ordered by name, then parsed expiry date, strike
                                // and option type; an expiry that Convert.ToDateTime cannot parse
                                // throws and lands in the catch.
                                lstTemp = MarketData.NFScripmaster.Values.Where(NFInstrumentData).OrderBy(a => a.Name).ThenBy(b => Convert.ToDateTime(b.Expiry)).ThenBy(c => c.StrikePrice).ThenBy(c => c.OptionType).Select(e => e.ToString()).ToList();
                            }; break;
                        case PelralixConstants.Bse:
                        case PelralixConstants.Bfo:
                            {
                                lstTemp = MarketData.BFScripmaster.Values.Where(BFInstrumentData).OrderBy(a => a.Name).ThenBy(b => Convert.ToDateTime(b.Expiry)).ThenBy(c => c.StrikePrice).ThenBy(c => c.OptionType).Select(e => e.ToString()).ToList();
                            }; break;
                        case PelralixConstants.Currency:
                            {
                                lstTemp = MarketData.NRScripmaster.Values.Where(IsStocksCurrency).OrderBy(a => a.Name).ThenBy(b => Convert.ToDateTime(b.Expiry)).ThenBy(c => c.StrikePrice).ThenBy(c => c.OptionType).Select(e => e.ToString()).ToList();
                            }; break;
                        case PelralixConstants.BSECurrency:
                            {
                                lstTemp = MarketData.RMScripmaster.Values.Where(IsStocksBSECurrency).OrderBy(a => a.Name).ThenBy(b => Convert.ToDateTime(b.Expiry)).ThenBy(c => c.StrikePrice).ThenBy(c => c.OptionType).Select(e => e.ToString()).ToList();
                            }; break;

                        case PelralixConstants.NseCommodity:
                            {
                                lstTemp = MarketData.MXScripmaster.Values.Where(IsStocksMX).OrderBy(a => a.Name).ThenBy(b => Convert.ToDateTime(b.ExpiryDate)).ThenBy(c => c.StrikePrice).ThenBy(c => c.OptionType).Select(e => e.ToString()).ToList();
                            }; break;
                        case PelralixConstants.MCX:
                            {
                                lstTemp = MarketData.NXScripmaster.Values.Where(IsStocksNX).OrderBy(a => a.Name).ThenBy(b => Convert.ToDateTime(b.ExpiryDate)).ThenBy(c => c.StrikePrice).ThenBy(c => c.OptionType).Select(e => e.ToString()).ToList();
                            }; break;
                    }
                }
                // SelectedItem is set before the lookup because OnLtpGraphHeaderReqUpdate(string)
                // reads the combo's selection, not its argument, to find the token.
                cmbScripName.SelectedItem = lstTemp[0];
                OnLtpGraphHeaderReqUpdate(lstTemp[0]);
                return lstTemp;              
            }
            catch (Exception ex)
            {
                GeneralEvents.WritteExceptionLog("FileName:XltOptAddScrip _ MethodName:get_ScripNameDetail", ex);
                // Any failure, including indexing an empty list, is logged and reported to the
                // caller as null rather than an empty list.
                return null;
            }
        }

        private void cmbScripName_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                OnLtpGraphHeaderReqUpdate(Convert.ToString(cmbScripName.SelectedItem));
                // Flag is set after the lookup, so if the lookup throws the flag stays false and
                // OK will try again.
                _isEditValueChanged = true;

            }
            catch (Exception ex)
            {
                GeneralEvents.WritteExceptionLog("FileName:XltOptAddScrip _ MethodName:cmbScripName_EditValueChanged", ex);
            }
        }
        private void OnLtpGraphHeaderReqUpdate(string m_ScripName)
        {
            try
            {
                // The argument only gates the call on being non-empty; the scrip actually looked
                // up is the combo's current SelectedItem.
                if (string.IsNullOrEmpty(m_ScripName))
                    return;
                string exchange = GeneralFunctions.GetExchangeSegment(m_Exchange);
                var scripToken = XltOptBusinessObjects.Reference.GetScripToken(exchange, Convert.ToString(cmbScripName.SelectedItem));
               // Item2 becomes both ScripCode and the request token; Item1 replaces ScripToken
               // only when positive, otherwise the previous token stays and ticks keep matching
               // the old scrip.
               _addScripViewModel.ScripCode = Convert.ToInt32(scripToken.Item2);
               _addScripViewModel.LTPToken = exchange.Trim();
               if (scripToken.Item1 > 0)
               {
                   _addScripViewModel.ScripToken = Convert.ToInt32(scripToken.Item1);
               }

               var addMarketWatchData = new MarketWatchItem();
               addMarketWatchData.Exchange = exchange;
               addMarketWatchData.Token = scripToken.Item2;
               var marketWatchData = addMarketWatchData;
               // The request carries only exchange segment and token; ticks for it are matched in
               // the Tick handler through ScripToken.
               XltOptBusinessObjects.Reference.SendGraphHeaderRequest(marketWatchData);
            }
            catch (Exception ex)
            {
                GeneralEvents.WritteExceptionLog("FileName:XltOptAddScrip _ MethodName:OnLtpGraphHeaderReqUpdate(string m_ScripName)", ex);
            }
        }

        private bool NFInstrumentData(DerScripMaster stocks)
        {
            return stocks.Name == m_ScripName;
        }

        private bool BFInstrumentData(DerScripMaster stocks)
        {
            return stocks.Name == m_ScripName;
        }

        /// <summary>
        /// Currency entries qualify only when the name matches and StockName is exactly "OPTSTK";
        /// the derivative filters above check the name alone.
        /// </summary>
        private bool IsStocksCurrency(CurrencyScripMaster stocks)
        {
            if (stocks.Name == m_ScripName)
                return stocks.StockName.Equals("OPTSTK");
            else
                return false;
        }

        private bool IsStocksBSECurrency(CurrencyScripMaster stocks)
        {
            if (stocks.Name == m_ScripName)
                return stocks.StockName.Equals("OPTSTK");
            else
                return false;
        }
        /// <summary>
        /// Commodity entries use InstrumentType rather than StockName for the same "OPTSTK" test.
        /// </summary>
        private bool IsStocksMX(CommScripMaster stocks)
        {
            if (stocks.Name == m_ScripName)
                return stocks.InstrumentType.Equals("OPTSTK");
            else
                return false;
        }

        private bool IsStocksNX(CommScripMaster stocks)
        {
            if (stocks.Name == m_ScripName)
                return stocks.InstrumentType.Equals("OPTSTK");
            else
                return false;
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Removes the handler added in the constructor so ticks stop reaching a closed window.
            XltOptBusinessObjects.OnLtpGraphHeaderReqUpdate -= OnLtpGraphHeaderReqUpdate;
        }

        private void cmbScripName_PopupOpened(object sender, RoutedEventArgs e)
        {
            var derScripGrid = cmbScripName.GetGridControl();
            // The grid may not exist or have columns yet when the popup first opens, so sizing is
            // skipped in that case.
            if (derScripGrid != null && derScripGrid.Columns.Count > 0)
            {
                // The single visible column is stretched to the combo's width and headers are
                // hidden so the popup reads as a plain list.
                derScripGrid.Columns[0].Width = cmbScripName.ActualWidth;
                derScripGrid.View.ShowColumnHeaders = false;
            }
        }
    }
}
