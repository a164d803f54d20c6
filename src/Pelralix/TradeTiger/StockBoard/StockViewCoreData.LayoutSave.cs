using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Shapes;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The stock board's save for a saved layout (MainWindow.SaveLayout1_Click writes it beside the layout).
    /// </summary>
    public partial class StockViewCoreData
    {
        public SaveStockViewLayout SaveDetailsForLoyout()
        {
            try
            {
                var saveLayout = new SaveStockViewLayout();
                saveLayout.ScripCode = this.SelectedScripCode;
                StockViewScripDetail selScrip = GetScripDetails(this.SelectedScripCode);
                // This throws when the selected scrip has no details. The exception is logged and
                // null is returned.
                saveLayout.Option = selScrip.ScripCode;
                saveLayout.eTabSelected = this.CurrentCompanyTab;
                return saveLayout;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(this,  ex.ToString());
            }
            return null;
        }
    }
}
