/*
 * Walks the visible rows of gridControl, builds one MarketWatchItem per data row from its cells,
 * and collects the items in hb. If at least one item was built and fz is set, it calls fz once
 * with hb and a key string, which is chosen by the selected order window type and the user
 * settings. Errors on a single row are logged and that row is skipped, while any other error ends
 * the call after being logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.Global;
using MessageBox = System.Windows.MessageBox;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        private void SelectUnselectMarketWatch()
        {
            // The outer catch logs the whole exception as a warning, so no error reaches the
            // caller.
            try
            {
                // hb is emptied first, so items from an earlier call are never sent again.
                hb.Clear();
                // Only visible indexes are walked, so rows hidden by filtering or inside collapsed
                // groups are left out.
                for (int i = 0; i < gridControl.VisibleRowCount; i++)
                {
                    int rowHandle = gridControl.GetRowHandleByVisibleIndex(i);
                    if (gridControl.IsGroupRowHandle(rowHandle))
                        continue;
                    // A failure here only drops this row, and the loop goes on to the next one.
                    try
                    {
                        MarketWatchItem marketWatchItem= new MarketWatchItem();
                        marketWatchItem.Exchange = (Convert.ToString( gridControl.GetCellValue(rowHandle, "Exchange")));
                        marketWatchItem.InstrumentToken = Convert.ToString(mwExchangeToken.ConcateToken(Convert.ToString (marketWatchItem.Exchange))  );
                        // For "NSE_DER", Symbol comes from the UnderlyingAssetName column and
                        // Series from the Symbol column. Otherwise Series is looked up from the
                        // symbol and token.
                        if (hk.Text == "NSE_DER")
                        {
                            marketWatchItem.Symbol = Convert.ToString(gridControl.GetCellValue(rowHandle, "UnderlyingAssetName"));
                            marketWatchItem.Series = Convert.ToString(gridControl.GetCellValue(rowHandle, "Symbol"));
                        }
                        else
                        {
                            marketWatchItem.Symbol = Convert.ToString(gridControl.GetCellValue(rowHandle, "Symbol"));
                            marketWatchItem.Series = Convert.ToString(StockCodeList.getSeriesCode(marketWatchItem.Symbol, marketWatchItem.InstrumentToken));
                        }
                        hb.Add(marketWatchItem);
                    }
                    catch (Exception e)
                    {
                        SystemLog.DisplayLog(this, (Constants.MessageCode.Warning + @":" + e.Message+ @" - " + e.StackTrace));
                    }
                }
                // Nothing is sent when no row produced an item. If the window type matches none of
                // the cases below, nothing is sent either.
                if (hb.Count > 0 && fz != null)
                {
                    switch (TradeTigerConnect.SelectedOrderWindowType)
                    {
                        case Constants.TsOrderWindowType.Advanced:
                            fz(Constants.WindowName.AdvanceOrderWindow + EventArg.Seperator + hk.Text, hb);
                            break;
                        case Constants.TsOrderWindowType.Menu:
                            if (TradeTigerConnect.MenuBasedOrderConfig.IsAdvanceOrderEnabled)
                            {
                                if (TradeTigerConnect.UserSettings.AllowMwseleToOrderWin)
                                {
                                    // Split('-')[1] takes the text between the first and second
                                    // hyphen, so "A-B-C" gives "B". With no hyphen, the indexer
                                    // throws, the outer catch logs it, and fz is not called.
                                    fz(Constants.WindowName.AdvanceOrderWindow + EventArg.Seperator + hk.Text + EventArg.Seperator + Constants.WindowName.MwselToOrderWin + EventArg.Seperator + it.Text.Split('-')[1], hb);
                                }
                                else
                                {
                                    fz(Constants.WindowName.AdvanceOrderWindow + EventArg.Seperator + hk.Text + EventArg.Seperator + Constants.WindowName.MwselToOrderWin + EventArg.Seperator + TradeTigerConnect.MyTerminalType, hb);
                                }
                            }
                            else
                            {
                                // Only the branch where advance orders are enabled and
                                // AllowMwseleToOrderWin is set uses it.Text. The Menu branches
                                // that reach here, and Mini, end the key with MyTerminalType
                                // instead.
                                fz(Constants.WindowName.AdvanceOrderWindow + EventArg.Seperator + hk.Text + EventArg.Seperator + Constants.WindowName.MwselToOrderWin + EventArg.Seperator + TradeTigerConnect.MyTerminalType, hb);
                            }
                            break;
                        case Constants.TsOrderWindowType.Mini:
                            fz(Constants.WindowName.AdvanceOrderWindow + EventArg.Seperator + hk.Text + EventArg.Seperator + Constants.WindowName.MwselToOrderWin + EventArg.Seperator + TradeTigerConnect.MyTerminalType, hb);
                            break;
                    }
                }       
            }
            catch (Exception e)
            {
                SystemLog.DisplayLog(this, (Constants.MessageCode.Warning + Convert.ToString(e)));
            }
        }
    }
}
