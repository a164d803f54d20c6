using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Members the chain's other members call, as their callers and neighbours use them (see each
    /// summary).
    /// </summary>
    public partial class AdvanceOptionChainControl : UserControl
    {
        /// <summary>Shows the active scrip code (empty after RemoveAllScrips) in the chain's status text.</summary>
        private void lblUpdateActiveSeletedScript(AdvanceOptionChainControl control)
        {
            control.tbDataRow.Text = control.ScripCode;
        }

        /// <summary>Obfuscated proxy: after a new scrip master is loaded, the old chain data is cleared.</summary>
        internal void C()
        {
            clearResources();
        }

        /// <summary>Empties the underlying picker before another exchange's master is loaded.</summary>
        private void ClearSecurityComboBox()
        {
            cmbunderlying.ItemsSource = null;
        }

        /// <summary>Fills the underlying picker with the loaded master's underlying names (the Name that InCondition matches).</summary>
        private void PopulateSecurityComboBox()
        {
            cmbunderlying.ItemsSource = flagCurrency
                ? nfCurrencyScripMaster.Values.Select(s => s.Name).Distinct().OrderBy(s => s).ToList()
                : nfScripMaster.Values.Select(s => s.Name).Distinct().OrderBy(s => s).ToList();
        }

        /// <summary>The chain's caption names the chosen underlying and expiry.</summary>
        private void setHeaderText(AdvanceOptionChainControl control)
        {
            control.Caption = string.Concat(control.cmbunderlying.SelectedItem, " ", control.cmbexpiry.SelectedItem);
        }

        /// <summary>Drops every call/put row and the chain data, so the chain is built again for the new strike count.</summary>
        private void ResetAllCallPut(AdvanceOptionChainControl control)
        {
            control.RemoveAllScrips();
            control.clearResources();
        }

        /// <summary>Writes the custom columns' arrangement table to the settings file that Deseriallise(true) reads.</summary>
        private void SaveSharedConfiguration()
        {
            using (FileStream fs = new FileStream(FoldersPath.Reference.AdvanceOptionChainSettingsFile, FileMode.Create))
            {
                new BinaryFormatter().Serialize(fs, dictArrangeTable);
            }
        }

        /// <summary>Places the clicked strategy's legs for every selected row (ExecuteOptionStgyOrder on the focused column).</summary>
        private List<OrderInfo> sendBasketOrder(int[] rowHandles, bool isAddToTradeBook, int focusedRowHandle, Constants.OrderPriceType orderPriceType = Constants.OrderPriceType.Ltt, bool isBuy = true)
        {
            List<OrderInfo> orders = new List<OrderInfo>();
            foreach (int rowHandle in rowHandles)
            {
                List<OrderInfo> legs = ExecuteOptionStgyOrder(rowHandle, isAddToTradeBook, grdView1.FocusedColumn, orderPriceType, isBuy);
                if (legs != null)
                    orders.AddRange(legs);
            }
            return orders;
        }

        /// <summary>Shows each strategy column whose tree item is checked and hides the others.</summary>
        private void changeVisibilityOfColumn(IEnumerable trends)
        {
            foreach (CTrend trend in trends)
                foreach (CStrategies strategy in trend.CStrategy)
                    if (kNameVGridColumn.ContainsKey(strategy.Name))
                        kNameVGridColumn[strategy.Name].Visible = strategy.IsDefaultValue;
        }

        /// <summary>The saved column list becomes the state's selection and the grid's visible columns.</summary>
        private void setVisibilityToGrdCLS(List<string> selectedColumns, List<string> columns)
        {
            selectedColumns.Clear();
            selectedColumns.AddRange(columns);
            foreach (KeyValuePair<string, DevExpress.Xpf.Grid.GridColumn> column in kNameVGridColumn)
                column.Value.Visible = columns.Contains(column.Key);
        }

        /// <summary>
        /// A tick of a scrip the chain takes (the feed's route of the chain's ticks, FeedServerExchanges.UpdateAdvanceOptionChain):
        /// the underlying's future or cash price and the legs' prices (UpdateInAdvanceOptionChain).
        /// </summary>
        public void UpdateFeed(Pelralix.TradeTiger.DataModel.MarketWatchVO marketWatch)
        {
            UpdateInAdvanceOptionChain(marketWatch);
        }

        /// <summary>Checks in the column tree the strategies of the saved column list.</summary>
        private void setTrendDetails(TrendHolder trendholder, List<string> columns)
        {
            foreach (CTrend trend in trendholder)
                foreach (CStrategies strategy in trend.CStrategy)
                    strategy.IsDefaultValue = columns.Contains(strategy.Name);
        }
    }

    /// <summary>
    /// The chain's selections kept in memory between openings. Nothing stores the underlying's
    /// index, so it reads -1 (no selection).
    /// </summary>
    internal static class CMPGlobal
    {
        internal static class InMemoryVariables
        {
            private static int underlyingNameComboSelectionValue = -1;

            internal static int GetUnderlyingNameComboSelectionValue()
            {
                return underlyingNameComboSelectionValue;
            }
        }
    }
}
