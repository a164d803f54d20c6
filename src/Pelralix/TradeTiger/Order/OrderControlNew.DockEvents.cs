using System.Windows.Controls;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew
    {
        /// <summary>
        /// The segment selection whose text MainWindow's window activation shows in the order window's header; this
        /// order window makes none, so the header shows the first exchange.
        /// </summary>
        public ComboBox cmbSegment;
    }
}
