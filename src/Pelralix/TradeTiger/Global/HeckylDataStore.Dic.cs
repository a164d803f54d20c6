using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.Global
{
    public static partial class HeckylDataStore
    {
        #region Dic
        public static Dictionary<string, ObservableCollection<NewsDataStore>> NCDicNewsData = new Dictionary<string, ObservableCollection<NewsDataStore>>();
        public static Dictionary<string, ObservableCollection<NewsDataStore>> BCDicNewsData = new Dictionary<string, ObservableCollection<NewsDataStore>>();
        public static Dictionary<string, ObservableCollection<EarningData>> NCEarningsData = new Dictionary<string, ObservableCollection<EarningData>>();
        public static Dictionary<string, ObservableCollection<EarningData>> BCEarningsData = new Dictionary<string, ObservableCollection<EarningData>>();

        #endregion
    }
}
