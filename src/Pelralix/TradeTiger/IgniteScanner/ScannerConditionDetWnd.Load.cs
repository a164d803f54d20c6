using System;
using System.Linq;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.IgniteScanner
{
    // What the scanner window's constructor loads before it binds its lists (LoadDataFromDatabase) and its registration
    // with the order services (Orders.Instance.Register).
    public partial class ScannerConditionDetWnd : UserControl
    {
        /// <summary>The price and volume studies a condition compares (the names LoadLeftOperands gives High and Low to).</summary>
        private static readonly string[] PriceStudies = { "NULL_LTP", "NULL_OPN", "NULL_HGP", "NULL_LWP", "NULL_ATP", "NULL_V" };

        /// <summary>
        /// The saved scans and the studies a condition is made of: the scans kept on disk
        /// (ScannerConstant.DeSerializeConditionCollection, an empty set when none are kept) when none are loaded yet or
        /// reload is set; the studies the scan server computes from a scrip's current values, once: the price studies
        /// (last, open, high and low price, average price; NULL_V the volume) as left operands (ConditionManager.ConditionList),
        /// and as right ones (GeneralList) with High, Low and a plain value (ScannerConstant.go). A scan's query names
        /// its studies and operators by their codes (ScannerConstant.gq): the server reads them by their names.
        /// </summary>
        private void LoadDataFromDatabase(bool reload)
        {
            if (igMain == null || reload)
            {
                ScannerConstant.DeSerializeConditionCollection();
                if (igMain == null)
                {
                    igMain = new IGNITEMain();
                }
            }
            if (ConditionManager.ConditionList.Count > 0)
            {
                return;
            }
            foreach (string name in PriceStudies)
            {
                StudyType type = name == "NULL_V" ? StudyType.Volume : StudyType.Price;
                ConditionManager.ConditionList.Add(new Study { DisplayName = name, studyType = type });
                ConditionManager.GeneralList.Add(new Study { DisplayName = name, studyType = type });
            }
            ConditionManager.GeneralList.Add(new Study { DisplayName = Constants.High, studyType = StudyType.Price });
            ConditionManager.GeneralList.Add(new Study { DisplayName = Constants.Low, studyType = StudyType.Price });
            ConditionManager.GeneralList.Add(new Study { DisplayName = ScannerConstant.go, studyType = StudyType.Value });
            foreach (string code in ConditionManager.GeneralList.Select(study => study.DisplayName).Concat(ConditionManager.ComparisionOperator))
            {
                ScannerConstant.gq[code] = code;
            }
        }

        /// <summary>The order services the window registers with when it is made (the constructor's Orders.Instance.Register).</summary>
        private readonly OrderRegistration Orders = new OrderRegistration();

        /// <summary>
        /// The window's registration with the order services: an Ignite order they build (OrderServices.Orders'
        /// OrderStatusUpdated, raised by OrderTypeRights.PlaceOrder) goes on as the window's own order request when it is
        /// valid (OnOrderRequestNew, on which the client opens the order window); else its message is shown.
        /// </summary>
        private sealed class OrderRegistration
        {
            internal OrderRegistration Instance
            {
                get { return this; }
            }

            internal void Register(ScannerConditionDetWnd window)
            {
                OrderServices.Orders.OrderStatusUpdated += (order, isValid, message) => window.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (isValid && order != null)
                    {
                        window.OnOrderRequestNew(order);
                    }
                    else if (!string.IsNullOrEmpty(message))
                    {
                        CustomMessageBox.CustomMessageBox.Show(message, Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    }
                }));
            }
        }
    }
}
