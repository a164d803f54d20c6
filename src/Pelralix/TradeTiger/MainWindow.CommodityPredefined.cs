using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Global.UAT;
using System.Windows.Threading;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        #region NSEBSEPredefinedScrips

        /// <summary>
        /// Loads a predefined list from a file into a new watch. Nothing happens if the file is
        /// missing or advanced add scrip is active.
        /// </summary>
        public void NSEBSEPredefinedScrips(string fPath, string caption)
        {
            try
            {
                if (File.Exists(fPath))
                {
                    if (!IsAdvanceAddScrip)
                    {
                        var MarketWatch = UtilityMethods.OpenMarketWatch(this, caption);
                        MarketWatch.AddSriptAdvace(fPath);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentException + ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentOutOfRangeException + ex);
            }
            catch (ArgumentException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentException + ex);
            }
            catch (NotSupportedException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.NotSupported + ex);
            }
            catch (FileNotFoundException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.FileNotFoundException + ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.DirectoryNotFoundException + ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.UnauthorizedAccessException + ex);
            }
            catch (PathTooLongException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.PathTooLongException + ex);
            }
            catch (IOException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.IOException + ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.CannotReadPredefineScrip + ex);
            }
            // This runs after any exception that was caught, so AddScrip is always enabled again
            // when the method ends.
            MainWindow.Reference.btnAddScrip.IsEnabled = true;
        }

        #endregion
        #region MCDEXPredefinedScrips

        /// <summary>
        /// Builds a watch from the MCX scrip master by matching symbols taken from the caption.
        /// </summary>
        public void MCDEXPredefinedScrips(string caption)
        {
            try
            {
                MarketWatchControl marketWatchControl = null;
                RibbonButton btn = pu;
                SetRadioButtonSettings(btn, MarketIndicesButton.Caption);

                List<MarketWatchItem> marketWatchItem = new List<MarketWatchItem>();

                // Each caption part is looked up on its own, so a failed lookup only drops that
                // symbol.
                string[] predefineScripCaptionList = caption.DividePredefineWatchList();
                foreach (string predefineScripCaption in predefineScripCaptionList)
                {
                    try
                    {
                        // One symbol can match several contracts, and every match is added.
                        List<MarketWatchItem> item = TradeTigerClient.Reference.FeedServerExchanges.MXExchange.DicScripMaster.Values.Where(value => value.Symbol.Equals(predefineScripCaption)).Select<CommScripMaster, MarketWatchItem>(
                            (value => MarketWatchConverter.CommonScripMaster_To_MarketWatchItem(value))).ToList<MarketWatchItem>();
                        marketWatchItem.AddRange(item);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Reference.LogException(ResourceMessage.UnableToImportPredefinedScrips + ex);
                    }
                }

                if (!IsAdvanceAddScrip)
                {
                    marketWatchControl = UtilityMethods.OpenMarketWatch(this, caption, scrips: marketWatchItem, isPredefinedScrip: true);
                    ExcelHandler.Reference.Insert(ConnectionCache.Reference.GetOrDefault(Constants.CurrentTerminal), marketWatchItem, true, Constants.TTModules.MarketWatch);
                }

            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.UnauthorizedAccessException + ex);
            }
            catch (PathTooLongException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.PathTooLongException + ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.DirectoryNotFoundException + ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentOutOfRangeException + ex);
            }
            catch (ArgumentNullException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentException + ex);
            }
            catch (ArgumentException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentException + ex);
            }
            catch (NotSupportedException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.NotSupported + ex);
            }
            catch (IOException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.IOException + ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.CannotReadPredefineScrip + ex);
            }
            finally
            {
                // Enables AddScrip only when the focused watch has items. This finally can throw
                // itself if that watch is not in the collection.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Count <= 0)
                {
                    MainWindow.Reference.btnAddScrip.IsEnabled = false;

                }
                else
                {
                    MainWindow.Reference.btnAddScrip.IsEnabled = true;
                }
            }
        }

        #endregion

        #region  NCDEXPredefinedScrips

        /// <summary>
        /// Reads the caption's symbol list from a binary file and builds the watch from the NCDEX
        /// scrip master.
        /// </summary>
        public void NCDEXPredefinedScrips(string caption)
        {
            try
            {
                RibbonButton btn = pu;
                SetRadioButtonSettings(btn, MarketIndicesButton.Caption);

                string fPath = FilePath.NCDEXPredefinedScrips;
                Dictionary<string, List<string>> newWatchList = null;

                using (Stream stream = FileOperations.Open(fPath, FileMode.Open, FileAccess.Read))
                {
                    // The binder limits deserialization to core-library string types and generic
                    // collections; any other type raises a SerializationException.
                    newWatchList = (Dictionary<string, List<string>>)new BinaryFormatter { Binder = new PredefinedScripsBinder() }.Deserialize(stream);
                    FileOperations.Close(stream);

                }

                List<MarketWatchItem> marketWatchItem = new List<MarketWatchItem>();

                // A caption that is not in the file throws KeyNotFoundException, which is caught
                // by the general handler below.
                foreach (var watch in newWatchList[caption])
                {
                    try
                    {
                        List<MarketWatchItem> item = TradeTigerClient.Reference.FeedServerExchanges.NXExchange.DicScripMaster.Values.Where(value => value.Symbol.Equals(watch)).Select<CommScripMaster, MarketWatchItem>(value => MarketWatchConverter.CommonScripMaster_To_MarketWatchItem(value)).ToList<MarketWatchItem>();
                        marketWatchItem.AddRange(item);
                        // The AddScrip state is recomputed for every symbol; only the value from
                        // the last iteration stays.
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Count <= 0)
                        {
                            MainWindow.Reference.btnAddScrip.IsEnabled = false;

                        }
                        else
                        {
                            MainWindow.Reference.btnAddScrip.IsEnabled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Reference.LogException(ResourceMessage.UnableToImportPredefinedScrips + ex);
                    }

                };
                if (!IsAdvanceAddScrip)
                {
                    MarketWatchControl marketWatchControl = UtilityMethods.OpenMarketWatch(this, caption, scrips: marketWatchItem, isPredefinedScrip: true);
                    ExcelHandler.Reference.Insert(ConnectionCache.Reference.GetOrDefault(Constants.CurrentTerminal), marketWatchItem, true, Constants.TTModules.MarketWatch);
                }

            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.UnauthorizedAccessException + ex);
            }
            catch (PathTooLongException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.PathTooLongException + ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.DirectoryNotFoundException + ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentOutOfRangeException + ex);
            }
            catch (ArgumentNullException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentException + ex);
            }
            catch (ArgumentException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.ArgumentException + ex);
            }
            catch (NotSupportedException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.NotSupported + ex);
            }
            catch (IOException ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.IOException + ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ResourceMessage.UnableToImportPredefinedScrips + ex);
            }
        }

        #endregion

        private void AgroProducts_Click(object sender, RoutedEventArgs e)
        {
            UtilityMethods.DisplayNCDEXPredefinedScrips(this, ResourceMessage.AgroProduct);
        }

        private void BaseMetals_Click(object sender, RoutedEventArgs e)
        {
            UtilityMethods.DisplayNCDEXPredefinedScrips(this, ResourceMessage.BaseMetals);
        }

        private void PreciousMetals_Click(object sender, RoutedEventArgs e)
        {
            UtilityMethods.DisplayNCDEXPredefinedScrips(this, ResourceMessage.PreciousMetal);
        }

        private void EnergyNCDEX_Click(object sender, RoutedEventArgs e)
        {
            UtilityMethods.DisplayNCDEXPredefinedScrips(this, ResourceMessage.Energy);
        }
    }
}
