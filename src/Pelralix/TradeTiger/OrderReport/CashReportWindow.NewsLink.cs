using DevExpress.Xpf.Bars;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using DevExpress.Data;
using System.Reflection;
using System.Windows.Interop;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Logger;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        private void hlNews_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FrameworkContentElement hLink = sender as FrameworkContentElement;
                if (hLink != null)
                {
                    // The exchange and underlying token are read by position, from item 2 and item
                    // 3 of the bound DataRow. Reordering the table columns would change what is
                    // looked up.
                    object[] obj = ((DataRow)hLink.DataContext).ItemArray;
                    MarketWatchItem objMarketWatchItem = new MarketWatchItem()
                    {
                        Exchange = Utility.ConvertToString(obj[2]),
                        UnderlyingToken = Utility.ConvertToString(obj[3]),
                    };
                    objMarketWatchItem.ScripGuid = CommonMethods.GetScripGuid(objMarketWatchItem.Exchange, objMarketWatchItem.UnderlyingToken);
                    // The instrument is derived from the integer exchange code, so ScripGuid and
                    // Instrument both depend on the Exchange value read above.
                    objMarketWatchItem.Instrument = MarketWatchDataVM.GetInstrument(MarketWatchDataVM.GetIntExchangeCode(objMarketWatchItem.Exchange));
                    // With no handler attached, or a link name other than the four listed, the
                    // click does nothing.
                    if (ng != null)
                    {
                        if (string.Equals(hLink.Name, @"hlCashNews"))
                        {
                            ng(NewsNeventsModuleType.NEWS_Snapquote_Cash, objMarketWatchItem);
                        }
                        else if (string.Equals(hLink.Name, @"hlDerNews"))
                        {
                            ng(NewsNeventsModuleType.NEWS_Snapquote_FO, objMarketWatchItem);
                        }
                        else if (string.Equals(hLink.Name, @"hlCurNews"))
                        {
                            ng(NewsNeventsModuleType.NEWS_Snapquote_Currency, objMarketWatchItem);
                        }
                        else if (string.Equals(hLink.Name, @"hlCommNews"))
                        {
                            ng(NewsNeventsModuleType.NEWS_Snapquote_Commodity, objMarketWatchItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(hlNews_Click), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
    }
}
