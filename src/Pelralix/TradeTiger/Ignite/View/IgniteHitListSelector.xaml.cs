/*
 * Builds one tab per configured Ignite hit list book in IgniteVM.IgHlBooks and then marks the
 * matching tabs visible. The constructor order matters: InitializeComponent creates
 * TabCntOrderType, the tab builder fills it, and only then can the visibility pass find the tabs
 * by header. Errors in the visibility pass are logged silently rather than raised.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// Interaction logic for IgniteHitListSelector.xaml
    /// </summary>
    public partial class IgniteHitListSelector : UserControl
    {
        public IgniteHitListSelector()
        {
            InitializeComponent();

            InitializeTabForMassOrderTypes();
            TabControlVisibility();
        }
        private void InitializeTabForMassOrderTypes()
        {
            foreach (var tabType in IgniteVM.IgHlBooks)
            {
                // Books whose text form is empty are skipped, so they get no tab.
                if (!String.IsNullOrEmpty(tabType.ToString()))
                {
                    TabItem tabItem = new TabItem();
                    // Header and Name both carry the book text, and the header is what the
                    // visibility pass compares against.
                    tabItem.Header = tabItem.Name = tabType.ToString();
                    TabCntOrderType.Items.Add(tabItem);
                }
            }
        }
        private void TabControlVisibility()
        {
            try
            {
                // Starts with room for four book names and grows when more books are configured.
                string[] ordertype = new string[4];
                int i = 0;
                foreach (var trade in IgniteVM.IgHlBooks)
                {
                    // With five books, storing the fifth doubles the array from four to eight,
                    // which leaves the last three slots null, and those are skipped below.
                    if (i == ordertype.Length)
                        Array.Resize(ref ordertype, ordertype.Length * 2);
                    ordertype[i] = trade.ToString();
                    i++;
                }
                foreach (var type in ordertype)
                {
                    if (type != null)
                    {
                        try
                        {
                            foreach (TabItem cnt in TabCntOrderType.Items)
                            {
                                // An error on one tab, such as a null header, is logged and the
                                // loop moves on to the next tab.
                                try
                                {
                                    // The comparison ignores case, and the break stops at the
                                    // first tab whose header matches.
                                    if (cnt.Header.ToString().ToUpper().Equals(type.ToUpper()))
                                    {
                                        cnt.Visibility = Visibility.Visible;
                                        break;
                                    }

                                }
                                catch (Exception ex) { GeneralEvents.Reference.RiseOnLogErrorSilently(this, "(TabControlVisibility)Header Inner:" + ex.Message + " STACKTRACE " + ex.StackTrace); }
                            }

                        }
                        catch (Exception ex) { GeneralEvents.Reference.RiseOnLogErrorSilently(this, "(TabControlVisibility):" + ex.Message + " STACKTRACE " + ex.StackTrace); }
                    }
                }

            }
            catch (Exception ex) { GeneralEvents.Reference.RiseOnLogErrorSilently(this, "(TabControlVisibility)" + ex.Message + " STACKTRACE " + ex.StackTrace); }

        }
    }
}
