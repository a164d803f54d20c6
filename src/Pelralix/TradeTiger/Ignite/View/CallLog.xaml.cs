using System.Windows.Controls;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// The XLT call log: the entries of one call's log, bound to an XltCallLogVM.
    /// </summary>
    public partial class CallLog : UserControl
    {
        public CallLog()
        {
            InitializeComponent();
        }
    }
}
