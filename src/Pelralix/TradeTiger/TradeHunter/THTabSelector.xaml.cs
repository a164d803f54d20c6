/*
 * Builds one tab per originating LevelHunter strategy, then marks tabs visible by strategy name.
 * The constructor runs two passes in order. AddTabItems creates the tabs. ShowTabitems fetches the
 * strategy list again and matches every name, originating or not, against the Tag of the tabs
 * already in tabControl. Errors are logged through GeneralEvents and not rethrown.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger.TradeHunter
{
    public partial class THTabSelector : UserControl
    {
        public THTabSelector()
        {
            this.InitializeComponent();
            this.AddTabItems();
            this.ShowTabitems();
        }

        private void  AddTabItems()
        {
            foreach (THTradeDetails tHTradeDetail in TradeHunterBusinessObjects.Reference.GetAllTradeName(eStrategyType.LevelHunter))
            {
                // Non-originating strategies get no tab. Their names, though collected later,
                // match nothing unless tabControl already holds a tab with that Tag.
                if (tHTradeDetail.IsOrginating)
                {
                    TabItem tabItem = new TabItem();
                    // Tag carries the strategy name so ShowTabitems can find this tab again.
                    tabItem.Tag = tHTradeDetail.ThStrategyName;
                    tabItem.Header = tHTradeDetail.ThStrategyName;
                    this.tabControl.Items.Add(tabItem);
                }
            }
        }

        private void ShowTabitems()
        {
            try
            {
                // Holds every name; an error here is logged by the outer catch, ending
                // the pass before any tab is shown.
                List<string> strStrategyName = new List<string>();
                int num = 0;
                foreach (THTradeDetails tHTradeDetail in TradeHunterBusinessObjects.Reference.GetAllTradeName(eStrategyType.LevelHunter))
                {
                    strStrategyName.Add(tHTradeDetail.ThStrategyName);
                    num++;
                }
                foreach (string str in strStrategyName)
                {
                    // Null names are skipped because calling ToLower on them would throw.
                    if (str != null)
                    {
                        try
                        {
                            foreach (TabItem item in this.tabControl.Items)
                            {
                                try
                                {
                                    // The match ignores case: 'Alpha' and 'ALPHA' both lower to
                                    // 'alpha'. A tab whose Tag is null throws here; the inner
                                    // catch logs it and the loop goes on to the next tab.
                                    if (item.Tag.ToString().ToLower() != str.ToLower())
                                    {
                                        continue;
                                    }
                                    item.Visibility = Visibility.Visible;
                                    // Only the first matching tab is changed; later tabs with the
                                    // same name keep their visibility.
                                    break;
                                }
                                catch (Exception exception)
                                {
                                    GeneralEvents.Reference.OnLogMessage("ShowTabitems", exception);
                                }
                            }
                        }
                        catch (Exception exception2)
                        {
                            GeneralEvents.Reference.OnLogMessage("ShowTabitems", exception2);
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                GeneralEvents.Reference.OnLogMessage("ShowTabitems", exception1);
            }
        }
    }
}
