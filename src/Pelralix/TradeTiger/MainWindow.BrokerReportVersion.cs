/*
 * Finds the newest brokerage-report version held in each of two news stores and opens the
 * smart-search window. NCBrokerRptVersion and BCBrokerRptVersion run the same query over
 * NCDicNewsData and BCDicNewsData, log what they find and return the highest BrokerageRpt Version,
 * or 0 when there is none. CreateSmartSearchToolWindow creates the search window through
 * SSUtility, makes this window its owner, shows it and hooks SSUtility's callbacks to this
 * window's handlers.
 */
using System.Linq;

namespace Pelralix.TradeTiger {
    public partial class MainWindow : System.Windows.Window {
        public long NCBrokerRptVersion() {
            System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
            System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.Global.NewsDataStore>>.ValueCollection values = Pelralix.TradeTiger.Global.HeckylDataStore.NCDicNewsData.Values;
            // Flattens every collection in the dictionary and keeps only BrokerageRpt items. It
            // then sorts their versions from high to low and drops duplicates, so list[0] is taken
            // as the maximum. For example, versions 5, 9, 9 and 3 give [9, 5, 3], and 9 is
            // returned.
            list = (from d in values.SelectMany(l => l).ToList().OfType<Pelralix.TradeTiger.Global.BrokerageRpt>()
                    orderby d.Version descending // v2.6.6 Fixed Issue for decending order in report and picking MAX ID
                    select d.Version).Distinct().ToList();
            if (list.Count > 0) {
                Logger.Logger.GetInstance.Info("Request send to TSServer for NC report version as Last NC IDReport Available=" + list[0]);
                return list[0];
            }
            // Reached when the store is empty or holds no BrokerageRpt items.
            Logger.Logger.GetInstance.Info("Last NC RptVersion is nil");
            return 0L;
        }
        public long BCBrokerRptVersion() {
            System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
            System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<Pelralix.TradeTiger.Global.NewsDataStore>>.ValueCollection values = Pelralix.TradeTiger.Global.HeckylDataStore.BCDicNewsData.Values;
            // Same query as the NC method, but over BCDicNewsData.
            list = (from d in values.SelectMany(l => l).ToList().OfType<Pelralix.TradeTiger.Global.BrokerageRpt>()
                    orderby d.Version descending // v2.6.6 Fixed Issue for decending order in report and picking MAX ID
                    select d.Version).Distinct().ToList();
            if (list.Count > 0) {
                Logger.Logger.GetInstance.Info("Request send to TSServer for BC report version as Last BC IDReport Available=" + list[0]);
                return list[0];
            }
            Logger.Logger.GetInstance.Info("Last BC RptVersion is nil");
            return 0L;
        }
        public void CreateSmartSearchToolWindow() {
            try {
                // SearchWindow is read only after this call, so it must come first.
                Pelralix.TradeTiger.SmartSearch.SSUtility.InitilizeMWindow(System.Windows.Application.Current);
                Pelralix.TradeTiger.SmartSearch.SSUtility.SearchWindow.Owner = this;
                Pelralix.TradeTiger.SmartSearch.SSUtility.SearchWindow.Show();
                // Routes search actions, module lookups and focused-module queries back to this
                // window.
                Pelralix.TradeTiger.SmartSearch.SSUtility.OnSmartSearchAction = new System.Action<object, Pelralix.TradeTiger.SmartSearch.ActionCommand>(this.MainWindow_OnSmartSearchAction);
                Pelralix.TradeTiger.SmartSearch.SSUtility.GetModule = new System.Func<object, System.Collections.Generic.List<Pelralix.TradeTiger.SmartSearch.SearchWord>, Pelralix.TradeTiger.SmartSearch.SS_Modules, System.Collections.Generic.Dictionary<Pelralix.TradeTiger.SmartSearch.SS_Modules, object>>(this.GetModuleByName);
                Pelralix.TradeTiger.SmartSearch.SSUtility.GetFocusedModule = new System.Func<object, string>(this.GetFocusedModuleName);
            } catch (System.Exception ex) {
                // Any failure while opening or wiring the window is logged and swallowed, so the
                // caller gets no error.
                Logger.Logger.GetInstance.Error("Error onclick SmartSearch." + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
