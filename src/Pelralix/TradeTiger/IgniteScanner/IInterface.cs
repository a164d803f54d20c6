/*
 * A contract requiring implementers to supply one parameterless Add method.
 */
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.IgniteScanner
{
    public interface IInterface
    {
        void Add();
    }
}
