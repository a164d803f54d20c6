using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// What the XLT call log view shows: the call the log belongs to, its details and the log
    /// entries. The client fills it when a call's log arrives.
    /// </summary>
    public class XltCallLogVM
    {
        public IgniteCall selctedItem { get; set; }
        public IgniteCall callDetails { get; set; }
        public ObservableCollection<XltCallLogs> modelCollection { get; } = new ObservableCollection<XltCallLogs>();
    }
}
