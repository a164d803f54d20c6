using Pelralix.TradeTiger.Global;
using System;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd : UserControl
    {
        public void SetConditionSource()
        {
            try
            {
                RKScanner rkScanner = new RKScanner();
                // Setting the source to null first makes the combo rebind even when ConditionList
                // is the same collection instance as before.
                cbCondition.ItemsSource = null;
                cbCondition.ItemsSource = ConditionManager.ConditionList;
            }
            catch (Exception exc)
            {
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, this, "Exception: " + exc.Message + " StackTrace:" + exc.StackTrace);
            }
        }
    }
}
