using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Fills the lists the report screens bind to from a report response.
    /// </summary>
    public static class ReportsUtil
    {
        public static void ClearBindingCollection<T>(BindingList<T> list)
        {
            list.Clear();
        }

        public static void UpdateBindingCollection<T>(List<T> items, Action<T> update)
        {
            foreach (T item in items)
                update(item);
        }

        public static void CreateBindingCollection<T>(BindingList<T> list, T item)
        {
            list.Add(item);
        }

        public static void ClearOBList<T>(ObservableCollectionEx<T> list)
        {
            list.Clear();
        }

        public static void UpdateOBList<T>(ObservableCollectionEx<T> list, List<T> items)
        {
            foreach (T item in items)
                list.Add(item);
        }
    }
}
