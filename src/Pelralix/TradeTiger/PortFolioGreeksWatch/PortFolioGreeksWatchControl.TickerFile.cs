/*
 * Code-behind for a portfolio Greeks watch control. It covers five jobs: refreshing the expiry and
 * contract-type pick lists when the selection in et changes, restricting typed text in a scrip
 * combo box to prefixes of its items, and saving and loading the rows of dt as a binary .mwl file
 * of MarketWatchItemWithQty records. A loaded list is passed to loadPortfolioScripsEventHandler.
 * The fnoOrCurrency field records the last handled selection, so a later change can tell whether
 * the grids must be emptied. Each handler catches and logs its own exceptions, so a failure never
 * reaches the caller.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    public partial class PortFolioGreeksWatchControl : UserControl
    {
        #region Public Methods
        private void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if ((et.SelectedItem) != null)
                {
                    // Normally the pick lists are rebuilt and stale rows may be cleared; when
                    // openfromreport is set, rows are kept and only filtered by exchange.
                    if(!openfromreport)
                    {
                        eu.ItemsSource = null;
                        // NSEFO takes expiries from nfScripMaster, and everything else from
                        // rnScripMaster.
                        if (et.SelectedItem.ToString() == Constants.EXCHANGE_NSEFO)
                        {
                            // Each distinct expiry appears once, and ALLSCRIPS is added only if no
                            // row already carries that value, so it is never listed twice.
                            List<string> styear = nfScripMaster.Select(dr => dr.Value.ExpiryDate).Distinct().ToList();
                            if (!styear.Contains(VarConstants.ALLSCRIPS))
                            {
                                styear.Insert(0, VarConstants.ALLSCRIPS);
                            }

                            styear.Sort();
                            eu.ItemsSource = styear;
                            loadcontracttype("FNO");
                        }
                        else
                        {
                            // Unlike the NSEFO path, rows with a null ExpiryDate are skipped here.
                            List<string> styear = rnScripMaster.Where(mkt => mkt.Value.ExpiryDate != null).Select(dr => dr.Value.ExpiryDate).Distinct().ToList();
                            if (!styear.Contains(VarConstants.ALLSCRIPS))
                            {
                                styear.Insert(0, VarConstants.ALLSCRIPS);
                            }

                            styear.Sort();
                            eu.ItemsSource = styear;
                            loadcontracttype("CURRENCY");
                        }

                        // Rows are cleared only when items exist and the selection differs from
                        // the previous one, so reselecting the same entry keeps the grids.
                        if (PortfolioGreekWatchItems.Count > 0)
                        {
                            if (fnoOrCurrency != et.SelectedItem.ToString())
                            {
                                dt.Clear();
                                // AcceptChanges after Clear commits the removals, so dt holds no
                                // pending deleted rows.
                                dt.AcceptChanges();
                                gridPortfolio.ItemsSource = null;
                                dthedge.Clear();
                                dthedge.AcceptChanges();
                                ga.SelectedIndex = 0;
                                gridHedgePortfolio.ItemsSource = null;
                            }
                        }

                        // Updated only after the comparison above, so that comparison always sees
                        // the previous selection.
                        fnoOrCurrency = et.SelectedItem.ToString();
                    }
                    else
                    {
                        fnoOrCurrency = et.SelectedItem.ToString();
                        // Rows are hidden rather than removed; selecting item X yields the filter
                        // [Exchange] = 'X', which shows only rows whose Exchange column equals X.
                        gridPortfolio.FilterString = "[Exchange] = '" + et.SelectedItem + "'";
                        if (et.SelectedItem.ToString() == Constants.EXCHANGE_NSEFO)
                        {
                            loadcontracttype("FNO");
                        }
                        else
                        {
                            loadcontracttype("CURRENCY");
                        }
                        // The hedge table is emptied on every change in this branch, even though
                        // the main grid is only filtered.
                        dthedge.Clear();
                        dthedge.AcceptChanges();
                        ga.SelectedIndex = 0;
                        gridHedgePortfolio.ItemsSource = null;

                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("MarketWatch53", "cmbExchange_SelectionChanged", ex);
            }
        }
        /// <summary>
        /// Fills ga with distinct InstrumentType values from nfScripMaster when val is "FNO", and
        /// otherwise with distinct InstrumentName values from rnScripMaster.
        /// </summary>
        private void loadcontracttype(string val)
        {
            string valpass = val;
            try
            {
                // The fill is queued at Background priority and runs after the current handler
                // returns. The catch below covers only the queuing, not the queued work.
                var dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)(() =>
                {
                    List<string> styear = new List<string>();
                    if (valpass == "FNO")
                    {
                        styear = nfScripMaster.Select(dr => dr.Value.InstrumentType).Distinct().ToList();
                    }
                    else
                    {
                        styear = rnScripMaster.Select(dr => dr.Value.InstrumentName).Distinct().ToList();
                    }
                    // ItemsSource is cleared before being set, so the combo box rebinds even if
                    // the list has the same items.
                    ga.ItemsSource = null;
                    ga.ItemsSource = styear;
                    ga.SelectedIndex = 0;
                }));
            }

            catch (Exception ex)
            {
                ExceptionUtility.LogError("MarketWatch60", "loadcontracttype", ex);
            }
        }

        #endregion

        #region PreviewKeyDown
        /// <summary>
        /// Blocks a key when the text up to the caret plus that key is not the start of any item,
        /// ignoring case. Back, Delete, Tab and Escape always pass, and every key passes while the
        /// text is empty.
        /// </summary>
        private void cmbScripDerivative_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                XComboBox cmbSender = (XComboBox)sender;
                if (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Tab || e.Key == Key.Escape) { return; }
                if (cmbSender.Text.Length > 0)
                {
                    int k = (int)e.Key;
                    string val = e.Key.ToString();
                    // Digit keys otherwise stringify as "D2" or "NumPad2", so both forms become
                    // "2" before the prefix test.
                    if (k >= (int)Key.D0 && k <= (int)Key.D9)//for block passing shift and number
                        val = (k - (int)Key.D0).ToString();
                    else if (k >= (int)Key.NumPad0 && k <= (int)Key.NumPad9)//for block passing numpad number
                        val = (k - (int)Key.NumPad0).ToString();
                    // Only the text before the caret is used, so selected or trailing text is
                    // ignored. For example, text "NIF" with the caret at 3 and key D2 tests each
                    // item for the prefix "NIF2".
                    string item = cmbSender.Text.Substring(0, cmbSender.SelectionStart);
                    foreach (var cmbitem in cmbSender.ItemsSource)
                    {
                        if (cmbitem.ToString().StartsWith(item + val, StringComparison.OrdinalIgnoreCase))
                        {
                            return;
                        }
                    }
                    // No item matched, so marking the event handled stops the key from reaching
                    // the combo box.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("MarketWatch46", "cmbScripDerivative_PreviewKeyDown", ex);
            }
        }
        #endregion

        #region MarketWatch ContextMenu Item Open Save Add
        private void mnuSaveScripList_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            try
            {
                // The Portfolio folder is created first, so the dialog's initial directory exists
                // even on first use.
                DirectoryInfo dir = new DirectoryInfo(FoldersPath.Reference.ToolsFolder + "\\Portfolio");
                if (!dir.Exists)
                {
                    dir.Create();
                }
                sfd.Filter = "Portfolio Watch List(*.mwl)|*.mwl";
                sfd.InitialDirectory = FoldersPath.Reference.ToolsFolder + "\\Portfolio";
                sfd.FileName = Caption + "Portfolio List ";
                sfd.Title = "Save Portfolio Watch List as...";

                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SaveTickerFile(sfd.FileName);
                }
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "mnuSaveScripList_ItemClick", ex);
            }
        }

        /// <summary>
        /// Writes one MarketWatchItemWithQty per dt row, taken from the Exchange, Contract Name,
        /// Qty and Token columns. FileMode.Create replaces any existing file at the path.
        /// </summary>
        private void SaveTickerFile(string filePath)
        {
            try
            {
                List<MarketWatchItemWithQty> ticks = new List<MarketWatchItemWithQty>();

                foreach (DataRow dr in dt.Rows)
                {
                    ticks.Add(new MarketWatchItemWithQty()
                    {
                        Exchange = dr["Exchange"].ToString(),
                        ExchangeShortName = Convert.ToString(dr["Exchange"].ToString()),
                        ScripName = dr["Contract Name"].ToString(),
                        qty = dr["Qty"].ToString(),
                        ScripCode = dr["Token"].ToString(),
                    });
                }

                // The test runs against the whole path, so a folder name containing that text also
                // blocks saving. The method shows a message and returns before any file is opened.
                if (filePath.Contains("Portfolio List DashBoard"))
                {
                    System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(Constants.MESSAGE_BOX_PROTECTED_FOLDER, Constants.MESSAGE_BOX_NOTHING_TO_SAVE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }

                using (Stream stream = new FileStream(filePath, System.IO.FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, ticks);
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "SaveTickerFile", ex);
            }
        }

        /// <summary>
        /// Reads a file written by SaveTickerFile and hands the list to
        /// loadPortfolioScripsEventHandler.
        /// </summary>
        private void LoadTickerFile(string filePath)
        {
            try
            {
                List<MarketWatchItemWithQty> ticks = new List<MarketWatchItemWithQty>();

                using (Stream stream = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    // Types in the stream are resolved through PortfolioListBinder during
                    // deserialization.
                    binaryFormatter.Binder = new PortfolioListBinder();
                    stream.Seek(0, SeekOrigin.Begin);
                    // If the file holds some other object, this cast throws. The error is logged
                    // and loadPortfolioScripsEventHandler is not called.
                    ticks = (List<MarketWatchItemWithQty>)binaryFormatter.Deserialize(stream);
                }
                loadPortfolioScripsEventHandler(ticks);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "LoadTickerFile", ex);
            }
        }

        #endregion MarketWatch ContextMenu Item Open Save Add Legs
        #region MarketWatch Drag and DropItemsOnGrid

        #region MarkWatch Drag and Drop

        /// <summary>
        /// The mask test is true whenever Ctrl is among the held keys, even if Shift or other keys
        /// are held too.
        /// </summary>
        private static bool ControlKeyPressed(DragEventArgs e)
        {
            return (e.KeyStates & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey;
        }
        #endregion MarkWatch Drag and Drop ends
        #endregion MarketWatch Drag and DropItemsOnGrid Ends

        #region Code To save file in Grid Dialog

        #region MarketWatch ContextMenu Item Open
        /// <summary>
        /// Opens the same Portfolio folder and .mwl filter that saving uses. Unlike saving, it does
        /// not create the folder first.
        /// </summary>
        private void btnLoadPortfolio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.InitialDirectory = FoldersPath.Reference.ToolsFolder + "\\Portfolio";
                ofd.Filter = "Portfolio Watch List(*.mwl)|*.mwl";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    LoadTickerFile(ofd.FileName);
                }

            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError("PortfolioGreekWatchControl In", "btnLoadPortfolio_Click", ex);
            }
        }

        #endregion MarketWatch ContextMenu Item CopyOpen

        #endregion

        #region Expanders

        #region OrderPortfolio
        #endregion

        #endregion

    }
}
