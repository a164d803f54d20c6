/*
 * Pairs a view id with its name; the parameterless constructor leaves ViewId 0 and ViewName null.
 */
using System;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class ViewMaster 
    {
        public ViewMaster() { }
        public ViewMaster(int viewId, string viewName)
        {
            ViewId = viewId;
            ViewName = viewName;
        }

        public int ViewId { get; set; }
        public string ViewName { get; set; }
    }
}
