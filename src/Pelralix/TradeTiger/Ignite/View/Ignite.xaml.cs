/*
 * Declares only a parameterless delegate that returns nothing. An event of this type lets a view
 * request that user settings be opened without referencing the code that opens them.
 */
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;
using System.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using DevExpress.Xpf.Bars;
using System.IO.Compression;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using System.Runtime.CompilerServices;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Ignite.View
{
    public delegate void OpenIgniteUserSettings();
}
