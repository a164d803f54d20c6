using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    /// <summary>
    /// The strategy watch: each row is a pair of scrips with their price ratios; the live price of
    /// each leg and the spread (leg 1 x ratio 1 - leg 2 x ratio 2) follow the feed.
    /// </summary>
    public partial class StrategyMarketWatchControl : UserControl
    {
        /// <summary>The two legs of one strategy row.</summary>
        [Serializable]
        public class dualScrip
        {
            public string Exchange1;
            public string Exchange2;
            public string Series1;
            public string Series2;
            public string ScripCode1;
            public string ScripCode2;
            public int Ratio1 = 1;
            public int Ratio2 = 1;
            public bool PriceMultiply;
            public bool IsPriceDiff;

            public string BuyToken { get { return ScripCode1; } }
            public string SellToken { get { return ScripCode2; } }
            public string BuyExchangeCode { get { return Exchange1; } }
            public string SellExchangeCode { get { return Exchange2; } }
        }

        public delegate void OnMultipleScripRemovedHandler(object sender, string mktName, List<MarketWatchItem> marketWatchItems);
        public delegate void OnAddInMarketWatchHandler(StrategyMarketWatchControl sender, AddStgyScripControl.CScripCombination comb, string caption);
        public delegate void OnScripListSavedHandler(string mktName, string fileName);
        public delegate void OnShortcutHandler(object shortcutkey);

        public event OnMultipleScripRemovedHandler OnMultipleScripRemoved;
        public event OnAddInMarketWatchHandler OnAddInMarketWatch;
        public event OnScripListSavedHandler OnScripListSaved;
        public event OnShortcutHandler OnAddCombinatioons;
        public event OnShortcutHandler OnSaveScripListShortCut;
        public event OnShortcutHandler OnLoadScripShortCut;
        public event OnShortcutHandler OnStgySettingShortcut;
        public event OnShortcutHandler OnStgyMonitorShortcut;

        /// <summary>The rows of the grid, one per pair.</summary>
        public DataTable dt = new DataTable();

        /// <summary>The latest tick of every leg the watch has received.</summary>
        public BindingList<Tick> StrategyWatchItems = new BindingList<Tick>();

        public string ToolWindowKey { get; set; }
        public string Caption { get; set; }

        /// <summary>The file the scrip list was last saved to or loaded from.</summary>
        public string StrategyWatchDisplayName { get; set; }

        public StrategyMarketWatchControl()
        {
            InitializeComponent();
            foreach (string column in new[] { "Exchange1", "ScripCode1", "Series1", "Exchange2", "ScripCode2", "Series2" })
                dt.Columns.Add(column, typeof(string));
            dt.Columns.Add("Pr1ratio", typeof(int));
            dt.Columns.Add("Pr2ratio", typeof(int));
            dt.Columns.Add("PriceMultiply", typeof(bool));
            dt.Columns.Add("IsPriceDiff", typeof(bool));
            dt.Columns.Add("LTP1", typeof(float));
            dt.Columns.Add("LTP2", typeof(float));
            dt.Columns.Add("Spread", typeof(float));
            gridControl.ItemsSource = dt;
        }

        /// <summary>
        /// Adds a row for each pair not yet in the watch (same legs and ratios). Returns true when
        /// any row was added.
        /// </summary>
        public bool SubscribeStgyMarketWatchDualScrips(List<dualScrip> lsDualScrip)
        {
            bool added = false;
            lock (dt)
            {
                foreach (dualScrip scrip in lsDualScrip)
                {
                    if (FindRow(scrip) != null)
                        continue;
                    dt.Rows.Add(scrip.Exchange1, scrip.ScripCode1, scrip.Series1, scrip.Exchange2, scrip.ScripCode2, scrip.Series2,
                        scrip.Ratio1, scrip.Ratio2, scrip.PriceMultiply, scrip.IsPriceDiff, 0f, 0f, 0f);
                    added = true;
                }
            }
            return added;
        }

        /// <summary>Takes a feed update: keeps the leg's tick and refreshes the rows that hold it.</summary>
        public void UpdateFeed(MarketWatchVO marketWatch)
        {
            Tick tick = marketWatch == null ? null : marketWatch.CurrentTick;
            if (tick == null)
                return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (StrategyWatchItems)
                {
                    Tick old = StrategyWatchItems.FirstOrDefault(x => x.ScripCode == tick.ScripCode && x.Exchange == tick.Exchange);
                    if (old == null)
                        StrategyWatchItems.Add(tick);
                    else if (old != tick)
                        StrategyWatchItems[StrategyWatchItems.IndexOf(old)] = tick;
                }
                lock (dt)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (Equals(row["ScripCode1"], tick.ScripCode))
                            row["LTP1"] = tick.LTPrice;
                        else if (Equals(row["ScripCode2"], tick.ScripCode))
                            row["LTP2"] = tick.LTPrice;
                        else
                            continue;
                        row["Spread"] = (float)row["LTP1"] * (int)row["Pr1ratio"] - (float)row["LTP2"] * (int)row["Pr2ratio"];
                    }
                }
            }));
        }

        /// <summary>The pair in the focused row; an empty pair when no row has focus.</summary>
        public dualScrip GetFocusedTwoScrips()
        {
            DataRowView rowView = gridControl.GetRow(grdView.FocusedRowHandle) as DataRowView;
            return rowView == null ? new dualScrip() : ToDualScrip(rowView.Row);
        }

        /// <summary>Both legs of every row, as market watch items.</summary>
        public List<MarketWatchItem> GetScripsFromGridControl()
        {
            List<MarketWatchItem> items = new List<MarketWatchItem>();
            lock (dt)
            {
                foreach (DataRow row in dt.Rows)
                    items.AddRange(ToMarketWatchItems(ToDualScrip(row)));
            }
            return items;
        }

        /// <summary>Removes the focused row and reports its legs as removed.</summary>
        public void ClearDataGrid()
        {
            DataRowView rowView = gridControl.GetRow(grdView.FocusedRowHandle) as DataRowView;
            if (rowView != null)
                RemoveRows(new List<DataRow> { rowView.Row });
        }

        /// <summary>Removes every row and reports all legs as removed.</summary>
        public void Clear()
        {
            RemoveRows(dt.Rows.Cast<DataRow>().ToList());
        }

        private void RemoveRows(List<DataRow> rows)
        {
            List<MarketWatchItem> removed = new List<MarketWatchItem>();
            lock (dt)
            {
                foreach (DataRow row in rows)
                {
                    removed.AddRange(ToMarketWatchItems(ToDualScrip(row)));
                    dt.Rows.Remove(row);
                }
            }
            lock (StrategyWatchItems)
            {
                foreach (Tick tick in StrategyWatchItems.Where(t => !dt.Rows.Cast<DataRow>().Any(r => Equals(r["ScripCode1"], t.ScripCode) || Equals(r["ScripCode2"], t.ScripCode))).ToList())
                    StrategyWatchItems.Remove(tick);
            }
            if (removed.Count > 0 && OnMultipleScripRemoved != null)
                OnMultipleScripRemoved(this, Caption, removed);
        }

        /// <summary>Asks for a file and writes the pairs of the watch to it.</summary>
        public void SaveMarketWatchToByteFile()
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.FileName = string.IsNullOrEmpty(StrategyWatchDisplayName) ? Caption : Path.GetFileNameWithoutExtension(StrategyWatchDisplayName);
            dialog.DefaultExt = ".bin";
            dialog.Filter = "Strategy watch (*.bin)|*.bin";
            if (dialog.ShowDialog() != true)
                return;
            List<dualScrip> scrips;
            lock (dt)
                scrips = dt.Rows.Cast<DataRow>().Select(ToDualScrip).ToList();
            using (Stream stream = File.Open(dialog.FileName, FileMode.Create, FileAccess.Write))
                new BinaryFormatter().Serialize(stream, scrips);
            StrategyWatchDisplayName = dialog.FileName;
            if (OnScripListSaved != null)
                OnScripListSaved(Caption, dialog.FileName);
        }

        public void LoadLayout(string fileName, bool isLayout, bool isDefault)
        {
            FillStrategyScripsFromFile(this, fileName, isLayout, isDefault);
        }

        /// <summary>
        /// Reads the pairs saved in fileName and hands each to the watch's add handler, which
        /// subscribes its legs and adds its row.
        /// </summary>
        public static void FillStrategyScripsFromFile(StrategyMarketWatchControl control, string fileName, bool isLayout, bool isDefault)
        {
            List<dualScrip> scrips;
            using (Stream stream = File.OpenRead(fileName))
                scrips = (List<dualScrip>)new BinaryFormatter().Deserialize(stream);
            control.StrategyWatchDisplayName = fileName;
            foreach (dualScrip scrip in scrips)
            {
                AddStgyScripControl.CScripCombination comb = new AddStgyScripControl.CScripCombination();
                comb.lmktitem = ToMarketWatchItems(scrip);
                comb.price1ratio = scrip.Ratio1;
                comb.price2ratio = scrip.Ratio2;
                comb.isPr2diff = scrip.IsPriceDiff;
                if (control.OnAddInMarketWatch != null)
                    control.OnAddInMarketWatch(control, comb, control.Caption);
            }
        }

        public static void FillOldStrategyScripsFromFile(StrategyMarketWatchControl control, string fileName, bool isLayout, bool isDefault)
        {
            FillStrategyScripsFromFile(control, fileName, isLayout, isDefault);
        }

        private DataRow FindRow(dualScrip scrip)
        {
            return dt.Rows.Cast<DataRow>().FirstOrDefault(r => Equals(r["Exchange1"], scrip.Exchange1) && Equals(r["ScripCode1"], scrip.ScripCode1)
                && Equals(r["Exchange2"], scrip.Exchange2) && Equals(r["ScripCode2"], scrip.ScripCode2)
                && (int)r["Pr1ratio"] == scrip.Ratio1 && (int)r["Pr2ratio"] == scrip.Ratio2);
        }

        private static dualScrip ToDualScrip(DataRow row)
        {
            return new dualScrip
            {
                Exchange1 = row["Exchange1"] as string, ScripCode1 = row["ScripCode1"] as string, Series1 = row["Series1"] as string,
                Exchange2 = row["Exchange2"] as string, ScripCode2 = row["ScripCode2"] as string, Series2 = row["Series2"] as string,
                Ratio1 = (int)row["Pr1ratio"], Ratio2 = (int)row["Pr2ratio"],
                PriceMultiply = (bool)row["PriceMultiply"], IsPriceDiff = (bool)row["IsPriceDiff"]
            };
        }

        private static List<MarketWatchItem> ToMarketWatchItems(dualScrip scrip)
        {
            return new List<MarketWatchItem>
            {
                new MarketWatchItem { Exchange = scrip.Exchange1, ScripCode = scrip.ScripCode1 },
                new MarketWatchItem { Exchange = scrip.Exchange2, ScripCode = scrip.ScripCode2 }
            };
        }

        /// <summary>F3 adds combinations, Ctrl+F3 saves the list, Ctrl+F4 loads one, F4 opens the strategy settings and F7 the monitor.</summary>
        private void StrategyMarketWatchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool ctrl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            OnShortcutHandler handler = null;
            if (e.Key == Key.F3)
                handler = ctrl ? OnSaveScripListShortCut : OnAddCombinatioons;
            else if (e.Key == Key.F4)
                handler = ctrl ? OnLoadScripShortCut : OnStgySettingShortcut;
            else if (e.Key == Key.F7)
                handler = OnStgyMonitorShortcut;
            if (handler != null)
            {
                handler(e.Key);
                e.Handled = true;
            }
        }
    }
}
