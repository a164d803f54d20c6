using System.IO;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>
    /// Helpers the Ignite call watch screen calls: its message box, its grid layout, the filtered
    /// call criteria of its tab (handed on to the business objects' subscriptions) and the popup check.
    /// </summary>
    public class IgniteGlobalMethods
    {
        public static IgniteGlobalMethods Instance { get; } = new IgniteGlobalMethods();

        /// <summary>Criteria slots of the call watch: 0 LIS, 1 SIS, 2 MIS.</summary>
        public int[] FilteredColNameList { get; } = new int[3];

        public static CustomMessageBox.CustomMessageBox.MessageBoxResult MessageBox(string text, string caption, CustomMessageBox.CustomMessageBox.MessageBoxButton button, CustomMessageBox.CustomMessageBox.MessageBoxIcon icon, CustomMessageBox.CustomMessageBox.SetButtonFocus focus)
        {
            return CustomMessageBox.CustomMessageBox.Show(text, caption, button, icon, focus);
        }

        public static string GridLayoutPath(string gridName) { return Path.Combine(Constants.UserPath, Constants.KeyLayoutPrefix + gridName + ".xml"); }

        public static void RestoreGridLayout(string gridName, GridControl grid)
        {
            if (File.Exists(GridLayoutPath(gridName))) grid.RestoreLayoutFromXml(GridLayoutPath(gridName));
        }

        public void SetColumn(int[] newCriteria, int[] oldCriteria, eAccessModule eProdType, eIgnitetabs eTab)
        {
            IgniteBusinessObjects.IgcBusinessObjects.AddSubsUnsubscForIgniteCalls(newCriteria, oldCriteria, eProdType, eTab);
        }

        public static bool MIsAutoSqOffAvailable(eAccessModule module) { return UserInfo.HasModuleAccess(module); }
    }
}
