using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the Ignite and XLT ribbon handlers (RibTradeAlert_Click, rbATC_Click, rbAdviseLine_Click ...) read.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the position size planner menus (Ignite and XLT): their two plan items take the names of the
        /// first two plans of the Ignite plan store (CmdIgnite), and an item with no plan is collapsed.
        /// </summary>
        private void LoadPlanMenu()
        {
            List<string> plans = CmdIgnite.GetInstance().DicIgniteValues.Keys.ToList();
            RibbonMenuItem[] planItems = { mniPositionSizePlanner1, mniPositionSizePlanner2, mniXltPositionSizePlanner1, mniXltPositionSizePlanner2 };
            for (int i = 0; i < planItems.Length; i++)
            {
                int plan = i % 2;
                planItems[i].Header = plan < plans.Count ? plans[plan] : null;
                planItems[i].Visibility = plan < plans.Count ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The Ignite hit list update: the hit list generator in its window of that name (CreateIgniteHitListGenToolWindow)
        /// on a new hit list (TTIgniteHitListNew) that has a row for each band the generator sets (bid extreme low, bid
        /// regular low, ask extreme high, ask regular high), so each band's panel shows.
        /// </summary>
        private static void GenerateIgniteHits(MainWindow window, string windowName)
        {
            IgniteHitList hitList = new IgniteHitList();
            foreach (string band in new[] { IgniteConstant.BidExtemeLowDisplayName, IgniteConstant.BidRegLowDisplayName, IgniteConstant.AskExtemeHighDisplayName, IgniteConstant.AskRegHighDisplayName })
            {
                hitList.LstHitListDetail.Add(new Ignite.Model.IgniteHitListDetail { DisplayName = band });
            }
            window.CreateIgniteHitListGenToolWindow(windowName, System.Tuple.Create(hitList, Global.Constants.TradeRequestTranCode.TTIgniteHitListNew));
        }

        /// <summary>
        /// The customer analytics link of the ribbon (RBCustomerAnalytics_Click).
        /// </summary>
        private static class ApplicationHelper
        {
            /// <summary>
            /// The customer analytics page: its address template (the appSettings value CustomerAnalytics, read as
            /// every web link is) filled with the values, as WebLinksParam fills its links.
            /// </summary>
            public static string GetCustomerAnalyticsUrl(string[] values)
            {
                return string.Format(ConfigurationManager.AppSettings["CustomerAnalytics"] ?? string.Empty, values);
            }

            /// <summary>
            /// Whether the customer analytics page has an address, as a line for the console.
            /// </summary>
            public static string GetCustomerAnalyticsStatus()
            {
                return string.IsNullOrEmpty(ConfigurationManager.AppSettings["CustomerAnalytics"]) ? "Customer Analytics: no address set" : "Customer Analytics: opened";
            }
        }
    }
}
