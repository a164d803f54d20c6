using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddScrip
{
    /// <summary>Members of the add-scrip control as its handlers and callers use them.</summary>
    public partial class AddScripControl
    {
        /// <summary>The scrip whose expiry dates the expiry box last loaded.</summary>
        private string PreviousDecUniqueId;

        /// <summary>The commodity list's view, refreshed when the commodity tab opens.</summary>
        private System.ComponentModel.ICollectionView commodityView;

        /// <summary>Set once the expiry-date box has replaced the expiry-type box.</summary>
        private bool IsAlreadyPreset;

        // Obfuscated fields: j, k, l mark a programmatic change of the currency, bond
        // and indices select-all boxes; n and o are the bond and indices boxes their Loaded handlers keep.
        private bool j, k, l;
        private CheckBox n, o;

        /// <summary>The bond search: the exchange's cash masters whose symbol starts with the typed text, by symbol.</summary>
        private List<CashScripMaster> StartSymbolName(Dictionary<string, CashScripMaster> masters)
        {
            return masters.Values.Where(x => x.Symbol != null && x.Symbol.StartsWith(txtScrNameBd.Text.Trim(), StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Symbol).ToList();
        }

        /// <summary>The bond search over both exchanges (NSE first); an exchange not loaded adds nothing.</summary>
        private List<CashScripMaster> CashBondStartSymbolName(Dictionary<string, CashScripMaster> nse, Dictionary<string, CashScripMaster> bse)
        {
            List<CashScripMaster> list = nse == null ? new List<CashScripMaster>() : StartSymbolName(nse);
            if (bse != null)
                list.AddRange(StartSymbolName(bse));
            return list;
        }

        /// <summary>
        /// The exchange boxes' entries, in the order their handlers read them by index: equities NSE, BSE,
        /// both (the exchange radio buttons and the add button); bonds BSE, NSE, both; commodities NCDX, MCXCOMM;
        /// derivatives NFO, BFO (the derivative masters LoadScrip keeps); indices BSE, NSE (the add button's segment).
        /// </summary>
        private void InitializeControls()
        {
            cmbExchange.ItemsSource = new[] { Constants.NSE, Constants.BSE, Locales.All };
            cmbExchangeBd.ItemsSource = new[] { Constants.BSE, Constants.NSE, Locales.All };
            cmbExchangeCommodity.ItemsSource = new[] { "NCDX", "MCXCOMM" };
            cmbExchangeDerivative.ItemsSource = new[] { "NFO", "BFO" };
            cmbExchangeIndices.ItemsSource = new[] { Constants.BSE, Constants.NSE };
            // The derivative Show's boxes: the instrument it switches on (upper-cased: futures and options of the NFO and
            // BFO masters), then futures, options or both (index 0, 1, 2), and the expiry list's futures, options or both.
            cmbInstrumentDerivative.ItemsSource = new[] { Constants.BCInstrument.Futures };
            cmbFutureOption.ItemsSource = new[] { "Futures", "Options", "Both" };
            cmbInstrumentTypeDerivative.ItemsSource = new[] { "Futures", "Options", "Both" };
        }

        /// <summary>
        /// The equity search (txtScrNameEq's TextChanged, which the control's hook-up names): the cash masters of the
        /// exchange chosen in cmbExchange (0 NSE, 1 BSE, 2 both, as the exchange radio buttons set it and the add reads it)
        /// that GetCashScripList matches with the typed text, each once; blank text empties the list, and a single match is
        /// selected, so that Add takes it.
        /// </summary>
        private void txtScrName_TextChanged(object sender, TextChangedEventArgs e)
        {
            List<KeyValuePair<string, CashScripMaster>> masters = new List<KeyValuePair<string, CashScripMaster>>();
            if (txtScrNameEq.Text.Trim().Length > 0)
            {
                if ((cmbExchange.SelectedIndex == 0 || cmbExchange.SelectedIndex == 2) && GlobalDictCashListNC != null)
                    masters.AddRange(GlobalDictCashListNC);
                if ((cmbExchange.SelectedIndex == 1 || cmbExchange.SelectedIndex == 2) && GlobalDictCashList != null)
                    masters.AddRange(GlobalDictCashList);
            }
            lvEquity.ItemsSource = GetCashScripList(masters).Distinct().ToList();
            if (lvEquity.Items.Count == 1)
                lvEquity.SelectAll();
        }

        /// <summary>A pick in the equity or derivative list (their SelectionChanged): Add is enabled while any list holds a pick, as the other lists' handlers do.</summary>
        private void lvEquity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            btnAdd.IsEnabled = lvEquity.SelectedItems.Count > 0 || lvwDerivativeScrips.SelectedItems.Count > 0 || lvwCurrencyScrips.SelectedItems.Count > 0
                || lvCommodity.SelectedItems.Count > 0 || lvBond.SelectedItems.Count > 0 || lvIndices.SelectedItems.Count > 0;
        }

        private void lvwDerivativeScrip_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lvEquity_SelectionChanged(sender, e);
        }

        /// <summary>Hands the control the scrip masters MarketData holds (under the exchange names LoadScrip takes), once.</summary>
        private void PopulateData()
        {
            if (isDataPopulated)
                return;
            LoadScrip("NSE", MarketData.NCScripmaster);
            LoadScrip("BSE", MarketData.BCScripmaster);
            LoadScrip("NCDX", MarketData.NXScripmaster);
            LoadScrip("MCXCOMM", MarketData.MXScripmaster);
            LoadScrip("NFO", MarketData.NFScripmaster);
            LoadScrip("BFO", MarketData.BFScripmaster);
            LoadScrip("CURRENCY", MarketData.NRScripmaster);
            LoadScrip("MCXSX_CUR", MarketData.RMScripmaster);
            isDataPopulated = true;
        }

        /// <summary>A new derivative exchange reloads the derivative scrips.</summary>
        private void cmbExchangeDerivative_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDerivativeScrips();
        }

        // The cash list's four name filters, in the order GetCashScripList applies them (obfuscated
        // names of the matchers .6 holds): ticker, short name, long name, then the remaining contains-match.
        private bool F(KeyValuePair<string, CashScripMaster> list) { return IsLongCashMatchList(list); }
        private bool G(KeyValuePair<string, CashScripMaster> list) { return IsShortCashMatchList(list); }
        private bool H(KeyValuePair<string, CashScripMaster> list) { return IsLongShortMatchList(list); }
        private bool I(KeyValuePair<string, CashScripMaster> list) { return IsBseLongShortMatch(list.Value); }
    }

    /// <summary>The add-scrip events: a change of the scrip controls, raised to whoever listens.</summary>
    public class Events
    {
        public static readonly Events Instance = new Events();

        public event EventHandler AddControlsOnScrip;

        public void OnAddControlsOnScrip(object sender, EventArgs e)
        {
            if (AddControlsOnScrip != null)
                AddControlsOnScrip(sender, e);
        }
    }

    /// <summary>Conversions the expiry box uses.</summary>
    public static class Conversion
    {
        /// <summary>Expiry dates in date order; text that reads as no date keeps its order after the dates.</summary>
        public static List<string> SortExpiryDates(List<string> dates)
        {
            DateTime date;
            return dates.OrderBy(x => DateTime.TryParse(x, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MaxValue).ToList();
        }
    }

    /// <summary>Exchange names the underlying list compares with, valued by their names.</summary>
    public static class Locales
    {
        public const string IndiaMCX = "MCX";
        public const string IndiaNCDEX = "NCDEX";
        public const string IndiaCDS = "CDS";
        public const string IndiaCOMEX = "COMEX";
        public const string IndiaBFO = "BFO";
        public const string All = "All";
    }
}
