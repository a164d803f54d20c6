/*
 * Declares a delegate matching SplitOrderProgress.ShowProgress's (current, total) signature.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        private delegate void ShowProgressDelegate(int current, int total);
    }
}
