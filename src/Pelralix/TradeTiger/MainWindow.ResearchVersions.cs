/*
 * Each public method reads one of the shared stores on HeckylDataStore (the news dictionaries
 * NCDicNewsData or BCDicNewsData, or the earnings dictionaries NCEarningsData or BCEarningsData),
 * flattens every collection in it into one sequence, optionally narrows that to one record type or
 * flag, logs the highest Version found and returns it. When nothing matches the result is 0, so 0
 * also means "not found". The methods keep no state of their own and only read the stores, so they
 * can be called in any order. The upgrade and downgrade lookups turn any exception into a logged
 * error and a 0 result, while the bulk deal, earning and corporate action lookups let exceptions
 * reach the caller.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns the largest Version among downgrade items (OtherNews with IsDowngrade set)
        /// across all NCDicNewsData collections, or 0 when there are none or when the lookup
        /// throws.
        /// </summary>
        public long NCDowngradeVersion()
        {
            List<long> versions;
            long result;
            try
            {
                versions = new List<long>();
                // ValueCollection is a live view of the dictionary's values, so it reflects
                // whichever collections are stored at the moment it is enumerated below.
                Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.NCDicNewsData.Values;
                // ToList right after SelectMany copies the flattened items into a list before
                // filtering, and OfType drops items of other types as well as null entries.
                // Sorting descending before Distinct keeps the largest value first, because
                // Distinct keeps first occurrences in order: versions 5, 9, 9, 3 become 9, 9, 5, 3
                // and then 9, 5, 3, so versions[0] is 9.
                versions = collections.SelectMany(items => items).ToList()
                    .OfType<OtherNews>()
                    .Where(news => news.IsDowngrade)
                    .OrderByDescending(news => news.Version)
                    .Select(news => news.Version)
                    .Distinct()
                    .ToList();
                // An empty list means no matching item exists in any collection, which includes
                // the case where the dictionary itself is empty.
                if (versions.Count > 0)
                {
                    Logger.Logger.Instance.Info("NC downgrade version : " + versions[0].ToString());
                    result = versions[0];
                }
                else
                {
                    Logger.Logger.Instance.Info("NC downgrade version not found");
                    result = 0L;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and 0 is returned, the same value as the not-found branch,
                // so callers see no difference between an error and an absent version.
                Logger.Logger.Instance.Error("NCDowngradeVersion : " + ex?.Message);
                result = 0L;
            }
            return result;
        }

        /// <summary>
        /// Same lookup as NCDowngradeVersion but over BCDicNewsData, with the same 0 result for no
        /// match or an exception.
        /// </summary>
        public long BCDowngradeVersion()
        {
            List<long> versions;
            long result;
            try
            {
                versions = new List<long>();
                Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.BCDicNewsData.Values;
                versions = collections.SelectMany(items => items).ToList()
                    .OfType<OtherNews>()
                    .Where(news => news.IsDowngrade)
                    .OrderByDescending(news => news.Version)
                    .Select(news => news.Version)
                    .Distinct()
                    .ToList();
                if (versions.Count > 0)
                {
                    Logger.Logger.Instance.Info("BC downgrade version : " + versions[0].ToString());
                    result = versions[0];
                }
                else
                {
                    Logger.Logger.Instance.Info("BC downgrade version not found");
                    result = 0L;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("BCDowngradeVersion : " + ex?.Message);
                result = 0L;
            }
            return result;
        }

        /// <summary>
        /// Selects OtherNews items whose IsUpgrade flag is set rather than IsDowngrade; the
        /// ordering, Distinct and 0 fallback work as in the downgrade lookups.
        /// </summary>
        public long NCUpgradeVersion()
        {
            List<long> versions;
            long result;
            try
            {
                versions = new List<long>();
                Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.NCDicNewsData.Values;
                versions = collections.SelectMany(items => items).ToList()
                    .OfType<OtherNews>()
                    .Where(news => news.IsUpgrade)
                    .OrderByDescending(news => news.Version)
                    .Select(news => news.Version)
                    .Distinct()
                    .ToList();
                if (versions.Count > 0)
                {
                    Logger.Logger.Instance.Info("NC upgrade version : " + versions[0].ToString());
                    result = versions[0];
                }
                else
                {
                    Logger.Logger.Instance.Info("NC upgrade version not found");
                    result = 0L;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("NCUpgradeVersion : " + ex?.Message);
                result = 0L;
            }
            return result;
        }

        /// <summary>
        /// Upgrade lookup over BCDicNewsData, returning the highest Version of an OtherNews item
        /// with IsUpgrade set, or 0.
        /// </summary>
        public long BCUpgradeVersion()
        {
            List<long> versions;
            long result;
            try
            {
                versions = new List<long>();
                Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.BCDicNewsData.Values;
                versions = collections.SelectMany(items => items).ToList()
                    .OfType<OtherNews>()
                    .Where(news => news.IsUpgrade)
                    .OrderByDescending(news => news.Version)
                    .Select(news => news.Version)
                    .Distinct()
                    .ToList();
                if (versions.Count > 0)
                {
                    Logger.Logger.Instance.Info("BC upgrade version : " + versions[0].ToString());
                    result = versions[0];
                }
                else
                {
                    Logger.Logger.Instance.Info("BC upgrade version not found");
                    result = 0L;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("BCUpgradeVersion : " + ex?.Message);
                result = 0L;
            }
            return result;
        }

        /// <summary>
        /// Returns the highest Version among BulkDeal items in NCDicNewsData, or 0 when there are
        /// none. There is no try block here, so an exception while reading the store propagates to
        /// the caller.
        /// </summary>
        public long NCBulkDealVersion()
        {
            List<long> versions = new List<long>();
            Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.NCDicNewsData.Values;
            versions = collections.SelectMany(items => items).ToList()
                .OfType<BulkDeal>()
                .OrderByDescending(deal => deal.Version)
                .Select(deal => deal.Version)
                .Distinct()
                .ToList();
            // versions[0] is the maximum because the list was ordered descending before Distinct;
            // it is copied into version only for the log message.
            if (versions.Count > 0)
            {
                long version = versions[0];
                Logger.Logger.Instance.Info("NC bulk deal version : " + version.ToString());
                return versions[0];
            }
            Logger.Logger.Instance.Info("NC bulk deal version not found");
            return 0L;
        }

        /// <summary>
        /// BCDicNewsData counterpart of NCBulkDealVersion; like it, it has no exception handling
        /// and returns 0 when no BulkDeal item is present.
        /// </summary>
        public long BCBulkDealVersion()
        {
            List<long> versions = new List<long>();
            Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.BCDicNewsData.Values;
            versions = collections.SelectMany(items => items).ToList()
                .OfType<BulkDeal>()
                .OrderByDescending(deal => deal.Version)
                .Select(deal => deal.Version)
                .Distinct()
                .ToList();
            if (versions.Count > 0)
            {
                long version = versions[0];
                Logger.Logger.Instance.Info("BC bulk deal version : " + version.ToString());
                return versions[0];
            }
            Logger.Logger.Instance.Info("BC bulk deal version not found");
            return 0L;
        }

        /// <summary>
        /// The earnings collections hold EarningData directly, so no OfType filter is applied and
        /// every entry in NCEarningsData contributes its Version to the maximum.
        /// </summary>
        public long NCEarningVersion()
        {
            List<long> versions = new List<long>();
            Dictionary<string, ObservableCollection<EarningData>>.ValueCollection collections = HeckylDataStore.NCEarningsData.Values;
            versions = collections.SelectMany(items => items).ToList()
                .OrderByDescending(earning => earning.Version)
                .Select(earning => earning.Version)
                .Distinct()
                .ToList();
            if (versions.Count > 0)
            {
                long version = versions[0];
                Logger.Logger.Instance.Info("NC earning version : " + version.ToString());
                return versions[0];
            }
            Logger.Logger.Instance.Info("NC earning version not found");
            return 0L;
        }

        /// <summary>
        /// Same as NCEarningVersion over BCEarningsData, returning 0 when the dictionary is empty
        /// or every collection in it is empty.
        /// </summary>
        public long BCEarningVersion()
        {
            List<long> versions = new List<long>();
            Dictionary<string, ObservableCollection<EarningData>>.ValueCollection collections = HeckylDataStore.BCEarningsData.Values;
            versions = collections.SelectMany(items => items).ToList()
                .OrderByDescending(earning => earning.Version)
                .Select(earning => earning.Version)
                .Distinct()
                .ToList();
            if (versions.Count > 0)
            {
                long version = versions[0];
                Logger.Logger.Instance.Info("BC earning version : " + version.ToString());
                return versions[0];
            }
            Logger.Logger.Instance.Info("BC earning version not found");
            return 0L;
        }

        /// <summary>
        /// Returns the highest CorpActionData version in NCDicNewsData. Corporate actions share the
        /// news dictionary with OtherNews and BulkDeal items and are told apart only by the OfType
        /// filter.
        /// </summary>
        public long NCCorpActVersion()
        {
            List<long> versions = new List<long>();
            Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.NCDicNewsData.Values;
            versions = collections.SelectMany(items => items).ToList()
                .OfType<CorpActionData>()
                .OrderByDescending(action => action.Version)
                .Select(action => action.Version)
                .Distinct()
                .ToList();
            if (versions.Count > 0)
            {
                long version = versions[0];
                Logger.Logger.Instance.Info("NC corporate action version : " + version.ToString());
                return versions[0];
            }
            Logger.Logger.Instance.Info("NC corporate action version not found");
            return 0L;
        }

        /// <summary>
        /// Corporate action lookup over BCDicNewsData, using the same descending-then-Distinct pick
        /// and returning 0 when no CorpActionData item exists.
        /// </summary>
        public long BCCorpActVersion()
        {
            List<long> versions = new List<long>();
            Dictionary<string, ObservableCollection<NewsDataStore>>.ValueCollection collections = HeckylDataStore.BCDicNewsData.Values;
            versions = collections.SelectMany(items => items).ToList()
                .OfType<CorpActionData>()
                .OrderByDescending(action => action.Version)
                .Select(action => action.Version)
                .Distinct()
                .ToList();
            if (versions.Count > 0)
            {
                long version = versions[0];
                Logger.Logger.Instance.Info("BC corporate action version : " + version.ToString());
                return versions[0];
            }
            Logger.Logger.Instance.Info("BC corporate action version not found");
            return 0L;
        }
    }
}
