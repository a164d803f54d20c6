/*
 * Placeholder results provider. It passes the name to the base class, returns null for grid
 * results and takes no action on search input.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Tools;

namespace Pelralix
{
    class DefaultResults : SSResults
    {
        public DefaultResults(string name)
            : base(name)
        {
        }
        internal override List<Grid> GetGridResults(string result)
        {
            return null;
        }

        internal override void GetItems(SmartSearchInput input)
        {
        }
    }
}
