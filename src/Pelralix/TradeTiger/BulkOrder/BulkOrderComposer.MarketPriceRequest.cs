namespace Pelralix.TradeTiger.BulkOrder
{
    using DevExpress.Utils;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    public partial class BulkOrderComposer : UserControl
    {
        private void MarketPriceRequest(string str, string Mtype)
        {
            if (this.OnMarketPriceRequest != null)
            {
                // StreamLoopIndex is called once for the check and again for the value. A request
                // goes out only when there is a subscriber and the returned index is neither null
                // nor empty.
                if (!string.IsNullOrEmpty(Global.ExchangeDpth.StreamLoopIndex(str, Mtype)))
                {
                    OnMarketPriceRequest(this, str, Global.ExchangeDpth.StreamLoopIndex(str, Mtype));
                }
            }
        }
    }
}
