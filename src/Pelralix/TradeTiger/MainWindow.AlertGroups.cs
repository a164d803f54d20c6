using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The alert groups the user has made: a saved alert's group is its note (the alert group
        /// window writes the group's name there), so the groups are the distinct notes of the saved alerts.
        /// </summary>
        public List<string> GetAllAlertGroup()
        {
            return AlertList.SerializedAlerts.Where(a => !string.IsNullOrEmpty(a.Notes)).Select(a => a.Notes).Distinct().ToList();
        }
    }
}
