/*
 * Lets the user pick a CSV file of scrips and turns its rows into MarketWatchItem entries for a
 * market watch. The constructor chooses which help text to show, depending on whether the app runs
 * as the commodity build or the other build. The import button opens a file dialog in a per-user
 * folder. GetVirtualScriptFromCSV then resolves the rows through GetExchange, the scrip masters in
 * MarketData and the name lookup in AddScripByName. The collected items go out through
 * OnImportScrip, along with OpenFrom and the file's base name, and rows that match nothing are
 * counted and reported in one message after the file is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System.Linq;

namespace Pelralix.TradeTiger.Tools
{
    public partial class Import : UserControl
    {
        /// <summary>
        /// Passed unchanged as the sender argument of OnImportScrip, so the host must set it before
        /// an import for subscribers to tell where the import came from.
        /// </summary>
        public string OpenFrom { get; set; }
        /// <summary>
        /// Subscribers receive OpenFrom, the picked file's name without folder or extension, and
        /// the parsed items, which can be empty.
        /// </summary>
        public delegate void OnImportScripHandler( string sender, string caption, List<MarketWatchItem> e );
        public event OnImportScripHandler OnImportScrip;

        public Import()
        {
            InitializeComponent();

            // The commodity build shows the A/B format help and the Import* header strings; any
            // other AppID gets the numbered formats and the note instead.
            if ( Global.Constants.AppID == Global.Constants.AppIDs.Commodity )
            {
                txtFormat1.Visibility = Visibility.Collapsed;
                txtImportNote.Visibility = Visibility.Collapsed;
                txtFormat2.Visibility = Visibility.Collapsed;
                txtFormat3.Visibility = Visibility.Collapsed;
                txtFormatA.Visibility = Visibility.Visible;
                txtFormatB.Visibility = Visibility.Visible;

                // Removes the eighth row definition of gridHelp in the commodity layout; the grid
                // must define at least eight rows or this throws ArgumentOutOfRangeException.
                gridHelp.RowDefinitions.RemoveAt( 7 );

                txtHeader.Text = Tools.Language.Tools.Import.ImportHeader;
                txtTitle.Text = Tools.Language.Tools.Import.ImportTitle;
                txtFile.Text = Tools.Language.Tools.Import.ImportFile;
                txtFileValue.Text = Tools.Language.Tools.Import.ImportFile_V;
                txtFormat.Text = Tools.Language.Tools.Import.ImportFormat;
                txtFormatA.Text = Tools.Language.Tools.Import.ImportFormatA;
                txtFormatB.Text = Tools.Language.Tools.Import.ImportFormatB;
            }
            else
            {
                txtFormat1.Visibility = Visibility.Visible;
                txtImportNote.Visibility = Visibility.Visible;
                txtFormat2.Visibility = Visibility.Visible;
                txtFormat3.Visibility = Visibility.Visible;
                txtFormatA.Visibility = Visibility.Collapsed;
                txtFormatB.Visibility = Visibility.Collapsed;

                txtHeader.Text = Tools.Language.Tools.Import.Import;
                txtTitle.Text = Tools.Language.Tools.Import.ImportTitle1;
                txtFile.Text = Tools.Language.Tools.Import.ImportFile1;
                txtFileValue.Text = Tools.Language.Tools.Import.ImportFile_V1;
                txtFormat.Text = Tools.Language.Tools.Import.Formats;
                txtFormat1.Text = Tools.Language.Tools.Import.Format1;
                txtFormat2.Text = Tools.Language.Tools.Import.Format2;
                txtImportNote.Text = Tools.Language.Tools.Import.Import;
                txtFormat3.Text = Tools.Language.Tools.Import.Format3;
            }
        }

        private void btnSample_Click( object sender, RoutedEventArgs e )
        {
            // The folder is the same one the import dialog starts in, created on demand so there
            // is always something to open.
            string directory = Path.Combine( Utility.GetUserPath(), Tools.Language.Tools.Import.VirtualScrip );
            if ( !Directory.Exists( directory ) )
                Directory.CreateDirectory( directory );
            // A folder path handed to Process.Start is opened by the shell in a folder window
            // rather than run as a program.
            System.Diagnostics.Process.Start( directory );
        }

        private void btnImport_Click( object sender, RoutedEventArgs e )
        {
            string directory = Path.Combine( Utility.GetUserPath(), Tools.Language.Tools.Import.VirtualScrip );
            if ( !Directory.Exists( directory ) )
                Directory.CreateDirectory( directory );
            
            // A Windows Forms dialog is used from this WPF control; it starts in the per-user
            // folder and filters by the VFormat string.
            System.Windows.Forms.OpenFileDialog o = new System.Windows.Forms.OpenFileDialog();

            o.InitialDirectory = directory;
            o.Filter = Tools.Language.Tools.Import.VFormat;

            if ( o.ShowDialog() == System.Windows.Forms.DialogResult.OK )
            {
                List<MarketWatchItem> items = GetVirtualScriptFromCSV( o.FileName );
                // For a file picked as <folder>\List1.csv the caption is "List1"; cancelling the
                // dialog raises nothing.
                OnImportScrip( this.OpenFrom, Path.GetFileNameWithoutExtension( o.FileName ), items );
            }
        }

        /// <summary>
        /// Column 0 names the exchange, column 1 a scrip code, column 2 a scrip or contract name
        /// and column 3 a cash symbol, tried in that order until one resolves. Unmatched rows add
        /// to invalidRows, while rows for the other build's exchanges, name rows on exchanges with
        /// no contract master, and cash symbols not found are dropped without being counted.
        /// </summary>
        private static List<MarketWatchItem> GetVirtualScriptFromCSV( string fileName )
        {
            int scripCode = 0;
            List<MarketWatchItem> items = new List<MarketWatchItem>();

            // The file name is lower-cased before the test, so CsvExtension must be lower case to
            // match; any other file yields an empty list with no message.
            if ( fileName.ToLower().EndsWith( Tools.Language.Tools.Import.CsvExtension ) )
            {
                // FileShare.ReadWrite lets the file be read while another program still has it
                // open for writing.
                using ( FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
                using ( StreamReader reader = new StreamReader( stream ) )
                {
                    string line = string.Empty;
                    string[] fields = null;
                    int invalidRows = 0;

                    while ( !reader.EndOfStream )
                    {
                        line = reader.ReadLine();
                        // A blank line ends the read, so rows after it are not imported or
                        // counted.
                        if ( line == null || line.Length == 0 )
                            break;

                        fields = line.Split( ',' );
                        // Every value is trimmed and upper-cased once here, so later comparisons
                        // with the Import constants are ordinal against upper-case text.
                        for ( int i = 0; i < fields.Length; i++ )
                            fields[i] = fields[i].Trim().ToUpper();

                        // A row needs at least an exchange and one more column to be worth
                        // resolving.
                        if ( fields.Length < 2 || fields[0].ToUpper().Length == 0 )
                        {
                            invalidRows++;
                            continue;
                        }

                        bool skipRow;
                        // Rows whose exchange belongs to the other build are skipped silently
                        // rather than counted invalid.
                        string exchange = GetExchange( fields[0].Trim(), out skipRow );
                        if ( skipRow )
                            continue;

                        if ( string.IsNullOrEmpty( exchange ) )
                        {
                            invalidRows++;
                            continue;
                        }

                        // Column 1 counts as a code only if it parses as an int and FetchScrip
                        // finds it; the text itself is stored, so "0123" keeps its leading zero.
                        bool validCode = false;
                        if ( fields[1].Length > 0 && !string.IsNullOrEmpty( fields[1] ) )
                            validCode = int.TryParse( fields[1], out scripCode );

                        if ( validCode && MarketData.FetchScrip( exchange, fields[1] ) != null )
                        {
                            items.Add( new MarketWatchItem { Exchange = exchange, ScripCode = fields[1].Trim(), ExchangeCode = exchange } );
                            continue;
                        }

                        // A two-column row whose code failed has no name to fall back on.
                        if ( fields.Length == 2 )
                        {
                            invalidRows++;
                            continue;
                        }

                        // Without a scrip name, four-column rows may still name a cash symbol.
                        if ( string.IsNullOrEmpty( fields[2] ) || fields[2].Length == 0 )
                        {
                            // Only the cash exchange is searched by symbol, in NCScripmaster; a
                            // row reaching here is never counted invalid, even when the symbol is
                            // not found.
                            if ( fields.Length > 3 && !string.IsNullOrEmpty( fields[3] ) && fields[3].Length > 0 && exchange == Tools.Language.Tools.Import.ExchangeCash )
                            {
                                CashScripMaster cashScrip = MarketData.NCScripmaster.Values.FirstOrDefault( scrip => scrip.Symbol == fields[3].Trim() );
                                if ( cashScrip != null )
                                    items.Add( new MarketWatchItem { Exchange = exchange, ScripCode = cashScrip.ScripCode, ScripName = cashScrip.ScripName, ExchangeCode = exchange } );
                                continue;
                            }

                            invalidRows++;
                            continue;
                        }

                        // Name-based contract parsing applies only to the two F&O and two currency
                        // exchanges; name rows for any other exchange are dropped uncounted.
                        if ( !exchange.Equals( Tools.Language.Tools.Import.ExchangeFO ) && !exchange.Equals( Tools.Language.Tools.Import.ExchangeFO2 )
                            && !exchange.Equals( Tools.Language.Tools.Import.ExchangeCurrency ) && !exchange.Equals( Tools.Language.Tools.Import.ExchangeCurrency2 ) )
                            continue;

                        // A plain name known to the symbol lookup wins before any contract
                        // parsing.
                        if ( AddScripByName( items, exchange, fields[2] ) )
                            continue;

                        // For "ABC-DEF-<near>" the third part ends with a series token, so the
                        // symbol becomes "ABC" + SymbolSeparator + "DEF"; for "ABC-<near>" it is
                        // just "ABC".
                        string[] parts = fields[2].Split( '-' );
                        string symbol = string.Empty;
                        if ( parts.Length == 3 && ( parts[2].Trim().EndsWith( Tools.Language.Tools.Import.NearSeries )
                            || parts[2].Trim().EndsWith( Tools.Language.Tools.Import.MidSeries )
                            || parts[2].Trim().EndsWith( Tools.Language.Tools.Import.FarSeries ) ) )
                            symbol = parts[0] + Tools.Language.Tools.Import.SymbolSeparator + parts[1];
                        else
                            symbol = parts[0];

                        // Names of two characters or fewer, or with no '-', are not parsed as
                        // contracts; they count invalid unless the name lookup finds them.
                        if ( fields[2].Length <= 2 || parts.Length <= 1 )
                        {
                            if ( !AddScripByName( items, exchange, fields[2] ) )
                                invalidRows++;
                            continue;
                        }

                        ScripMaster contract = null;
                        // The text after the last '-' decides the contract kind: a bare series
                        // token means a future, otherwise an option is tried.
                        string lastPart = parts[parts.Length - 1];
                        string expiry = GetExpiry( lastPart.Trim() );

                        if ( expiry != null )
                        {
                            // Futures match on symbol, the FutureInstrument type and the expiry
                            // that GetExpiry mapped the series token to.
                            contract = FindContract( exchange, scrip => scrip.Name == symbol.Trim()
                                && scrip.InstrumentType.Trim() == Tools.Language.Tools.Import.FutureInstrument
                                && scrip.Series == expiry );
                        }
                        else
                        {
                            // Options are given as "<series> <option type> <strike>".
                            string[] optionParts = lastPart.Split( ' ' );
                            // For "ABC-<near> <type> 250.5" the split gives a symbol of "ABC" and
                            // a lastPart holding series, option type and strike; a double space
                            // gives more than three pieces and the row fails.
                            if ( optionParts.Length == 3 && ( optionParts[1].Trim() == Tools.Language.Tools.Import.OptionType1 || optionParts[1].Trim() == Tools.Language.Tools.Import.OptionType2 ) )
                            {
                                string optionExpiry = GetExpiry( optionParts[0].Trim() );
                                double strike;
                                if ( optionExpiry != null && double.TryParse( optionParts[2], out strike ) )
                                {
                                    // The strike is compared with == against the master's
                                    // StrikePrice, so the parsed value must equal it exactly.
                                    contract = FindContract( exchange, scrip => scrip.Name == symbol.Trim()
                                        && scrip.StrikePrice == strike
                                        && scrip.InstrumentType.Trim() == optionParts[1].Trim()
                                        && scrip.Series == optionExpiry );
                                }
                            }
                        }

                        if ( contract != null )
                        {
                            items.Add( new MarketWatchItem { Exchange = exchange, ScripCode = contract.ScripCode, ScripName = contract.ScripName, ExchangeCode = exchange } );
                            continue;
                        }

                        // A last name lookup is tried only for names that do not end in a series
                        // token; contract-style names that found no contract count invalid.
                        if ( !fields[2].EndsWith( Tools.Language.Tools.Import.NearSeries )
                            && !fields[2].EndsWith( Tools.Language.Tools.Import.MidSeries )
                            && !fields[2].EndsWith( Tools.Language.Tools.Import.FarSeries )
                            && AddScripByName( items, exchange, fields[2] ) )
                            continue;

                        invalidRows++;
                    }

                    // One message reports the total invalid count after the whole file is read,
                    // not one per row.
                    if ( invalidRows > 0 )
                    {
                        CustomMessageBox.CustomMessageBox.Show( Tools.Language.Tools.Import.InvalidRows + invalidRows.ToString() + Tools.Language.Tools.Import.InvalidRowsEnd,
                            Global.Constants.ApplicationTitle,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                            CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.None );
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Maps an exchange alias or its canonical code to the canonical code that MarketData and
        /// the rest of the parser use. The first matching branch wins, and callers pass upper-cased
        /// text, so aliases compare against upper-case input.
        /// </summary>
        private static string GetExchange( string alias, out bool skipRow )
        {
            skipRow = false;

            // skipRow is set for equity, F&O and currency exchanges in the commodity build, and
            // for commodity exchanges in the Equity build; under any other AppID nothing is
            // skipped.
            if ( alias == Tools.Language.Tools.Import.ExchangeCashAlias || alias == Tools.Language.Tools.Import.ExchangeCash )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Commodity;
                return Tools.Language.Tools.Import.ExchangeCash;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeCash2Alias || alias == Tools.Language.Tools.Import.ExchangeCash2 )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Commodity;
                return Tools.Language.Tools.Import.ExchangeCash2;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeFOAlias1 || alias == Tools.Language.Tools.Import.ExchangeFO || alias == Tools.Language.Tools.Import.ExchangeFOAlias2 )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Commodity;
                return Tools.Language.Tools.Import.ExchangeFO;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeCurrencyAlias1 || alias == Tools.Language.Tools.Import.ExchangeCurrencyAlias2
                || alias == Tools.Language.Tools.Import.ExchangeCurrencyAlias3 || alias == Tools.Language.Tools.Import.ExchangeCurrency )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Commodity;
                return Tools.Language.Tools.Import.ExchangeCurrency;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeFO2Alias1 || alias == Tools.Language.Tools.Import.ExchangeFO2 || alias == Tools.Language.Tools.Import.ExchangeFO2Alias2 )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Commodity;
                return Tools.Language.Tools.Import.ExchangeFO2;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeCommodityAlias1 || alias == Tools.Language.Tools.Import.ExchangeCommodity || alias == Tools.Language.Tools.Import.ExchangeCommodityAlias2 )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Equity;
                return Tools.Language.Tools.Import.ExchangeCommodity;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeCurrency2Alias || alias == Tools.Language.Tools.Import.ExchangeCurrency2 )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Commodity;
                return Tools.Language.Tools.Import.ExchangeCurrency2;
            }
            if ( alias == Tools.Language.Tools.Import.ExchangeCommodity2Alias1 || alias == Tools.Language.Tools.Import.ExchangeCommodity2 || alias == Tools.Language.Tools.Import.ExchangeCommodity2Alias2 )
            {
                skipRow = Global.Constants.AppID == Global.Constants.AppIDs.Equity;
                return Tools.Language.Tools.Import.ExchangeCommodity2;
            }

            // An unknown alias gives an empty string, which the caller counts as an invalid row.
            return string.Empty;
        }

        /// <summary>
        /// Needs an exact series token; anything else returns null, which the caller takes as "not
        /// a future" and goes on to try an option.
        /// </summary>
        private static string GetExpiry( string series )
        {
            if ( series == Tools.Language.Tools.Import.NearSeries )
                return Tools.Language.Tools.Import.NearExpiry;
            if ( series == Tools.Language.Tools.Import.MidSeries )
                return Tools.Language.Tools.Import.MidExpiry;
            if ( series == Tools.Language.Tools.Import.FarSeries )
                return Tools.Language.Tools.Import.FarExpiry;
            return null;
        }

        /// <summary>
        /// Returns the first matching contract in the exchange's scrip master, or null for
        /// exchanges without one here, such as cash or commodity. The F&O masters hold
        /// DerScripMaster and the currency masters CurrencyScripMaster; both carry the Name,
        /// InstrumentType, StrikePrice and Series the match reads, so it takes either.
        /// </summary>
        private static ScripMaster FindContract( string exchange, Func<dynamic, bool> match )
        {
            if ( exchange == Tools.Language.Tools.Import.ExchangeFO )
                return MarketData.NFScripmaster.Values.FirstOrDefault( match );
            if ( exchange == Tools.Language.Tools.Import.ExchangeFO2 )
                return MarketData.BFScripmaster.Values.FirstOrDefault( match );
            if ( exchange == Tools.Language.Tools.Import.ExchangeCurrency )
                return MarketData.NRScripmaster.Values.FirstOrDefault( scrip => match( scrip ) );
            if ( exchange == Tools.Language.Tools.Import.ExchangeCurrency2 )
                return MarketData.RMScripmaster.Values.FirstOrDefault( scrip => match( scrip ) );
            return null;
        }

        /// <summary>
        /// Adds an item only when the symbol lookup returns a non-empty value, stored as ScripCode
        /// next to the trimmed name; the return value tells the caller whether the row is resolved.
        /// </summary>
        private static bool AddScripByName( List<MarketWatchItem> items, string exchange, string scripName )
        {
            string scripCode = XMLSerializationHelper.GetSymbolDataIsinfromSymbol( exchange, scripName.Trim() );
            if ( string.IsNullOrEmpty( scripCode ) )
                return false;

            items.Add( new MarketWatchItem { Exchange = exchange, ScripCode = scripCode, ScripName = scripName.Trim(), ExchangeCode = exchange } );
            return true;
        }
    }
}
