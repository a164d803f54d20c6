/*
 * Holds three action providers (order, net position and fund transfer) and hands each smart-search
 * input to them in turn. After all have run, it raises a change notification for "Results". Grid
 * results are not produced.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix
{
    class TradeActionResults : SSResults, INotifyPropertyChanged
    {
        public TradeActionResults(string name)
            : base(name)
        {
            // _tradeActions comes from the base class. The order in which providers are added here
            // is the order GetItems runs them.
            _tradeActions.Add(new OrderOPSR());
            _tradeActions.Add(new NetPositionOPSR()); _tradeActions.Add(new FundTransferOPSR());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
   
        internal override void GetItems(SmartSearchInput input)
        {
            foreach (BaseActionOPSR _action in _tradeActions)
            {
                // Every provider receives false for isFirst.
                _action.GetItems(input, false);
            }
            InvokePropertyChanged("Results");
        }

        internal override List<Grid> GetGridResults(string result)
        {
            return null;
        }
    }
}
