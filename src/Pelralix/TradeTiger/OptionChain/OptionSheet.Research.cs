using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Globalization;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using System.Threading;


namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Interaction logic for OptionSheet.xaml
    /// </summary>
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {

        public void PlaceOrderShortCut(bool isSAM, BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, ProductType pType, bool isIgnite = false)
        {
            try
            {
                // Starts from fresh price details, so a missing row leaves no leftover contract
                // behind.
                ez = null;
                ez = new PriceDetails();

                // The call grid is used whenever it has a current column; the put grid is tried
                // only otherwise. If neither grid has a usable row, the order window opens with
                // the default price details.
                if (grdOptionChain.CurrentColumn != null)
                {
                    DerivativeOptionChain derOptionChain = grdOptionChain.GetFocusedRow() as DerivativeOptionChain;
                    if (derOptionChain != null)
                    {
                        if (!CheckAccessRights(derOptionChain, Pelralix.TradeTiger.Global.TTModules.OrderThroughOC))
                            return;

                        Utils.SetExchange(ez, derOptionChain.Exchange);
                        ez.ScripCode = Utils.GetExchangeCode(derOptionChain.Exchange) + derOptionChain.Calls.ScripCode.ToString();
                        if (buySellType == BuySellType.Buy)
                            ez.PType = Utils.GetProductTypeFromProductCode(derOptionChain.Calls.BuyTradeType);
                        else if (buySellType == BuySellType.Sell)
                            ez.PType = Utils.GetProductTypeFromProductCode(derOptionChain.Calls.SellTradeType);
                    }
                }
                else if (grdOptionChainPuts.CurrentColumn != null)
                {
                    DerivativeOptionChain derOptionChain = grdOptionChainPuts.GetFocusedRow() as DerivativeOptionChain;
                    if (derOptionChain != null)
                    {
                        if (!CheckAccessRights(derOptionChain, Pelralix.TradeTiger.Global.TTModules.OrderThroughOC))
                            return;

                        Utils.SetExchange(ez, derOptionChain.Exchange);
                        ez.ScripCode = Utils.GetExchangeCode(derOptionChain.Exchange) + derOptionChain.Puts.ScripCode.ToString();
                        if (buySellType == BuySellType.Buy)
                            ez.PType = Utils.GetProductTypeFromProductCode(derOptionChain.Puts.BuyTradeType);
                        else if (buySellType == BuySellType.Sell)
                            ez.PType = Utils.GetProductTypeFromProductCode(derOptionChain.Puts.SellTradeType);

                    }
                }

                RaiseShowOrderWindow(ez, buySellType, ignOrdType, isSAM);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "OptionChain:Shortcut Place Order:Exception:" + ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
