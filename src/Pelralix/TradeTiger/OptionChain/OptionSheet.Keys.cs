using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>The underlying scrip of the sheet: its exchange, token and segment.</summary>
        private MarketWatchItem fg;

        /// <summary>Whether the contract may be opened in the module (the market depth of the sheet): the sheet's access check.</summary>
        private bool AllowOpenDeratives(DerivativeOptionChain contract, TTModules module)
        {
            return CheckAccessRights(contract, module);
        }

        public void OpenMarketDepth()
        {
            try
            {
                DerivativeOptionChain derivativeOptionChain = null;
                // Calls take precedence when both grids have a selection.
                if (grdOptionChain.SelectedItem != null)
                {
                    derivativeOptionChain = grdOptionChain.CurrentItem as DerivativeOptionChain;
                }
                else if (grdOptionChainPuts.SelectedItem != null)
                {
                    derivativeOptionChain = grdOptionChainPuts.CurrentItem as DerivativeOptionChain;
                }

                if (derivativeOptionChain != null)
                {
                    // Market depth is blocked if the contract is not permitted for this module.
                    // With no contract selected, no check runs, and GetCurrentData then returns
                    // null, so nothing opens.
                    if (!AllowOpenDeratives(derivativeOptionChain, TTModules.OPTION_CHAIN))
                    {
                        return;
                    }
                }

                string exchange = fg.Exchange;
                if (exchange == "BSX IDX")
                {
                    exchange = "BSE IDX";
                }
                else if (exchange == "NSX IDX")
                {
                    exchange = "NSE IDX";
                }

                CallsNPuts callNputs = GetCurrentData();
                if (callNputs != null)
                {
                    int token = callNputs.Token;
                    GeneralEvents.Reference.OpenMarketDepthWindow(exchange, token.ToString(), false, Constants.TTModules.OptionChain, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.OpenMarketDepth", ex);
            }
        }

        public CallsNPuts GetCurrentData()
        {
            try
            {
                if (grdOptionChain.SelectedItem != null)
                {
                    var derivativeOptionChain = grdOptionChain.GetFocusedRow() as DerivativeOptionChain;
                    if (derivativeOptionChain != null)
                    {
                        return derivativeOptionChain.Calls;
                    }
                }
                else if (grdOptionChainPuts.SelectedItem != null)
                {
                    var derivativeOptionChain = grdOptionChainPuts.GetFocusedRow() as DerivativeOptionChain;
                    if (derivativeOptionChain != null)
                    {
                        return derivativeOptionChain.Puts;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.GetCurrentData", ex);
            }
            return null;
        }
    }
}
