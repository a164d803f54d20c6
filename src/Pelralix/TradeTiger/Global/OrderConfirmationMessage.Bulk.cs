using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public partial class OrderConfirmationMessage
    {
        /// <summary>
        /// The colour the message board shows the confirmation in: blue for a buy, red for a sell.
        /// </summary>
        public Brush GetOrderConfirmationColor()
        {
            return BuySellType == BuySellType.Buy ? System.Windows.Media.Brushes.Blue : System.Windows.Media.Brushes.Red;
        }
    }
}
