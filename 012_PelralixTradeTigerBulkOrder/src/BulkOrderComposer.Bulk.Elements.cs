using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The two elements of BulkOrderComposer.xaml that the built pieces name, while that .xaml is
    /// out of the build; the .xaml declares them once it is in.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>The view of the bulk order grid (the .xaml's gvBulkOrder).</summary>
        internal TableView gvBulkOrder = new TableView();

        /// <summary>
        /// The exchange chooser (the .xaml's ExchangeComboBox), listing the exchanges whose orders
        /// the composer takes.
        /// </summary>
        internal ComboBox ExchangeComboBox = new ComboBox
        {
            ItemsSource = new[] { Exchanges.NSE, Exchanges.BSE, Exchanges.NCOM, Exchanges.CDS, Exchanges.NFO, Exchanges.UNO, Exchanges.NCDEX, Exchanges.MCX, Exchanges.BCD, Exchanges.BFO }
                .Select(code => new ExchangeName { ExchShortName = code, ExchLongName = code }).ToList()
        };
    }
}
